/*
 * Lists the fertility plans of one farm and keeps that list current. SetApp stores the app and
 * farm, then calls LoadData, which builds one row view model per plan and caches the database info
 * that later plan creation needs. Adding a plan takes two steps: AddCommand opens a crop year
 * popup, and CropYearSelectedCommand saves a new plan for the chosen year. After the first load,
 * rows are added, reloaded or removed only by On_FertilityPlan_Event, which listens to the app's
 * notification source through a weak event subscription.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.FertilityPlanWPF.FertilityPlanList
{
    [SRDITransient]
    public class FertilityPlanList_ViewModel : ViewModelBase
    {
        private DBInfo _dbinfo;
        private Farm_Desktop _farm;

        #region constructor
        private readonly IServiceProvider _serviceProvider;

        public FertilityPlanList_ViewModel(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
            CropYears = new BindingList<int>();
            // Offers ten crop years counting down from next year: for a UTC year Y, the list runs
            // Y+1, Y, ..., Y-8.
            var year = DateTime.UtcNow.Year + 1;
            for (int i = 0; i < 10; i++)
            {
                CropYears.Add(year - i);
            }

        }
        #endregion constructor

        public override Type WPFViewType() { return typeof(FertilityPlanList_View); }
        #region properties

        public BindingList<int> CropYears { get; set; }

        public BindingList<FertilityPlanList_Row_ViewModel> FertilityPlansList { get; set; } = new BindingList<FertilityPlanList_Row_ViewModel>();

        private string _farmName = "";
        public string FarmName
        {
            get { return _farmName; }
            set
            {
                _farmName = value;
                RaisePropertyChanged("FarmName");
            }
        }

        /// <summary>
        /// Defaults to the current UTC year; this is the year CropYearSelectedCommand gives the new
        /// plan.
        /// </summary>
        private int _cropYear = DateTime.UtcNow.Year;
        public int CropYear
        {
            get { return _cropYear; }
            set
            {
                _cropYear = value;
                RaisePropertyChanged("CropYear");
            }
        }

        private bool _showCropYearPopup = false;
        public bool ShowCropYearPopup
        {
            get { return _showCropYearPopup; }
            set
            {
                _showCropYearPopup = value;
                RaisePropertyChanged("ShowCropYearPopup");
            }
        }

        #endregion properties

        public void SetApp(CropRecordsApp app, Farm_Desktop farm)
        {
            this.App = app;
            this._farm = farm;
            // LoadData has to run after App and _farm are set, because it reads
            // App.NavigationState and the farm's plans.
            LoadData();
            HeaderText = "Fertility Plans - " + farm.FarmName;
            FarmName = farm.FarmName;
        }

        public void LoadData()
        {
            // Clearing first lets LoadData run again without leaving duplicate rows.
            FertilityPlansList.Clear();
            this._dbinfo = App.NavigationState.dbinfo;
            var fertilityPlans = Farm_Manager.FertilityPlans(_farm);
            foreach (var item in fertilityPlans)
            {
                // Each plan gets its own resolved row, which is filled before it is added to the
                // list.
                var fertilityPlanViewModel = _serviceProvider.GetRequiredService<FertilityPlanList_Row_ViewModel>();

                fertilityPlanViewModel.SetFertilityPlan(App, _farm, item);
                fertilityPlanViewModel.TabbedView = this.TabbedView;
                FertilityPlansList.Add(fertilityPlanViewModel);
            }
        }

        #region commands
        public ICommand AddCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    ShowCropYearPopup = true;
                });
            }
        }


        public ICommand CropYearSelectedCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    ShowCropYearPopup = false;
                    // The list is not changed here; the saved plan appears only if a Create event
                    // for this farm reaches On_FertilityPlan_Event. _dbinfo is set in LoadData, so
                    // SetApp must have run first.
                    var fp = new FertilityPlan(this._dbinfo);
                    fp.FarmID = _farm.FarmID;
                    fp.CropYear = _cropYear;
                    fp.Save();
                });
            }
        }

        public ICommand closeCropYearPopupCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    ShowCropYearPopup = false;
                });
            }
        }


        #endregion commands


        #region events

        public override void SubscribeEvents()
        {
            // The check stops a repeated call from registering the handler twice while
            // SubscribedToEvents is set; the weak manager does not keep this view model alive
            // through the notification source.
            if (!SubscribedToEvents)
            {
                WeakEventManager<CREventSource, FertilityPlan_EventArgs>.AddHandler(App.crNotificationSource, "FertilityPlan_Event", On_FertilityPlan_Event);
            }


            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                WeakEventManager<CREventSource, FertilityPlan_EventArgs>.RemoveHandler(App.crNotificationSource, "FertilityPlan_Event", On_FertilityPlan_Event);
            }

            base.UnsubscribeEvents();
        }


        public void On_FertilityPlan_Event(object Source, FertilityPlan_EventArgs args)
        {
            // Events that arrive before SetApp, or that belong to another farm, are ignored.
            if (_farm == null) return;

            if (args.FarmID != _farm.FarmID) return;

            if (args.EventTypeVerb == CREventTypeVerb.Create)
            {
                // new fertility plan added
                FertilityPlan fp = new FertilityPlan(_dbinfo, args.FertilityPlanID);
                var newRow = _serviceProvider.GetRequiredService<FertilityPlanList_Row_ViewModel>();
                newRow.TabbedView = this.TabbedView;
                newRow.SetFertilityPlan(this.App, _farm, fp);
                FertilityPlansList.Add(newRow);
                // The list is re-sorted after the append using the row's CompareTo, so the new
                // plan lands in newest-crop-year-first order.
                CropRecordsWPF.Helper.BindingListHelper.Sort<FertilityPlanList_Row_ViewModel>(FertilityPlansList);
                return;
            }
            else if (args.EventTypeVerb == CREventTypeVerb.Update)
            {
                // An update flagged Deleted counts as a removal; any other update reloads the
                // matching rows in place.
                if (args.Deleted)
                {
                    // a fertility plan deleted
                    RemoveFertilityPlanFromList(args.FertilityPlanID);
                }
                else
                {
                    // an existing fertility plan updated
                    UpdateFertilityPlanInList(args.FertilityPlanID);
                }
                return;
            }
            else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
            {
                // a fertility plan deleted
                RemoveFertilityPlanFromList(args.FertilityPlanID);
                return;
            }

        }

        void RemoveFertilityPlanFromList(Guid fertilityPlanID)
        {
            // Matches are collected first and removed afterwards, because removing items from
            // FertilityPlansList inside the foreach would throw. Every row with the ID is removed,
            // not only the first.
            var rowsToDelete = new List<FertilityPlanList_Row_ViewModel>();
            foreach (var item in FertilityPlansList)
            {
                if (item.FertilityPlanID == fertilityPlanID)
                {
                    rowsToDelete.Add(item);
                }
            }
            foreach (var item in rowsToDelete)
            {
                FertilityPlansList.Remove(item);
            }

        }

        void UpdateFertilityPlanInList(Guid fertilityPlanID)
        {
            // Reload refreshes each matching row where it sits, so a changed crop year does not
            // re-sort the list.
            foreach (var item in FertilityPlansList)
            {
                if (item.FertilityPlanID == fertilityPlanID)
                {
                    // reload and update
                    item.Reload();
                }
            }

        }
        #endregion



        public override void Dispose()
        {
            // Rows are cleared through ViewModelBase_Manager before the base disposal runs.
            ViewModelBase_Manager.ClearBindingList(FertilityPlansList);

            base.Dispose();
        }

        public override void RefreshChildTabbedViews()
        {
            // Rows copy TabbedView when they are created. A later change must be pushed down here,
            // or their EditCommand keeps using the old value, or does nothing if that value was
            // null.
            foreach(var vm in FertilityPlansList)
            {
                vm.TabbedView = TabbedView;
            }
        }

    }
}
