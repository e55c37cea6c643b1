/*
 * Backs one row in a farm's storage-location list. It copies a storage location's name, type and
 * group into bindable properties and offers a command that opens a full editing tab for that
 * location. SetStorageLocation must run before Refresh or the edit command, because both use the
 * farm and record it stores. Rows order by location group, then by name, through CompareTo.
 */
using CropRecordsWPF;
using CropRecordsPCL;
using System.Windows.Input;
using System;
using CropRecordsPCL.Helper;
using DalbeZo.Views.MainWPF.TabbedView;

namespace DalbeZo.Views.FarmView.FarmInventory
{
    [SRDITransient]
    public class FarmInventory_Row_View_ViewModel : ViewModelBase, IComparable<FarmInventory_Row_View_ViewModel>
    {
        /// <summary>
        /// Opens the detail tab when the edit command runs; it is supplied once through the
        /// constructor.
        /// </summary>
        private readonly FarmInventoryStorageLocationView_TabNavigator _farmInventoryStorageLocationViewTabNavigator;

        private Guid storageLocationID = Guid.Empty;
        private string storageLocationName = "";
        private string storageLocationType = "";
        private string locationGroup = "";

        private CropRecordsClientDB.Contact contact;
        private CropRecordsClientDB.ClientDeviceUser clientDeviceUser;
        private CropRecordsClientDB.Farm_Desktop farm;
        private CropRecordsClientDB.StorageLocation storageLocation;

        /// <summary>
        /// Returns the stored location's ID, which stays Guid.Empty until SetStorageLocation runs.
        /// </summary>
        public override Guid ID => storageLocationID;

        public string StorageLocationName
        {
            get { return storageLocationName; }
            set
            {
                storageLocationName = value;
                RaisePropertyChanged("StorageLocationName");
            }
        }

        public string StorageLocationType
        {
            get
            {
                return storageLocationType;
            }
            set
            {
                storageLocationType = value;
                RaisePropertyChanged("StorageLocationType");
            }
        }

        public string LocationGroup
        {
            get
            {
                return locationGroup;
            }
            set
            {
                locationGroup = value;
                RaisePropertyChanged("LocationGroup");
            }
        }

        public FarmInventory_Row_View_ViewModel(FarmInventoryStorageLocationView_TabNavigator farmInventoryStorageLocationViewTabNavigator)
        {
            _farmInventoryStorageLocationViewTabNavigator = farmInventoryStorageLocationViewTabNavigator;
        }

        /// <summary>
        /// Keeps the database records for later refresh and editing. It then writes the backing
        /// fields directly rather than through the setters, so the three change notifications below
        /// must be raised by hand for bindings to show the new values.
        /// </summary>
        public void SetStorageLocation(CropRecordsApp app, CropRecordsClientDB.ClientDeviceUser clientDeviceUser, CropRecordsClientDB.Farm_Desktop farm, CropRecordsClientDB.StorageLocation storageLocation)
        {
            App = app;
            contact = clientDeviceUser.Contact;
            this.clientDeviceUser = clientDeviceUser;
            this.farm = farm;
            this.storageLocation = storageLocation;

            storageLocationID = storageLocation.StorageLocationID;
            storageLocationName = storageLocation.StorageLocationName;
            storageLocationType = storageLocation.StorageLocationType;
            locationGroup = storageLocation.LocationGroup;

            RaisePropertyChanged("StorageLocationName");
            RaisePropertyChanged("StorageLocationType");
            RaisePropertyChanged("LocationGroup");


        }

        /// <summary>
        /// Reloads the stored record and reruns SetStorageLocation with the same app, user and
        /// farm, so the row shows the current saved values. It needs an earlier SetStorageLocation
        /// call so there is a record to reload.
        /// </summary>
        public override void Refresh()
        {
            storageLocation.Reload();
            SetStorageLocation(App, clientDeviceUser, farm, storageLocation);
        }

        /// <summary>
        /// Created on first read and then reused, so every binding gets the same command instance.
        /// </summary>
        ICommand? editStorageLocationCommand = null;
        public ICommand EditStorageLocationCommand
        {
            get
            {
                if (editStorageLocationCommand == null)
                {
                    editStorageLocationCommand = new DelegateCommand(EditStorageLocationAction);
                }
                return editStorageLocationCommand;
            }
        }

        private void EditStorageLocationAction()
        {
            // Hands the inherited TabbedView, the farm and the record to the navigator, which
            // opens the detail tab for this location.
            _farmInventoryStorageLocationViewTabNavigator.DisplayFarmInventoryStorageLocationView(TabbedView, farm, storageLocation);
        }

        ICommand? viewMapCommand = null;
        public ICommand ViewMapCommand
        {
            get
            {
                if (viewMapCommand == null)
                {
                    viewMapCommand = new DelegateCommand(ViewMapAction);
                }
                return viewMapCommand;
            }
        }

        private void ViewMapAction()
        {
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Compares LocationGroup first and uses the name only on a tie, with culture-sensitive
        /// string comparison. For example, group "A" with name "Z" sorts before group "B" with name
        /// "A".
        /// </summary>
        public int CompareTo(FarmInventory_Row_View_ViewModel? other)
        {
            int locationGroupComp = LocationGroup.CompareTo(other.LocationGroup);
            if (locationGroupComp != 0)
            {
                return locationGroupComp;
            }
            return storageLocationName.CompareTo(other.StorageLocationName);
        }
    }
}
