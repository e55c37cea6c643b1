/*
 * DataGridView that blanks a cell in any column listed in GroupColumns when it matches the cell
 * above. It also drops the border between such cells, so the run reads as one group.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

namespace DalbeZo.Views
{
	public class GroupByDataGrid : DataGridView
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
			// Row 0 has no row above to compare with.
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

				// Two nulls count as repeated; other values match by ToString. Example: with
				// column 0 grouped and values A, A, B, row 1 shows blank and row 2 shows B.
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
			// Bottom borders are always cleared, so the only line between rows is the lower cell's
			// top border, kept or removed below.
			e.AdvancedBorderStyle.Bottom = DataGridViewAdvancedCellBorderStyle.None;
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
