/*
 * Lists a crop planting's variable rate prescriptions, keeping the objects in a list in step with
 * the rows. Selecting a row sets SelectedPrescription and enables Add. Add closes with OK, and
 * Cancel clears the pick and closes with Cancel. The caller reads SelectedPrescription after
 * ShowDialog returns.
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
	/// Picks one of a crop planting's variable rate prescriptions to add to a work order (one
	/// already on another job moves over). SelectedPrescription is null until one is picked.
	/// </summary>
	public class CropPlanting_FertilizerWorkOrderEditor_AddExistingVR_Dialog : Form
	{
		private readonly List<VariableRatePrescription> prescriptions = new List<VariableRatePrescription>();
		private ListView listViewPrescriptions;
		private Button buttonAdd;
		private Button buttonCancel;

		public VariableRatePrescription SelectedPrescription { get; private set; }

		public CropPlanting_FertilizerWorkOrderEditor_AddExistingVR_Dialog()
		{
			StartPosition = FormStartPosition.CenterParent;
			InitializeComponent();
		}

		public void SetCropPlanting(CropRecordsApp App, CropPlanting cropPlanting)
		{
			listViewPrescriptions.Items.Clear();
			prescriptions.Clear();
			foreach (VariableRatePrescription prescription in CropPlantingManager.VariableRatePrescriptions(cropPlanting))
			{
				prescriptions.Add(prescription);
				ListViewItem item = listViewPrescriptions.Items.Add(prescription.Description);
				item.SubItems.Add(prescription.PrescriptionType);
				item.SubItems.Add(prescription.PrescriptionFileName);
			}
			// Add stays disabled until a row is selected.
			buttonAdd.Enabled = false;
		}

		private void listViewPrescriptions_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Deselecting clears the pick and disables Add again.
			SelectedPrescription = listViewPrescriptions.SelectedItems.Count > 0 ? prescriptions[listViewPrescriptions.SelectedItems[0].Index] : null;
			buttonAdd.Enabled = SelectedPrescription != null;
		}

		private void buttonAdd_Click(object sender, EventArgs e)
		{
			// A double click on the list also comes here; the OK result carries whatever
			// SelectedPrescription holds at that moment.
			DialogResult = DialogResult.OK;
			Close();
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			// Clearing on Cancel means the caller sees null even after a row had been selected.
			SelectedPrescription = null;
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void InitializeComponent()
		{
			listViewPrescriptions = new ListView();
			buttonAdd = new Button();
			buttonCancel = new Button();
			SuspendLayout();
			// 
			// listViewPrescriptions
			// 
			listViewPrescriptions.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			listViewPrescriptions.Columns.Add("Description", 250);
			listViewPrescriptions.Columns.Add("Type", 120);
			listViewPrescriptions.Columns.Add("File", 200);
			listViewPrescriptions.FullRowSelect = true;
			listViewPrescriptions.Location = new Point(0, 55);
			listViewPrescriptions.MultiSelect = false;
			listViewPrescriptions.Name = "listViewPrescriptions";
			listViewPrescriptions.Size = new Size(600, 300);
			listViewPrescriptions.TabIndex = 0;
			listViewPrescriptions.UseCompatibleStateImageBehavior = false;
			listViewPrescriptions.View = View.Details;
			listViewPrescriptions.SelectedIndexChanged += new EventHandler(listViewPrescriptions_SelectedIndexChanged);
			listViewPrescriptions.DoubleClick += new EventHandler(buttonAdd_Click);
			// 
			// buttonAdd
			// 
			buttonAdd.Image = Resources.plus1;
			buttonAdd.Location = new Point(12, 12);
			buttonAdd.Name = "buttonAdd";
			buttonAdd.Size = new Size(75, 34);
			buttonAdd.TabIndex = 1;
			buttonAdd.Text = "Add";
			buttonAdd.TextImageRelation = TextImageRelation.ImageBeforeText;
			buttonAdd.Click += new EventHandler(buttonAdd_Click);
			// 
			// buttonCancel
			// 
			buttonCancel.Image = Resources.cross;
			buttonCancel.Location = new Point(93, 12);
			buttonCancel.Name = "buttonCancel";
			buttonCancel.Size = new Size(75, 34);
			buttonCancel.TabIndex = 2;
			buttonCancel.Text = "Cancel";
			buttonCancel.TextImageRelation = TextImageRelation.ImageBeforeText;
			buttonCancel.Click += new EventHandler(buttonCancel_Click);
			// 
			// CropPlanting_FertilizerWorkOrderEditor_AddExistingVR_Dialog
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(600, 355);
			Controls.Add(listViewPrescriptions);
			Controls.Add(buttonAdd);
			Controls.Add(buttonCancel);
			Name = "CropPlanting_FertilizerWorkOrderEditor_AddExistingVR_Dialog";
			Text = "Add Existing Prescription";
			ResumeLayout(false);
		}
	}
}
