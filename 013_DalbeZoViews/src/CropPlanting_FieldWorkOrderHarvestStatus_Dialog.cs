/*
 * Lets the user pick a harvest work order status from three fixed choices and hands it back to the
 * caller. Setting the property stores the value and selects the matching combo entry. Save maps
 * the chosen entry back to the enum, returns OK and closes, while Cancel returns Cancel and leaves
 * the stored value as it was. A caller sets the property, calls ShowDialog and reads the property
 * back only when the result is OK.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DalbeZo.Views {
  /// <summary>
  /// A harvest work order's status as the status dialog offers it.
  /// </summary>
  public enum FieldWorkOrderHarvestStatus { Open, Complete, CompleteWithChanges }

  public partial class CropPlanting_FieldWorkOrderHarvestStatus_Dialog : Form {

    /// <summary>
    /// The default of Open matches the field's initializer, but the combo only shows a choice once
    /// the setter has run.
    /// </summary>
    [Description("Gets or sets the field work order harvest status")]
    [DefaultValue(FieldWorkOrderHarvestStatus.Open)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public FieldWorkOrderHarvestStatus FieldWorkOrderHarvestStatus {
      get {
        return _FieldWorkOrderHarvestStatus; 
      }
      set { 
        _FieldWorkOrderHarvestStatus = value;
        RefreshForm();
      }
    } private FieldWorkOrderHarvestStatus _FieldWorkOrderHarvestStatus = FieldWorkOrderHarvestStatus.Open;

    public CropPlanting_FieldWorkOrderHarvestStatus_Dialog() {
      StartPosition = FormStartPosition.CenterParent;
      InitializeComponent();
    }

    private void RefreshForm() {
      // Each case writes one of the designer's item strings, which on a drop-down list selects
      // that item, so these strings must match the list exactly.
      switch (_FieldWorkOrderHarvestStatus) {
        case FieldWorkOrderHarvestStatus.Open: {
            comboBoxFieldWorkOrderHarvestStatus.Text = "Open";
            break;
          }
        case FieldWorkOrderHarvestStatus.Complete: {
            comboBoxFieldWorkOrderHarvestStatus.Text = "Completed";
            break;
          }
        case FieldWorkOrderHarvestStatus.CompleteWithChanges: {
            comboBoxFieldWorkOrderHarvestStatus.Text = "Completed With Changes";
            break;
          }
        default: {
            break;
          }
      }
    }

    private void buttonCancel_Click(object sender, EventArgs e) {
      this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
    }

    private void buttonSave_Click(object sender, EventArgs e) {
      // Combo text that matches none of the three strings, such as an empty selection, leaves the
      // stored status unchanged yet still returns OK.
      switch (comboBoxFieldWorkOrderHarvestStatus.Text) {
        case "Open": {
            _FieldWorkOrderHarvestStatus = FieldWorkOrderHarvestStatus.Open;
            break;
          }
        case "Completed": {
            _FieldWorkOrderHarvestStatus = FieldWorkOrderHarvestStatus.Complete;
            break;
          }
        case "Completed With Changes": {
            _FieldWorkOrderHarvestStatus = FieldWorkOrderHarvestStatus.CompleteWithChanges;
            break;
          }
        default: {
            break;
          }
      }
      this.DialogResult = System.Windows.Forms.DialogResult.OK;
      Close();
    }
  }
}
