using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DalbeZo.Views
{
	public partial class SprayWorkOrderRow : CropRecordsRepeater.RepeaterRow
	{
		public SprayWorkOrderRow()
		{
			InitializeComponent();
			this.DoubleBuffered = true;

			//Because we sometimes we won't get Mouse Wheel events for the whole control because
			//it is a composite of multiple child controls, each with their own mouse events.  Therefore
			//we need to make sure that we direct these to the parent RepeaterRow.
			textBoxLandLocation.MouseWheel += childControl_MouseWheel;
			checkBoxSelected.MouseWheel    += childControl_MouseWheel;
			textBoxFieldName.MouseWheel    += childControl_MouseWheel;
			textBoxCropAndVariety.MouseWheel += childControl_MouseWheel;
			textBoxAcres.MouseWheel        += childControl_MouseWheel;
			textBoxApplicationWindow.MouseWheel += childControl_MouseWheel;
			listBoxProducts.MouseWheel     += childControl_MouseWheel;
		}

		private void childControl_MouseWheel(object sender, MouseEventArgs e)
		{
			base.OnMouseWheel(e);
		}

		public override string UserControlTypeName
		{
			get
			{
				return this.GetType().FullName;
			}
		}

		private bool _InhibitEvents = false;

		/// <summary>
		/// Fills the row from a SprayWorkOrderItem. Any other object type is ignored and the row
		/// keeps its previous contents.
		/// </summary>
		public override void SetRepeatableObject(CropRecordsRepeater.IRepeatableObject repeatableObject)
		{
			if (repeatableObject is SprayWorkOrderItem)
			{
				// This is set while the controls are filled, so setting the check box does not
				// write back to the object or raise SelectionChanged.
				_InhibitEvents = true;

				RepeatableObject = repeatableObject;
				SprayWorkOrderItem swoi = (SprayWorkOrderItem)repeatableObject;

				this.textBoxCropAndVariety.Text = swoi.CropAndVarietyPlantedString;
				this.textBoxFieldName.Text = swoi.FieldName;
				this.textBoxLandLocation.Text = swoi.LandLocation;
				this.textBoxAcres.Text = swoi.Acres;
				this.textBoxApplicationWindow.Text = swoi.Window;
				this.checkBoxSelected.Checked = swoi.Selected;

				//List the Herbicide names and rates on the bottom row.
				this.listBoxProducts.SuspendLayout();
				listBoxProducts.Items.Clear();
				foreach (string s in swoi.ProductsAndRates)
				{
					listBoxProducts.Items.Add(s);
				}
				// This must run before the height calculation below, which reads the list box's
				// fitted height.
				ListBoxHelper.ResizeListBoxToFit(listBoxProducts);
				this.listBoxProducts.ResumeLayout();

				//Set the row height to fit the number of rows in the Product list box.
				if (listBoxProducts.Items.Count > 0)
				{
					// The row ends 2 pixels below the product list. For example, a list at Top 36
					// with Height 26 gives 64.
					this.Height = listBoxProducts.Top + listBoxProducts.Height + 2;
				}
				else
				{
					//No table entries - make the height small.
					this.Height = 36;
				}

				//Very high priority is dark red, high priority is red, all others are black.
				this.labelPriority.Text = swoi.Priority + " Priority";
				// This is an exact, case-sensitive match on the priority text. Any other value
				// falls through to black.
				if (swoi.Priority == "Very High")
				{
					this.labelPriority.ForeColor = Color.DarkRed;
				}
				else
				if (swoi.Priority == "High")
				{
					this.labelPriority.ForeColor = Color.Red;
				}
				else
				{
					this.labelPriority.ForeColor = Color.Black;
				}

				_InhibitEvents = false;
			}
		}


		private void checkBoxSelected_CheckedChanged(object sender, EventArgs e)
		{
			if (_InhibitEvents == false)
			{
				RepeatableObject.Selected = checkBoxSelected.Checked;
				this.SelectionChanged();
			}
		}

		private void linkLabelEdit_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			base.RaiseClickedEvent("Edit");
		}
	}
}
