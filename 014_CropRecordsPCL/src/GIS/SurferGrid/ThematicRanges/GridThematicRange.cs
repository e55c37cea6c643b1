/*
 * Holds an ordered list of theme ranges that serializes to XML under the root ThematicRanges, plus
 * a preset subclass with ten fixed colours. Band order matters because lookups take the first band
 * that contains a value.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace CropRecordsPCL.GIS.SurferGrid.ThematicRanges
{
    [Serializable]
    [XmlRoot("ThematicRanges")]
    public class GridThematicRange
    {
        public List<ThemeRange> Ranges { get; set; } = new List<ThemeRange>();
    }

    public class ElnoRexEqualIntervalGridThematicRange : GridThematicRange
    {
        /// <summary>
        /// Each colour is four bytes read as an Int32 by BitConverter and kept as decimal text.
        /// This is the same form the theme-range colour mapper parses back with int.TryParse.
        /// </summary>
        private readonly List<ThemeRange> _twoBrownToEightGreenThemeRange;
        public ElnoRexEqualIntervalGridThematicRange() : base()
        {
            //if you add new color values here, you also need to change the color values in the SWAT cam mxd because ArcGIS does nto resample the colors but uses them directly
            _twoBrownToEightGreenThemeRange = new List<ThemeRange>
            {
                new() {ThemeColor = BitConverter.ToInt32(new byte[]{75, 55, 28, 0}, 0).ToString()},
                new() {ThemeColor = BitConverter.ToInt32(new byte[]{121, 92, 52, 0}, 0).ToString()},
                new() {ThemeColor = BitConverter.ToInt32(new byte[]{154, 123, 79, 0}, 0).ToString()},
                new() {ThemeColor = BitConverter.ToInt32(new byte[]{200, 255, 200, 0}, 0).ToString()},
                new() {ThemeColor = BitConverter.ToInt32(new byte[]{140, 255, 140, 0}, 0).ToString()},
                new() {ThemeColor = BitConverter.ToInt32(new byte[]{30, 250, 30, 0}, 0).ToString()},
                new() {ThemeColor = BitConverter.ToInt32(new byte[]{0, 200, 0, 0}, 0).ToString()},
                new() {ThemeColor = BitConverter.ToInt32(new byte[]{0, 150, 0, 0}, 0).ToString()},
                new() {ThemeColor = BitConverter.ToInt32(new byte[]{0, 100, 0, 0}, 0).ToString()},
                new() {ThemeColor = BitConverter.ToInt32(new byte[]{0, 65, 0, 0}, 0).ToString()} //Dark Green
            };

            // The presets carry only colours. Their limits keep the inverted defaults, so no value
            // matches any band until a bucket limits calculator fills them in.
            Ranges = _twoBrownToEightGreenThemeRange;
        }
    }
}
