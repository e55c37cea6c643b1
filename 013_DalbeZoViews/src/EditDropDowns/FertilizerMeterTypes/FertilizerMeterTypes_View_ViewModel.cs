/*
 * Shows the fertilizer meter types from FertilizerMeterType_Manager as
 * FertilizerMeterTypes_Row_ViewModel rows and updates them from FertilizerMeterType_Event
 * notifications on App.crNotificationSource. SetApp sets App and loads the rows. It must come
 * before SubscribeEvents, which reads App. Records enter the list on loading and on Create
 * notifications. They leave it on Destroy, or when an Update finds them Obsolete. The add command
 * saves a blank record and leaves adding its row to the Create handler.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.EditDropDowns.FertilizerMeterTypes
{
	[SRDITransient]
	public class FertilizerMeterTypes_View_ViewModel : ViewModelBase
    {
        private readonly CRDataContext _dataContext;

        private ICommand addCommand = null;

		public override Type WPFViewType()
		{
			return typeof(FertilizerMeterTypes_View);
		}

        public FertilizerMeterTypes_View_ViewModel(CRDataContext dataContext)
        {
            _dataContext = dataContext;
            HeaderText = "Fertilizer Meter Types";
        }

        public void SetApp(CropRecordsApp app)
        {
            App = app;

            LoadData();
        }

        public void LoadData()
        {
            // Cleared before filling, so a repeated call rebuilds the list instead of appending to
            // it.
            ItemLists.Clear();
            FertilizerMeterType fertilizermetertype = new(_dataContext.UserDBInfo);
            List<FertilizerMeterType> fertilizermetertypes = FertilizerMeterType_Manager.FertilizerMeterTypes(_dataContext.UserDBInfo, false);
            foreach (FertilizerMeterType item in fertilizermetertypes)
            {
                FertilizerMeterTypes_Row_ViewModel item_dd = new();
                item_dd.SetMeterType(item, App);

                ItemLists.Add(item_dd);
            }
        }

        public BindingList<FertilizerMeterTypes_Row_ViewModel> ItemLists { get; set; } = [];

        public override void SubscribeEvents()
        {
            // The handler is registered only while SubscribedToEvents is false; the base
            // implementation is called in every case.
            if (!SubscribedToEvents)
            {
                WeakEventManager<CREventSource, FertilizerMeterType_EventArgs>.AddHandler(App.crNotificationSource, "FertilizerMeterType_Event", On_FertilizerMeterType_Event);
            }

            base.SubscribeEvents();
        }


        public override void UnsubscribeEvents()
        {
            // The weak event manager can find and remove the registration only if it is given the
            // same event name and handler as in SubscribeEvents.
            if (SubscribedToEvents)
            {
                WeakEventManager<CREventSource, FertilizerMeterType_EventArgs>.RemoveHandler(App.crNotificationSource, "FertilizerMeterType_Event", On_FertilizerMeterType_Event);
            }

            base.UnsubscribeEvents();
        }

        public void On_FertilizerMeterType_Event(object? Source, FertilizerMeterType_EventArgs args)
        {
            // Create example: a new record with Obsolete false adds one row, and one already
            // Obsolete adds none. An Update with Obsolete false changes nothing in this list.
            if (args.EventTypeVerb == CREventTypeVerb.Create)
            {
                FertilizerMeterType item = new(_dataContext.UserDBInfo, args.FertilizerMeterTypeID);

                if (!item.Obsolete)
                {
                    FertilizerMeterTypes_Row_ViewModel item_dd = new();
                    item_dd.SetMeterType(item, App);
                    ItemLists.Add(item_dd);
                }
            }
            else if (args.EventTypeVerb == CREventTypeVerb.Update)
            {
                FertilizerMeterType item = new(_dataContext.UserDBInfo, args.FertilizerMeterTypeID);

                if (item.Obsolete)
                {
                    RemoveFertilizerMeterTypeFromList(args.FertilizerMeterTypeID);
                }
            }
            else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
            {
                RemoveFertilizerMeterTypeFromList(args.FertilizerMeterTypeID);
            }
        }

        private void RemoveFertilizerMeterTypeFromList(Guid fertilizerMeterTypeID)
        {
            // Collecting before removing avoids changing ItemLists during its own enumeration.
            // Duplicate rows with the same ID are all removed.
            List<FertilizerMeterTypes_Row_ViewModel> Items = [];

            foreach (FertilizerMeterTypes_Row_ViewModel item in ItemLists)
            {
                if (item.FertilizerMeterTypeID == fertilizerMeterTypeID)
                {
                    Items.Add(item);
                }
            }

            foreach (FertilizerMeterTypes_Row_ViewModel item in Items)
            {
                ItemLists.Remove(item);
            }
        }

        public ICommand AddCommand
        {
            get
            {
                return addCommand ?? (addCommand = new DelegateCommand(AddAction));
            }
        }

        private void AddAction()
        {
            // The new record is only saved here; its row comes from the Create handler or the next
            // LoadData.
            FertilizerMeterType fertilizersourcenew = new(_dataContext.UserDBInfo);
            fertilizersourcenew.Save();
        }
    }
}
