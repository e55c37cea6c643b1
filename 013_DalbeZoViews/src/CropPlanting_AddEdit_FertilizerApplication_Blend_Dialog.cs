/*
 * Lets the user choose one of the current farm's blends with a rate and rate unit, then saves it
 * as a new or edited field-operation blend record. SetFieldOperationBlend stores the app and IDs
 * and calls RefreshData, which loads any existing record, fills the rate-unit list and rebuilds
 * the blend list through LoadBlends. Choosing a list item sets _BlendID through the BlendIDs list,
 * which runs in step with the list items. UpdateButtonStates shows Add or Update by whether a
 * record ID was given. SetFieldOperationBlend must run before the form is used, since every
 * handler reads _App.
 */
using System;
using System.Windows.Forms;

namespace DalbeZo.Views
{
    public partial class CropPlanting_AddEdit_FertilizerApplication_Blend_Dialog : Form
    {
        public CropPlanting_AddEdit_FertilizerApplication_Blend_Dialog()
        {
            this.StartPosition = FormStartPosition.CenterParent;
            InitializeComponent();
        }
        /// <summary>
        /// Set while LoadBlends selects an item in code, so listView1_SelectedIndexChanged ignores
        /// that selection.
        /// </summary>
        private bool inhibitevents;
        private CropRecordsApp _App;

        public void SetFieldOperationBlend(CropRecordsApp App, System.Guid FieldOperationID, System.Guid FieldOperationBlendID, System.Guid FarmContactID)
        {
            _App = App;
            _FieldOperationID = FieldOperationID;
            _FarmContactID = FarmContactID;
            _FieldOperationBlendID = FieldOperationBlendID;
            RefreshData();
        }

