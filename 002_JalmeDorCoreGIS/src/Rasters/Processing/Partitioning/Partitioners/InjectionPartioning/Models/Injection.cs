using System.Collections.Generic;
using System.Drawing;
using CropRecordsPCL;
using JalmeDor.Core.GIS.Models;

namespace JalmeDor.Core.GIS.Rasters.Processing.Partitioning.Partitioners.InjectionPartioning.Models
{
    /// <summary>
    /// Represents a sample location on the Raster
    /// </summary>
    /// <param name="Location">The location on the Raster</param>
    /// <param name="Radius">The sampling radius in pixels</param>
    /// <param name="BoundsRepeatedFromOwner">The bounds of the sampling radius. Utilized to reduce the number of calculations when comparing the expansion position to the sampling radius</param>
    internal struct Injection : ILocationSize
    {
        /// <summary>
        /// Kept with each seed so range checks can test against precomputed bounds instead of
        /// recomputing the radius.
        /// </summary>
        public readonly CRBoundsPoint BoundsRepeatedFromOwner;

        public Point Location { readonly get; set; }

        /// <summary>
        /// Size holds the radius passed to the constructor.
        /// </summary>
        public int Size { readonly get; set; }

        public Injection(Point location, int radius, CRBoundsPoint bounds)
        {
            Location = location;
            Size = radius;
            BoundsRepeatedFromOwner = bounds;
        }
    }

    /// <summary>
    /// A group of seed candidates that share one size and one bounding box; they are thinned
    /// together.
    /// </summary>
    internal struct InjectionSet
    {
        public readonly List<Injection> Injections;
        public readonly int Size;
        public readonly CRBoundsPoint Bounds;

        public InjectionSet(List<Injection> injections, int size, CRBoundsPoint bounds)
        {
            Injections = injections;
            Size = size;
            Bounds = bounds;
        }
    }
}
