/*
 * Decides whether two GDW records describe the same settings. It checks each setting in turn and
 * returns false at the first difference.
 */
using System;

namespace CropRecordsPCL.GIS.SurferGrid
{
    public static class GridGDWComparer
    {

        public static bool isIdenticalTo(this GridGDW theGridGdw, GridGDW otherGridGdw)
        {
            // The resolutions are floats and are treated as equal within 0.00001. Every other
            // setting below is compared exactly, so even a tiny difference in easting makes the
            // records differ.
            if (!(Math.Abs(otherGridGdw.Xres - theGridGdw.Xres) < .00001)) return false;
            if (otherGridGdw.Line2 != theGridGdw.Line2) return false;
            if (otherGridGdw.Line3 != theGridGdw.Line3) return false;
            if (!(Math.Abs(otherGridGdw.Yres - theGridGdw.Yres) < .00001)) return false;
            if (otherGridGdw.Easting != theGridGdw.Easting) return false;
            if (otherGridGdw.Northing != theGridGdw.Northing) return false;
            if (otherGridGdw.MinDataValue != theGridGdw.MinDataValue) return false;
            if (otherGridGdw.MaxDataValue != theGridGdw.MaxDataValue) return false;
            // String comparison here is case-sensitive, so "Feet" and "feet" count as different.
            if (otherGridGdw.Units != theGridGdw.Units) return false;
            if (otherGridGdw.DecimalPrecision != theGridGdw.DecimalPrecision) return false;

            return true;
        }

    }

}
