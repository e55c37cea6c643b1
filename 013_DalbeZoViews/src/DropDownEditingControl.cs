/*
 * ComboBox that a DataGridView hosts as the editor for DataGridViewDropDownCell, allowing free
 * text as well as picks from the list. The grid sets the row index and grid reference and reads
 * the text back through the formatted-value members. It learns of edits through OnTextChanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace DalbeZo.Views
{
	public class DropDownEditingControl : ComboBox, IDataGridViewEditingControl
	{
		private DataGridView dataGridView;
		private bool valueChanged;
		private int rowIndex;

		public DropDownEditingControl()
		{
			// DropDown rather than DropDownList lets the user type a value that is not in the
			// list.
			this.DropDownStyle = ComboBoxStyle.DropDown;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object EditingControlFormattedValue
		{
			get { return this.Text; }
			set
			{
				// Non-string values are ignored and the current text stays.
				if (value is string)
				{
					this.Text = value.ToString();
				}
			}
		}

		public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
		{
			return EditingControlFormattedValue;
		}

		public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
		{
			this.Font = dataGridViewCellStyle.Font;
			this.ForeColor = dataGridViewCellStyle.ForeColor;
			this.BackColor = dataGridViewCellStyle.BackColor;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int EditingControlRowIndex
		{
			get { return rowIndex; }
			set { rowIndex = value; }
		}

		public bool EditingControlWantsInputKey(Keys key, bool dataGridViewWantsInputKey)
		{
			// Navigation keys stay with the combo box so the user can move in its text and list;
			// every other key, such as Tab or Enter, is left to the grid.
			switch (key & Keys.KeyCode)
			{
				case Keys.Left:
				case Keys.Up:
				case Keys.Down:
				case Keys.Right:
				case Keys.Home:
				case Keys.End:
				case Keys.PageDown:
				case Keys.PageUp:
					return true;
				default:
					return false;
			}
		}

		public void PrepareEditingControlForEdit(bool selectAll)
		{
		}

		public bool RepositionEditingControlOnValueChange
		{
			get { return false; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DataGridView EditingControlDataGridView
		{
			get { return dataGridView; }
			set { dataGridView = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool EditingControlValueChanged
		{
			get { return valueChanged; }
			set { valueChanged = value; }
		}

		public Cursor EditingPanelCursor
		{
			get { return base.Cursor; }
		}

		protected override void OnTextChanged(EventArgs eventargs)
		{
			// Notify the DataGridView that the contents of the cell
			// have changed.
			valueChanged = true;
			// EditingControlDataGridView is dereferenced here, so text changes are expected only
			// while the grid hosts the control.
			this.EditingControlDataGridView.NotifyCurrentCellDirty(true);
			base.OnTextChanged(eventargs);
		}
	}
}
