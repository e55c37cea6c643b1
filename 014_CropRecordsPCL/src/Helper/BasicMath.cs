using System;

namespace CropRecordsPCL.Helper
{
    public class BasicMath
    {
        /// <summary>
        /// Throws on a null or empty array; the caller's array is left unsorted. For an even count
        /// the two middle values are averaged, so {4, 1, 3, 2} gives 2.5.
        /// </summary>
        public static double GetMedian(double[] sourceNumbers)
        {
            if (sourceNumbers == null || sourceNumbers.Length == 0)
                throw new Exception("Median of empty array not defined.");

            //make sure the list is sorted, but use a new array
            var sortedNumbers = (double[])sourceNumbers.Clone();
            Array.Sort(sortedNumbers);

            //get the median
            var size = sortedNumbers.Length;
            var mid = size / 2;
            return (size % 2 != 0) ? sortedNumbers[mid] : (sortedNumbers[mid] + sortedNumbers[mid - 1]) / 2;
        }
    }
}
