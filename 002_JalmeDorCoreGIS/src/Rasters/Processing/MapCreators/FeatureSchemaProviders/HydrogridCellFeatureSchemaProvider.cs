/*
 * Fixed schema for hydrogrid-cell features that names two attributes, WatershedID and then
 * LandFormID.
 */
using JalmeDor.Core.GIS.Models.Hydrogrids;

namespace JalmeDor.Core.GIS.Rasters.Processing.MapCreators.FeatureSchemaProviders
{
    public class HydrogridCellFeatureSchemaProvider : IFeatureSchemaProvider<HydrogridCell>
    {
        public IEnumerable<string> AttributeNames => ["WatershedID", "LandFormID"];
    }
}
