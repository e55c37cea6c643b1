/*
 * Decides whether a destination point counts as in range of an origin, using one of two rules
 * behind a shared abstract test: a circular distance rule built from Range, or an inclusive
 * rectangle rule that checks only the destination against the given bounds and ignores both the
 * origin and Range.
 */
using CropRecordsPCL;
using LandMapRLibrary;
using System;
using System.Drawing;


namespace JalmeDor.Core.GIS.RangeConstraints
{
    internal abstract class RangeConstrainer
    {
        internal Point Range;

        abstract internal bool IsInRange(Point originPosition, Point destinationPosition, CRBoundsPoint injectionBounds);

        internal RangeConstrainer(Point range)
        {
            Range = range;
        }
    }

    internal class RangeConstrainerCircular : RangeConstrainer
    {
        /// <summary>
        /// Holds Range.X times Range.Y; with a range of (5, 5) it is 25.
        /// </summary>
        private readonly int radiusSquared;
        public RangeConstrainerCircular(Point range) : base(range)
        {
            radiusSquared = range.X * range.Y;
        }

        internal override bool IsInRange(Point originPosition, Point destinationPosition, CRBoundsPoint injectionBounds)
        {
            SRVectorD3 originPoint = new SRVectorD3(originPosition.X, originPosition.Y, 0.0);
            SRVectorD3 destinationPoint = new SRVectorD3(destinationPosition.X, destinationPosition.Y, 0.0);
            // Z is 0 for both points, so this is a plane distance. The test is strict: with
            // radiusSquared 25, a destination 3 right and 4 down (distance squared 25) is out of
            // range. injectionBounds is not used.
            return originPoint.DistanceToSquared(destinationPoint) < radiusSquared;
        }
    }

    internal class RangeConstrainerRegion : RangeConstrainer
    {
        public RangeConstrainerRegion(Point range) : base(range) { }

        internal override bool IsInRange(Point originPosition, Point destinationPosition, CRBoundsPoint injectionBounds)
        {
            bool inRange = false;
            // Both bound pairs are inclusive, so a point on an edge of injectionBounds counts as
            // in range.
            if (destinationPosition.X >= injectionBounds.Min.X)
            {
                if (destinationPosition.X <= injectionBounds.Max.X)
                {
                    if (destinationPosition.Y >= injectionBounds.Min.Y)
                    {
                        if (destinationPosition.Y <= injectionBounds.Max.Y)
                        {
                            inRange = true;
                        }
                    }
                }
            }
            return inRange;
        }
    }
}
