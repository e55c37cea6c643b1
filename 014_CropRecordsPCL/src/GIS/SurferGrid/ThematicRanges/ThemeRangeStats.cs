/*
 * The limits of one band, serialized as RangeStats. The inverted defaults mean lookups match no
 * value until both limits are assigned.
 */
using System;
using System.Xml.Serialization;

namespace CropRecordsPCL.GIS.SurferGrid.ThematicRanges
{
    [Serializable]
    [XmlRoot("RangeStats")]
    public class ThemeRangeStats
    {
        public bool IgnoreZeros { get; set; }

        public double MinimumValue { get; set; } = double.MaxValue;
        public double MaximumValue { get; set; } = double.MinValue;
    }
}
