/*
 * Lets the user move one tagged point of a farm by dragging a marker on an embedded map, then save
 * or discard the move. SetFarmPoint loads the farm and point, clears the map, places a single
 * movable marker and asks the map to zoom to its extents once its canvas has loaded. Dragging the
 * marker sets NeedsSaved. The save command writes the marker's coordinates back only when they
 * differ from the reloaded record, and the cancel command snaps the marker back to the point's
 * coordinates. Farm update events keep the displayed farm name current.
 */
using DalbeZo.Maps;
using System.Windows;
using System.Windows.Controls;
using CropRecordsPCL;
using CropRecordsWPF;

namespace DalbeZo.Views.FarmView.FarmPoints
{
    /// <summary>
    /// Interaction logic for FarmPointMap_View2.xaml
    /// </summary>
    public partial class FarmPointMap_View2 : UserControl
    {
        public FarmPointMap_View2()
        {
            InitializeComponent();
        }
    } // end of class

    [SRDITransient]
    public class FarmPointMap_View2_ViewModel : ViewModelBase
    {
        public override Type WPFViewType()
        {
            return typeof(FarmPointMap_View2);
        }


        private string _farmName = "";
        public string FarmName
        {
            get { return _farmName; }
            set { _farmName = value; RaisePropertyChanged("FarmName"); }
        }

        private string _description = "";
        public string Description
        {
            get { return _description; }
            set { 
                _description = value; 
                RaisePropertyChanged("Description");
            }
        }

        /// <summary>
        /// True while the marker position differs from what was last saved or restored. It is set
        /// by a user drag or by the default-location fallback, and cleared by save and cancel.
        /// </summary>
        private bool _needsSaved = false;
        public bool NeedsSaved
        {
            get { return _needsSaved; }
            set { _needsSaved = value;  RaisePropertyChanged("NeedsSaved"); }
        }



        /// <summary>
        /// Hidden when the point had no coordinates, so the placed default position can only be
        /// saved, not cancelled. It is shown again after a save.
        /// </summary>
        private bool _cancelButtonVisible = true;
        public bool CancelButtonVisible
        {
            get { return _cancelButtonVisible; }
            set { _cancelButtonVisible = value; RaisePropertyChanged("CancelButtonVisible"); }
        }



        public CropRecordsMapControl2_ViewModel CropRecordsMapControl2ViewModel { get; set; }


        #region CONSTRUCTOR
        public FarmPointMap_View2_ViewModel
            (CropRecordsMapControl2_ViewModel cropRecordsMapControl2ViewModel)
        {
            HeaderText = "Map";
            // A fresh SourceScreen per view model tags this screen's saves, so event handlers can
            // tell its own changes from those of other screens.
            SourceScreen = Guid.NewGuid();
            CropRecordsMapControl2ViewModel = cropRecordsMapControl2ViewModel;
        }

        private CropRecordsClientDB.Farm_Desktop? _farm = null;
        private CropRecordsClientDB.TaggedPoint? _farmPoint = null;
        public void SetFarmPoint
            (CropRecordsApp app, 
            CropRecordsClientDB.Farm_Desktop farm, 
            CropRecordsClientDB.TaggedPoint farmPoint)
        {
            App = app;
            _farm = farm;
            FarmName = _farm.FarmName;

            _farmPoint = farmPoint;
            
            // Description must be set before AddMarker, because the new marker takes its label
            // from _description.
            Description = farmPoint.Description;


            HeaderText = "Edit Location - " + farm.FarmName;

            CropRecordsMapControl2ViewModel.ClearData();

            AddMarker(farm, farmPoint);

            // Zooming is tied to the map's canvas-loaded callback, so it happens when the canvas
            // reports it has loaded rather than during setup.
            CropRecordsMapControl2ViewModel.OnCanvasLoaded +=
                CropRecordsMapControl2ViewModel_OnCanvasLoaded;
        }

        private void CropRecordsMapControl2ViewModel_OnCanvasLoaded()
        {
            CropRecordsMapControl2ViewModel.ZoomExtents();
        }
        #endregion


