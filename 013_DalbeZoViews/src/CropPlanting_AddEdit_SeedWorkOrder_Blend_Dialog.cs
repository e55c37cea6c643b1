/*
 * Lets the user pick one of the current farm's blends and link it, with a rate and a total
 * quantity, to a field work order, either by creating a new link record or by editing an existing
 * one. The caller hands over the app and the IDs through SetFieldWorkOrderBlend, which runs
 * RefreshData to fill the fields, load the rate units and blend list, and set the buttons. Picking
 * a list row records the blend ID through a list kept parallel to the rows. Add or Update saves
 * the record and closes the dialog with OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using CropRecordsClientDB;

namespace DalbeZo.Views
{
    public partial class CropPlanting_AddEdit_SeedWorkOrder_Blend_Dialog : Form
    {
        Guid _CropID = Guid.Empty;
        Guid _FieldWorkOrderID = Guid.Empty;
        /// <summary>
        /// Guid.Empty means add mode; any other value means the dialog edits that existing record.
        /// UpdateButtonStates and both save handlers check this.
        /// </summary>
        Guid _FieldWorkOrderBlendID = Guid.Empty;
        /// <summary>
        /// Comes from the loaded record or from a list selection; while it is empty, both save
        /// buttons are disabled.
        /// </summary>
        Guid _BlendID = Guid.Empty;
        /// <summary>
        /// Set while LoadBlends preselects a row, so the selection handler does not run during
        /// loading.
        /// </summary>
        bool inhibitevents = false;
        CropRecordsApp _App = null;
        /// <summary>
        /// Holds blend IDs in the same order as the list view rows, so a row index finds its blend.
        /// </summary>
        List<Guid> BlendIDs = new List<Guid>();

        public CropPlanting_AddEdit_SeedWorkOrder_Blend_Dialog()
        {
            StartPosition = FormStartPosition.CenterParent;
            InitializeComponent();
        }
        /// <summary>
        /// Must run before the dialog is used, because every load and save reads the database info
        /// through _App.
        /// </summary>
        public void SetFieldWorkOrderBlend(CropRecordsApp App, Guid FieldWorkOrderID, Guid FieldWorkOrderBlendID)
        {
            _App = App;
            _FieldWorkOrderID = FieldWorkOrderID;
            _FieldWorkOrderBlendID = FieldWorkOrderBlendID;

            RefreshData();
        }
        public void RefreshData()
        {
            if (_FieldWorkOrderBlendID != Guid.Empty)
            {
                FieldWorkOrderBlend fwob = new FieldWorkOrderBlend(_App.NavigationState.dbinfo, _FieldWorkOrderBlendID);
                textBoxBlend.Text = fwob.Blend.Description;
                textBoxRate.Text = fwob.Rate.ToString();
                comboBoxRateUnit.Text = fwob.RateUnit;
                textBoxTotalRequired.Text = fwob.TotalQuantityOfProduct.ToString();
                textBoxTotalQuantityUnit.Text = fwob.TotalQuantityUnit.ToString();
                _BlendID = fwob.BlendID;
            }
            else
            {
                textBoxBlend.Text = "";
                textBoxRate.Text = "0";
                comboBoxRateUnit.Text = "";
                textBoxTotalRequired.Text = "0";
                textBoxTotalQuantityUnit.Text = "";
            }
            // Items are cleared first so repeated refreshes do not add duplicate units.
            comboBoxRateUnit.Items.Clear();
            List<FertilizerRateUnit> rateUnits = Common.FertilizerRateUnits(_App.NavigationState.dbinfo);
            foreach (FertilizerRateUnit r in rateUnits)
            {
                comboBoxRateUnit.Items.Add(r.Unit);
            }
            LoadBlends();
            UpdateButtonStates();
        }
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            DBInfo dbinfo = _App.NavigationState.dbinfo;

            // Saves only in add mode, with a blend picked and a work order known; in any other
            // case the dialog still closes with OK without saving anything.
            if (_BlendID != Guid.Empty && _FieldWorkOrderBlendID == Guid.Empty && _FieldWorkOrderID != Guid.Empty)
            {
                FieldWorkOrder fwo = new FieldWorkOrder(dbinfo, _FieldWorkOrderID);

                FieldWorkOrderBlend fwob = new FieldWorkOrderBlend(_App.NavigationState.dbinfo);
                fwob.FieldWorkOrderID = fwo.FieldWorkOrderID;
                fwob.BlendID = _BlendID;

                double rate = 0;
                // TryParse sets rate to 0 when parsing fails, so "abc" is stored as 0, the same as
                // an empty box.
                if (textBoxRate.Text != "") double.TryParse(textBoxRate.Text, out rate);
                fwob.Rate = rate;
                fwob.RateUnit = comboBoxRateUnit.Text;

                double totalrequired = 0;
                if (textBoxTotalRequired.Text != "") double.TryParse(textBoxTotalRequired.Text, out totalrequired);
                fwob.TotalQuantityOfProduct = totalrequired;
                fwob.TotalQuantityUnit = textBoxTotalQuantityUnit.Text;

                fwob.Save();

                // Linking a blend flags the parent work order as a fertilizer work order; the
                // order is saved again only when the flag changes.
                if (fwo.IsFertilizerWorkOrder == false)
                {
                    fwo.IsFertilizerWorkOrder = true;
                    fwo.Save();
                }
            }
            DialogResult = DialogResult.OK;
            Close();
        }
        private void buttonUpdate_Click(object sender, EventArgs e)
        {
            DBInfo dbinfo = _App.NavigationState.dbinfo;
            // Reloads the existing record and overwrites its blend, rate and quantity fields from
            // the form.
            if (_BlendID != Guid.Empty && _FieldWorkOrderBlendID != Guid.Empty && _FieldWorkOrderID != Guid.Empty)
            {
                FieldWorkOrderBlend fwob = new FieldWorkOrderBlend(_App.NavigationState.dbinfo, _FieldWorkOrderBlendID);
                fwob.BlendID = _BlendID;

                double rate = 0;
                if (textBoxRate.Text != "") double.TryParse(textBoxRate.Text, out rate);
                fwob.Rate = rate;
                fwob.RateUnit = comboBoxRateUnit.Text;

                double totalrequired = 0;
                if (textBoxTotalRequired.Text != "") double.TryParse(textBoxTotalRequired.Text, out totalrequired);
                fwob.TotalQuantityOfProduct = totalrequired;
                fwob.TotalQuantityUnit = textBoxTotalQuantityUnit.Text;
                
                fwob.Save();
            }
            DialogResult = DialogResult.OK;
            Close();
        }
        public void LoadBlends()
        {
            // Both collections are cleared together so that row indices stay aligned with
            // BlendIDs.
            listViewPickFertilizer.Items.Clear();
            BlendIDs.Clear();
            listViewPickFertilizer.SuspendLayout();
            Guid GrowerID = _App.NavigationState.FarmID;
            Farm_Desktop fd = new Farm_Desktop(_App.NavigationState.dbinfo, GrowerID);
            List<Blend> blends = Farm_Manager.Blends(fd);

            foreach (Blend b in blends)
            {
                BlendIDs.Add(b.BlendID);
                ListViewItem lvi = listViewPickFertilizer.Items.Add(b.Description);
                // Preselects the row of the current blend. The flag stops the handler from
                // rewriting _BlendID and the text box while the list is filled.
                if (_BlendID == b.BlendID)
                {
                    inhibitevents = true;
                    listViewPickFertilizer.SelectedItems.Clear();
                    lvi.Selected = true;
                    inhibitevents = false;
                }
            }
            listViewPickFertilizer.ResumeLayout();
            listViewPickFertilizer.Focus();
        }

        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (inhibitevents == false)
            {
                if (listViewPickFertilizer.SelectedItems.Count > 0)
                {
                    // The first selected row's index maps into BlendIDs; for example, the third
                    // row gives BlendIDs[2].
                    int index = listViewPickFertilizer.SelectedItems[0].Index;
                    _BlendID = BlendIDs[index];

                    textBoxBlend.Text = listViewPickFertilizer.Items[index].Text;
                }
                // Also runs when the selection is cleared; _BlendID then keeps its last value, so
                // the buttons stay enabled.
                UpdateButtonStates();
            }
        }
        private void UpdateButtonStates()
        {
            // Only one of Add and Update is visible at a time; they share the same spot on the
            // form.
            if (_FieldWorkOrderBlendID == Guid.Empty)
            {
                buttonAdd.Visible = true;
                buttonUpdate.Visible = false;
                this.Text = "Add Blend";
            }
            else
            {
                buttonAdd.Visible = false;
                buttonUpdate.Visible = true;
                this.Text = "Update Blend";
            }
            if (_BlendID == Guid.Empty)
            {
                buttonAdd.Enabled = false;
                buttonUpdate.Enabled = false;
            }
            else
            {
                buttonAdd.Enabled = true;
                buttonUpdate.Enabled = true;
            }
        }
    }
}
