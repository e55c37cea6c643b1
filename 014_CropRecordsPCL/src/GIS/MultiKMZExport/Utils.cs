/*
 * Recognizes missing-value markers in grid data. A point counts as null if it is NaN, prints as
 * one of three sentinel strings, or exceeds 1.7E+38. NullValueFloat returns the sentinel
 * 1.70141E+38.
 */
namespace CropRecordsPCL.GIS.MultiKMZExport
{
    public static class Utils
    {
        // From SRF file viewer
        public const float NullValue3D = 1.70141E+38F;
        public const string NullString1 = "1.70141E+38";
        public const string NullString2 = "1.701410009187828E+38";

        public const string NullString3 = "1.7041558417999704E+38";
        public const double MaxNonNullValue = 1.7000000E+38;

        public static bool PointIsNull(double pt)
        {
            if (double.IsNaN(pt))
            {
                return true;
            }

            // The double is narrowed to float for the first string comparison, so a double holding
            // the float sentinel still matches. The magnitude test also catches the sentinel,
            // since 1.70141E+38 exceeds 1.7E+38.
            return ((float)pt).ToString() == NullString1 || pt.ToString() == NullString2 || pt.ToString() == NullString3 || pt > MaxNonNullValue;
        }

        public static bool PointIsNull(float pt)
        {
            if (float.IsNaN(pt))
            {
                return true;
            }

            return pt.ToString() == NullString1 || pt.ToString() == NullString2 || pt.ToString() == NullString3 || pt > MaxNonNullValue;
        }

        public static bool PointIsNotNull(double pt)
        {
           return !PointIsNull(pt);
        }
        public static float NullValueFloat()
        {
            return NullValue3D;
        }

    }
}
