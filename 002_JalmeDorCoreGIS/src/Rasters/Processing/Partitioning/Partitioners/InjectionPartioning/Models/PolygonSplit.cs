/*
 * Holds one unit of partitioning work: the injection sets found in a polygon region, that region's
 * bounds, and the separation point handed to the range constrainer. PartitionFeature queues these
 * and processes them one at a time.
 */
using System.Collections.Generic;
using System.Drawing;
using CropRecordsPCL;
using JalmeDor.Core.GIS.Rasters.Processing.Partitioning.Partitioners.InjectionPartioning.Models;

namespace JalmeDor.Core.GIS.Rasters.Processing.Partitioning.Partitioners.InjectionPartioning.Models
{
    internal struct PolygonSplit
    {
        public readonly List<InjectionSet> InjectionSets;
        public CRBoundsPoint PolygonBounds;
        public readonly Point SplitSeparation;

        public PolygonSplit(List<InjectionSet> injectionSets, CRBoundsPoint polygonBounds, Point splitSeparation)
        {
            InjectionSets = injectionSets;
            PolygonBounds = polygonBounds;
            SplitSeparation = splitSeparation;
        }
    }
}
