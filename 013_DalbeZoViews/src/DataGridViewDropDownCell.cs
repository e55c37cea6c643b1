/*
 * Text cell whose editor is DropDownEditingControl, filled from the owning
 * DataGridViewDropDownColumn. The column's CellTemplate getter stamps ParentColumn, and Clone
 * carries it to each cell made from that template.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;

namespace DalbeZo.Views
{
	public class DataGridViewDropDownCell : DataGridViewTextBoxCell
	{
		private DataGridViewColumn _ParentColumn;

		public DataGridViewDropDownCell() : base() { }

		public DataGridViewColumn ParentColumn
		{
			get { return this._ParentColumn; }
			set { this._ParentColumn = value; }
		}

		public override object Clone()
		{
			var result = (DataGridViewDropDownCell)base.Clone();
			result.ParentColumn = this.ParentColumn;
			return result;
		}

		public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
		{
			base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

			var ctl = this.DataGridView.EditingControl as DropDownEditingControl;
			// Value must be null or a string here, or the cast throws; DefaultNewRowValue supplies
			// an empty string for new rows.
			ctl.Text = (string)this.Value;
			// Without a drop-down column as parent, the editor opens with no items.
			if (this._ParentColumn is DataGridViewDropDownColumn)
			{
				var parentcol = (DataGridViewDropDownColumn)this._ParentColumn;		
				ctl.MaxDropDownItems = parentcol.MaxDropDownItems;
				ctl.Items.AddRange(parentcol.DropDownItems.ToArray());
			}
		}

		public override Type? EditType
		{
			get { return typeof(DropDownEditingControl); }
		}

		public override Type? ValueType
		{
			get { return typeof(string); }
		}

		public override object DefaultNewRowValue
		{
			get { return ""; }
		}
	}
}
