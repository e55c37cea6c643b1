/*
 * Two fixed schemas for QualeVexshedCell features: QualeVexshedCellFeatureSchemaProviderOld names
 * Key and WatershedID, and QualeVexshedCellFeatureSchemaProvider names ZoneID and WatershedID.
 */
using JalmeDor.Core.GIS.Models.QualeVexshed;

namespace JalmeDor.Core.GIS.Rasters.Processing.MapCreators.FeatureSchemaProviders
{
    public class QualeVexshedCellFeatureSchemaProviderOld : IFeatureSchemaProvider<QualeVexshedCell>
    {
        public IEnumerable<string> AttributeNames => ["Key", "WatershedID"];
    }

    public class QualeVexshedCellFeatureSchemaProvider : IFeatureSchemaProvider<QualeVexshedCell>
    {
        public IEnumerable<string> AttributeNames => ["ZoneID", "WatershedID"];
    }
}
