/*
 * Single-attribute schema for polygrid cells: the constructor stores the given name, and
 * AttributeNames, which is reachable only through the interface, yields just that name.
 */
using JalmeDor.Core.GIS.Models.Polygrids;

namespace JalmeDor.Core.GIS.Rasters.Processing.MapCreators.FeatureSchemaProviders
{
  public class PolygridCellCustomFeatureSchemaProvider : IFeatureSchemaProvider<PolygridCell>
  {
      private List<string> _attributeNames = [];

      public PolygridCellCustomFeatureSchemaProvider(string attributeName)
      {
        _attributeNames.Add(attributeName);
      }

      IEnumerable<string> IFeatureSchemaProvider<PolygridCell>.AttributeNames => _attributeNames;
  }
}
