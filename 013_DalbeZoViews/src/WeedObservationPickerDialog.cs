/*
 * A borderless WinForms popup that lists a field's crop plantings for one crop year, each with its
 * weed observations as clickable date links, and lets the user step between the years that have
 * observations. SetWeedObservation stores the app, the planting and the selected observation, then
 * calls RefreshData to choose the year. ShowWeedObservationsForCropYear fills the chained list and
 * enables the year buttons. Clicking an observation raises WeedObservationClicked with that
 * observation. The dialog closes when it loses focus and detaches every handler of that event
 * while closing.
 */
using DalbeZo.CropRecordsChainedListView;
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DalbeZo.Properties;

namespace DalbeZo.Views
{
	public class WeedObservationPickerDialog : Form
	{
		private CropRecordsApp _App;

		private CropPlanting _CropPlanting;

		private Field _Field;

		private WeedObservation _WeedObservation;

		private int _CropYear;

		/// <summary>
		/// Crop years that have observations, in the order FieldManager returns them; the year
		/// buttons step through this list by index.
		/// </summary>
		private List<int> _ValidCropYears = new List<int>();

		private IContainer components;

		private Button buttonNextYear;

		private Panel panel1;
		private TextBox textBoxYear;
		private Button buttonPreviousYear;
		private Panel panelHeader;
		private ChainedListView chainedListView1;

		public WeedObservationPickerDialog()
		{
			this.ShowInTaskbar = false;
			this.InitializeComponent();
			this.ControlBox = false;
			this.Text = string.Empty;
		}

		public void SetWeedObservation(CropRecordsApp App, CropPlanting cropPlanting, WeedObservation weedObservation)
		{
			this._App = App;
			this._CropPlanting = cropPlanting;
			this._Field = cropPlanting.Field;
			this._WeedObservation = weedObservation;
			this.RefreshData();
		}

		/// <summary>
		/// Chooses the year to show in this order: the selected observation's year, then the
		/// current planting's year, then the first valid year. If the list is empty, the current
		/// planting's year is shown anyway.
		/// </summary>
		public void RefreshData()
		{
            int cropYear = DateTime.Now.Year;
            this._ValidCropYears = FieldManager.CropYearsWithWeedObservations(this._Field);
			bool found = false;
			if (this._WeedObservation != null)
			{
				cropYear = this._WeedObservation.CropPlanting.CropYear;
				if (this._ValidCropYears.Contains(cropYear))
				{
					found = true;
				}
			}
			if (!found)
			{
				cropYear = this._CropPlanting.CropYear;
				if (this._ValidCropYears.Contains(cropYear))
				{
					found = true;
				}
			}
			if (!found && this._ValidCropYears.Count > 0)
			{
				cropYear = this._ValidCropYears[0];
			}
			this.ShowWeedObservationsForCropYear(cropYear);
		}

