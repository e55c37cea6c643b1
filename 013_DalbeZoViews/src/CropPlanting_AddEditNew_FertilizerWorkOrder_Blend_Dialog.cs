/*
 * Lets the user pick one fertilizer blend from the current farm's blends and enter its rate and
 * total quantity, then returns those values through the public blend object.
 * SetFieldWorkOrderBlend stores the app and the add-or-update mode, then calls RefreshData, which
 * shows whatever blend already holds, fills the rate unit list and rebuilds the blend list.
 * Picking an item in the list sets blend.BlendID through the parallel BlendIDs list. Add or Update
 * copies the entered fields into blend and closes the dialog with OK, but only once a blend has
 * been chosen.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CropRecordsClientDB;

namespace DalbeZo.Views
{
    /// <summary>
    /// Holds the chosen blend and its amounts for the caller to read after OK; an empty BlendID
    /// means no blend has been picked.
    /// </summary>
    public class FertilizerWorkOrder_Blend_Unsaved
    {
        public Guid BlendID = Guid.Empty;
        public double Rate = 0;
        public string RateUnit = "";
        public double TotalQuantityOfProduct = 0;
        public string TotalQuantityUnit = "";
    }
    public partial class CropPlanting_AddEditNew_FertilizerWorkOrder_Blend_Dialog : Form
    {
        /// <summary>
        /// Set while LoadBlends selects the current blend in code, so the selection handler ignores
        /// that change.
        /// </summary>
        bool inhibitevents = false;
        Guid _CropID = Guid.Empty;
        /// <summary>
        /// Runs parallel to the list view items: item i corresponds to BlendIDs[i], so LoadBlends
        /// clears and refills both together.
        /// </summary>
        List<Guid> BlendIDs = new List<Guid> ();
        bool _AddingNewBlend = false;
        CropRecordsApp _App = null;
        public FertilizerWorkOrder_Blend_Unsaved blend = new FertilizerWorkOrder_Blend_Unsaved ();

        public CropPlanting_AddEditNew_FertilizerWorkOrder_Blend_Dialog ()
        {
            StartPosition = FormStartPosition.CenterParent;
            InitializeComponent ();
        }

        /// <summary>
        /// Must run before the dialog is used, since RefreshData and LoadBlends dereference _App.
        /// </summary>
        public void SetFieldWorkOrderBlend (CropRecordsApp App, bool AddingNewBlend)
        {
            _App = App;
            _AddingNewBlend = AddingNewBlend;
            RefreshData ();
        }

        public void RefreshData ()
        {
            textBoxBlend.Text = "";
            if (blend.BlendID != Guid.Empty) 
            {
                Blend BlendRecord = new (_App.NavigationState.dbinfo, blend.BlendID);
                textBoxBlend.Text = BlendRecord.Description;
            }

            textBoxRate.Text = blend.Rate.ToString ();
            comboBoxRateUnit.Text = blend.RateUnit;
            textBoxTotalRequired.Text = blend.TotalQuantityOfProduct.ToString ();
            textBoxTotalQuantityUnit.Text = blend.TotalQuantityUnit.ToString ();

            comboBoxRateUnit.Items.Clear ();
            foreach (FertilizerRateUnit unit in Common.FertilizerRateUnits (_App.NavigationState.dbinfo))
            {
                comboBoxRateUnit.Items.Add (unit.Unit);
            }

            LoadBlends ();
            UpdateButtonStates ();
        }

        private void buttonCancel_Click (object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close ();
        }

        private void buttonAdd_Click (object sender, EventArgs e)
        {
            UpdateAndClose ();
        }

        private void buttonUpdate_Click (object sender, EventArgs e)
        {
            UpdateAndClose ();
        }

        private void UpdateAndClose ()
        {
            DBInfo dbinfo = _App.NavigationState.dbinfo;
            // With no blend chosen nothing is stored and the dialog stays open; UpdateButtonStates
            // also disables both buttons in that state.
            if (blend.BlendID != Guid.Empty) 
            {
                double rate = 0;
                // If parsing fails, rate stays 0, so text like "abc" is stored as a zero rate;
                // amount below behaves the same way.
                double.TryParse (textBoxRate.Text, out rate);
                blend.Rate = rate;
                blend.RateUnit = comboBoxRateUnit.Text;

                double amount = 0;
                double.TryParse (textBoxTotalRequired.Text, out amount);
                blend.TotalQuantityOfProduct = amount;
                blend.TotalQuantityUnit = textBoxTotalQuantityUnit.Text;

                DialogResult = DialogResult.OK;
                Close ();
            }
        }
    
        public void LoadBlends ()
        {
            listViewPickBlend.Items.Clear ();
            BlendIDs.Clear ();

            listViewPickBlend.SuspendLayout ();
            Farm_Desktop Farm = new Farm_Desktop (_App.NavigationState.dbinfo, _App.NavigationState.FarmID);
            foreach (Blend bln in Farm_Manager.Blends (Farm))
            {
                BlendIDs.Add (bln.BlendID);
                ListViewItem lvi = listViewPickBlend.Items.Add (bln.Description);
                // Preselects the blend already held in blend, for example when updating; clearing
                // first leaves only this item selected.
                if (blend.BlendID == bln.BlendID)
                {
                    inhibitevents = true;
                    listViewPickBlend.SelectedItems.Clear ();
                    lvi.Selected = true;
                    inhibitevents = false;
                }
            }

            listViewPickBlend.ResumeLayout ();
            listViewPickBlend.Focus();
        }

        private void listView1_SelectedIndexChanged (object sender, EventArgs e)
        {
            if (!inhibitevents)
            {
                // The event also fires when an item is deselected; in that case blend.BlendID
                // keeps its previous value.
                if (listViewPickBlend.SelectedItems.Count > 0)
                {
                    int index = listViewPickBlend.SelectedItems [0].Index;
                    blend.BlendID = BlendIDs [index];
                    textBoxBlend.Text = listViewPickBlend.Items [index].Text;
                }
                UpdateButtonStates ();
            }
        }

        private void UpdateButtonStates ()
        {
            // The mode decides which of the two overlapping buttons is shown, since both sit at
            // the same location.
            if (_AddingNewBlend)
            {
                buttonAdd.Visible = true;
                buttonUpdate.Visible = false;
                Text = "Add Blend";
            } else
            {
                buttonAdd.Visible = false;
                buttonUpdate.Visible = true;
                Text = "Update Blend";
            }
            if (blend.BlendID == Guid.Empty)
            {
                buttonAdd.Enabled = false;
                buttonUpdate.Enabled = false;
            } else
            {
                buttonAdd.Enabled = true;
                buttonUpdate.Enabled = true;
            }
        }
    }
}
