/*
 * Sort keys that carry a row number and compare through StringLogicalComparer: TableSort on one
 * field, with null read as empty, and TableSort2 on a primary field and then a secondary one.
 */
using System;
using CropRecordsPCL.Helper;

namespace CropRecordsPCL
{
    public class TableSort : IComparable<TableSort>
    {
        public string SortField;
        public int row;

        public TableSort(string SortBy, int RowNum)
        {
            SortField = SortBy;
            row = RowNum;
        }

        public int CompareTo(TableSort ts)
        {
            // A null SortField = an empty string
            var oa = SortField == null ? "" : SortField;
            var ob = ts.SortField == null ? "" : ts.SortField;
            return StringLogicalComparer.Compare(oa, ob);
        }
    }

    public class TableSort2 : IComparable
    {
        public string SortField;
        public string SortField2;
        public int row;
        public bool desc2;

        public TableSort2(string SortBy, string SortBy2, int RowNum)
        {
            SortField = SortBy;
            SortField2 = SortBy2;
            row = RowNum;
        }


        /// <summary>
        /// The secondary comparison runs only when the primary fields tie, and desc2 reverses only
        /// that result; comparing with anything other than a TableSort2 throws ArgumentException.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj is TableSort2)
            {
                var ts = (TableSort2) obj;
                var ret = StringLogicalComparer.Compare(SortField, ts.SortField);
                if (ret == 0)
                {
                    ret = StringLogicalComparer.Compare(SortField2, ts.SortField2);
                    if (desc2) ret *= -1;
                }

                return ret;
            }

            throw new ArgumentException("object is not a TableSort");
        }
    }
}
