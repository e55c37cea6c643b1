/*
 * Sorts any objects naturally by their ToString text through StringLogicalComparer, with null
 * objects sorting first.
 */
using System.Collections.Generic;


namespace CropRecordsPCL.Helper
{
    public class StringNaturalComparer : IComparer<object>
    {
        public int Compare(object x, object y)
        {
            string s1 = x?.ToString();
            string s2 = y?.ToString();
            return StringLogicalComparer.Compare(s1, s2);
        }
    }
}
