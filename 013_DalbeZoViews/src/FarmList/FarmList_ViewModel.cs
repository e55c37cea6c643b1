/*
 * Builds and maintains the list of farm rows for the current device user. SetApp sets the header
 * and calls LoadFarms, which brings Farms in line with the user's farm list items, sorts the rows
 * and then applies the current search. Setting SearchString re-filters by toggling each row's
 * IsVisible, so searching never adds or removes rows.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using CropRecordsWPF.Helper;

namespace DalbeZo.Views.FarmList
{
    [SRDITransient]
    public class FarmList_ViewModel : ViewModelBase
    {
        private ClientDeviceUser _clientDeviceUser;
        private string _searchString;
        public FarmList_ViewModel(ClientDeviceUser clientDeviceUser)
        {
            _clientDeviceUser = clientDeviceUser;
            _searchString = "";
            Farms = new BindingList<FarmList_Row_ViewModel>();
        }

        public override Type WPFViewType()
        {
            return typeof(FarmList_View);
        }

        public string SearchString
        {
            get
            {
                return _searchString;
            }
            set
            {
                _searchString = value;
                RaisePropertyChanged(nameof(SearchString));
                // Filtering runs on every assignment, including the assignment to an empty string
                // made by ClearSearchCommand, which makes every row whose name loosely matches
                // empty text visible again.
                FilterFarms();
            }
        }

        private FarmListSortType _farmListSortType;

        public FarmListSortType FarmListSortType
        {
            get
            {
                return _farmListSortType;
            }
            set
            {
                _farmListSortType = value;
            }
        }

        public BindingList<FarmList_Row_ViewModel> Farms { get; set; }

        public void SetApp(CropRecordsApp app)
        {
            App = app;
            HeaderText = "Farms";
            LoadFarms();
        }

        private void LoadFarms()
        {
            // The whole list is fetched once here and reused both for adding rows and for finding
            // stale ones below.
            var farmListItems = ClientDeviceUserManager.FarmListItems(_clientDeviceUser, true, false);

            foreach (var farmListItem in farmListItems)
            {
                // Deleted farms are skipped. Farms that already have a row are left alone, so
                // running this again adds only new farms and does not refresh the data of existing
                // rows.
                if (farmListItem.Farm.Deleted == false)
                {
                    if(Farms.Any(t => t.FarmID == farmListItem.Farm.FarmID) == false)
                    {
                        var farmVm = _clientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<FarmList_Row_ViewModel>();
                        // TabbedView is copied to the row before SetFarmListItem so that the row's
                        // commands can open tabs immediately.
                        farmVm.TabbedView = TabbedView;
                        farmVm.SetFarmListItem(App, _clientDeviceUser, farmListItem);
                        Farms.Add(farmVm);
                    }
                }
            }

            // A row is removed only when its FarmID is absent from the fetched items; a farm that
            // is still listed but marked Deleted keeps an existing row. ToList snapshots the
            // matches, because removing from Farms while enumerating it would throw.
            var farmsToRemove = Farms.Where(t => farmListItems.Any(f => f.Farm.FarmID == t.FarmID) == false).ToList();

            foreach (var farmVM in farmsToRemove)
            {
                Farms.Remove(farmVM);
            }

            // Sorting happens before filtering, so visibility is applied to the final order.
            BindingListHelper.Sort(Farms);
            FilterFarms();
        }

        private void FilterFarms()
        {
            foreach (var farm in Farms)
            {
                farm.Filter(_searchString);    
            }
        }

        public ICommand ClearSearchCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    SearchString = "";
                });
            }
        }

        /// <summary>
        /// Pushes the current TabbedView to every row so their commands open tabs in it.
        /// </summary>
        public override void RefreshChildTabbedViews()
        {
            foreach (var farm in Farms)
            {
                farm.TabbedView = TabbedView;
            }
        }

        public override void Dispose()
        {
            // The rows are cleared through the manager before the base class is disposed.
            ViewModelBase_Manager.ClearBindingList(Farms);
            base.Dispose();
        }
    }
}
