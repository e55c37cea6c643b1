/*
 * Schema provider for spatial-partitioning cells that exposes exactly one attribute, whose name is
 * supplied at construction.
 */
using JalmeDor.Core.GIS.Contracts;
using JalmeDor.Core.GIS.Rasters.Processing.Partitioning;

namespace JalmeDor.Core.GIS.Rasters.Processing.MapCreators.FeatureSchemaProviders
{
  public class PartitionedCellCustomFeatureSchemaProvider<T> : IFeatureSchemaProvider<SpatialPartitioningCell<T>>
    where T : struct, IEquatable<T>, IBoundedSentinelValue<T>
  {
    private readonly List<string> _attributeNames = [];

    public PartitionedCellCustomFeatureSchemaProvider(string attributeName)
    {
      _attributeNames.Add(attributeName);
    }

    /// <summary>
    /// Explicit interface implementation, so the names can be read only through an
    /// IFeatureSchemaProvider reference and not through the class itself.
    /// </summary>
    IEnumerable<string> IFeatureSchemaProvider<SpatialPartitioningCell<T>>.AttributeNames => _attributeNames;

  }
}
