/*
 * Runs a dialog that picks a fertilizer for a work order and records its rate and total quantity
 * in the public fertilizer object. The caller may preset that object, then must call
 * SetFieldWorkOrderFertilizer, which stores the app, acres and mode and runs RefreshData to fill
 * the unit lists, show saved values, list fertilizers and set the buttons. Picking a list item
 * writes its ID into the object. Editing the rate or either unit recomputes the total-required
 * text through FertilizerConversionHelper, using _Acres. Add or Update copies the text fields into
 * the object and closes with OK, but only once a fertilizer ID is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using CropRecordsClientDB;
using DalbeZo.Helper;

namespace DalbeZo.Views
{
    public partial class CropPlanting_AddEditNew_FertilizerWorkOrder_Fertilizer_Dialog : Form
    {
        /// <summary>
        /// Set while LoadFertilizers selects the saved item in code, so
        /// listView1_SelectedIndexChanged skips that selection.
        /// </summary>
        bool inhibitevents = false;
        bool _AddingNewFertilizer = false;
        Guid _CropID = Guid.Empty;
        /// <summary>
        /// Runs parallel to the list view items: entry i holds the ID of item i, so both are
        /// cleared and filled together.
        /// </summary>
        List<Guid> FertilizerIDs = new List<Guid>();
        CropRecordsApp _App;
        /// <summary>
        /// Area passed to CalculateTotalRequired whenever a total is recomputed; it stays 0 unless
        /// SetFieldWorkOrderFertilizer gets a value.
        /// </summary>
        double _Acres = 0;

        /// <summary>
        /// Serves as both input and output: preset values are shown by LoadData and
        /// LoadFertilizers, and UpdateAndClose writes the entered values back here.
        /// </summary>
        public FieldWorkOrder_Fertilizer_Unsaved fertilizer = new FieldWorkOrder_Fertilizer_Unsaved();

        public CropPlanting_AddEditNew_FertilizerWorkOrder_Fertilizer_Dialog()
        {
            this.StartPosition = FormStartPosition.CenterParent;
            InitializeComponent();
        }

        /// <summary>
        /// Must run before the dialog is used, because every loader and handler dereferences _App,
        /// which is null until set here.
        /// </summary>
        public void SetFieldWorkOrderFertilizer(CropRecordsApp App, bool AddingNewFertilizer, double Acres = 0)
        {
            _Acres = Acres;
            _App = App;
            _AddingNewFertilizer = AddingNewFertilizer;
            RefreshData();
        }

        public void RefreshData()
        {
            // LoadData runs after the rate-unit items are refilled, so any saved rate unit is
            // matched against the rebuilt list.
            comboBoxRateUnit.Items.Clear();
            // The rate units are listed as plain strings, so the saved rate unit and the
            // conversion helper match them by text.
            foreach (FertilizerRateUnit unit in Common.FertilizerRateUnits(_App.NavigationState.dbinfo))
            {
                comboBoxRateUnit.Items.Add(unit.Unit);
            }
            LoadData();
            LoadFertilizers();
            UpdateButtonStates();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            UpdateAndClose();
        }

        private void buttonUpdate_Click(object sender, EventArgs e)
        {
            UpdateAndClose();
        }

        private void UpdateAndClose()
        {
            DBInfo dbinfo = _App.NavigationState.dbinfo;

            // With no fertilizer chosen the click does nothing and the dialog stays open.
            if (fertilizer.FertilizerID != Guid.Empty) // Ensure a fertilizer is selected
            {
                // Store the Rate and Rate Unit

                double.TryParse(textBoxRate.Text, out double rate);

                // A failed parse leaves rate at 0, so empty or non-numeric text is stored as 0
                // rather than throwing.
                fertilizer.Rate = rate;
                fertilizer.RateUnit = comboBoxRateUnit.Text;

                // Store the Total Required and Total Quantity Unit
                double.TryParse(textBoxTotalRequired.Text, out double totalrequired);
                fertilizer.TotalQuantityOfProduct = totalrequired;
                
                // While the total-unit box still shows the "Select a unit" text, the stored unit
                // comes from the rate unit text via RateUnitStrings.ParseUnit instead of that
                // text.
                if (comboBoxTotalQuantityUnit.Text == "Select a unit")
                {
                    fertilizer.TotalQuantityUnit = RateUnitStrings.ParseUnit(comboBoxRateUnit.Text);
                }
                else
                {
                    fertilizer.TotalQuantityUnit = comboBoxTotalQuantityUnit.Text;
                }

                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        public void LoadFertilizers()
        {
            // Both lists are cleared together so that the item indexes keep lining up with
            // FertilizerIDs.
            this.listViewPickFertilizer.Items.Clear();
            this.FertilizerIDs.Clear();
            this.listViewPickFertilizer.SuspendLayout();

            DBInfo dbinfo = _App.NavigationState.dbinfo;
            foreach (Fertilizer fert in Common.Fertilizers(dbinfo))
            {
                FertilizerIDs.Add(fert.FertilizerID);
                ListViewItem lvi = listViewPickFertilizer.Items.Add(fert.FertilizerName);

                // Selects the item matching the fertilizer already chosen, clearing any other
                // selection first so at most one item is selected.
                if (fertilizer.FertilizerID == fert.FertilizerID)
                {
                    inhibitevents = true;
                    listViewPickFertilizer.SelectedItems.Clear();
                    lvi.Selected = true;
                    inhibitevents = false;
                }
            }
            this.listViewPickFertilizer.ResumeLayout();
            this.listViewPickFertilizer.Focus();
        }

        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!inhibitevents)
            {
                // An emptied selection leaves the previous FertilizerID in place, but the button
                // states are still refreshed.
                if (listViewPickFertilizer.SelectedItems.Count > 0)
                {
                    int index = listViewPickFertilizer.SelectedItems[0].Index;
                    // Item indexes map straight into FertilizerIDs because LoadFertilizers adds
                    // both in the same order.
                    fertilizer.FertilizerID = FertilizerIDs[index];
                    textBoxFertilizer.Text = listViewPickFertilizer.Items[index].Text;
                }
                UpdateButtonStates();
            }
        }
        private void UpdateButtonStates()
        {
            // Add and Update share one position on the form, so the mode decides which one is
            // visible and sets the title.
            if (_AddingNewFertilizer)
            {
                buttonAdd.Visible = true;
                buttonUpdate.Visible = false;
                Text = "Add Fertilizer";
            }
            else
            {
                buttonAdd.Visible = false;
                buttonUpdate.Visible = true;
                Text = "Update Fertilizer";
            }

            if (fertilizer.FertilizerID == Guid.Empty)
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

        private void RateUnitChanged(object sender, EventArgs e)
        {

            // Index 0 counts as no total unit chosen. In that case the raw total is shown with two
            // decimals when positive, for example 12.345 shows as "12.35". Otherwise the total is
            // converted into the chosen unit.
            if (comboBoxTotalQuantityUnit.SelectedIndex > 0)
            {
                double total = FertilizerConversionHelper.CalculateTotalRequired(_Acres, textBoxRate.Text);
                // The as-casts yield null when the item is not a RateUnit or no new unit is found,
                // and then the text box is left unchanged.
                RateUnit? selecttotalunit = comboBoxTotalQuantityUnit.SelectedItem as RateUnit;
                WeightOrVolume? newcalunit = FertilizerConversionHelper.CalculateNewRateUnit(comboBoxRateUnit.Text, total);
                if ((selecttotalunit is not null) && (newcalunit is not null))
                {
                    double convertedunits = FertilizerConversionHelper.ConvertWeightOrVolumeUnit(selecttotalunit.Value, newcalunit);
                    textBoxTotalRequired.Text = convertedunits.ToString("F2");
                }
            }
            else
            {
                double total = FertilizerConversionHelper.CalculateTotalRequired(_Acres, textBoxRate.Text);
                if (total > 0)
                {
                    textBoxTotalRequired.Text = total.ToString("F2");
                }
            }
        }

        private void TotalQuantityUnitChanged(object sender, EventArgs e)
        {
            RateUnit? select = comboBoxTotalQuantityUnit.SelectedItem as RateUnit;
            
            if (select is not null)
            {
                // Converts only when the chosen total unit differs from the rate unit text; on a
                // match the plain total is shown.
                if (comboBoxRateUnit.Text != select.Value)
                {
                    double total = FertilizerConversionHelper.CalculateTotalRequired(_Acres, textBoxRate.Text);
                    WeightOrVolume? newcalunit = FertilizerConversionHelper.CalculateNewRateUnit(comboBoxRateUnit.Text, total);
                    if ((select is not null) && (newcalunit is not null))
                    {
                        double convertedunits = FertilizerConversionHelper.ConvertWeightOrVolumeUnit(select.Value, newcalunit);
                        textBoxTotalRequired.Text = convertedunits.ToString("F2");
                    }
                }
                else if (select.Value == comboBoxRateUnit.Text)
                {
                    textBoxTotalRequired.Text = FertilizerConversionHelper.CalculateTotalRequired(_Acres, textBoxRate.Text).ToString("F2");
                }
            }
        }

        private void TextBoxRateChanged(object sender, EventArgs e)
        {
            // Recomputes only when a rate unit is selected and the text parses to a number above
            // 0, so empty, zero or partial input leaves the total box alone.
            if (comboBoxRateUnit.SelectedIndex != -1)
            {
                if (double.TryParse(textBoxRate.Text, out double rate) && rate > 0)
                {
                    RateUnitChanged(sender, e);
                }
            }
        }

        /// <summary>
        /// Copies the saved values into the controls. A zero rate or total and an empty unit leave
        /// those controls untouched.
        /// </summary>
        private void LoadData()
        {
            DBInfo dbinfo = _App.NavigationState.dbinfo;
            textBoxFertilizer.Text = "";
            if (fertilizer.FertilizerID != Guid.Empty)
            {
                // Looks up the fertilizer's name by its ID to fill the read-only box.
                Fertilizer fertilizer1 = new Fertilizer(dbinfo, fertilizer.FertilizerID);
                textBoxFertilizer.Text = fertilizer1.FertilizerName;
            }

            if (fertilizer.Rate > 0)
            {
                textBoxRate.Text = fertilizer.Rate.ToString();
            }

            if (!string.IsNullOrEmpty(fertilizer.RateUnit))
            {
                comboBoxRateUnit.Text = fertilizer.RateUnit;
            }
            comboBoxTotalQuantityUnit.Items.Clear();

            comboBoxTotalQuantityUnit.DataSource = FertilizerConversionHelper.LoadTotalRequiredUnitsForFertilizers();
            comboBoxTotalQuantityUnit.DisplayMember = "DisplayName";

            if (!string.IsNullOrEmpty(fertilizer.TotalQuantityUnit))
            {
                // Setting Text tries to select the bound item whose displayed name matches the
                // saved unit.
                comboBoxTotalQuantityUnit.Text = fertilizer.TotalQuantityUnit;
            }

            // The saved total is written last, so it replaces any total recomputed by the change
            // handlers that fired while the rate and units were being set above.
            if (fertilizer.TotalQuantityOfProduct > 0)
            {
                textBoxTotalRequired.Text = fertilizer.TotalQuantityOfProduct.ToString("F2");
            }
        }
    }
}
