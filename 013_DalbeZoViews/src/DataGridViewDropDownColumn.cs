/*
 * Column type for drop-down cells; it holds the item list and the visible-item limit that each
 * cell copies into its editor when editing starts.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

namespace DalbeZo.Views
{
	public class DataGridViewDropDownColumn : DataGridViewColumn
	{
		private List<string> _DropDownItems = new List<string>();
		/// <summary>
		/// Matches DefaultValue(10), so the designer treats 10 as unchanged.
		/// </summary>
		private int _MaxDropDownItems = 10;

		public DataGridViewDropDownColumn() : base(new DataGridViewDropDownCell()) { }

		public override DataGridViewCell CellTemplate
		{
			get
			{
				// Setting ParentColumn on the template each time it is read links cells cloned
				// from it back to this column.
				DataGridViewCell cellTemplate = base.CellTemplate;
				if (cellTemplate is DataGridViewDropDownCell)
				{
					((DataGridViewDropDownCell)cellTemplate).ParentColumn = this;
				}
				return cellTemplate;
			}
			set
			{
				// Ensure that the cell used for the template is a DataGridViewDropDownCell.
				if (value != null && !value.GetType().IsAssignableFrom(typeof(DataGridViewDropDownCell)))
				{
					throw new InvalidCastException("Must be a DataGridViewDropDownCell");
				}
				base.CellTemplate = value;
			}
		}

		/// <summary>
		/// Items are added to the editor at edit start, so changes here show up at the next edit.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Description("Gets or sets the list of items to display in the dropdown")]
		public List<string> DropDownItems
		{
			get { return this._DropDownItems; }
			set { this._DropDownItems = value; }
		}

		[DefaultValue(10), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Description("Gets or sets the maximum number of items to display in the dropdown")]
		public int MaxDropDownItems
		{
			get { return this._MaxDropDownItems; }
			set { this._MaxDropDownItems = value; }
		}
	}
}