        public void RefreshData()
        {
            if (_FieldOperationBlendID != System.Guid.Empty)
            {
                CropRecordsClientDB.FieldOperationBlend fieldOperationBlend = new CropRecordsClientDB.FieldOperationBlend(_App.NavigationState.dbinfo, _FieldOperationBlendID);
                this.textBoxBlend.Text = fieldOperationBlend.Blend.Description;
                this.textBoxRate.Text = fieldOperationBlend.Rate.ToString();
                this.comboBoxRateUnit.Text = fieldOperationBlend.RateUnit;
                // Keeping the stored blend ID lets LoadBlends preselect the matching list item.
                _BlendID = fieldOperationBlend.BlendID;
            }
            else
            {
                this.textBoxBlend.Text = "";
                this.textBoxRate.Text = "0";
                this.comboBoxRateUnit.Text = "";
            }

            comboBoxRateUnit.Items.Clear();
            foreach (CropRecordsClientDB.FertilizerRateUnit rateUnit in CropRecordsClientDB.Common.FertilizerRateUnits(_App.NavigationState.dbinfo))
            {
                comboBoxRateUnit.Items.Add(rateUnit.Unit);
            }

            // Runs after _BlendID is set above, so the saved blend comes up selected; the button
            // states then reflect that selection.
            LoadBlends();
            UpdateButtonStates();
        }
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Writes a new record only when a blend is picked, no record ID was given and a field
        /// operation ID exists; in every other case the dialog still closes with OK without saving.
        /// </summary>
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            CropRecordsClientDB.DBInfo dbinfo = _App.NavigationState.dbinfo;
            //Write Blend Record to Database
            if (_BlendID != System.Guid.Empty)
            {
                if (_FieldOperationBlendID == System.Guid.Empty) //Add
                {
                    if (_FieldOperationID != System.Guid.Empty)
                    {
                        CropRecordsClientDB.FieldOperation fieldOperation = new CropRecordsClientDB.FieldOperation(dbinfo, _FieldOperationID);
                        CropRecordsClientDB.FieldOperationBlend fieldOperationBlend = new CropRecordsClientDB.FieldOperationBlend(_App.NavigationState.dbinfo);
                        fieldOperationBlend.FieldOperationID = fieldOperation.FieldOperationID;
                        fieldOperationBlend.FieldWorkOrderBlendID = System.Guid.Empty;
                        fieldOperationBlend.BlendID = _BlendID;
                        // Rate falls back to 0 for empty text, and TryParse also leaves 0 on
                        // unparsable text, so "abc" is saved as 0 while "2.5" is saved as 2.5
                        // under a culture that uses a dot decimal.
                        double Rate = 0;
                        if (this.textBoxRate.Text != "")
                        {
                            double.TryParse(this.textBoxRate.Text, out Rate);
                        }
                        fieldOperationBlend.Rate = Rate;
                        fieldOperationBlend.RateUnit = this.comboBoxRateUnit.Text;
                        fieldOperationBlend.Save();
                    }
                }
            }
            // OK is returned whether or not a record was saved.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Reloads the existing record by its ID and overwrites only its blend, rate and unit,
        /// leaving its other fields as loaded; the rate follows the same 0 fallback as in
        /// buttonAdd_Click.
        /// </summary>
        private void buttonUpdate_Click(object sender, EventArgs e)
        {
            CropRecordsClientDB.DBInfo dbinfo = _App.NavigationState.dbinfo;

            if (_BlendID != System.Guid.Empty)
            {
                if (_FieldOperationBlendID != System.Guid.Empty) //Update
                {
                    CropRecordsClientDB.FieldOperationBlend fieldOperationBlend = new CropRecordsClientDB.FieldOperationBlend(_App.NavigationState.dbinfo, _FieldOperationBlendID);
                    fieldOperationBlend.BlendID = _BlendID;
                    double Rate = 0;
                    if (this.textBoxRate.Text != "")
                    {
                        double.TryParse(this.textBoxRate.Text, out Rate);
                    }
                    fieldOperationBlend.Rate = Rate;
                    fieldOperationBlend.RateUnit = comboBoxRateUnit.Text;
                    fieldOperationBlend.Save();
                }
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Item i of the list view and BlendIDs[i] always describe the same blend, because both are
        /// cleared and then appended to together in one loop; the selection handler relies on this.
        /// </summary>
        public void LoadBlends()
        {
            this.listViewPickFertilizer.Items.Clear();
            BlendIDs.Clear();
            this.listViewPickFertilizer.SuspendLayout();
            System.Guid FarmID = _App.NavigationState.FarmID;
            foreach (CropRecordsClientDB.Blend blend in CropRecordsClientDB.Farm_Manager.Blends(new CropRecordsClientDB.Farm_Desktop(_App.NavigationState.dbinfo, FarmID)))
            {
                BlendIDs.Add(blend.BlendID);

                ListViewItem Item = listViewPickFertilizer.Items.Add(blend.Description);
                // Clearing the other selections first leaves only the matching blend selected,
                // while inhibitevents keeps this from overwriting _BlendID and textBoxBlend.
                if (this._BlendID == blend.BlendID)
                {
                    inhibitevents = true;
                    listViewPickFertilizer.SelectedItems.Clear();
                    Item.Selected = true;
                    inhibitevents = false;
                }
            }
            this.listViewPickFertilizer.ResumeLayout();
            this.listViewPickFertilizer.Focus();
        }
        /// <summary>
        /// Maps the first selected item's index into BlendIDs. If nothing is selected, _BlendID
        /// keeps its last value, so the buttons stay enabled after a deselect.
        /// </summary>
        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (inhibitevents == false)
            {
                if (this.listViewPickFertilizer.SelectedItems.Count > 0)
                {
                    int index = this.listViewPickFertilizer.SelectedItems[0].Index;
                    _BlendID = BlendIDs[index];
                    this.textBoxBlend.Text = listViewPickFertilizer.Items[index].Text;
                }
                UpdateButtonStates();
            }
        }
        /// <summary>
        /// Mode comes from the record ID and enabling from the blend ID: an empty record ID with a
        /// chosen blend shows an enabled Add and sets the title to "Add Blend", while any given
        /// record ID shows Update instead.
        /// </summary>
        private void UpdateButtonStates()
        {
            if (this._FieldOperationBlendID == System.Guid.Empty)
            {
                this.buttonAdd.Visible = true;
                this.buttonUpdate.Visible = false;
                this.Text = "Add Blend";
            }
            else
            {
                this.buttonAdd.Visible = false;
                this.buttonUpdate.Visible = true;
                this.Text = "Update Blend";
            }

            if (this._BlendID == System.Guid.Empty)
            {
                this.buttonAdd.Enabled = false;
                this.buttonUpdate.Enabled = false;
            }
            else
            {
                this.buttonAdd.Enabled = true;
                this.buttonUpdate.Enabled = true;
            }
        }
    }
}
