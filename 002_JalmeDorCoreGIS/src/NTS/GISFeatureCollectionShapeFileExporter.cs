/*
 * Writes a GISFeatureCollection to a shapefile by translating it to NTS features and handing them
 * to Shapefile.WriteAllFeatures.
 */
using JalmeDor.Core.GIS.Features;
using NetTopologySuite.IO.Esri;

namespace JalmeDor.Core.GIS.NTS
{
    public class GISFeatureCollectionShapeFileExporter
    {
        public static void ExportToShapefile(GISFeatureCollection features, string filePath)
        {
            Shapefile.WriteAllFeatures(GISFeatureTranslators.GetNTSFeatures(features), filePath);
        }
    }
}
