using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DalbeZo.Helper;
using CropRecordsClientDB;



namespace DalbeZo.Views;

public partial class CropPlanting_AddEditNew_SeedWorkOrder_Fertilizer_Dialog
{

    private Guid _CropID = Guid.Empty;
    bool inhibitevents;
    private bool _AddingNewFertilizer = false;
    private  CropRecordsApp _App;
    private double _Acres = 0;

    private List<Guid> FertilizerIDs = new List<Guid>();
    public FieldWorkOrder_Fertilizer_Unsaved fertilizer = new FieldWorkOrder_Fertilizer_Unsaved();

    public void SetFieldWorkOrderFertilizer(CropRecordsApp App, bool AddingNewFertilizer, double Acres = 0)
    {
        // Acres defaults to 0, and with zero acres every calculated total is zero.
        _Acres = Acres;
        _App = App;
        _AddingNewFertilizer = AddingNewFertilizer;
        RefreshData();
    }

    public void RefreshData()
    {
        // The rate unit items are reloaded before LoadData runs, so a saved rate unit can match
        // an entry in the list.
        comboBoxRateUnit.Items.Clear();

        foreach (FertilizerRateUnit RateUnit in CropRecordsClientDB.Common.FertilizerRateUnits(_App.NavigationState.dbinfo))
        {
            comboBoxRateUnit.Items.Add(RateUnit.Unit);
        }

        LoadData();
        
        LoadFertilizers();
        UpdateButtonStates();
    }

    #region Event handling
    /// <summary>
    /// Handles the cancel button click event. Closes the dialog with a Cancel result.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The event data.</param>
    private void buttonCancel_Click(object sender, EventArgs e)
    {
        DialogResult = DialogResult.Cancel;
        Close();
    }

    /// <summary>
    /// Handles the add button click event. Closes the dialog with an OK result after updating the fertilizer.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The event data.</param>
    private void buttonAdd_Click(object sender, EventArgs e)
    {
        UpdateAndClose();
       
    }

    /// <summary>
    /// Handles the update button click event. Closes the dialog with an OK result after updating the fertilizer.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The event data.</param>
    private void buttonUpdate_Click(object sender, EventArgs e)
    {
        UpdateAndClose();
    }

    /// <summary>
    /// Updates the fertilizer details and closes the dialog with an OK result.
    /// </summary>
    private void UpdateAndClose()
    {
        var dbi = _App.NavigationState.dbinfo;

        // Nothing is saved and the dialog stays open until a fertilizer has been picked; the
        // buttons are also disabled in that state.
        if (fertilizer.FertilizerID != Guid.Empty)
        {
            double rate = 0;
            // A rate or total that does not parse is stored as 0 instead of raising an error, and
            // an empty unit box stores an empty string.
            double.TryParse(textBoxRate.Text, out rate);
            fertilizer.Rate = rate;
            fertilizer.RateUnit = comboBoxRateUnit.Text;

            double totalRequired = 0;
            double.TryParse(textBoxTotalRequired.Text, out totalRequired);
            fertilizer.TotalQuantityOfProduct = totalRequired;
            fertilizer.TotalQuantityUnit = comboBoxTotalQuantityUnit.Text;

            DialogResult = DialogResult.OK;
            Close();
        }
    }

