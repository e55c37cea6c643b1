using SkiaSharp;
using JalmeDor.Core.GIS.KML.Helpers;
using System;
using System.Collections.Generic;

namespace JalmeDor.Core.GIS.KML
{
    public static class GoogleKMLGenerator
    {
        /// <summary>
        /// Placemarks are matched to shapefile features by the ZoneID attribute, so each zone ID
        /// must appear in some group to receive that group's colour and description.
        /// </summary>
        public static void CreateSwatMapKml(
            string swatMapShapePath,
            List<SwatZoneGroup> swatZoneGroupSet,
            bool includeLegends, SKColor outlineColor, string kmlPath)
        {
            // Create placemarks using the Zone ID and color since they are just ID based
            Dictionary<string, Placemark> zonePlacemarks = PlacemarkCreator.CreateZonePlacemarks(swatZoneGroupSet);


            // Create KML
            KmlDocumentBuilder.ConvertFeaturesToKml(
                        FeatureProcessor.ProcessSwatMapFeatures(CropRecordsPCL.GIS.ShapeFileManagerNetTopology.GetShapeFileFeatures(swatMapShapePath)),
                        zonePlacemarks,
                        "ZoneID",
                        kmlPath,
                        outlineColor, includeLegends);
        }


        /// <summary>
        /// This one is used when the SWAT Map is an older Soil 9 based format that has an Index 1 based SoilID attribute.
        /// Keep in mind that older style SWAT maps might still use a Zone 1 based index or an ID that could be something else
        /// entirely.
        /// </summary>
        public static void CreateSwatMapKml9Based(
            string swatMapShapePath,
            List<SwatZoneGroup> swatZoneGroupSet,
            bool includeLegends, SKColor outlineColor, string kmlPath)
        {
            // Create placemarks using the Zone ID and color since they are just ID based
            var zonePlacemarks = PlacemarkCreator.CreateZonePlacemarks(swatZoneGroupSet);

            // Create KML
            KmlDocumentBuilder.ConvertFeaturesToKml(
                FeatureProcessor.ProcessSwatMapFeatures9Based(CropRecordsPCL.GIS.ShapeFileManagerNetTopology.GetShapeFileFeatures(swatMapShapePath)),
                zonePlacemarks,
                "ZoneID",
                kmlPath,
                outlineColor,
                includeLegends);
        }
    }
}
