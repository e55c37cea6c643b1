/*
 * A feature is one NetTopologySuite attribute table paired with the polygons that carry it.
 */
using NetTopologySuite.Features;
using System;
using System.Collections.Generic;

namespace JalmeDor.Core.GIS.Features
{
    public class GISFeature
    {
        public AttributesTable Attribute { get; set; }

        public List<GISPolygon> Polygons { get; set; } = new List<GISPolygon>();
    }
}