		private void ShowWeedObservationsForCropYear(int CropYear)
		{
			this._CropYear = CropYear;
			this.textBoxYear.Text = this._CropYear.ToString();
			this.chainedListView1.Items.Clear();
            var cropPlantingsForSelectedCropYear = FieldManager.CropPlantingsForYear(this._Field, CropYear);
			// The current planting is moved to the top only when it belongs to the shown year and
			// is not already first; for example, plantings [B, A] with current A become [A, B].
			bool putCurrentFirst = cropPlantingsForSelectedCropYear.Count > 0 && cropPlantingsForSelectedCropYear[0].CropPlantingID != this._CropPlanting.CropPlantingID && this._CropPlanting.CropYear == this._CropYear;
			if (putCurrentFirst)
			{
                var cropPlantingsWithCurrentCropPlanting = new List<CropPlanting>();
				cropPlantingsWithCurrentCropPlanting.Add(this._CropPlanting);
				foreach (CropPlanting cropPlanting in cropPlantingsForSelectedCropYear)
				{
					bool isOtherPlanting = cropPlanting.CropPlantingID != this._CropPlanting.CropPlantingID;
					if (isOtherPlanting)
					{
						cropPlantingsWithCurrentCropPlanting.Add(cropPlanting);
					}
				}
				cropPlantingsForSelectedCropYear = cropPlantingsWithCurrentCropPlanting;
			}
			foreach (CropPlanting plantingInYear in cropPlantingsForSelectedCropYear)
			{
				Farm_Desktop theFarm = plantingInYear.Farm;
				ChainedListViewItem listViewItem = new ChainedListViewItem(new List<string>
				{
					plantingInYear.CropsAndVarietiesPlantedString()
				}, false, null);
				foreach (WeedObservation weedObservation in CropPlantingManager.WeedObservations(plantingInYear))
				{
					// Each observation becomes a clickable sub-item labelled with its date in the
					// farm's local time, for example "Jun 3", and carries the observation as its
					// tag.
					ChainedListViewSubItem subItem = new ChainedListViewSubItem(IFarm_Manager.ToFarmLocalTime(weedObservation.ObservationDate, theFarm).ToString("MMM d"), true, weedObservation);
					listViewItem.SubItems.Add(subItem);
				}
				this.chainedListView1.Items.Add(listViewItem);
			}
			// A lower index counts as next: next is enabled unless the year is at index 0, and
			// previous is enabled unless it is at the last index. A year missing from the list
			// gives index -1, which disables next and enables previous when the list has any
			// entries, and previous then shows entry 0.
			int yearIndex = this._ValidCropYears.IndexOf(this._CropYear);
			this.buttonNextYear.Enabled = (yearIndex > 0);
			this.buttonPreviousYear.Enabled = (yearIndex < this._ValidCropYears.Count - 1);
		}

		/// <summary>
		/// Moves to the entry one index lower in the valid-year list; at index 0 or from a year
		/// missing from the list it does nothing.
		/// </summary>
		private void buttonNextYear_Click(object sender, EventArgs e)
		{
			int yearIndex = this._ValidCropYears.IndexOf(this._CropYear) - 1;
			bool hasYear = yearIndex >= 0;
			if (hasYear)
			{
				int cropYear = this._ValidCropYears[yearIndex];
				this.ShowWeedObservationsForCropYear(cropYear);
			}
		}

		private void buttonPreviousYear_Click(object sender, EventArgs e)
		{
			int yearIndex = this._ValidCropYears.IndexOf(this._CropYear) + 1;
			bool hasYear = yearIndex < this._ValidCropYears.Count;
			if (hasYear)
			{
				int cropYear = this._ValidCropYears[yearIndex];
				this.ShowWeedObservationsForCropYear(cropYear);
			}
		}

		/// <summary>
		/// Closes the popup as soon as another window takes the focus.
		/// </summary>
		private void WeedObservationPickerDialog_Deactivate(object sender, EventArgs e)
		{
			base.Close();
		}

		/// <summary>
		/// A tag that is not a WeedObservation is caught by the cast, and the event is then raised
		/// with null; a sub-item without a tag also produces null.
		/// </summary>
		private void chainedListView1_SubItemClicked(ChainedListViewSubItem SubItem)
		{
			WeedObservation weedObservation = null;
			bool hasTag = SubItem.Tag != null;
			if (hasTag)
			{
				try
				{
					weedObservation = (WeedObservation)SubItem.Tag;
				}
				catch
				{
				}
			}
			this.RaiseWeedObservationClickedHandlerEvent(weedObservation);
		}

		public event WeedObservationPickerDialog.WeedObservationClickedHandler WeedObservationClicked;

		internal void RaiseWeedObservationClickedHandlerEvent(WeedObservation weedObservation)
		{
			bool hasHandlers = this.WeedObservationClicked != null;
			if (hasHandlers)
			{
				this.WeedObservationClicked(weedObservation);
			}
		}

