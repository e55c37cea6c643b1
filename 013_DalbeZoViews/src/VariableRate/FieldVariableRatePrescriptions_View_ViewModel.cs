/*
 * Lists one field's variable rate prescriptions as row view models and keeps them in step with
 * prescription change events. SetField must run first: it stores the app, user, farm and field,
 * reads the VR flag, builds the rows and subscribes to the app's notification source. Each row is
 * resolved from the service provider and given the same tab view, context and VR flag. Change
 * events for other fields are ignored; a create adds one row and re-sorts, a destroy removes
 * matching rows, and an update rebuilds the whole list. Dispose unsubscribes and then empties the
 * rows.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;
using CropRecordsWPF.Helper;
using DalbeZo.Views.MainWPF.TabbedView;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views
{
    /// <summary>
    /// The variable rate prescriptions of one field: one row per saved prescription (newest first)
    /// and the command that opens the add-new screen. Whether VR editing is on comes from the
    /// user's licence (ClientDeviceUser.VREnabled).
    /// </summary>
    [SRDITransient]
    public class FieldVariableRatePrescriptions_View_ViewModel : ViewModelBase
    {
        private readonly IServiceProvider _serviceProvider;
        private readonly FieldVariableRatePrescriptions_AddNew_View_Tab_Navigator _addNewTabNavigator;
        private ClientDeviceUser _clientDeviceUser;
        private Farm_Desktop _farm;
        private Field _field;

        public FieldVariableRatePrescriptions_View_ViewModel(IServiceProvider serviceProvider, FieldVariableRatePrescriptions_AddNew_View_Tab_Navigator addNewTabNavigator)
        {
            _serviceProvider = serviceProvider;
            _addNewTabNavigator = addNewTabNavigator;
        }

        public override Type WPFViewType()
        {
            return typeof(FieldVariableRatePrescriptions_View);
        }

        /// <summary>
        /// Bound to the view; rows are emptied through ViewModelBase_Manager.ClearBindingList,
        /// which disposes each one, rather than by a plain Clear.
        /// </summary>
        public BindingList<FieldVariableRatePrescriptions_Prescription_View_ViewModel> Prescriptions { get; set; } = new();

        private bool vrEnabled;
        public bool VREnabled
        {
            get { return vrEnabled; }
            set { vrEnabled = value; RaisePropertyChanged("VREnabled"); }
        }

        private string fieldName = "";
        public string FieldName
        {
            get { return fieldName; }
            set { fieldName = value; RaisePropertyChanged("FieldName"); }
        }

        /// <summary>
        /// The order matters: App must be set before SubscribeEvents, which reads
        /// App.crNotificationSource, and VREnabled before RefreshPrescriptions, because each new
        /// row receives the flag.
        /// </summary>
        public void SetField(CropRecordsApp app, ClientDeviceUser clientDeviceUser, Farm_Desktop farm, Field field)
        {
            App = app;
            _clientDeviceUser = clientDeviceUser;
            _farm = farm;
            _field = field;
            HeaderText = "Variable Rate Prescriptions " + field.FieldName;
            FieldName = field.FieldName;
            VREnabled = clientDeviceUser.VREnabled();
            RefreshPrescriptions();
            SubscribeEvents();
        }

        /// <summary>
        /// Rebuilds every row from the field's stored prescriptions instead of patching the list,
        /// so it serves both the first load and update events, where any row may have changed.
        /// </summary>
        private void RefreshPrescriptions()
        {
            ViewModelBase_Manager.ClearBindingList(Prescriptions);
            foreach (VariableRatePrescription prescription in FieldManager.VariableRatePrescriptions(_field))
            {
                AddPrescription(prescription);
            }
            BindingListHelper.Sort(Prescriptions);
        }

        private void AddPrescription(VariableRatePrescription prescription)
        {
            // A new row is resolved for each prescription; it gets this view model's TabbedView so
            // that it works within the same tab view.
            var row = _serviceProvider.GetRequiredService<FieldVariableRatePrescriptions_Prescription_View_ViewModel>();
            row.TabbedView = TabbedView;
            row.SetVariableRatePrescription(App, _clientDeviceUser, _farm, _field, prescription, VREnabled);
            Prescriptions.Add(row);
        }

        private ICommand addNewPrescriptionCommand;
        public ICommand AddNewPrescriptionCommand
        {
            get
            {
                // Built once on first read and then reused; the navigator receives the tab view,
                // user, farm and field as they are when the command runs, so it relies on SetField
                // having run.
                return addNewPrescriptionCommand ??= new DelegateCommand(async () =>
                {
                    await _addNewTabNavigator.ShowFieldVariableRatePrescriptionsAddNew(TabbedView, _clientDeviceUser, _farm, _field);
                });
            }
        }

        public override void SubscribeEvents()
        {
            // The SubscribedToEvents check keeps a repeated call from adding the handler a second
            // time; WeakEventManager holds the handler weakly, so the subscription alone does not
            // keep this view model alive.
            if (!SubscribedToEvents)
            {
                WeakEventManager<CREventSource, VariableRatePrescription_EventArgs>.AddHandler(App.crNotificationSource, "VariableRatePrescription_Event", On_VariableRatePrescription_Event);
            }
            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                WeakEventManager<CREventSource, VariableRatePrescription_EventArgs>.RemoveHandler(App.crNotificationSource, "VariableRatePrescription_Event", On_VariableRatePrescription_Event);
            }
            base.UnsubscribeEvents();
        }

        /// <summary>
        /// Only this field's prescriptions: new ones are added, deleted ones leave, changed ones
        /// show their new values.
        /// </summary>
        public void On_VariableRatePrescription_Event(object source, VariableRatePrescription_EventArgs args)
        {
            // Drops events for other fields, and every event that arrives before SetField has set
            // a field.
            if (_field == null || args.FieldID != _field.FieldID)
                return;

            if (args.EventTypeVerb == CREventTypeVerb.Create)
            {
                // The new prescription is loaded by its ID from the field's database; Add puts the
                // row at the end, so the list is sorted again.
                AddPrescription(new VariableRatePrescription(_field.DBInfo, args.VariableRatePrescriptionID));
                BindingListHelper.Sort(Prescriptions);
            }
            else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
            {
                // Removes the rows whose ID matches the deleted prescription.
                ViewModelBase_Manager.RemoveMatchingItems(Prescriptions, args.VariableRatePrescriptionID);
            }
            else if (args.EventTypeVerb == CREventTypeVerb.Update)
            {
                RefreshPrescriptions();
            }
        }

        /// <summary>
        /// Unsubscribing comes first, so that no event can add rows after the list has been
        /// emptied.
        /// </summary>
        public override void Dispose()
        {
            UnsubscribeEvents();
            ViewModelBase_Manager.ClearBindingList(Prescriptions);
            base.Dispose();
        }
    }
}
