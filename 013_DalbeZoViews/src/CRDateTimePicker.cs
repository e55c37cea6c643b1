/*
 * Extends DateTimePicker so that, when ReadOnly is set, a read-only TextBox showing the long date
 * stands in for it within the same parent. The TextBox is created with the picker and is set up
 * and attached when the picker gets a parent. The value, size and location overrides then keep it
 * in step. Visible, Show and Hide are hidden with new, so the wanted visibility is kept in
 * _visible and ShowControl decides which of the two controls is actually shown.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DalbeZo.Views
{
	internal class CRDateTimePicker : DateTimePicker
	{
		private bool _ReadOnly;
		private TextBox _textbox;

		[DefaultValue(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Description("Gets or sets whether the control is read-only")]
		public new bool ReadOnly
		{
			get { return this._ReadOnly; }
			set
			{
				// Only a real change re-runs ShowControl.
				if (value != this._ReadOnly)
				{
					this._ReadOnly = value;
					ShowControl();
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Description("Gets or sets the date/time value with range validation")]
		public DateTime Value2
		{
			get { return base.Value; }
			set
			{
				// Clamps instead of throwing: a value before MinDate is stored as MinDate, and one
				// after MaxDate as MaxDate.
				if (value < base.MinDate)
				{
					base.Value = base.MinDate;
				}
				else if (value > base.MaxDate)
				{
					base.Value = base.MaxDate;
				}
				else
				{
					base.Value = value;
				}
			}
		}
		/// <summary>
		/// With ReadOnly and Enabled, the TextBox shows and the picker hides. With ReadOnly but
		/// disabled, the picker itself shows greyed out. A false _visible hides both.
		/// </summary>
		private void ShowControl()
		{
			if (this._ReadOnly)
			{
				this._textbox.Visible = this._visible && base.Enabled;
				base.Visible = this._visible && !base.Enabled;
				this._textbox.Text = base.Value.ToLongDateString();
			}
			else
			{
				this._textbox.Visible = false;
				base.Visible = this._visible;
			}
		}

		private bool _visible = true;
		/// <summary>
		/// Calls made through a Control or DateTimePicker reference reach base.Visible and skip
		/// ShowControl.
		/// </summary>
		[DefaultValue(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Description("Gets or sets whether the control is visible")]
		public new bool Visible
		{
			get { return this._visible; }
			set
			{
				this._visible = value;
				ShowControl();
			}
		}

		public new void Show()
		{
			Visible = true;
		}

		public new void Hide()
		{
			Visible = false;
		}

		public CRDateTimePicker()
		{
			this._textbox = new TextBox();

		}

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			if (Parent != null)
				AddTextbox();
			// Runs even when Parent is null, so detaching the picker also detaches the TextBox.
			this._textbox.Parent = base.Parent;
		}

		private void AddTextbox()
		{
			this._textbox.ReadOnly = true;
			this._textbox.Location = base.Location;
			this._textbox.Size = base.Size;
			this._textbox.Dock = this.Dock;
			this._textbox.Anchor = this.Anchor;
			this._textbox.Enabled = base.Enabled;
			this._textbox.Visible = this.Visible;
			this._textbox.RightToLeft = this.RightToLeft;
			this._textbox.Font = this.Font;
			this._textbox.Text = this.Text;
			this._textbox.TabStop = this.TabStop;
			this._textbox.TabIndex = this.TabIndex;
		}

		protected override void OnValueChanged(EventArgs e)
		{
			base.OnValueChanged(e);
			this._textbox.Text = base.Value.ToLongDateString();
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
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
