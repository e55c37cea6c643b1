/*
 * Lists the applicator types that FertilizerApplicatorType_Manager returns, as one
 * FertilizerApplicatorTypes_Row_ViewModel per record. Notifications from App.crNotificationSource
 * keep the list current. SetApp must be called before SubscribeEvents, since it sets App, which
 * both loading and subscribing read. The add command only creates and saves a new record; a row
 * for it appears when the Create handler adds it. Rows leave the list on a Destroy notification,
 * or on an Update that finds the record Obsolete, not from inside the row that marked it.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.EditDropDowns.FertilizerApplicatorTypes
{
	[SRDITransient]
	public class FertilizerApplicatorTypes_View_ViewModel : ViewModelBase
    {
        private readonly CRDataContext _dataContext;

        private ICommand addCommand = null;

		public override Type WPFViewType()
		{
			return typeof(FertilizerApplicatorTypes_View);
		}

        /// <summary>
        /// The injected context's UserDBInfo is passed to every record constructor and manager call
        /// in this class.
        /// </summary>
        public FertilizerApplicatorTypes_View_ViewModel(CRDataContext dataContext)
        {
            _dataContext = dataContext;
            HeaderText = "Fertilizer Applicator Types";
        }

        public void SetApp(CropRecordsApp app)
        {
            App = app;

            LoadData();
        }

        public void LoadData()
        {
            // Clearing first lets LoadData run again, for example through a second SetApp, without
            // duplicating rows.
            ItemLists.Clear();
            FertilizerApplicatorType fertilizerapplicatortype = new(_dataContext.UserDBInfo);
            List<FertilizerApplicatorType> fertilizerapplicatortypes = FertilizerApplicatorType_Manager.FertilizerApplicatorTypes(_dataContext.UserDBInfo, false);
            foreach (FertilizerApplicatorType item in fertilizerapplicatortypes)
            {
                FertilizerApplicatorTypes_Row_ViewModel item_dd = new();
                item_dd.SetApplicatorType(item, App);

                ItemLists.Add(item_dd);
            }
        }

        public BindingList<FertilizerApplicatorTypes_Row_ViewModel> ItemLists { get; set; } = [];

        public override void SubscribeEvents()
        {
            // Registers only while SubscribedToEvents is false, and the base call runs either way.
            // WeakEventManager holds the handler weakly, so the notification source does not keep
            // this view model alive.
            if (!SubscribedToEvents)
            {
                WeakEventManager<CREventSource, FertilizerApplicatorType_EventArgs>.AddHandler(App.crNotificationSource, "FertilizerApplicatorType_Event", On_FertilizerApplicatorType_Event);
            }

            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                WeakEventManager<CREventSource, FertilizerApplicatorType_EventArgs>.RemoveHandler(App.crNotificationSource, "FertilizerApplicatorType_Event", On_FertilizerApplicatorType_Event);
            }

            base.UnsubscribeEvents();
        }

        public void On_FertilizerApplicatorType_Event(object? Source, FertilizerApplicatorType_EventArgs args)
        {
            // Each branch builds the record from its ID instead of relying on the list. Create
            // adds a row unless the record is already Obsolete. Update only removes, and only when
            // the record has become Obsolete; otherwise it leaves the row's values as they are.
            if (args.EventTypeVerb == CREventTypeVerb.Create)
            {
                FertilizerApplicatorType item = new(_dataContext.UserDBInfo, args.FertilizerApplicatorTypeID);

                if (!item.Obsolete)
                {
                    FertilizerApplicatorTypes_Row_ViewModel item_dd = new();
                    item_dd.SetApplicatorType(item, App);
                    ItemLists.Add(item_dd);
                }
            }
            else if (args.EventTypeVerb == CREventTypeVerb.Update)
            {
                FertilizerApplicatorType item = new(_dataContext.UserDBInfo, args.FertilizerApplicatorTypeID);

                if (item.Obsolete)
                {
                    RemoveFertilizerApplicatorTypeFromList(args.FertilizerApplicatorTypeID);
                }
            }
            else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
            {
                RemoveFertilizerApplicatorTypeFromList(args.FertilizerApplicatorTypeID);
            }
        }

        private void RemoveFertilizerApplicatorTypeFromList(Guid fertilizerApplicatorTypeID)
        {
            // Matches are gathered first and removed afterwards, because removing from ItemLists
            // while enumerating it would throw. Every row with the ID is removed, and an unknown
            // ID changes nothing.
            List<FertilizerApplicatorTypes_Row_ViewModel> Items = [];

            foreach (FertilizerApplicatorTypes_Row_ViewModel item in ItemLists)
            {
                if (item.FertilizerApplicatorTypeID == fertilizerApplicatorTypeID)
                {
                    Items.Add( item );
                }
            }

            foreach (FertilizerApplicatorTypes_Row_ViewModel item in Items)
            {
                ItemLists.Remove( item );
            }
        }

        #region Commands
        public ICommand AddCommand
        {
            get
            {
                return addCommand ?? (addCommand = new DelegateCommand(AddAction));
            }
        }

        private void AddAction()
        {
            // No row is added here; the list gains one only through the Create handler or a later
            // LoadData.
            FertilizerApplicatorType fertilizerapplicatortypenew = new(_dataContext.UserDBInfo);
            fertilizerapplicatortypenew.Save();
        }

        #endregion
    }
}
