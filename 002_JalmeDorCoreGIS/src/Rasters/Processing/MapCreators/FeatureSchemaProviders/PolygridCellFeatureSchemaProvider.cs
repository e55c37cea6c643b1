/*
 * Fixed schema for polygrid-cell features that lists three attributes in order: ZoneID,
 * WatershedID and LandFormID.
 */
using JalmeDor.Core.GIS.Models.Polygrids;

namespace JalmeDor.Core.GIS.Rasters.Processing.MapCreators.FeatureSchemaProviders
{
    public class PolygridCellFeatureSchemaProvider : IFeatureSchemaProvider<PolygridCell>
    {
        public IEnumerable<string> AttributeNames => ["ZoneID", "WatershedID", "LandFormID"];
    }
}
