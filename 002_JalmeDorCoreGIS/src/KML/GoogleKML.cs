using CropRecordsPCL.Models.SoilTest.SoilTestsConsolidator;
using JalmeDor.Core.GIS.KML.Helpers;
using System.Collections.Generic;

namespace JalmeDor.Core.GIS.KML
{
    /// <summary>
    /// This class allows one to create a KML file of a Swat Map to view using Google Earth
    /// </summary>
    public class GoogleKML : IGoogleKML
    {
        /// <summary>
        /// Writes the zone map as KML with no legends, using the standard outline colour.
        /// </summary>
        public void CreateSwatMapKml(
            string swatMapShapePath,
            List<SwatZoneGroup> swatZoneGroupSet,
            string kmlPath)
        {
            var outlineColor = GetStandardOutlineColor();
            GoogleKMLGenerator.CreateSwatMapKml(swatMapShapePath, swatZoneGroupSet,
                false, outlineColor, kmlPath);
        }

        private static SkiaSharp.SKColor GetStandardOutlineColor()
        {
            // Fully opaque, with red 18, green 52 and blue 86.
            return new SkiaSharp.SKColor(18, 52, 86, 255);
        }
    }
}
