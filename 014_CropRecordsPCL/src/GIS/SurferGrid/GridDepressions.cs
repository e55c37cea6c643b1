/*
 * Reports whether any non-null point value in the grid is strictly above the threshold; an empty
 * point list returns false.
 */
namespace CropRecordsPCL.GIS.SurferGrid
{
    public static class GridDepressions
    {
        public static bool AreAnyDepressionsGreaterThanThisValue(this Grid g, double value)
        {
            foreach (var gP in g.Points)
            {
                if (gP.Value != g.NullValueFloat && gP.Value > value) return true;
            }
            
            return false;
        }
    }
}
