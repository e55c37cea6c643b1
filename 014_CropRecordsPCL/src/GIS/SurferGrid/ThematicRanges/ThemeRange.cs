/*
 * One band of a thematic legend: its colour as decimal integer text, "0" by default, and its value
 * limits.
 */
using System;
using System.Xml.Serialization;

namespace CropRecordsPCL.GIS.SurferGrid.ThematicRanges
{
    [Serializable]
    [XmlRoot("ThemeRange")]
    public class ThemeRange
    {
        public string ThemeColor { get; set; } = "0";
        public ThemeRangeStats RangeStats { get; set; } = new();
    }
}
