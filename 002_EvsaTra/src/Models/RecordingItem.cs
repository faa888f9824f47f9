using System;

namespace EvsaTra.Models
{
    public class RecordingItem
    {
        public DateTime Start { get; set; }
        public DateTime Stop { get; set; }
        public double Distance { get; set; }
        public int Strides { get; set; }
        public bool hasCoordinates { get; set; }
        public string Name { get; set; }
        public string SettingsName { get; set; }
    }
}
