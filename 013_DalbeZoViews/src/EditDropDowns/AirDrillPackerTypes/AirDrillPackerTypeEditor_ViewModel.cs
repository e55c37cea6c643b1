/*
 * Editor list for air drill packer types, with one row view model per record, kept in step with
 * database change notifications. SetApp stores App, fills the list and sets the header;
 * SubscribeEvents then hooks App's notification source, so SetApp has to run first. Adding and
 * deleting only save records. The event handler reloads each notified record, adds a row for a new
 * current record and drops rows for obsolete or destroyed ones. Dispose clears the list before
 * base cleanup.
 */
using BitFaster.Caching;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.EditDropDowns.AirDrillPackerTypes
{
    [SRDITransient]
    public class AirDrillPackerTypeEditor_ViewModel : ViewModelBase
    {
        public BindingList<AirDrillPackerTypeEditor_Row_ViewModel> ItemLists { get; set; }
        /// <summary>
        /// Data context whose UserDBInfo scopes the packer type query and each record created or
        /// reloaded here.
        /// </summary>
        private CRDataContext goa;

        public AirDrillPackerTypeEditor_ViewModel(CRDataContext dataContext)
        {
            goa = dataContext;
            ItemLists = new BindingList<AirDrillPackerTypeEditor_Row_ViewModel>();
        }

        public override Type WPFViewType()
        {
            return typeof(AirDrillPackerTypeEditorView);
        }

        public void SetApp(CropRecordsApp app)
        {
            App = app;
            LoadData();
            HeaderText = "Packer Types";
        }
        public void LoadData()
        {
            // The list is emptied through ViewModelBase_Manager, as Dispose also does, so repeated
            // loads don't duplicate rows.
            ViewModelBase_Manager.ClearBindingList<AirDrillPackerTypeEditor_Row_ViewModel>(this.ItemLists);
            AirDrillPackerType t = new AirDrillPackerType(goa.UserDBInfo);
            foreach (var airdrillpackertype in AirDrillPackerType_Manager.AirDrillPackerTypes(goa.UserDBInfo, false))
            {
                AirDrillPackerTypeEditor_Row_ViewModel airdrillpackertype_ViewModel = new AirDrillPackerTypeEditor_Row_ViewModel();
                airdrillpackertype_ViewModel.SetAirDrillPackerType(airdrillpackertype, App);
                ItemLists.Add(airdrillpackertype_ViewModel);
            }
        }

        private ICommand addCommand;
        public ICommand AddCommand
        {
            get
            {
                if (addCommand == null)
                    addCommand = new DelegateCommand(new Action(AddButtonCommand));

                return addCommand;
            }
        }
        private void AddButtonCommand()
        {
            // No row is added directly; the saved record's row comes from its Create notification.
            AirDrillPackerType t = new AirDrillPackerType(goa.UserDBInfo);
            t.Save();
        }
        public override void SubscribeEvents()
        {
            // The SubscribedToEvents check stops a second registration of the weakly held handler;
            // the base call runs either way.
            if (!SubscribedToEvents)
            {
                WeakEventManager<CREventSource, AirDrillPackerType_EventArgs>.AddHandler(App.crNotificationSource, "AirDrillPackerType_Event", On_AirDrillPackerType_Event);
            }
            base.SubscribeEvents();
        }
        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                WeakEventManager<CREventSource, AirDrillPackerType_EventArgs>.RemoveHandler(App.crNotificationSource, "AirDrillPackerType_Event", On_AirDrillPackerType_Event);
            }
            base.UnsubscribeEvents();
        }
        public void On_AirDrillPackerType_Event(object Source, AirDrillPackerType_EventArgs args)
        {
            // Create and Update reload the record by ID to read Obsolete: an obsolete new record
            // gets no row, and a current updated record changes nothing. Destroy drops rows
            // without reloading.
            if (args.EventTypeVerb == CREventTypeVerb.Create)
            {
                AirDrillPackerType t = new AirDrillPackerType(goa.UserDBInfo, args.AirDrillPackerTypeID);
                if (!t.Obsolete)
                {
                    // Create a new row!
                    AirDrillPackerTypeEditor_Row_ViewModel airdrillpackertype_ViewModel = new AirDrillPackerTypeEditor_Row_ViewModel();
                    airdrillpackertype_ViewModel.SetAirDrillPackerType(t, App);
                    ItemLists.Add(airdrillpackertype_ViewModel);
                }
            }
            else if (args.EventTypeVerb == CREventTypeVerb.Update)
            {
                // check to see if it's obsolete and if so delete the row!
                AirDrillPackerType t = new AirDrillPackerType(goa.UserDBInfo, args.AirDrillPackerTypeID);
                if (t.Obsolete)
                {
                    // delete the rows
                    RemoveAirDrillPackerTypeFromList(args.AirDrillPackerTypeID);
                }
            }
            else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
            {
                // delete the rows
                RemoveAirDrillPackerTypeFromList(args.AirDrillPackerTypeID);
            }
        }
        private void RemoveAirDrillPackerTypeFromList(Guid airDrillPackerTypeID)
        {
            // Matches are gathered first because a BindingList cannot be modified while it is
            // being enumerated; every row with the ID is removed.
            List<AirDrillPackerTypeEditor_Row_ViewModel> foundrows = new List<AirDrillPackerTypeEditor_Row_ViewModel>();
            foreach (var item in ItemLists)
            {
                if (item.AirDrillPackerTypeID == airDrillPackerTypeID)
                {
                    foundrows.Add(item);
                }
            }
            foreach (var item in foundrows)
            {
                ItemLists.Remove(item);
            }
        }
        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(this.ItemLists);
            base.Dispose();
        }
    }
}