        #region MAP
        private void AddMarker(CropRecordsClientDB.Farm_Desktop farm, CropRecordsClientDB.TaggedPoint? farmPoint)
        {
            // Only one marker is created per view model. Once _marker is set, later calls return
            // without adding anything to the map.
            if (_marker != null)
                return;

            
            double latitude = farmPoint.Latitude;
            double longitude = farmPoint.Longitude;
            short zoom = 10;

            // if we don't have a lat/lon...
            if (latitude == 0 && longitude == 0)
            {
                Tuple<double, double> lalo =
                    CropRecordsClientDB.TaggedPoint_Manager.GetDefaultLatLng(farm.Country, farm.TimeZone);

                latitude = lalo.Item1; 
                longitude = lalo.Item2;
                zoom = 6;
                NeedsSaved = true;
                CancelButtonVisible = false;
            }



            _marker = AddNewMapMarker(latitude, longitude, zoom);
        }

        private CRMap_Marker AddNewMapMarker(double lat, double lon, short zoom)
        {
            // The marker is labelled with the current description and made draggable, and its drag
            // handler flags NeedsSaved. If the map view model is null, the marker is still
            // returned and kept as _marker but not shown.
            CRMap_Marker marker = new CRMap_Marker(lat, lon, _description);
            marker.MovedByUser += Marker_MovedByUser;
            marker.Moveable = true;
            marker.DefaultZoom = zoom;

            CropRecordsMapControl2ViewModel?.Markers.Add(marker);

            return marker;
        }

        private CRMap_Marker? _marker = null;
        private void Marker_MovedByUser(CRMap_Marker marker)
        {
            NeedsSaved = true;
        }


        #endregion


        #region COMMANDS
        public System.Windows.Input.ICommand SaveChangesCommand
        {
            get
            {
                // A new command is built on each read. After the save attempt both flags are
                // reset, even when nothing was written.
                return new DelegateCommand
                    (
                        async () =>
                        {
                            SaveChangesToFarmPointIfItHasChanged();
                            NeedsSaved = false;
                            CancelButtonVisible = true;

                        }
                    );
            }
        }

        private void SaveChangesToFarmPointIfItHasChanged()
        {
            if (_farmPoint == null)
                return;

            if (_marker == null)
                return;

            // The point is reloaded first, so the comparison is against its stored coordinates
            // rather than values cached when the screen opened.
            _farmPoint.Reload();

            // Uses exact double equality. A marker at 43.5 against a stored 43.5 writes nothing,
            // while any difference, however small, saves both coordinates tagged with this
            // screen's SourceScreen.
            bool latDidChange = !(_farmPoint.Latitude == _marker.Latitude);
            bool lonDidChange = !(_farmPoint.Longitude == _marker.Longitude);

            if (latDidChange || lonDidChange)
            {
                _farmPoint.Latitude = _marker.Latitude;
                _farmPoint.Longitude = _marker.Longitude;

                _farmPoint.Save(SourceScreen);
            }
        }

        public System.Windows.Input.ICommand CancelChangesCommand
        {
            get
            {
                return new DelegateCommand
                    (
                        async () =>
                        {
                            // Restores the marker from _farmPoint's in-memory coordinates without
                            // reloading; the save path keeps those in step with what it wrote.
                            // Needs SetFarmPoint to have run so that both _marker and _farmPoint
                            // exist.
                            _marker.SetLatLng(_farmPoint.Latitude, _farmPoint.Longitude);
                            NeedsSaved = false;
                        }
                    );
            }
        }
        #endregion COMMANDS



        #region EVENTS

        public override void SubscribeEvents()
        {
            // Same guarded weak subscription as the other farm views. It reads App, so
            // SetFarmPoint must run first.
            if (!SubscribedToEvents)
            {
                WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.Farm_EventArgs>
                    .AddHandler(App.crNotificationSource, "Farm_Event", On_Farm_Event);
            }

            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.Farm_EventArgs>
                    .RemoveHandler(App.crNotificationSource, "Farm_Event", On_Farm_Event);
            }

            base.UnsubscribeEvents();
        }

        public void On_Farm_Event(object? source, CropRecordsClientDB.Farm_EventArgs args)
        {
            // Skips events that arrive before SetFarmPoint and events for other farms. An Update
            // reloads the farm and refreshes FarmName, leaving the marker and point untouched.
            if (_farm == null)
                return;

            if (_farm.FarmID != args.FarmID)
                return;

            if (args.EventTypeVerb == CropRecordsClientDB.CREventTypeVerb.Update)
            {
                _farm.Reload();
                FarmName = _farm.FarmName;
            }
        }


        #endregion
    } // end of class
} // end of namespace
