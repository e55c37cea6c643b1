/*
 * Editor list for air drill opener widths, with one row view model per record, kept in step with
 * database notifications. SetApp stores App, loads and sorts the rows and sets the header;
 * SubscribeEvents needs App's notification source, so it must follow SetApp. The add command and
 * row deletes only save records. The handler reloads each notified record by ID, adds a row for a
 * new current record and removes rows for records made obsolete or destroyed. Dispose clears the
 * list before base cleanup.
 */
using BitFaster.Caching;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.EditDropDowns.AirDrillOpenerWidths
{
    [SRDITransient]
    public class AirDrillOpenerWidthsEditor_ViewModel : ViewModelBase
    {
        public BindingList<AirDrillOpenerWidthsEditor_Row_ViewModel> ItemLists { get; set; }
        /// <summary>
        /// Data context whose UserDBInfo scopes the width query and every record created or
        /// reloaded here.
        /// </summary>
        private CRDataContext gob;

        public AirDrillOpenerWidthsEditor_ViewModel(CRDataContext dataContext)
        {
            gob = dataContext;
            ItemLists = new BindingList<AirDrillOpenerWidthsEditor_Row_ViewModel>();
        }

        public override Type WPFViewType()
        {
            return typeof(AirDrillOpenerWidthsEditor_View);
        }

        public void SetApp(CropRecordsApp app)
        {
            App = app;
            LoadData();
            HeaderText = "Opener Widths";
        }

        public void LoadData()
        {
            // Emptying the list first means a repeated load rebuilds it rather than appending to
            // it.
            ItemLists.Clear();
            AirDrillOpenerWidth t = new AirDrillOpenerWidth(gob.UserDBInfo);
            foreach (var airdrillopenerwidth in AirDrillOpenerWidth_Manager.AirDrillOpenerWidths(gob.UserDBInfo, false))
            {
                AirDrillOpenerWidthsEditor_Row_ViewModel _ViewModel = new AirDrillOpenerWidthsEditor_Row_ViewModel();
                _ViewModel.SetAirDrillOpenerWidth(airdrillopenerwidth, App);
                ItemLists.Add(_ViewModel);
            }
            // Sorting is by the OpenerWidth text, not the number, so widths 9 and 10 come out as
            // "10" before "9". The sorted rows go into a new BindingList that replaces ItemLists.
            List<AirDrillOpenerWidthsEditor_Row_ViewModel> olist = ItemLists.OrderBy(x => x.OpenerWidth).ToList();
            ItemLists = new BindingList<AirDrillOpenerWidthsEditor_Row_ViewModel>(olist);
        }

        private System.Windows.Input.ICommand _addCommand;
        public System.Windows.Input.ICommand AddCommand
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
            // The new record is not added to ItemLists here; its row arrives through the Create
            // notification and is appended after the sorted rows.
            AirDrillOpenerWidth t = new AirDrillOpenerWidth(gob.UserDBInfo);
            t.Save();
        }

        public override void SubscribeEvents()
        {
            // Guarded by SubscribedToEvents so repeated calls register the weak handler only once.
            if (!SubscribedToEvents)
            {
                WeakEventManager<CREventSource, AirDrillOpenerWidth_EventArgs>.AddHandler(App.crNotificationSource, "AirDrillOpenerWidth_Event", On_AirDrillOpenerWidth_Event);
            }
            base.SubscribeEvents();
        }
        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                WeakEventManager<CREventSource, AirDrillOpenerWidth_EventArgs>.RemoveHandler(App.crNotificationSource, "AirDrillOpenerWidth_Event", On_AirDrillOpenerWidth_Event);
            }
            base.UnsubscribeEvents();
        }
        public void On_AirDrillOpenerWidth_Event(object Source, AirDrillOpenerWidth_EventArgs args)
        {
            // Create and Update reload the record by ID to read Obsolete: a Create for an obsolete
            // record is ignored, and an Update for a current one leaves the row unchanged. Destroy
            // removes rows with no reload.
            if (args.EventTypeVerb == CREventTypeVerb.Create)
            {
                AirDrillOpenerWidth t = new AirDrillOpenerWidth(gob.UserDBInfo, args.AirDrillOpenerWidthID);
                if (!t.Obsolete)
                {
                    // Create a new row!
                    AirDrillOpenerWidthsEditor_Row_ViewModel _ViewModel = new AirDrillOpenerWidthsEditor_Row_ViewModel();
                    _ViewModel.SetAirDrillOpenerWidth(t, App);
                    ItemLists.Add(_ViewModel);
                }
            }
            else if (args.EventTypeVerb == CREventTypeVerb.Update)
            {
                // check to see if it's obsolete and if so delete the row!
                AirDrillOpenerWidth t = new AirDrillOpenerWidth(gob.UserDBInfo, args.AirDrillOpenerWidthID);
                if (t.Obsolete)
                {
                    // delete the rows
                    RemoveAirDrillOpenerWidthFromList(args.AirDrillOpenerWidthID);
                }
            }
            else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
            {
                // delete the rows
                RemoveAirDrillOpenerWidthFromList(args.AirDrillOpenerWidthID);
            }
        }
        private void RemoveAirDrillOpenerWidthFromList(Guid airDrillOpenerWidthID)
        {
            // Collecting matches before removing avoids changing ItemLists while it is being
            // enumerated, and removes every row carrying the ID.
            List<AirDrillOpenerWidthsEditor_Row_ViewModel> foundrows = new List<AirDrillOpenerWidthsEditor_Row_ViewModel>();
            foreach (var item in ItemLists)
            {
                if (item.AirDrillOpenerWidthID == airDrillOpenerWidthID)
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
            ViewModelBase_Manager.ClearBindingList(ItemLists);
            base.Dispose();
        }

    }
}
