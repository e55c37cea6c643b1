/*
 * Two view models for VRZone screens. VRZone_MainView_ViewModel is built with the device user,
 * then gets the app, farm, field and crop planting through SetApp, and presents them through
 * VRZone_MainView, as WPFViewType reports. It also exposes the selected bay map with change
 * notification. VRZones_SelectByDate_Item is one row of a pick-by-date list: an observation ID, a
 * local date split into year and month-day labels, and a bindable Selected flag.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;
using CropRecordsPCL.Enums;
using CropRecordsPCL.Models;
using CropRecordsClientDB;
using System.Windows;

namespace DalbeZo.Views.VRZones
{
    public class VRZone_MainView_ViewModel : ViewModelBase
    {
        private ClientDeviceUser _clientDeviceUser;
        private Guid _CropPlantingID;
        private CropPlanting cropPlanting = null;
        private Farm_Desktop farm = null;
        private Field _field = null;
        private DBInfo dbinfo = null;

        private Guid selectedBayMapID = Guid.Empty;
        private BayMap _selectedBayMap = null;
        public BayMap SelectedBayMap
        {
            get
            {
                return _selectedBayMap;
            }
            set
            {
                _selectedBayMap = value;
                // The change notification is raised on every assignment, even when the same map is
                // assigned again, because no equality check comes first.
                RaisePropertyChanged("SelectedBayMap");
            }
        }

        public VRZone_MainView_ViewModel(ClientDeviceUser clientDeviceUser)
        {
            this._clientDeviceUser = clientDeviceUser;
            _CropPlantingID = Guid.Empty;
            selectedBayMapID = Guid.Empty;
        }

        /// <summary>
        /// Tells the base view model which control type presents this view model.
        /// </summary>
        public override Type WPFViewType()
        {
            return typeof(VRZone_MainView);
        }

        /// <summary>
        /// Call this after the constructor and before use. dbinfo is taken from the device user
        /// given to the constructor, and field must not be null because its FieldName is read. For
        /// example, a field named North gives the header "VRZone North".
        /// </summary>
        public void SetApp(CropRecordsApp app, Farm_Desktop farm, Field field, CropPlanting cropPlanting)
        {
            this.App = app;
            this.dbinfo = _clientDeviceUser.dbinfo;
            this.farm = farm;
            _field = field;
            this.cropPlanting = cropPlanting;

            // set our header text at the top

            this.HeaderText = "VRZone " + field.FieldName;
        }


        public void RefreshChildViewModel(BayMap bayMap, DBInfo dbinfo)
        {


        }

        public ICommand DeleteCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {

                }
                );
            }
        }



    }

    public class VRZones_SelectByDate_Item : ViewModelBase
    {
        /// <summary>
        /// VRZones_SelectByDate_ViewModel fills this with a time already shifted to the farm's
        /// local time, so Year and MonthAndDay show farm-local values.
        /// </summary>
        public DateTime LocalDateTime { get; set; }
        public Guid VRZoneObservationID { get; set; }

        private bool _selected = false;
        public bool Selected
        {
            get
            {
                return _selected;
            }
            set
            {
                // Assigned through SetProperty. VRZones_SelectByDate_List clears and sets this
                // flag on each selection change, so at most one row in its list is true after that
                // handler runs.
                SetProperty(ref _selected, value);
            }
        }

        public string Year
        {
            get
            {
                return LocalDateTime.Year.ToString();
            }
        }

        public string MonthAndDay
        {
            get
            {
                // "MMM d" gives the abbreviated month name and the day with no leading zero, such
                // as "Mar 5" under an English culture; the current culture picks the month name.
                return LocalDateTime.ToString("MMM d");
            }
        }

        public VRZones_SelectByDate_Item()
        {
            // The default is the current UTC time and an empty ID until a caller fills in a real
            // observation.
            LocalDateTime = DateTime.UtcNow;
            VRZoneObservationID = Guid.Empty;
            Selected = false;
        }
    }
}
