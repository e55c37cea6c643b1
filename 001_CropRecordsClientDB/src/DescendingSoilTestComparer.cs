/*
 * Sorts SoilTest objects in descending order by negating their default comparison.
 */
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    public class DescendingSoilTestComparer : IComparer<SoilTest>
    {
        public int Compare(SoilTest x, SoilTest y)
        {
            int c = Comparer<SoilTest>.Default.Compare(x, y);
            // Zero stays zero, so equal tests still compare equal.
            return 0 - c;
        }
    }
}
