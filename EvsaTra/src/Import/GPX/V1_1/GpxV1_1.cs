/*
 * Maps the GPX elements the import needs onto plain classes for XmlSerializer; field names match
 * element names, so they must stay as they are. Elements without a field are skipped when reading.
 */
using System;
using System.Xml.Serialization;

// GPX 1.1 (http://www.topografix.com/GPX/1/1) for the XmlSerializer, with the parts the route import reads.
namespace EvsaTra.Import.GPX.V1_1
{
    [XmlRoot("gpx", Namespace = GpxV1_1.Ns)]
    [XmlType(Namespace = GpxV1_1.Ns)]
    public class GpxV1_1
    {
        public const string Ns = "http://www.topografix.com/GPX/1/1";

        public metadataType metadata;

        /// <summary>The document's track (the last one, if it holds several).</summary>
        public trkType trk;
    }

    [XmlType(Namespace = GpxV1_1.Ns)]
    public class metadataType
    {
        public DateTime time;

        /// <summary>
        /// XmlSerializer sets this true only when a time element was present, telling a missing
        /// time apart from the default value.
        /// </summary>
        [XmlIgnore]
        public bool timeSpecified;
    }

    [XmlType(Namespace = GpxV1_1.Ns)]
    public class trkType
    {
        public string name;

        public string desc;

        /// <summary>
        /// Without a wrapper element each repeated trkseg element becomes one array entry.
        /// </summary>
        [XmlElement("trkseg")]
        public trksegType[] trkseg;
    }

    [XmlType(Namespace = GpxV1_1.Ns)]
    public class trksegType
    {
        [XmlElement("trkpt")]
        public wptType[] trkpt;
    }

    [XmlType(Namespace = GpxV1_1.Ns)]
    public class wptType
    {
        public decimal ele;

        /// <summary>
        /// False when the point has no elevation, in which case ele stays 0.
        /// </summary>
        [XmlIgnore]
        public bool eleSpecified;

        public DateTime time;

        [XmlIgnore]
        public bool timeSpecified;

        /// <summary>
        /// Latitude and longitude are read from attributes rather than child elements.
        /// </summary>
        [XmlAttribute]
        public decimal lat;

        [XmlAttribute]
        public decimal lon;
    }
}
