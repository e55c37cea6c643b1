/*
 * Backs the fertilizer meters editor with two lists. ItemLists holds one
 * FertilizerMeters_Row_ViewModel per meter, and MeterTypes holds one
 * FertilizerMeters_MeterType_ViewModel per meter type offered as a choice. SetApp sets App and
 * loads both lists. It must come before SubscribeEvents, which reads App.crNotificationSource. Two
 * notification handlers keep the lists current: meter notifications add or remove rows, and meter
 * type notifications add, remove or refresh choices. The add command saves a blank meter and
 * relies on the Create notification or the next load to list it.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.EditDropDowns.FertilizerMeters
{
	[SRDITransient]
	public class FertilizerMeters_View_ViewModel : ViewModelBase
    {
        private readonly CRDataContext _dataContext;

        private ICommand addCommand = null;

		public override Type WPFViewType()
		{
			return typeof(FertilizerMeters_View);
		}

        public FertilizerMeters_View_ViewModel(CRDataContext dataContext)
        {
            _dataContext = dataContext;
            HeaderText = "Fertilizer Meters";
        }

        public void SetApp(CropRecordsApp app)
        {
            App = app;

            LoadData();
        }

        /// <summary>
        /// Rebuilds both lists, meters first and then meter types through GetMeterTypes, so one
        /// call refreshes everything the view binds to.
        /// </summary>
        public void LoadData()
        {
            ItemLists.Clear();
            FertilizerMeter fertilizermeter = new(_dataContext.UserDBInfo);
            List<FertilizerMeter> fertilizermeters = FertilizerMeter_Manager.FertilizerMeters(_dataContext.UserDBInfo, false);
            foreach (FertilizerMeter item in fertilizermeters)
            {
                FertilizerMeters_Row_ViewModel item_dd = new();
                item_dd.SetMeter(item, App);

                ItemLists.Add(item_dd);
            }

            GetMeterTypes();
        }

        private void GetMeterTypes()
        {
            // MeterTypes is emptied through ViewModelBase_Manager.ClearBindingList before
            // refilling, so repeated loads do not duplicate choices.
            ViewModelBase_Manager.ClearBindingList<FertilizerMeters_MeterType_ViewModel>(MeterTypes);
            List<FertilizerMeterType> fertilizermetertypes = FertilizerMeterType_Manager.FertilizerMeterTypes(_dataContext.UserDBInfo, false);
            foreach (FertilizerMeterType item in fertilizermetertypes)
            {
                FertilizerMeters_MeterType_ViewModel item_dd = new();
                item_dd.SetMeterType(item, App);

                MeterTypes.Add(item_dd);
            }
        }

        public BindingList<FertilizerMeters_Row_ViewModel> ItemLists { get; set; } = [];
        public BindingList<FertilizerMeters_MeterType_ViewModel> MeterTypes { get; set; } = [];

        public override void SubscribeEvents()
        {
            // Both handlers are registered together under the one SubscribedToEvents check and
            // removed together in UnsubscribeEvents. Adding a third notification means updating
            // both methods.
            if (!SubscribedToEvents)
            {
                WeakEventManager<CREventSource, FertilizerMeter_EventArgs>.AddHandler(App.crNotificationSource, "FertilizerMeter_Event", On_FertilizerMeter_Event);

                WeakEventManager<CREventSource, FertilizerMeterType_EventArgs>.AddHandler(App.crNotificationSource, "FertilizerMeterType_Event", On_FertilizerMeterType_Event);
            }

            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                WeakEventManager<CREventSource, FertilizerMeter_EventArgs>.RemoveHandler(App.crNotificationSource, "FertilizerMeter_Event", On_FertilizerMeter_Event);

                WeakEventManager<CREventSource, FertilizerMeterType_EventArgs>.RemoveHandler(App.crNotificationSource, "FertilizerMeterType_Event", On_FertilizerMeterType_Event);
            }

            base.UnsubscribeEvents();
        }

        public void On_FertilizerMeter_Event(object? Source, FertilizerMeter_EventArgs args)
        {
            // Meter rows are added on Create unless the meter is already Obsolete. They are
            // removed on Destroy or on an Update that finds the meter Obsolete, and otherwise left
            // unchanged on Update.
            if (args.EventTypeVerb == CREventTypeVerb.Create)
            {
                FertilizerMeter item = new(_dataContext.UserDBInfo, args.FertilizerMeterID);

                if (!item.Obsolete)
                {
                    FertilizerMeters_Row_ViewModel item_dd = new();
                    item_dd.SetMeter(item, App);
                    ItemLists.Add(item_dd);
                }
            }
            else if (args.EventTypeVerb == CREventTypeVerb.Update)
            {
                FertilizerMeter item = new(_dataContext.UserDBInfo, args.FertilizerMeterID);

                if (item.Obsolete)
                {
                    RemoveFertilizerMeterFromList(args.FertilizerMeterID);
                }
            }
            else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
            {
                RemoveFertilizerMeterFromList(args.FertilizerMeterID);
            }
        }

        private void RemoveFertilizerMeterFromList(Guid fertilizerMeterID)
        {
            // Matches are collected before removal, so ItemLists is not changed while it is being
            // enumerated. An ID with no row leaves the list as it is.
            List<FertilizerMeters_Row_ViewModel> Items = [];

            foreach (FertilizerMeters_Row_ViewModel item in ItemLists)
            {
                if (item.FertilizerMeterID == fertilizerMeterID)
                {
                    Items.Add(item);
                }
            }

            foreach (FertilizerMeters_Row_ViewModel item in Items)
            {
                ItemLists.Remove(item);
            }
        }

        public void On_FertilizerMeterType_Event(object? Source, FertilizerMeterType_EventArgs args)
        {
            // Create example: saving a new, non-Obsolete meter type adds one choice to MeterTypes.
            // An Update that finds it Obsolete, or a Destroy, removes every choice with that ID.
            if (args.EventTypeVerb == CREventTypeVerb.Create)
            {
                FertilizerMeterType item = new(_dataContext.UserDBInfo, args.FertilizerMeterTypeID);

                if (!item.Obsolete)
                {
                    FertilizerMeters_MeterType_ViewModel item_dd = new();
                    item_dd.SetMeterType(item, App);
                    MeterTypes.Add(item_dd);
                }
            }
            else if (args.EventTypeVerb == CREventTypeVerb.Update)
            {
                FertilizerMeterType item = new(_dataContext.UserDBInfo, args.FertilizerMeterTypeID);

                if (item.Obsolete)
                {
                    RemoveFertilizerMeterTypesFromList(args.FertilizerMeterTypeID);
                }
                else
                {
                    // Unlike meter rows, a non-Obsolete Update is not ignored: the ID goes to
                    // RefreshMatchingItems. FertilizerMeters_MeterType_ViewModel overrides ID and
                    // Refresh for that matching and reloading. Meters that already copied values
                    // from that type keep their old values.
                    ViewModelBase_Manager.RefreshMatchingItems<FertilizerMeters_MeterType_ViewModel>(MeterTypes, args.FertilizerMeterTypeID);
                }
            }
            else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
            {
                RemoveFertilizerMeterTypesFromList(args.FertilizerMeterTypeID);
            }
        }

        private void RemoveFertilizerMeterTypesFromList(Guid fertilizerMeterTypeID)
        {
            // Uses the same collect-then-remove approach as for meters, applied to MeterTypes.
            List<FertilizerMeters_MeterType_ViewModel> Items = [];

            foreach (FertilizerMeters_MeterType_ViewModel item in MeterTypes)
            {
                if (item.FertilizerMeterTypeID == fertilizerMeterTypeID)
                {
                    Items.Add(item);
                }
            }

            foreach (FertilizerMeters_MeterType_ViewModel item in Items)
            {
                MeterTypes.Remove(item);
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
            // Only the record is created and saved here. ItemLists gains its row through the
            // Create branch of On_FertilizerMeter_Event or the next LoadData.
            FertilizerMeter fertilizersourcenew = new(_dataContext.UserDBInfo);
            fertilizersourcenew.Save();
        }
    }
}
