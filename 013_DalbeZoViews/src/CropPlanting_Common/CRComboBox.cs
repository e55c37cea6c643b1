/*
 * Gives a combo box a read-only mode by showing a read-only TextBox in its place. The text box
 * moves to the combo's parent and copies its location, size, anchor and font. Resize, move and
 * text changes keep that copy up to date.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DalbeZo.Views
{
	/// <summary>
	/// A combo box with a read-only mode: as in CRDateTimePicker, a read-only TextBox placed over
	/// the same spot shows the text instead of the combo box.
	/// </summary>
	public class CRComboBox : ComboBox
	{
		private bool _ReadOnly;
		private readonly TextBox _textbox = new TextBox { ReadOnly = true, Visible = false };

		[DefaultValue(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Description("Gets or sets whether the control is read-only")]
		public bool ReadOnly
		{
			get { return this._ReadOnly; }
			set
			{
				this._ReadOnly = value;
				ShowControl();
			}
		}

		private void ShowControl()
		{
			this._textbox.Text = this.Text;
			// The combo itself stays visible. The text box shows only in read-only mode while the
			// combo is visible, and is brought to the front to cover it.
			this._textbox.Visible = this._ReadOnly && base.Visible;
			if (this._ReadOnly)
			{
				this._textbox.BringToFront();
			}
		}

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			// Done on a parent change because the text box needs a parent before it can be shown.
			this._textbox.Parent = base.Parent;
			this._textbox.Location = base.Location;
			this._textbox.Size = base.Size;
			this._textbox.Anchor = this.Anchor;
			this._textbox.Font = this.Font;
			ShowControl();
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			this._textbox.Text = this.Text;
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			ShowControl();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			this._textbox.Size = base.Size;
		}

		protected override void OnLocationChanged(EventArgs e)
		{
			base.OnLocationChanged(e);
			this._textbox.Location = base.Location;
		}
	}
}
