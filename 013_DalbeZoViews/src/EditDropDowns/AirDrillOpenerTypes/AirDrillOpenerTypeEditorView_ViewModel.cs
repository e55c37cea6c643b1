/*
 * Editor list for air drill opener types, holding one row view model per record and keeping the
 * list in step with database change notifications. SetApp stores App and fills the list;
 * SubscribeEvents then hooks the notification source held by App, so SetApp must come first. The
 * add command and row deletes only save records. Rows are added or removed when the matching
 * Create, Update or Destroy notification arrives and the handler reloads the record by ID. Dispose
 * clears the list before the base cleanup.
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

namespace DalbeZo.Views.EditDropDowns.AirDrillOpenerTypes
{
    [SRDITransient]
    public class AirDrillOpenerTypeEditorView_ViewModel : ViewModelBase
    {
        public BindingList<AirDrillOpenerTypeEditorView_Row_ViewModel> AirDrillOpenerTypeItemLists { get; set; }
        /// <summary>
        /// Data context whose UserDBInfo is used both to query the records and to create or reload
        /// single records.
        /// </summary>
        private CRDataContext goc;

        public AirDrillOpenerTypeEditorView_ViewModel(CRDataContext dataContext)
        {
            goc = dataContext;
            AirDrillOpenerTypeItemLists = new BindingList<AirDrillOpenerTypeEditorView_Row_ViewModel>();
        }

        public override Type WPFViewType()
        {
            return typeof(AirDrillOpenerTypeEditorView);
        }

        public void SetApp(CropRecordsApp app)
        {
            // App is set before LoadData because every row is bound to it.
            App = app;
            LoadData();
            HeaderText = "Opener Types";
        }

        public void LoadData()
        {
            // Clearing first lets LoadData be called again without duplicating rows.
            AirDrillOpenerTypeItemLists.Clear();
            foreach (var airdrillopenertype in AirDrillOpenerType_Manager.AirDrillOpenerTypes(goc.UserDBInfo, false))
            {
                AirDrillOpenerTypeEditorView_Row_ViewModel airDrillOpenerTypes_ViewModel = new AirDrillOpenerTypeEditorView_Row_ViewModel();
                airDrillOpenerTypes_ViewModel.SetAirDrillOpenerType(airdrillopenertype, App);
                AirDrillOpenerTypeItemLists.Add(airDrillOpenerTypes_ViewModel);
            }
        }

        private ICommand _addCommand;
        public ICommand AddCommand
        {
            get
            {
                if (_addCommand == null)
                    _addCommand = new DelegateCommand(new Action(AddButtonCommand));

                return _addCommand;
            }
        }
        private void AddButtonCommand()
        {
            // No row is added here; the new record's row appears when its Create notification
            // reaches On_AirDrillOpenerType_Event.
            AirDrillOpenerType t = new AirDrillOpenerType(goc.UserDBInfo);
            t.Save();
        }
        public override void SubscribeEvents()
        {
            // The SubscribedToEvents guard keeps a second call from registering the handler twice;
            // the weak handler lets the notification source reference this view model without
            // keeping it alive.
            if (!SubscribedToEvents)
            {
                WeakEventManager<CREventSource, AirDrillOpenerType_EventArgs>.AddHandler(App.crNotificationSource, "AirDrillOpenerType_Event", On_AirDrillOpenerType_Event);
            }
            base.SubscribeEvents();
        }
        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                WeakEventManager<CREventSource, AirDrillOpenerType_EventArgs>.RemoveHandler(App.crNotificationSource, "AirDrillOpenerType_Event", On_AirDrillOpenerType_Event);
            }
            base.UnsubscribeEvents();
        }
        public void On_AirDrillOpenerType_Event(object Source, AirDrillOpenerType_EventArgs args)
        {
            // For Create and Update the record is reloaded by ID so its Obsolete flag can be
            // checked. An Update for a record that is still current changes nothing in the list,
            // and a Destroy removes rows without a reload.
            if (args.EventTypeVerb == CREventTypeVerb.Create)
            {
                AirDrillOpenerType t = new AirDrillOpenerType(goc.UserDBInfo, args.AirDrillOpenerTypeID);
                if (!t.Obsolete)
                {
                    // Create a new row!
                    AirDrillOpenerTypeEditorView_Row_ViewModel airdrillopenertype_ViewModel = new AirDrillOpenerTypeEditorView_Row_ViewModel();
                    airdrillopenertype_ViewModel.SetAirDrillOpenerType(t, App);
                    AirDrillOpenerTypeItemLists.Add(airdrillopenertype_ViewModel);
                }
            }
            else if (args.EventTypeVerb == CREventTypeVerb.Update)
            {
                // check to see if it's obsolete and if so delete the row!
                AirDrillOpenerType t = new AirDrillOpenerType(goc.UserDBInfo, args.AirDrillOpenerTypeID);
                if (t.Obsolete)
                {
                    // delete the rows
                    RemoveAirDrillOpenerTypeFromList(args.AirDrillOpenerTypeID);
                }
            }
            else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
            {
                // delete the rows
                RemoveAirDrillOpenerTypeFromList(args.AirDrillOpenerTypeID);
            }
        }
        private void RemoveAirDrillOpenerTypeFromList(Guid airDrillOpenerTypeID)
        {
            // Matches are gathered first because removing from a BindingList while enumerating it
            // throws InvalidOperationException; every row with the ID is removed, duplicates
            // included.
            List<AirDrillOpenerTypeEditorView_Row_ViewModel> foundrows = new List<AirDrillOpenerTypeEditorView_Row_ViewModel>();
            foreach (var item in AirDrillOpenerTypeItemLists)
            {
                if (item.AirDrillOpenerTypeID == airDrillOpenerTypeID)
                {
                    foundrows.Add(item);
                }
            }
            foreach (var item in foundrows)
            {
                AirDrillOpenerTypeItemLists.Remove(item);
            }
        }

        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(this.AirDrillOpenerTypeItemLists);
            base.Dispose();
        }
    }
}
