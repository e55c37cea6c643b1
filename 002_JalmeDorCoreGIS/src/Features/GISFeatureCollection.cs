/*
 * A list of features alongside a separate list of attribute names.
 */
using System.Collections.Generic;

namespace JalmeDor.Core.GIS.Features;

public class GISFeatureCollection
{
    public List<GISFeature> FeatureList { get; set; } = new List<GISFeature>();

    public List<string> AttributeNames { get; set; } = new List<string>();
}
