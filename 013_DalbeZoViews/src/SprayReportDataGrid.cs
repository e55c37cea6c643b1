/*
 * DataGridView that, for any column index in GroupColumns, shows a blank where a cell's value
 * repeats the cell directly above. It also removes the border between those rows.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

namespace DalbeZo.Views
{
	public class SprayReportDataGrid : DataGridView
	{
		private List<int> _GroupColumns = new List<int>();

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Description("Gets or sets the list of column indices to group by")]
		public List<int> GroupColumns
		{
			get { return this._GroupColumns; }
			set { this._GroupColumns = value; }
		}

		protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
		{
			base.OnCellFormatting(e);
			// The first row has nothing above it, so it always shows its value.
			if (e.RowIndex < 1) return;
			if (IsRepeatedCellValue(e.RowIndex, e.ColumnIndex))
			{
				e.Value = string.Empty;
				e.FormattingApplied = true;
			}
		}

		private bool IsRepeatedCellValue(int rowIndex, int colIndex)
		{
			if (GroupColumns.Contains(colIndex))
			{
				var cell1 = this.Rows[rowIndex].Cells[colIndex];
				var cell2 = this.Rows[rowIndex - 1].Cells[colIndex];

				// Values match when both are null, are the same reference or give equal ToString
				// text, so a null beside an empty string does not match.
				if (ReferenceEquals(cell1.Value, cell2.Value) ||
					((cell1.Value != null) && (cell2.Value != null) && cell1.Value.ToString().Equals(cell2.Value.ToString())))
				{
					return true;
				}
				return false;
			}
			return false;
		}

		protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
		{
			base.OnCellPainting(e);
			e.AdvancedBorderStyle.Bottom = DataGridViewAdvancedCellBorderStyle.None;
			// Header cells, row 0 and row headers return here with their bottom border already
			// cleared and their top border untouched.
			if (e.RowIndex < 1 | e.ColumnIndex < 0) return;
			if (IsRepeatedCellValue(e.RowIndex, e.ColumnIndex))
			{
				e.AdvancedBorderStyle.Top = DataGridViewAdvancedCellBorderStyle.None;
			}
			else
			{
				e.AdvancedBorderStyle.Top = this.AdvancedCellBorderStyle.Top;
			}
		}
	}
}
