using System.IO;
using System.Xml.Serialization;
using EvsaTra.Import.GPX.V1_1;

namespace EvsaTra.Import.GPX
{
    public static class GpxParser
    {
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(GpxV1_1));

        /// <summary>
        /// Reads a GPX 1.1 document; throws if the text is no GPX 1.1.
        /// </summary>
        public static GpxV1_1 ParseGpx(string xml)
        {
            using (var reader = new StringReader(xml))
                return (GpxV1_1)Serializer.Deserialize(reader);
        }
    }
}
