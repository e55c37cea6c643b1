/*
 * Represents one tagged point as an editable row whose Description and LatLon text write straight
 * through to the stored record. Each setter reloads the point, compares, and saves tagged with
 * SourceScreen only when the stored value differs, so rebinding unchanged values writes nothing.
 * SetTaggedPoint fills the row and must run before any property is set; Refresh reloads the record
 * and repeats it. The row's commands delete the point after confirmation or open it in the map tab
 * through the injected navigator.
 */
using System.Windows;
using System.Windows.Controls;
using CropRecordsPCL;
using CropRecordsWPF;

namespace DalbeZo.Views.FarmView.FarmPoints
{
    /// <summary>
    /// Interaction logic for FarmPoints_Row_View.xaml
    /// </summary>
    public partial class FarmPoints_Row_View : UserControl
    {
        public FarmPoints_Row_View()
        {
            InitializeComponent();
        }
    } // end of class

    [SRDITransient]
    public class FarmPoints_Row_View_ViewModel : ViewModelBase
    {
        public override Type WPFViewType()
        {
            return typeof(FarmPoints_Row_View);
        }


        #region CONSTRUCTOR
        private readonly DalbeZo.Views.MainWPF.TabbedView.FarmPointMapView2_TabNavigator _farmPointMapView2TabNavigator;
        public FarmPoints_Row_View_ViewModel
            (DalbeZo.Views.MainWPF.TabbedView.FarmPointMapView2_TabNavigator farmPointMapView2TabNavigator)
        {
            _farmPointMapView2TabNavigator = farmPointMapView2TabNavigator;
        }

        private CropRecordsClientDB.ClientDeviceUser? _clientDeviceUser;
        private CropRecordsClientDB.Farm_Desktop? _farm;
        private CropRecordsClientDB.TaggedPoint? _taggedPoint;

        private Guid _taggedPointID = Guid.Empty;
        /// <summary>
        /// Reports the tagged point's ID, so the row can be matched against the TaggedPointID that
        /// point events carry.
        /// </summary>
        public override Guid ID { get { return _taggedPointID; } }

        private string _description = "";
        public string Description
        {
            get { return _description; }
            // The backing field and display change first. The record is then reloaded and saved
            // only if its description differs, so setting the same text again causes no save.
            set
            {
                _description = value;
                RaisePropertyChanged("Description");

                // then update farm desktop record
                _taggedPoint.Reload();
                if (_taggedPoint.Description != _description)
                {
                    _taggedPoint.Description = _description;
                    _taggedPoint.Save(SourceScreen);
                }
            }
        }

        private string _latLon = "";
        public string LatLon
        {
            get { return _latLon; }
            // Expects text of the form latitude, longitude. Text without exactly one comma, or
            // with a part that does not parse, updates only the display: 43.1 or 43.1, x leaves
            // the record untouched.
            set
            {
                _latLon = value;
                RaisePropertyChanged("LatLon");
                var latlon = _latLon.Split(',');
                if (latlon.Length == 2)
                {
                    double lat = 0.0;
                    double lon = 0.0;
                    bool latSuccess = double.TryParse(latlon[0].Trim(), out lat);
                    bool lonSuccess = double.TryParse(latlon[1].Trim(), out lon);
                    if (latSuccess && lonSuccess)
                    {
                        bool needsSaved = false;
                        _taggedPoint.Reload();
                        // Values are compared as six-decimal strings, the same format
                        // SetTaggedPoint displays, so echoing the shown text back does not save. A
                        // stored 43.1234564 and a typed 43.123456 both give 43.123456 and count as
                        // equal.
                        if (_taggedPoint.Latitude.ToString("0.000000") != lat.ToString("0.000000"))
                        {
                            _taggedPoint.Latitude = lat;
                            needsSaved = true;
                        }
                        if (_taggedPoint.Longitude.ToString("0.000000") != lon.ToString("0.000000"))
                        {
                            _taggedPoint.Longitude = lon;
                            needsSaved = true;
                        }
                        // One Save covers both coordinates when either of them changed.
                        if (needsSaved)
                        {
                            _taggedPoint.Save(SourceScreen);
                        }
                    }
                }

            }
        }

        /// <summary>
        /// _taggedPoint is assigned before Description and LatLon because their setters reload and
        /// compare against it. LatLon is built in the same 0.000000 format that its setter parses.
        /// </summary>
        public void SetTaggedPoint
            (CropRecordsApp app,
            CropRecordsClientDB.ClientDeviceUser clientDeviceUser,
            CropRecordsClientDB.Farm_Desktop farm,
            CropRecordsClientDB.TaggedPoint taggedPoint)
        {
            App = app;
            _clientDeviceUser = clientDeviceUser;

            _farm = farm;
            _taggedPoint = taggedPoint;
            _taggedPointID = taggedPoint.TaggedPointID;
            Description = taggedPoint.Description;
            LatLon = taggedPoint.Latitude.ToString("0.000000") + ", " + taggedPoint.Longitude.ToString("0.000000");
        }

        /// <summary>
        /// Reloads the point and reruns SetTaggedPoint with the stored references, pushing the
        /// record's current values into the bound properties. The setters then find nothing changed
        /// and save nothing.
        /// </summary>
        public override void Refresh()
        {
            _taggedPoint.Reload();
            SetTaggedPoint(App, _clientDeviceUser, _farm, _taggedPoint);
        }
        #endregion CONSTRUCTOR


        #region COMMANDS
        public System.Windows.Input.ICommand DeletePointCommand
        {
            get
            {
                return new DelegateCommand
                    (
                        async () =>
                        {
                            // Deletion needs a Yes in the confirmation box. This method does not
                            // remove the row; the points list removes rows when it receives a
                            // TaggedPoint Destroy event.
                            var result = System.Windows.MessageBox.Show
                            ("Are you sure you want to delete this location?", "Confirm Delete?",
                                MessageBoxButton.YesNo);
                            if (result == MessageBoxResult.Yes)
                            {
                                _taggedPoint.Delete(SourceScreen);
                            }
                        }
                    );
            }
        }
        public System.Windows.Input.ICommand EditCommand
        {
            get
            {
                return new DelegateCommand
                    (
                        async () =>
                        {

                        }
                    );
            }
        }

        public System.Windows.Input.ICommand ViewMapCommand
        {
            get
            {
                return new DelegateCommand
                    (
                        async () =>
                        {
                            // Opens the map editor for this point in the row's TabbedView. The
                            // owning list assigns that view when it creates rows and again when
                            // its own tabbed view changes.
                            _farmPointMapView2TabNavigator.DisplayFarmPointMapView2(TabbedView, _farm, _taggedPoint);
                        }
                    );
            }
        }
        #endregion COMMANDS

        #region IDisposable
        public override void Dispose()
        {
            base.Dispose();
        }
        #endregion IDisposable
    } // end of class
} // end of namespace