    /// <summary>
    /// Updates the state of the buttons based on the current fertilizer and the operation mode.
    /// </summary>
    private void UpdateButtonStates()
    {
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

        if (Guid.Empty == fertilizer.FertilizerID)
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

    /// <summary>
    /// Handles the rate unit changed event.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The event data.</param>
    private void RateUnitChanged(object sender, EventArgs e)
    {
        // Index 0 of the total unit list counts as "no conversion": the total is then shown in the
        // rate's own unit, as the acreage times the rate.
        if (comboBoxTotalQuantityUnit.SelectedIndex > 0)
        {
            double total = Helper.FertilizerConversionHelper.CalculateTotalRequired(_Acres, textBoxRate.Text);
            var BaseUnit = comboBoxTotalQuantityUnit.SelectedItem as Helper.RateUnit;
            var CalculatedUnit = Helper.FertilizerConversionHelper.CalculateNewRateUnit(comboBoxRateUnit.Text, total);

            if (BaseUnit != null && CalculatedUnit != null)
            {
                double converted = FertilizerConversionHelper.ConvertWeightOrVolumeUnit(BaseUnit.Value, CalculatedUnit);
                textBoxTotalRequired.Text = converted.ToString("F2");
            }
        }
        else
        {
            double total = Helper.FertilizerConversionHelper.CalculateTotalRequired(_Acres, textBoxRate.Text);
            // A non-positive total leaves the previous text in place, so the field is not
            // overwritten with 0.00 for a blank or zero rate.
            if (total > 0)
            {
                textBoxTotalRequired.Text = total.ToString("F2");
            }
        }
    }

    /// <summary>
    /// Handles the total quantity unit changed event.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The event data.</param>
    private void TotalQuantityUnitChanged(object sender, EventArgs e)
    {
        var BaseUnit = comboBoxTotalQuantityUnit.SelectedItem as Helper.RateUnit;
        // When the total unit differs from the rate unit, the acreage total is first expressed in
        // the rate's unit and then converted into the chosen unit; when they match, no conversion
        // is done.
        if (BaseUnit != null && comboBoxRateUnit.Text != BaseUnit.Value)
        {
            double total = Helper.FertilizerConversionHelper.CalculateTotalRequired(_Acres, textBoxRate.Text);
            var CalculatedUnit = Helper.FertilizerConversionHelper.CalculateNewRateUnit(comboBoxRateUnit.Text, total);

            if (CalculatedUnit != null)
            {
                double result = FertilizerConversionHelper.ConvertWeightOrVolumeUnit(BaseUnit.Value, CalculatedUnit);
                textBoxTotalRequired.Text = result.ToString("F2");
            }
        }
        else if (BaseUnit != null && BaseUnit.Value == comboBoxRateUnit.Text)
        {
            double total = Helper.FertilizerConversionHelper.CalculateTotalRequired(_Acres, textBoxRate.Text);
            textBoxTotalRequired.Text = total.ToString("F2");
        }
    }
    /// <summary>
    /// Handles the text changed event for the rate text box.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The event data.</param>
    private void TextBoxRateChanged(object sender, EventArgs e)
    {
        // The total is recalculated only for a positive, parseable rate with a unit chosen, so
        // typing a partial or invalid number keeps the last total.
        if (comboBoxRateUnit.SelectedIndex != -1 && double.TryParse(textBoxRate.Text, out double rate) && rate > 0)
        {
            double total = Helper.FertilizerConversionHelper.CalculateTotalRequired(_Acres, textBoxRate.Text);
            // With 40 acres and a rate of 2.5, the field would show 100.00 in the rate's unit; a
            // chosen total unit is then applied by the rate unit handler.
            textBoxTotalRequired.Text = total.ToString("F2");
            RateUnitChanged(sender, e);
        }
    }
    #endregion

    /// <summary>
    /// Handles the selection changed event for the list view.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The event data.</param>
    private void listView1_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (!inhibitevents)
        {
            if (listViewPickFertilizer.SelectedItems.Count > 0)
            {
                int index = listViewPickFertilizer.SelectedItems[0].Index;
                // FertilizerIDs is filled in the same order as the list items, so a list index
                // maps straight to its ID; sorting the list view would break this pairing.
                fertilizer.FertilizerID = FertilizerIDs[index];
                textBoxFertilizer.Text = listViewPickFertilizer.Items[index].Text;
            }

            UpdateButtonStates();
        }
    }

    /// <summary>
    /// Loads the list of fertilizers into the list view.
    /// </summary>
    public void LoadFertilizers()
    {
        listViewPickFertilizer.Items.Clear();
        FertilizerIDs.Clear();
        listViewPickFertilizer.SuspendLayout();
        foreach (Fertilizer fertilizer in CropRecordsClientDB.Common.Fertilizers(_App.NavigationState.dbinfo))
        {
            FertilizerIDs.Add(fertilizer.FertilizerID);
            System.Windows.Forms.ListViewItem item = listViewPickFertilizer.Items.Add(fertilizer.FertilizerName);
            if (this.fertilizer.FertilizerID == fertilizer.FertilizerID)
            {
                // Suppressing the selection handler while preselecting keeps the programmatic
                // selection from rewriting the fertilizer and the text box during a reload.
                inhibitevents = true;
                listViewPickFertilizer.SelectedItems.Clear();
                item.Selected = true;
                inhibitevents = false;
            }
        }
        // Focus goes to the list so the user can pick a fertilizer with the keyboard right away.
        listViewPickFertilizer.ResumeLayout();
        listViewPickFertilizer.Focus();
    }

    /// <summary>
    /// Loads the details of the current fertilizer into the input fields.
    /// </summary>
    private void LoadData()
    {
        textBoxFertilizer.Text = "";
        if (fertilizer.FertilizerID != Guid.Empty)
        {
            var fert = new Fertilizer(_App.NavigationState.dbinfo, fertilizer.FertilizerID);
            textBoxFertilizer.Text = fert.FertilizerName;
        }

        if (fertilizer.Rate > 0)
        {
            textBoxRate.Text = fertilizer.Rate.ToString();
        }

        if (!string.IsNullOrEmpty(fertilizer.RateUnit))
        {
            comboBoxRateUnit.Text = fertilizer.RateUnit;
        }

        // Clearing the items before setting a new DataSource lets this method run again on each
        // refresh; the saved unit is applied afterwards so it can match an entry in the new list.
        comboBoxTotalQuantityUnit.Items.Clear();
        comboBoxTotalQuantityUnit.DataSource = Helper.FertilizerConversionHelper.LoadTotalRequiredUnitsForFertilizers();
        comboBoxTotalQuantityUnit.DisplayMember = "DisplayName";

        if (fertilizer.TotalQuantityUnit != null && fertilizer.TotalQuantityUnit != "")
        {
            comboBoxTotalQuantityUnit.Text = fertilizer.TotalQuantityUnit;
        }

        if (fertilizer.TotalQuantityOfProduct > 0)
        {
            textBoxTotalRequired.Text = fertilizer.TotalQuantityOfProduct.ToString("F2");
        }
    }

}

/// <summary>
    /// Represents a fertilizer that has not been saved in the field work order.
    /// </summary>
    public class FieldWorkOrder_Fertilizer_Unsaved
{
    /// <summary>
    /// An empty ID means no fertilizer has been chosen yet; the dialog uses it to disable saving.
    /// </summary>
    public Guid FertilizerID = Guid.Empty;
    public double Rate = 0;
    public string RateUnit = "";
    public double TotalQuantityOfProduct = 0;
    public string TotalQuantityUnit = "";

}
