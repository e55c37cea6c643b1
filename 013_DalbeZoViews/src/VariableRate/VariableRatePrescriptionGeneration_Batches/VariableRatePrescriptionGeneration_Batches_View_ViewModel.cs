/*
 * Lists all calculation batches for one farm, under an "Auto VR History" header, and lets the user
 * delete selected batches together with their prescriptions. SetApp rebuilds the rows from the
 * farm's batches, resolving each row from the current user's service provider.
 * DeleteSelectedAction only deletes the stored objects. Rows leave the list through the
 * VRCalcBatch Destroy handler, which matches on this farm and removes rows by batch ID. SetApp
 * must run before SubscribeEvents, since the handler compares against the stored farm.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.VariableRate.VariableRatePrescriptionGeneration_Batches
{
    [SRDITransient]
    public class VariableRatePrescriptionGeneration_Batches_View_ViewModel : ViewModelBase
    {
        public override Type WPFViewType()
        {
            return typeof(VariableRatePrescriptionGeneration_Batches_View);
        }
        
        public BindingList<VariableRatePrescriptionGeneration_Batches_View_Row_ViewModel> Batches { get; set; }


        private string farmName = "";
        public string FarmName
        {
            get { return farmName; }
            set
            {
                farmName = value;
                OnPropertyChanged("FarmName");
            }
        }

        Farm_Desktop farm;
        private ClientDeviceUser clientDeviceUser;

        public VariableRatePrescriptionGeneration_Batches_View_ViewModel(ClientDeviceUser clientDeviceUser)
        {
            this.clientDeviceUser = clientDeviceUser;

            Batches = new BindingList<VariableRatePrescriptionGeneration_Batches_View_Row_ViewModel>();
            farmName = "";
        }

        /// <summary>
        /// Clears Batches before adding, so calling it again replaces the rows. Each row gets this
        /// view model's app, user and farm.
        /// </summary>
        public void SetApp(CropRecordsApp app, Farm_Desktop farm)
        {
            App = app;
            this.farm = farm;            

            FarmName = farm.FarmName;

            HeaderText = String.Format("Auto VR History - {0}", farm.FarmName);
       
            List<VRCalcBatch> lstVRCalcBatches = farm.VRCalcBatches();

            ViewModelBase_Manager.ClearBindingList(Batches);

            foreach (VRCalcBatch prescriptionBatch in lstVRCalcBatches)
            {
                AddBatch(prescriptionBatch);
            }
        }
      
        private void AddBatch(VRCalcBatch batch)
        {
            // Rows come from the service provider so that their navigator is injected. TabbedView
            // is set before SetApp so the row's view command can open tabs.
            VariableRatePrescriptionGeneration_Batches_View_Row_ViewModel vm = clientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<VariableRatePrescriptionGeneration_Batches_View_Row_ViewModel>();
            vm.TabbedView = TabbedView;

            vm.SetApp(App, clientDeviceUser, farm, batch);
            Batches.Add(vm);
        }

        private ICommand deleteSelectedCommand;
        public ICommand DeleteSelectedCommand
        {
            get
            {
                return deleteSelectedCommand ?? (deleteSelectedCommand = new DelegateCommand(DeleteSelectedAction));
            }
        }

        /// <summary>
        /// The selected rows are copied to their own list first, so the deleting loop does not walk
        /// Batches itself. Nothing happens when no row is selected.
        /// </summary>
        private void DeleteSelectedAction()
        {
            List<VariableRatePrescriptionGeneration_Batches_View_Row_ViewModel> selectedRows = new List<VariableRatePrescriptionGeneration_Batches_View_Row_ViewModel>();
            foreach (VariableRatePrescriptionGeneration_Batches_View_Row_ViewModel row in Batches)
            {
                if (row.RowSelected)
                {
                    selectedRows.Add(row);
                }
            }

            if (selectedRows.Count > 0)
            {
                // The prompt shows the count. For example, three ticked rows ask about "these 3
                // batches", and only a Yes answer deletes them.
                string strMsg = string.Format("Are you sure you want to delete these {0} batches of prescriptions?", selectedRows.Count);
                MessageBoxResult mbr = MessageBox.Show(strMsg, "Confirm Delete!", MessageBoxButton.YesNo);
                if (mbr == MessageBoxResult.Yes)
                {
                    foreach (VariableRatePrescriptionGeneration_Batches_View_Row_ViewModel row in selectedRows)
                    {
                        row.Delete(true);//delete the prescription files too.
                    }
                }
            }
        }

        public override void SubscribeEvents()
        {
            if (!SubscribedToEvents)
            {
                // The guard keeps the handler from being registered twice. The weak event manager
                // keeps the notification source from holding this view model alive.
                WeakEventManager<CREventSource, VRCalcBatch_EventArgs>.AddHandler(App.crNotificationSource, "VRCalcBatch_Event", On_VRCalcBatch_Event);
            }

            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                WeakEventManager<CREventSource, VRCalcBatch_EventArgs>.RemoveHandler(App.crNotificationSource, "VRCalcBatch_Event", On_VRCalcBatch_Event);
            }

            base.UnsubscribeEvents();
        }

        /// <summary>
        /// Events for other farms are ignored. For this farm, only Destroy removes rows, and it
        /// matches the event's batch ID against each row's ID.
        /// </summary>
        public void On_VRCalcBatch_Event(Object Source, VRCalcBatch_EventArgs args)
        {
            if (args.FarmID == farm.FarmID)
            {
                if (args.EventTypeVerb == CREventTypeVerb.Destroy)
                {
                    ViewModelBase_Manager.RemoveMatchingItems(Batches, args.VRCalcBatchID);
                }
            }
        }

        /// <summary>
        /// The base dispose runs first, and the batch rows are cleared afterwards.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            ViewModelBase_Manager.ClearBindingList(Batches);
        }
    }
}
