/*
 * Returns a 2-D double array's row and column counts as a named tuple.
 */
namespace CropRecordsPCL.Helper
{
    public static class DoubleArrayHelper
    {
        public static (int rows, int cols) DimensionsOfThisArray(this double[,] array)
        {
            var rows = array.GetLength(0); int cols = array.GetLength(1);
            return (rows, cols) ;
        }
    }
}
