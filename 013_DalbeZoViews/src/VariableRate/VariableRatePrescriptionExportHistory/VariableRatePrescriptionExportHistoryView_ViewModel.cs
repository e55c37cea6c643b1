/*
 * Lists every export made from one variable-rate prescription, as one row view model each, under a
 * "CSV History" header. Load rebuilds the list from the prescription's exports. While subscribed,
 * export Destroy events for that same prescription remove the matching rows. Load has to come
 * before SubscribeEvents, because the subscription uses App's notification source and the handler
 * compares against the loaded prescription.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

namespace DalbeZo.Views.VariableRate.VariableRatePrescriptionExportHistory
{
    public class VariableRatePrescriptionExportHistoryView_ViewModel: ViewModelBase
    {
        public override Type WPFViewType()
        {
            return typeof(VariableRatePrescriptionExportHistoryView);
        }

        /// <summary>
        /// One row per export, built by Load. Rows are removed by the Destroy event handler.
        /// </summary>
        public BindingList<VariableRatePrescriptionExportHistoryView_Row_ViewModel> Histories { get; set; }

        VariableRatePrescription variableRatePrescription;

        public VariableRatePrescriptionExportHistoryView_ViewModel()
        {
            Histories = new BindingList<VariableRatePrescriptionExportHistoryView_Row_ViewModel>();
        }

        /// <summary>
        /// Clears the list before refilling it, so calling Load again for the same or another
        /// prescription replaces the rows instead of adding to them.
        /// </summary>
        public void Load(CropRecordsApp app, VariableRatePrescription variableRatePrescription)
        {
            App = app;
            this.variableRatePrescription = variableRatePrescription;

            HeaderText = "CSV History";
            
            ViewModelBase_Manager.ClearBindingList(Histories);

            List<VariableRatePrescriptionExport> variableRatePrescriptionExports = VariableRatePrescription_Manager.VariableRatePrescriptionExports(variableRatePrescription);

            foreach (VariableRatePrescriptionExport item in variableRatePrescriptionExports)
            {
                VariableRatePrescriptionExportHistoryView_Row_ViewModel row = new VariableRatePrescriptionExportHistoryView_Row_ViewModel();
                // Each row gets the same app and its own export before it is added, so its display
                // fields are filled by the time it shows.
                row.SetVRPrescriptionExport(App, item);

                Histories.Add(row);
            }
        }

        public override void SubscribeEvents()
        {
            // The SubscribedToEvents guard keeps a second call from registering the handler twice.
            // The weak event manager lets the notification source hold the handler without keeping
            // this view model alive.
            if (!SubscribedToEvents)
            {
                WeakEventManager<CREventSource, VariableRatePrescriptionExport_EventArgs>.AddHandler(App.crNotificationSource, "VariableRatePrescriptionExport_Event", On_VariableRatePrescriptionExport_Event);
            }

            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            // Removes the handler only if it was added, which mirrors the guard in
            // SubscribeEvents.
            if (SubscribedToEvents)
            {
                WeakEventManager<CREventSource, VariableRatePrescriptionExport_EventArgs>.RemoveHandler(App.crNotificationSource, "VariableRatePrescriptionExport_Event", On_VariableRatePrescriptionExport_Event);
            }

            base.UnsubscribeEvents();
        }

        public void On_VariableRatePrescriptionExport_Event(Object Source, VariableRatePrescriptionExport_EventArgs args)
        {
            // Events for other prescriptions are ignored. Among matching ones, only Destroy
            // changes the list, and it removes rows by the export ID.
            if (args.VariableRatePrescriptionID == variableRatePrescription.VariableRatePrescriptionID)
            {
                if (args.EventTypeVerb == CREventTypeVerb.Destroy)
                {
                    ViewModelBase_Manager.RemoveMatchingItems(Histories, args.VariableRatePrescriptionExportID);
                }
            }
        }

        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(Histories);

            base.Dispose();
        }
    }
}
