/*
 * Declares the list of attribute names a feature schema exposes for its type parameter.
 */
using System.Collections.Generic;

namespace JalmeDor.Core.GIS.Rasters.Processing.MapCreators.FeatureSchemaProviders;

public interface IFeatureSchemaProvider
<T>
{
    IEnumerable<string> AttributeNames { get; }
}
