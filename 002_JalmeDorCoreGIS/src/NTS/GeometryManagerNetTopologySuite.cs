/*
 * Returns a valid geometry unchanged and otherwise tries to repair it with a zero-distance buffer.
 * The first attempt uses 30 quadrant segments, then counts 15 through 45 are tried in turn until a
 * result is valid.
 */
using NetTopologySuite.Geometries;

namespace JalmeDor.Core.GIS.NTS
{
    public static class GeometryManagerNetTopologySuite
    {
        public static Geometry? GetValidGeometry(Geometry geometry)
        {
            Geometry? result = geometry;

            if(result != null && !result.IsValid)
            {
                result = RepairGeometry(result);
            }

            return result;
        }

        public static Geometry? RepairGeometry(Geometry geometry)
        {
            // First Attempt: Basic Buffer
            Geometry? result = geometry.Buffer(0, 30);

            // Second Attempt: Scan Buffer
            if(result == null || !result.IsValid)
            {
                // If no count gives a valid result, the buffer from the last count, 45, is
                // returned and may still be invalid.
                for (int i = 15; i <= 45; i++)
                {
                    result = geometry.Buffer(0, i);

                    if (result != null && result.IsValid)
                        break;
                }
            }

            return result;
        }
    }
}