		/// <summary>
		/// Removes every subscriber while the form closes, so the dialog no longer holds references
		/// to those handlers.
		/// </summary>
		private void WeedObservationPickerDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			bool hasHandlers = this.WeedObservationClicked != null;
			if (hasHandlers)
			{
				foreach (Delegate handler in this.WeedObservationClicked.GetInvocationList())
				{
					this.WeedObservationClicked -= (WeedObservationPickerDialog.WeedObservationClickedHandler)handler;
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			bool disposeComponents = disposing && this.components != null;
			if (disposeComponents)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds a top header holding the year navigator (next button on the left, read-only year
		/// box, previous button on the right) above a chained list that fills the rest of the form,
		/// and wires the click, sub-item, deactivate and closing handlers.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonNextYear = new Button();
			this.panel1 = new Panel();
			this.textBoxYear = new TextBox();
			this.buttonPreviousYear = new Button();
			this.panelHeader = new Panel();
			this.chainedListView1 = new ChainedListView();
			this.panel1.SuspendLayout();
			this.panelHeader.SuspendLayout();
			base.SuspendLayout();
			this.buttonNextYear.Image = Resources._108_14;
			this.buttonNextYear.Location = new Point(3, 3);
			this.buttonNextYear.Name = "buttonNextYear";
			this.buttonNextYear.Size = new Size(42, 32);
			this.buttonNextYear.TabIndex = 0;
			this.buttonNextYear.UseVisualStyleBackColor = true;
			this.buttonNextYear.Click += new EventHandler(this.buttonNextYear_Click);
			this.panel1.Anchor = AnchorStyles.None;
			this.panel1.Controls.Add(this.buttonNextYear);
			this.panel1.Controls.Add(this.textBoxYear);
			this.panel1.Controls.Add(this.buttonPreviousYear);
			this.panel1.Location = new Point(505, 4);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(207, 38);
			this.panel1.TabIndex = 3;
			this.textBoxYear.BorderStyle = BorderStyle.None;
			this.textBoxYear.Font = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.textBoxYear.Location = new Point(62, 11);
			this.textBoxYear.Name = "textBoxYear";
			this.textBoxYear.ReadOnly = true;
			this.textBoxYear.Size = new Size(79, 16);
			this.textBoxYear.TabIndex = 2;
			this.textBoxYear.Text = "2014";
			this.textBoxYear.TextAlign = HorizontalAlignment.Center;
			this.buttonPreviousYear.Image = Resources._110_15;
			this.buttonPreviousYear.Location = new Point(162, 3);
			this.buttonPreviousYear.Name = "buttonPreviousYear";
			this.buttonPreviousYear.Size = new Size(42, 32);
			this.buttonPreviousYear.TabIndex = 1;
			this.buttonPreviousYear.UseVisualStyleBackColor = true;
			this.buttonPreviousYear.Click += new EventHandler(this.buttonPreviousYear_Click);
			this.panelHeader.Controls.Add(this.panel1);
			this.panelHeader.Dock = DockStyle.Top;
			this.panelHeader.Location = new Point(0, 0);
			this.panelHeader.Name = "panelHeader";
			this.panelHeader.Size = new Size(1216, 47);
			this.panelHeader.TabIndex = 2;
			this.chainedListView1.BackColor = Color.White;
			this.chainedListView1.ChainLinkBackColor = Color.FromArgb(202, 204, 182);
			this.chainedListView1.ChainLinkSize = new Size(120, 30);
			this.chainedListView1.ChainOrientation = Orientation.Vertical;
			this.chainedListView1.ChainRootBackColor = Color.FromArgb(242, 240, 223);
			this.chainedListView1.ChainRootSize = new Size(120, 60);
			this.chainedListView1.Dock = DockStyle.Fill;
			this.chainedListView1.Location = new Point(0, 47);
			this.chainedListView1.Name = "chainedListView1";
			this.chainedListView1.Size = new Size(1216, 613);
			this.chainedListView1.Spacing = 10;
			this.chainedListView1.TabIndex = 0;
			this.chainedListView1.SubItemClicked += new ChainedListView.SubItemClickedHandler(this.chainedListView1_SubItemClicked);
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(1216, 660);
			base.Controls.Add(this.chainedListView1);
			base.Controls.Add(this.panelHeader);
			base.FormBorderStyle = FormBorderStyle.FixedSingle;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "WeedObservationPickerDialog";
			base.StartPosition = FormStartPosition.Manual;
			base.Deactivate += new EventHandler(this.WeedObservationPickerDialog_Deactivate);
			base.FormClosing += new FormClosingEventHandler(this.WeedObservationPickerDialog_FormClosing);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panelHeader.ResumeLayout(false);
			base.ResumeLayout(false);
		}

		/// <summary>
		/// Signature of the WeedObservationClicked event; the observation passed can be null.
		/// </summary>
		public delegate void WeedObservationClickedHandler(WeedObservation weedObservation);
	}
}
