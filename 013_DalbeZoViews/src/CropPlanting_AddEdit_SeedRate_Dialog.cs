/*
 * An abstract seed rate dialog with two subclasses: one for a field work order's seed rate and one
 * for a field operation's seed rate. Each subclass's setter loads or creates its rate record,
 * copies the record's variety ID into _CropPlantingVarietyID, then calls ShowRate. ShowRate fills
 * the boxes and lists the crop planting's varieties. Picking a variety updates
 * _CropPlantingVarietyID. Add or Update looks that ID up in varieties and passes the match to the
 * subclass's SaveRate, which copies the values to its record and saves it before the dialog closes
 * with OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CropRecordsClientDB;
using DalbeZo.Properties;

namespace DalbeZo.Views
{
	/// <summary>
	/// Adds or edits one seed rate: the variety is picked from the crop planting's varieties, with
	/// a rate and a seed rate unit. Add and Update share one spot, as in the fertilizer dialogs;
	/// either one saves the record and closes with OK.
	/// </summary>
	public abstract class CropPlanting_AddEdit_SeedRate_Dialog : Form
	{
		/// <summary>
		/// The subclass must set this before ShowRate runs, because ShowRate reads its navigation
		/// state.
		/// </summary>
		protected CropRecordsApp _App;
		/// <summary>
		/// Guid.Empty until a variety is loaded from the record or picked; while it is empty, Add
		/// and Update are disabled.
		/// </summary>
		protected Guid _CropPlantingVarietyID = Guid.Empty;
		private bool _AddingNew;
		private bool inhibitevents;
		/// <summary>
		/// Parallel to listViewPickVariety's items, so an item's index is also its index here.
		/// </summary>
		private readonly List<CropPlantingVariety> varieties = new List<CropPlantingVariety>();

		private TextBox textBoxVariety;
		private TextBox textBoxRate;
		private ComboBox comboBoxRateUnit;
		private Label labelRate;
		private Label labelRateUnit;
		private Label labelPickVariety;
		private ListView listViewPickVariety;
		private Button buttonAdd;
		private Button buttonUpdate;
		private Button buttonCancel;

		protected CropPlanting_AddEdit_SeedRate_Dialog()
		{
			StartPosition = FormStartPosition.CenterParent;
			InitializeComponent();
		}

		/// <summary>
		/// Fills the form from the stored rate (or the defaults of a new one) and lists the crop
		/// planting's varieties.
		/// </summary>
		protected void ShowRate(Guid cropPlantingID, bool addingNew, string varietyName, double rate, string rateUnit)
		{
			var dbinfo = _App.NavigationState.dbinfo;
			_AddingNew = addingNew;
			textBoxVariety.Text = varietyName;
			textBoxRate.Text = rate.ToString();
			comboBoxRateUnit.Text = rateUnit;
			comboBoxRateUnit.Items.Clear();
			foreach (SeedRateUnit unit in Common.SeedRateUnits(dbinfo))
			{
				comboBoxRateUnit.Items.Add(unit.Unit);
			}

			listViewPickVariety.Items.Clear();
			varieties.Clear();
			// The varieties listed belong to the crop planting of the work order or operation, in
			// the order CropPlantingManager.Varieties returns them.
			foreach (CropPlantingVariety variety in CropPlantingManager.Varieties(new CropPlanting(dbinfo, cropPlantingID)))
			{
				varieties.Add(variety);
				ListViewItem item = listViewPickVariety.Items.Add(variety.CropAndVarietyPlantedString);
				// If no listed variety matches the stored ID, nothing is preselected and
				// _CropPlantingVarietyID keeps that ID.
				if (variety.CropPlantingVarietyID == _CropPlantingVarietyID)
				{
					inhibitevents = true;
					item.Selected = true;
					inhibitevents = false;
				}
			}
			UpdateButtonStates();
		}

		/// <summary>
		/// Writes the picked variety, rate and unit to the record and saves it.
		/// </summary>
		protected abstract void SaveRate(CropPlantingVariety variety, double rate, string rateUnit);

		private void buttonAddOrUpdate_Click(object sender, EventArgs e)
		{
			// Find returns null when the ID matches no listed variety, for example when none has
			// been picked. The click then does nothing and the dialog stays open.
			CropPlantingVariety variety = varieties.Find(v => v.CropPlantingVarietyID == _CropPlantingVarietyID);
			if (variety != null)
			{
				// A rate that does not parse becomes 0.
				double.TryParse(textBoxRate.Text, out double rate);
				SaveRate(variety, rate, comboBoxRateUnit.Text);
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void listViewPickVariety_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Clicking empty space clears the selection; the last picked variety and the button
			// states are kept.
			if (!inhibitevents && listViewPickVariety.SelectedItems.Count > 0)
			{
				int index = listViewPickVariety.SelectedItems[0].Index;
				_CropPlantingVarietyID = varieties[index].CropPlantingVarietyID;
				textBoxVariety.Text = listViewPickVariety.Items[index].Text;
				UpdateButtonStates();
			}
		}

		private void UpdateButtonStates()
		{
			buttonAdd.Visible = _AddingNew;
			buttonUpdate.Visible = !_AddingNew;
			Text = _AddingNew ? "Add Seed Rate" : "Update Seed Rate";
			buttonAdd.Enabled = buttonUpdate.Enabled = _CropPlantingVarietyID != Guid.Empty;
		}

		private void InitializeComponent()
		{
			textBoxVariety = new TextBox();
			textBoxRate = new TextBox();
			comboBoxRateUnit = new ComboBox();
			labelRate = new Label();
			labelRateUnit = new Label();
			labelPickVariety = new Label();
			listViewPickVariety = new ListView();
			buttonAdd = new Button();
			buttonUpdate = new Button();
			buttonCancel = new Button();
			SuspendLayout();
			// 
			// textBoxVariety
			// 
			textBoxVariety.Location = new Point(24, 13);
			textBoxVariety.Name = "textBoxVariety";
			textBoxVariety.ReadOnly = true;
			textBoxVariety.Size = new Size(357, 20);
			textBoxVariety.TabIndex = 0;
			// 
			// labelRate
			// 
			labelRate.AutoSize = true;
			labelRate.Location = new Point(21, 45);
			labelRate.Name = "labelRate";
			labelRate.Text = "Seed Rate";
			// 
			// textBoxRate
			// 
			textBoxRate.Location = new Point(99, 42);
			textBoxRate.Name = "textBoxRate";
			textBoxRate.Size = new Size(100, 20);
			textBoxRate.TabIndex = 1;
			// 
			// labelRateUnit
			// 
			labelRateUnit.AutoSize = true;
			labelRateUnit.Location = new Point(205, 45);
			labelRateUnit.Name = "labelRateUnit";
			labelRateUnit.Text = "Rate Unit";
			// 
			// comboBoxRateUnit
			// 
			comboBoxRateUnit.FormattingEnabled = true;
			comboBoxRateUnit.Location = new Point(273, 42);
			comboBoxRateUnit.Name = "comboBoxRateUnit";
			comboBoxRateUnit.Size = new Size(121, 21);
			comboBoxRateUnit.TabIndex = 2;
			// 
			// labelPickVariety
			// 
			labelPickVariety.AutoSize = true;
			labelPickVariety.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			labelPickVariety.Location = new Point(3, 80);
			labelPickVariety.Name = "labelPickVariety";
			labelPickVariety.Text = "Pick Variety";
			// 
			// listViewPickVariety
			// 
			listViewPickVariety.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			listViewPickVariety.Location = new Point(0, 100);
			listViewPickVariety.MultiSelect = false;
			listViewPickVariety.Name = "listViewPickVariety";
			listViewPickVariety.Size = new Size(640, 260);
			listViewPickVariety.TabIndex = 3;
			listViewPickVariety.UseCompatibleStateImageBehavior = false;
			listViewPickVariety.View = View.List;
			listViewPickVariety.SelectedIndexChanged += new EventHandler(listViewPickVariety_SelectedIndexChanged);
			// 
			// buttonAdd
			// 
			buttonAdd.Image = Resources.plus1;
			buttonAdd.Location = new Point(461, 13);
			buttonAdd.Name = "buttonAdd";
			buttonAdd.Size = new Size(75, 34);
			buttonAdd.TabIndex = 4;
			buttonAdd.Text = "Add";
			buttonAdd.TextImageRelation = TextImageRelation.ImageBeforeText;
			buttonAdd.Click += new EventHandler(buttonAddOrUpdate_Click);
			// 
			// buttonUpdate
			// 
			buttonUpdate.Image = Resources.disk;
			buttonUpdate.Location = new Point(461, 13);
			buttonUpdate.Name = "buttonUpdate";
			buttonUpdate.Size = new Size(75, 34);
			buttonUpdate.TabIndex = 4;
			buttonUpdate.Text = "Update";
			buttonUpdate.TextImageRelation = TextImageRelation.ImageBeforeText;
			buttonUpdate.Click += new EventHandler(buttonAddOrUpdate_Click);
			// 
			// buttonCancel
			// 
			buttonCancel.Image = Resources.cross;
			buttonCancel.Location = new Point(542, 13);
			buttonCancel.Name = "buttonCancel";
			buttonCancel.Size = new Size(75, 34);
			buttonCancel.TabIndex = 5;
			buttonCancel.Text = "Cancel";
			buttonCancel.TextImageRelation = TextImageRelation.ImageBeforeText;
			buttonCancel.Click += new EventHandler(buttonCancel_Click);
			// 
			// CropPlanting_AddEdit_SeedRate_Dialog
			// 
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(640, 360);
			Controls.Add(textBoxVariety);
			Controls.Add(labelRate);
			Controls.Add(textBoxRate);
			Controls.Add(labelRateUnit);
			Controls.Add(comboBoxRateUnit);
			Controls.Add(labelPickVariety);
			Controls.Add(listViewPickVariety);
			Controls.Add(buttonAdd);
			Controls.Add(buttonUpdate);
			Controls.Add(buttonCancel);
			Name = "CropPlanting_AddEdit_SeedRate_Dialog";
			ResumeLayout(false);
			PerformLayout();
		}
	}

	/// <summary>
	/// A seed work order's rate. Pass Guid.Empty as the rate ID to add one; the total required is
	/// the rate times the work order's acres, in the rate's own unit.
	/// </summary>
	public class CropPlanting_AddEdit_FieldWorkOrderSeedRate : CropPlanting_AddEdit_SeedRate_Dialog
	{
		private FieldWorkOrderSeedRate seedrate;
		private FieldWorkOrder fieldworkorder;

		public void SetSeedWorderRate(CropRecordsApp App, Guid FieldWorkOrderID, Guid FieldWorkOrderSeedRateID)
		{
			_App = App;
			var dbinfo = App.NavigationState.dbinfo;
			fieldworkorder = new FieldWorkOrder(dbinfo, FieldWorkOrderID);
			// A new record gets only its parent work order ID here; its other values are its
			// defaults, which the form then shows.
			seedrate = FieldWorkOrderSeedRateID == Guid.Empty
				? new FieldWorkOrderSeedRate(dbinfo) { FieldWorkOrderID = FieldWorkOrderID }
				: new FieldWorkOrderSeedRate(dbinfo, FieldWorkOrderSeedRateID);
			_CropPlantingVarietyID = seedrate.CropPlantingVarietyID;
			ShowRate(fieldworkorder.CropPlantingID, FieldWorkOrderSeedRateID == Guid.Empty, seedrate.CropVarietyName, seedrate.Rate, seedrate.RateUnit);
		}

		protected override void SaveRate(CropPlantingVariety variety, double rate, string rateUnit)
		{
			seedrate.CropPlantingVarietyID = variety.CropPlantingVarietyID;
			seedrate.CropVarietyID = variety.CropVarietyID;
			seedrate.CropVarietyName = variety.CropAndVarietyPlantedString;
			seedrate.Rate = rate;
			seedrate.RateUnit = rateUnit;
			// Example: a rate of 30 on a 40-acre work order gives 1200. If the rate or the acres
			// are zero or below, the total is 0.
			seedrate.TotalRequired = (rate > 0 && fieldworkorder.Acres > 0) ? rate * fieldworkorder.Acres : 0;
			// The total's unit is parsed from the rate unit text, so an unrecognized typed unit
			// depends on what ParseUnit returns.
			seedrate.TotalRequiredUnit = RateUnitStrings.ParseUnit(rateUnit);
			seedrate.Save();
		}
	}

	/// <summary>
	/// A seed application's rate. Pass Guid.Empty as the rate ID to add one.
	/// </summary>
	public class CropPlanting_AddEdit_FieldOperationSeedRate : CropPlanting_AddEdit_SeedRate_Dialog
	{
		private FieldOperationSeedRate seedrate;

		public void SetFieldOperationSeedRate(CropRecordsApp App, Guid FieldOperationID, Guid FieldOperationSeedRateID)
		{
			_App = App;
			var dbinfo = App.NavigationState.dbinfo;
			FieldOperation fieldoperation = new FieldOperation(dbinfo, FieldOperationID);
			seedrate = FieldOperationSeedRateID == Guid.Empty
				? new FieldOperationSeedRate(dbinfo) { FieldOperationID = FieldOperationID }
				: new FieldOperationSeedRate(dbinfo, FieldOperationSeedRateID);
			_CropPlantingVarietyID = seedrate.CropPlantingVarietyID;
			ShowRate(fieldoperation.CropPlantingID, FieldOperationSeedRateID == Guid.Empty, seedrate.CropVarietyName, seedrate.Rate, seedrate.RateUnit);
		}

		protected override void SaveRate(CropPlantingVariety variety, double rate, string rateUnit)
		{
			seedrate.CropPlantingVarietyID = variety.CropPlantingVarietyID;
			seedrate.CropVarietyID = variety.CropVarietyID;
			seedrate.CropVarietyName = variety.CropAndVarietyPlantedString;
			seedrate.Rate = rate;
			seedrate.RateUnit = rateUnit;
			// Unlike the work order rate, no total is worked out here; only the variety, rate and
			// unit are stored.
			seedrate.Save();
		}
	}
}
