/*
 * Backs a tab that edits a single storage location. SetStorageLocation fills the bindable fields
 * from a database record, sets the tab header and builds the list of existing location groups for
 * the farm. Each editable setter then reloads the record and saves it only when the new value
 * differs, so SetStorageLocation must run before any setter is used. A group can also be picked
 * from the list through ChooseLocationGroupCommand, and DeleteCommand removes the record after
 * confirmation. Weakly subscribed change events refresh the farm name on a farm update and close
 * the tab when this location is destroyed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using CropRecordsWPF;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using System.Windows.Input;
using System.Threading.Tasks;
using DalbeZo.Views.MainWPF.TabbedView;
using System.Windows;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.FarmView.FarmInventory
{
    [SRDITransient]
    public class FarmInventory_StorageLocation_View_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Compared with incoming storage-location events to decide whether this tab should close.
        /// </summary>
        private Guid storageLocationID = Guid.Empty;
        private string farmName = "";
        private string storageLocationName = "";
        private string storageLocationType = "";
        private string locationGroup = "";
        private string description = "";
        /// <summary>
        /// Held as text for editing; the setter parses it into a number only when saving.
        /// </summary>
        private string capacity = "";
        private string capacityUnit = "";
        private string directions = "";

        private CropRecordsClientDB.Contact contact;
        private CropRecordsClientDB.ClientDeviceUser clientDeviceUser;
        private CropRecordsClientDB.Farm_Desktop farm;
        private CropRecordsClientDB.StorageLocation storageLocation;



        /// <summary>
        /// Offers choices for the location-group combo box and is rebuilt by GetAllLocationGroups
        /// on each SetStorageLocation call.
        /// </summary>
        public BindingList<UnLinkedComboBoxTextViewModel> AllLocationGroups { get; set; } = new BindingList<UnLinkedComboBoxTextViewModel>();

        /// <summary>
        /// Starts with a generic header until SetStorageLocation supplies the type and name; each
        /// instance gets its own new SourceScreen ID.
        /// </summary>
        public FarmInventory_StorageLocation_View_ViewModel()
        {
            HeaderText = "Bin";
            SourceScreen = Guid.NewGuid();
        }

        /// <summary>
        /// Names the WPF control type that displays this view model.
        /// </summary>
        public override Type WPFViewType()
        {
            return typeof(FarmInventory_StorageLocation_View);
        }

        /// <summary>
        /// Writes the backing fields directly, not through the setters, so loading does not trigger
        /// the Reload and Save those setters perform. For that reason each change notification is
        /// raised by hand afterward.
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
            // Formats with at most two decimals and no trailing zeros, using the current culture:
            // 12.345 becomes "12.35" and 100.0 becomes "100".
            capacity = storageLocation.Capacity.ToString("0.##");
            capacityUnit = storageLocation.CapacityUnit;
            description = storageLocation.Description;
            directions = storageLocation.Directions;

            RaisePropertyChanged("StorageLocationName");
            RaisePropertyChanged("StorageLocationType");
            RaisePropertyChanged("LocationGroup");
            RaisePropertyChanged("Capacity");
            RaisePropertyChanged("CapacityUnit");
            RaisePropertyChanged("Description");
            RaisePropertyChanged("Directions");

            UpdateFarmInfo();

            // Builds the header as type, a dash, then name; for example, type "Bin" and name
            // "North" give "Bin - North".
            HeaderText = storageLocation.StorageLocationType + " - " + storageLocation.StorageLocationName;

            GetAllLocationGroups();
        }

        /// <summary>
        /// Copies the farm name and raises its notification; it is also called after a farm update
        /// event reloads the farm.
        /// </summary>
        private void UpdateFarmInfo()
        {
            farmName = farm.FarmName;
            RaisePropertyChanged("FarmName");
        }

        private void GetAllLocationGroups()
        {
            ViewModelBase_Manager.ClearBindingList<UnLinkedComboBoxTextViewModel>(AllLocationGroups);
            // Groups the farm's locations by LocationGroup and keeps one name per group, which
            // gives the distinct group names in order of first appearance. For example, "East",
            // "", "East", "West" yields "East", "", "West".
            List<string> all = CropRecordsClientDB.Farm_Manager.StorageLocations(farm).GroupBy(t => t.LocationGroup).Select(g => g.First().LocationGroup).ToList();
            // Uses the default culture-aware sort, which puts the blank name first; for example,
            // the list above becomes "", "East", "West".
            all.Sort();
            foreach (string s in all)
            {
                // Drops blank group names so the combo box offers no empty entry.
                if (s != "")
                {
                    AllLocationGroups.Add(new UnLinkedComboBoxTextViewModel(s));
                }
            }
        }

        public string FarmName
        {
            get { return farmName; }
            set
            {
                farmName = value;
                RaisePropertyChanged("FarmName");
            }
        }

        public string StorageLocationName
        {
            get { return storageLocationName; }
            set
            {
                storageLocationName = value;
                RaisePropertyChanged("StorageLocationName");

                // Reloads the record before comparing, so a value that matches the stored copy is
                // not saved again. The notification is raised first, then the save follows, and
                // each editable setter below repeats this reload-compare-save order.
                storageLocation.Reload();
                if (storageLocation.StorageLocationName != storageLocationName)
                {
                    storageLocation.StorageLocationName = storageLocationName;
                    storageLocation.Save();
                }
            }
        }

        public string StorageLocationType
        {
            get => storageLocationType;
            set
            {
                storageLocationType = value;
                RaisePropertyChanged("StorageLocationType");

                storageLocation.Reload();
                if (storageLocation.StorageLocationType != storageLocationType)
                {
                    storageLocation.StorageLocationType = storageLocationType;
                    storageLocation.Save();
                }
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

                storageLocation.Reload();
                if (storageLocation.LocationGroup != locationGroup)
                {
                    storageLocation.LocationGroup = locationGroup;
                    storageLocation.Save();
                }
            }
        }

        private RelayCommand<ViewModelBaseWPF>? chooseLocationGroupCommand = null;
        public RelayCommand<ViewModelBaseWPF> ChooseLocationGroupCommand
        {
            get
            {
                if (chooseLocationGroupCommand == null)
                {
                    chooseLocationGroupCommand = new RelayCommand<ViewModelBaseWPF>(ChooseLocationGroupAction);
                }
                return chooseLocationGroupCommand;
            }
        }

        private async Task ChooseLocationGroupAction(ViewModelBaseWPF locationGroupViewModel)
        {
            // Ignores null and any item that is not an UnLinkedComboBoxTextViewModel. Otherwise it
            // assigns through the LocationGroup setter, so the chosen group is saved right away.
            if (locationGroupViewModel != null && locationGroupViewModel is UnLinkedComboBoxTextViewModel)
            {
                UnLinkedComboBoxTextViewModel tagVM = (UnLinkedComboBoxTextViewModel)locationGroupViewModel;
                LocationGroup = tagVM.Text;
            }
        }


        public string Description
        {
            get { return description; }
            set
            {
                description = value;
                RaisePropertyChanged("Description");

                storageLocation.Reload();
                if (storageLocation.Description != description)
                {
                    storageLocation.Description = description;
                    storageLocation.Save();
                }
            }
        }

        public string Capacity
        {
            get { return capacity; }
            set
            {
                capacity = value;
                RaisePropertyChanged("Capacity");

                storageLocation.Reload();
                double cap = 0;
                // Text that does not parse as a double under the current culture stays on screen
                // but leaves the stored capacity unchanged. For example, "12a" is shown but not
                // saved, while "12.5" saves 12.5 when the record holds something else.
                if (double.TryParse(capacity, out cap) && storageLocation.Capacity != cap)
                {
                    storageLocation.Capacity = cap;
                    storageLocation.Save();
                }
            }
        }

        public string CapacityUnit
        {
            get { return capacityUnit; }
            set
            {
                capacityUnit = value;
                RaisePropertyChanged("CapacityUnit");

                storageLocation.Reload();
                if (storageLocation.CapacityUnit != capacityUnit)
                {
                    storageLocation.CapacityUnit = capacityUnit;
                    storageLocation.Save();
                }
            }
        }

        public string Directions
        {
            get => directions;
            set
            {
                directions = value;
                RaisePropertyChanged("Directions");

                storageLocation.Reload();
                if (storageLocation.Directions != directions)
                {
                    storageLocation.Directions = directions;
                    storageLocation.Save();
                }
            }
        }

        private void UpdateHeaderText(string farmName)
        {
            HeaderText = storageLocation.StorageLocationType + " - " + storageLocation.StorageLocationName;
        }

        ICommand? deleteCommand = null;
        public ICommand DeleteCommand
        {
            get
            {
                if (deleteCommand == null)
                {
                    deleteCommand = new DelegateCommand(DeleteAction);
                }
                return deleteCommand;
            }
        }

        private void DeleteAction()
        {
            // Puts the location's type into the prompt, for example "Are you sure you want to
            // delete this Bin", and uses the generic phrase when the type is blank.
            string wrapText = storageLocationType != "" ? storageLocationType : "storage location";
            if (MessageBox.Show("Are you sure you want to delete this " + wrapText, "Confirm Delete", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                // Deletes only the database record. The tab is closed by On_StorageLocation_Event
                // when a Destroy event for this ID arrives.
                storageLocation.Delete();
            }
        }

        /// <summary>
        /// Adds the three handlers only while SubscribedToEvents is false, so a repeated call does
        /// not register them twice. WeakEventManager holds this listener weakly, so the
        /// notification source does not keep it alive. App must already be set for
        /// App.crNotificationSource to be available.
        /// </summary>
        public override void SubscribeEvents()
        {
            if (!SubscribedToEvents)
            {
                WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.Farm_EventArgs>.AddHandler(App.crNotificationSource, "Farm_Event", On_Farm_Event);
                WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.FarmStorageLocation_EventArgs>.AddHandler(App.crNotificationSource, "FarmStorageLocation_Event", On_FarmStorageLocation_Event);
                WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.StorageLocation_EventArgs>.AddHandler(App.crNotificationSource, "StorageLocation_Event", On_StorageLocation_Event);
            }
            base.SubscribeEvents();
        }

        /// <summary>
        /// Removes the same three handlers that SubscribeEvents adds, and only while
        /// SubscribedToEvents is true.
        /// </summary>
        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.Farm_EventArgs>.RemoveHandler(App.crNotificationSource, "Farm_Event", On_Farm_Event);
                WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.FarmStorageLocation_EventArgs>.RemoveHandler(App.crNotificationSource, "FarmStorageLocation_Event", On_FarmStorageLocation_Event);
                WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.StorageLocation_EventArgs>.RemoveHandler(App.crNotificationSource, "StorageLocation_Event", On_StorageLocation_Event);
            }
            base.UnsubscribeEvents();
        }

        /// <summary>
        /// Acts only on events for this farm. An Update reloads the farm and refreshes FarmName,
        /// and a Destroy changes nothing here.
        /// </summary>
        public void On_Farm_Event(object Source, CropRecordsClientDB.Farm_EventArgs args)
        {
            if (farm != null)
            {
                if (farm.FarmID == args.FarmID)
                {
                    switch (args.EventTypeVerb)
                    {
                        case CropRecordsClientDB.CREventTypeVerb.Update:
                            farm.Reload();
                            UpdateFarmInfo();
                            break;
                        case CropRecordsClientDB.CREventTypeVerb.Destroy:
                            break;
                    }
                }
            }
        }

        public void On_FarmStorageLocation_Event(object Source, CropRecordsClientDB.FarmStorageLocation_EventArgs args)
        {
            if (farm != null)
            {
                if (farm.FarmID == args.FarmID)
                {
                    switch (args.EventTypeVerb)
                    {
                        case CropRecordsClientDB.CREventTypeVerb.Update:
                            break;
                        case CropRecordsClientDB.CREventTypeVerb.Destroy:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Matches by the stored storageLocationID rather than the farm ID. A Destroy for this
        /// location closes the tab. The farm null check makes events that arrive before
        /// SetStorageLocation do nothing.
        /// </summary>
        public void On_StorageLocation_Event(object Source, CropRecordsClientDB.StorageLocation_EventArgs args)
        {
            if (farm != null)
            {
                if (args.StorageLocationID == storageLocationID)
                {
                    switch (args.EventTypeVerb)
                    {
                        case CropRecordsClientDB.CREventTypeVerb.Update:
                            break;
                        case CropRecordsClientDB.CREventTypeVerb.Destroy:
                            CloseTab();
                            break;
                    }
                }
            }
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        public override void RefreshChildTabbedViews()
        {
            base.RefreshChildTabbedViews();
        }
    }
}
