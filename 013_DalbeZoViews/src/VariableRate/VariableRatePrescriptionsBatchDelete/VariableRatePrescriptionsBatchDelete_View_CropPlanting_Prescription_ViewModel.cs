/*
 * View model for one prescription row in the batch-delete screen. SetPrescription copies the field
 * name, formatted date and file name from the prescription entity into bindable properties and
 * keeps the farm for navigation. The checkbox state lives in RowSelected, which the screen-level
 * delete command reads across all rows, and the public prescription field gives that command the
 * entity to delete. ViewPrescriptionCommand opens the prescription in a tab through the injected
 * navigator, but only once a TabbedView has been assigned.
 */
using System.Windows.Input;
using CropRecordsApp = DalbeZo.Views.CropRecordsApp;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsPCL;
using System;
using CropRecordsWPF;

namespace DalbeZo.Views.VariableRate.VariableRatePrescriptionsBatchDelete;

[SRDITransient]
public class VariableRatePrescriptionsBatchDelete_View_CropPlanting_Prescription_ViewModel : ViewModelBase
{
    private readonly VariableRatePrescriptionWPFView_TabNavigator _variableRatePrescriptionWPFViewTabNavigator;

    public override Guid ID => VariableRatePrescriptionID;
    public String FieldName { get { return fieldname; } set { fieldname = value; OnPropertyChanged("FieldName"); } }
    public String PrescriptionDate { get { return prescriptionDate; } set { prescriptionDate = value; OnPropertyChanged("PrescriptionDate"); } }
    public String PrescriptionFileName { get { return prescriptionFileName; } set { prescriptionFileName = value; OnPropertyChanged("PrescriptionFileName"); } }
    public Boolean RowSelected { get { return rowSelected; } set { rowSelected = value; OnPropertyChanged("RowSelected"); } }

    /// <summary>
    /// Stays Guid.Empty until SetPrescription copies the prescription's key; ID returns this value.
    /// </summary>
    public Guid VariableRatePrescriptionID = Guid.Empty;

    private String fieldname = "";
    private String prescriptionDate = "";
    private String prescriptionFileName = "";

    private CropRecordsClientDB.Farm_Desktop farm;
    private CropRecordsClientDB.Field field;
    private CropRecordsClientDB.CropPlanting cropPlanting;
    /// <summary>
    /// Public so the screen-level delete command can collect the entities of selected rows and call
    /// Delete on them.
    /// </summary>
    public CropRecordsClientDB.VariableRatePrescription prescription;
    private CropRecordsClientDB.ClientDeviceUser clientDeviceUser;
    private CropRecordsClientDB.Company company;

    private Boolean rowSelected = false;

    public VariableRatePrescriptionsBatchDelete_View_CropPlanting_Prescription_ViewModel(VariableRatePrescriptionWPFView_TabNavigator variableRatePrescriptionWPFViewTabNavigator) : base()
    {
        _variableRatePrescriptionWPFViewTabNavigator = variableRatePrescriptionWPFViewTabNavigator;
    }

    /// <summary>
    /// The prescription's CropPlanting and the user's Contact are read without null checks, so both
    /// must be present. This must run before ViewPrescriptionCommand is used, because it is what
    /// sets farm and prescription.
    /// </summary>
    public void SetPrescription(CropRecordsApp app, CropRecordsClientDB.ClientDeviceUser clientDeviceUser, CropRecordsClientDB.VariableRatePrescription prescription)
    {
        App = app;
        this.clientDeviceUser = clientDeviceUser;
        this.prescription = prescription;
        this.cropPlanting = prescription.CropPlanting;
        this.farm = cropPlanting.Farm;
        this.field = cropPlanting.Field;
        FieldName = field.FieldName;
        company = clientDeviceUser.Contact.Company;
        // The date shows the full month name, day, year and 12-hour time with AM/PM, so a time of
        // 14:05 is shown as 2:05 PM.
        PrescriptionDate = prescription.PrescriptionDate.ToString("MMMM d yyyy, h:mm tt");
        PrescriptionFileName = prescription.PrescriptionFileName;
        VariableRatePrescriptionID = prescription.VariableRatePrescriptionID;
    }

    public override void SubscribeEvents()
    {
        base.SubscribeEvents();
    }

    public override void UnsubscribeEvents()
    {
        base.UnsubscribeEvents();
    }

    public void On_Farm_Event(Object Source, CropRecordsClientDB.Farm_EventArgs args)
    {
    }

    private DelegateCommand? viewPrescriptionCommand;
    public ICommand ViewPrescriptionCommand => viewPrescriptionCommand ??= new(ViewPrescriptionAction);

    /// <summary>
    /// Does nothing when TabbedView is null; the crop-planting view model copies its own TabbedView
    /// onto each row before calling SetPrescription.
    /// </summary>
    private async Task ViewPrescriptionAction()
    {
        if (TabbedView != null)
            await _variableRatePrescriptionWPFViewTabNavigator.DisplayVariableRatePrescriptionWPF(TabbedView, farm, prescription);
    }
}
