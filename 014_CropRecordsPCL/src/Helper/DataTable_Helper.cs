/*
 * Returns a copy of a DataTable with its rows reordered by one or two columns' text values. The
 * order comes from the comparisons of TableSort and TableSort2 entries.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Helper
{
	public static class DataTable_Helper
	{
		public static System.Data.DataTable ToNaturalNumericOrder(this System.Data.DataTable dt, string SortColumnName)
		{
			List<TableSort> sortedRows = new List<TableSort>();
			// A null table comes back as null, and an empty table is returned itself rather than
			// the empty clone.
			if (dt != null)
			{
				System.Data.DataTable newTable = dt.Clone();
				if (dt.Rows.Count > 0)
				{
					int row = 0;
					foreach (System.Data.DataRow dr in dt.Rows)
					{
						// Each entry pairs the column's ToString text with the row's original
						// index. After sorting, that index locates the source row whose values are
						// copied into the new table.
						TableSort ts = new TableSort(dr[SortColumnName].ToString(), row);
						sortedRows.Add(ts);
						row++;
					}
					sortedRows.Sort();
					foreach (TableSort item in sortedRows)
					{
						System.Data.DataRow newDataRow = newTable.NewRow();
						newDataRow.ItemArray = dt.Rows[item.row].ItemArray;
						newTable.Rows.Add(newDataRow);
					}
					return newTable;
				}
			}
			return dt;
		}
		public static System.Data.DataTable ToNaturalNumericOrder2(this System.Data.DataTable dt, string SortColumnName1, string SortColumnName2, bool desc2)
		{
			List<TableSort2> sortedRows = new List<TableSort2>();
			if (dt != null)
			{
				System.Data.DataTable newTable = dt.Clone();
				if (dt.Rows.Count > 0)
				{
					int row = 0;
					foreach (System.Data.DataRow dr in dt.Rows)
					{
						TableSort2 ts = new TableSort2(dr[SortColumnName1].ToString(), dr[SortColumnName2].ToString(), row);
						// The same desc2 flag is set on every entry before sorting.
						ts.desc2 = desc2;
						sortedRows.Add(ts);
						row++;
					}
					sortedRows.Sort();
					foreach (TableSort2 item in sortedRows)
					{
						System.Data.DataRow newDataRow = newTable.NewRow();
						newDataRow.ItemArray = dt.Rows[item.row].ItemArray;
						newTable.Rows.Add(newDataRow);
					}
					return newTable;
				}
			}
			return dt;
		}
	}
}
