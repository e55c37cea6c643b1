/*
 * View model for one crop planting in the batch-delete screen, holding one row view model for each
 * of its prescriptions. SetCropPlanting stores the planting and the user, then builds the rows by
 * resolving each one from the current user's service provider and calling SetPrescription on it.
 * After SubscribeEvents, Destroy notifications for this planting remove the matching rows, so
 * deleted prescriptions disappear from the list.
 */
using System.Collections.Concurrent;
using System.ComponentModel;
using CropRecordsApp = DalbeZo.Views.CropRecordsApp;
using System;
using Microsoft.Extensions.DependencyInjection;
using System.Windows;
using CropRecordsWPF;

namespace DalbeZo.Views.VariableRate.VariableRatePrescriptionsBatchDelete;

public class VariableRatePrescriptionsBatchDelete_View_CropPlanting_ViewModel : ViewModelBase
{
    public String FieldName { get { return fieldname; } set { fieldname = value; OnPropertyChanged("FieldName"); } }

    private String fieldname = "";

    private CropRecordsClientDB.Field field;
    private CropRecordsClientDB.CropPlanting cropPlanting;
    private CropRecordsClientDB.ClientDeviceUser clientDeviceUser;
    private CropRecordsClientDB.Company company;

    public BindingList<VariableRatePrescriptionsBatchDelete_View_CropPlanting_Prescription_ViewModel> Prescriptions { get; set; }

    /// <summary>
    /// Starts with an empty list, so GetPrescriptions can clear it even on the first load.
    /// </summary>
    public VariableRatePrescriptionsBatchDelete_View_CropPlanting_ViewModel() : base()
    {
        Prescriptions = [];
    }

    /// <summary>
    /// Set TabbedView before calling this, because GetPrescriptions copies it onto each row when
    /// the row is created. App must be set here before SubscribeEvents runs.
    /// </summary>
    public void SetCropPlanting(CropRecordsApp app, CropRecordsClientDB.ClientDeviceUser clientDeviceUser, CropRecordsClientDB.CropPlanting cropPlanting)
    {
        App = app;
        this.clientDeviceUser = clientDeviceUser;
        this.cropPlanting = cropPlanting;
        field = cropPlanting.Field;
        FieldName = field.FieldName;
        company = clientDeviceUser.Contact.Company;
        GetPrescriptions();
    }

    private void GetPrescriptions()
    {
        // Clearing first means a repeat call replaces the rows rather than adding duplicates.
        Prescriptions.ClearBindingList();

        foreach (CropRecordsClientDB.VariableRatePrescription prescription in CropRecordsClientDB.CropPlantingManager.VariableRatePrescriptions(cropPlanting))
        {
            // Rows come from the user's service provider, not from new, so that the tab navigator
            // is injected into their constructor.
            VariableRatePrescriptionsBatchDelete_View_CropPlanting_Prescription_ViewModel prescriptionVM = clientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<VariableRatePrescriptionsBatchDelete_View_CropPlanting_Prescription_ViewModel>();
            prescriptionVM.TabbedView = TabbedView;
            prescriptionVM.SetPrescription(App, clientDeviceUser, prescription);
            Prescriptions.Add(prescriptionVM);
        }
    }

    public override void SubscribeEvents()
    {
        // Registers only while SubscribedToEvents is false, and it reads App.crNotificationSource,
        // so SetCropPlanting must already have run. WeakEventManager keeps the notification source
        // from holding this view model alive.
        if (!SubscribedToEvents)
        {
            WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.VariableRatePrescription_EventArgs>.AddHandler(App.crNotificationSource, "VariableRatePrescription_Event", On_VariableRatePrescription_Event);
        }

        base.SubscribeEvents();
    }

    public override void UnsubscribeEvents()
    {
        if (SubscribedToEvents)
        {
            WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.VariableRatePrescription_EventArgs>.RemoveHandler(App.crNotificationSource, "VariableRatePrescription_Event", On_VariableRatePrescription_Event);
        }

        base.UnsubscribeEvents();
    }

    public void On_VariableRatePrescription_Event(Object Source, CropRecordsClientDB.VariableRatePrescription_EventArgs args)
    {
        // Only Destroy events for this crop planting remove rows. Create or update events are
        // ignored, so a new prescription only appears after the list is rebuilt.
        if (args.CropPlantingID == cropPlanting.CropPlantingID && args.EventTypeVerb == CropRecordsClientDB.CREventTypeVerb.Destroy)
        {
            Prescriptions.RemoveMatchingItems(args.VariableRatePrescriptionID);
        }
    }

    public override void Dispose()
    {
        base.Dispose();
    }
}
