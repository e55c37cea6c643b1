/*
 * Converts an NTS envelope into a CRBoundsPoint by adding its min corner and its max corner, both
 * truncated to int.
 */
using CropRecordsPCL;
using NetTopologySuite.Geometries;

namespace JalmeDor.Core.GIS.NTS
{
    internal static class FeatureBoundsUtilities
    {
        public static CRBoundsPoint GetFeatureBounds(Envelope featureBoundingBox)
        {
            var bounds = new CRBoundsPoint();
            bounds.AddPoint(new System.Drawing.Point((int)featureBoundingBox.MinX, (int)featureBoundingBox.MinY));
            // The max corner is cast first and then reduced by one, so an envelope spanning 0 to
            // 10.0 yields integer bounds 0 to 9.
            bounds.AddPoint(new System.Drawing.Point((int)featureBoundingBox.MaxX - 1, (int)featureBoundingBox.MaxY - 1));
            return bounds;
        }
    }
}
