/*
 * Lists fertilizer placements for editing and keeps that list in step with placement
 * notifications. SetApp stores the application, fills ItemLists with one row per placement
 * returned by AirDrillFertPlacement_Manager and then sets the header. Adding only saves a new
 * placement. Rows enter the list through On_AirDrillFertPlacement_Event when a create notification
 * arrives, and they leave it on a destroy or when an update shows the placement obsolete. SetApp
 * must run before SubscribeEvents, which registers on App.crNotificationSource.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

// 1) Setup
// 2) SubscribeEvents
// 3) UnsubscribeEvents
// 5) Dispose

namespace DalbeZo.Views.EditDropDowns.AirDrillFertPlacements
{
    [CropRecordsPCL.SRDITransient]
    public class AirDrillFertPlacementEditor_ViewModel : ViewModelBase
    {
        CropRecordsClientDB.CRDataContext god = null;

        public AirDrillFertPlacementEditor_ViewModel(CropRecordsClientDB.CRDataContext dataContext)
        {
            god = dataContext;

            ItemLists = new BindingList<AirDrillFertPlacementEditor_Row_ViewModel>();
        }

        public override Type WPFViewType()
        {
            return typeof(AirDrillFertPlacementEditorView);
        }

        public BindingList<AirDrillFertPlacementEditor_Row_ViewModel> ItemLists { get; set; }

        public void SetApp(CropRecordsApp app)
        {
            App = app;

            LoadData();

            HeaderText = "Fertilizer Placement";
        }

        public void LoadData()
        {
            // The list is cleared first so that a repeated LoadData replaces the rows rather than
            // appending to them.
            ItemLists.Clear();            

            CropRecordsClientDB.AirDrillFertPlacement c = new CropRecordsClientDB.AirDrillFertPlacement(god.UserDBInfo);

            List<CropRecordsClientDB.AirDrillFertPlacement> dataList = CropRecordsClientDB.AirDrillFertPlacement_Manager.AirDrillFertPlacements(god.UserDBInfo, false);
            foreach (CropRecordsClientDB.AirDrillFertPlacement d in dataList)
            {
                // Rows are built directly rather than resolved from a service provider, and each
                // one receives App.
                AirDrillFertPlacementEditor_Row_ViewModel a = new AirDrillFertPlacementEditor_Row_ViewModel();
                a.SetAirDrillFertPlacement(d, App);
                ItemLists.Add(a);
            }
        }

        ICommand addCommand;
        public ICommand AddCommand
        {
            get
            {
                return addCommand ?? (addCommand = new DelegateCommand(AddButtonCommand));
            }
        }

        private void AddButtonCommand()
        {
            // No row is added here; the new placement appears only if a create notification
            // reaches On_AirDrillFertPlacement_Event.
            CropRecordsClientDB.AirDrillFertPlacement nrp = new CropRecordsClientDB.AirDrillFertPlacement(god.UserDBInfo);
            nrp.Save();
        }

        public override void SubscribeEvents()
        {
            // The SubscribedToEvents guard prevents a second registration. The weak event manager
            // keeps the notification source from holding this view model alive.
            if (!SubscribedToEvents)
            {
                WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.AirDrillFertPlacement_EventArgs>.AddHandler(App.crNotificationSource, "AirDrillFertPlacement_Event", On_AirDrillFertPlacement_Event);
            }
            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.AirDrillFertPlacement_EventArgs>.RemoveHandler(App.crNotificationSource, "AirDrillFertPlacement_Event", On_AirDrillFertPlacement_Event);
            }

            base.UnsubscribeEvents();
        }

        public void On_AirDrillFertPlacement_Event(Object Source, CropRecordsClientDB.AirDrillFertPlacement_EventArgs args)
        {
            Guid temp;
            AirDrillFertPlacementEditor_Row_ViewModel fertpla;

            if (args.EventTypeVerb == CropRecordsClientDB.CREventTypeVerb.Create)
            {
                // Update list
                temp = args.AirDrillFertPlacementID;
                CropRecordsClientDB.AirDrillFertPlacement nrp = new CropRecordsClientDB.AirDrillFertPlacement(god.UserDBInfo, temp);

                // A create is read back by ID, and a row is added only when the placement is not
                // already obsolete.
                if (nrp.Obsolete == false)
                {
                    fertpla = new AirDrillFertPlacementEditor_Row_ViewModel();
                    fertpla.SetAirDrillFertPlacement(nrp, App);

                    ItemLists.Add(fertpla);
                }
            }
            else if (args.EventTypeVerb == CropRecordsClientDB.CREventTypeVerb.Update)
            {
                temp = args.AirDrillFertPlacementID;
                CropRecordsClientDB.AirDrillFertPlacement nrp = new CropRecordsClientDB.AirDrillFertPlacement(god.UserDBInfo, temp);

                // A placement marked obsolete arrives as an update, so it is removed as if
                // destroyed. Other updates leave the existing row's values unchanged.
                if (nrp.Obsolete)
                {
                    RemoveAirDrillFertPlacementFromList(args.AirDrillFertPlacementID);
                }
            }
            else if (args.EventTypeVerb == CropRecordsClientDB.CREventTypeVerb.Destroy)
            {
                // A destroy removes matching rows without reading the placement back.
                RemoveAirDrillFertPlacementFromList(args.AirDrillFertPlacementID);
            }
        }
        private void RemoveAirDrillFertPlacementFromList(Guid airDrillFertPlacementID)
        {
            // Matches are gathered first and removed afterwards, because removing from ItemLists
            // inside its own foreach would throw. Every row with the ID is removed, not just the
            // first one.
            List<AirDrillFertPlacementEditor_Row_ViewModel> rowsToRemove = new List<AirDrillFertPlacementEditor_Row_ViewModel>();

            foreach (AirDrillFertPlacementEditor_Row_ViewModel fertpla in ItemLists)
            {
                if(fertpla.AirDrillFertPlacementID == airDrillFertPlacementID)
                {
                    rowsToRemove.Add(fertpla);
                }
            }

            foreach(AirDrillFertPlacementEditor_Row_ViewModel fertpla in rowsToRemove)
            {
                ItemLists.Remove(fertpla);
            }
        }

        public override void Dispose()
        {
            // Rows are cleared through ViewModelBase_Manager before the base class disposes this
            // view model.
            ViewModelBase_Manager.ClearBindingList(ItemLists);       

            base.Dispose();
        }
    }
}
