/*
 * Hosts one embedded work-order view and turns its completion event into this dialog's result. A
 * caller constructs the dialog, calls SetData to hand the app and prescription ID to the view,
 * then shows it. When the view reports done, an OK outcome stores the new work order ID in
 * FieldWorkOrderID, and any other outcome cancels. The dialog closes either way.
 */
using CropRecordsCore;
using CropRecordsPCL.Models;
using Microsoft.Extensions.DependencyInjection;
using System.Windows.Forms;

namespace DalbeZo.Views;

public partial class AddEdit_VRSeedWorkOrder_Dialog : Form
{
    private CropRecordsApp _App;
    /// <summary>
    /// Holds Guid.Empty until SetData supplies the prescription passed on to the view.
    /// </summary>
    private Guid _VariableRatePrescriptionID = Guid.Empty;
    private Guid _FieldWorkOrderID = Guid.Empty;

    [System.ComponentModel.DesignerSerializationVisibility
        (System.ComponentModel.DesignerSerializationVisibility.Visible)]
    [System.ComponentModel.Description("Gets or sets the field work order ID")]
    public Guid FieldWorkOrderID
    {
        get { return _FieldWorkOrderID; }
        set { _FieldWorkOrderID = value; }
    }

    public void SetData(CropRecordsApp App, Guid VariableRatePrescriptionID)
    {
        _App = App;
        _VariableRatePrescriptionID = VariableRatePrescriptionID;

        // Call SetData once per dialog, since each call adds another handler to the view's
        // completion event.
        this.cropPlanting_AddFieldWorkOrder_View1.OnCreateSeedWorkOrderDone += new CropPlanting_AddFieldWorkOrder_View.OnCreateSeedWorkOrderDoneHandler(cropPlanting_AddFieldWorkOrder_View1_OnCreateSeedWorkOrderDone);
        this.cropPlanting_AddFieldWorkOrder_View1.SetAPP(_App, true, _VariableRatePrescriptionID);
    }

    private void cropPlanting_AddFieldWorkOrder_View1_OnCreateSeedWorkOrderDone(Guid FieldWorkOrderID, DialogResult dialogresult)
    {
        if (dialogresult == DialogResult.OK)
        {
            // Callers read FieldWorkOrderID after the dialog returns OK; on cancel it keeps its
            // earlier value.
            _FieldWorkOrderID = FieldWorkOrderID;
            this.DialogResult = DialogResult.OK;
        }
        else
        {
            this.DialogResult = DialogResult.Cancel;
        }

        this.Close();
    }

    public AddEdit_VRSeedWorkOrder_Dialog()
    {
        StartPosition = FormStartPosition.CenterParent;

        InitializeComponent();
    }

    private void cropPlanting_AddFieldWorkOrder_View1_Load(object sender, EventArgs e)
    {
    }
}
