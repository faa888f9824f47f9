// Stand-in for the Microcharts package: a chart keeps its entries and settings; nothing is drawn.
using System.Collections.Generic;
using SkiaSharp;

namespace Microcharts
{
    public abstract class Chart
    {
        public IEnumerable<ChartEntry> Entries { get; set; }
        public float MaxValue { get; set; }
        public float MinValue { get; set; }
    }

    public enum LineMode { Straight }

    public class LineChart : Chart
    {
        public LineMode LineMode { get; set; }
        public float LineSize { get; set; }
    }

    public class ChartEntry
    {
        public ChartEntry(float value) => Value = value;
        public float Value { get; }
        public string Label { get; set; }
        public string ValueLabel { get; set; }
        public SKColor Color { get; set; }
    }
}
