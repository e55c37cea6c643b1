/*
 * Presents one map layer with its title and latitude and longitude bounds, and offers commands to
 * show it on a map or save it as KMZ. The service provider builds it and passes the navigator into
 * the constructor, where it is kept in fmu. SetApp then copies the layer's values into bindable
 * properties. Viewing downloads the layer image into a company temp folder and hands that file and
 * the bounds to fmu, which opens a map view in the current TabbedView.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsClientDB.Files;
using CropRecordsPCL;
using CropRecordsPCL.JohnDeere;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using System.Windows.Input;
using System.IO;

namespace DalbeZo.Views.JD.MyJohnDeereBrowser
{
    [SRDITransient]
    public class MyJohnDeere_Browser_View_Organization_Farm_Field_MapLayer_ViewModel
        : ViewModelBase
    {
        #region PROPERTIES and FIELDS
        /// <summary>
        /// Set once in the constructor and read-only afterwards; the view command opens the map
        /// through it.
        /// </summary>
        readonly private JDMapView_TabNavigator fmu; 
        private ClientDeviceUser _clientDeviceUser = null;
        private MJD_MapLayer _mjd_maplayer = null; 
        private Company _company = null;

        private string _mapLayerTitle = "";
        public string MapLayerTitle
        {
            get { return _mapLayerTitle; }
            set
            {
                _mapLayerTitle = value;
                RaisePropertyChanged("MapLayerTitle");

            }
        }
        private string _mapLayerImagePath = "";
        public string MapLayerImagePath
        {
            get { return _mapLayerImagePath; }
            set
            {
                _mapLayerImagePath = value;
                RaisePropertyChanged("MapLayerImagePath");

            }
        }
        /// <summary>
        /// The four bounds stay 0 until SetApp copies the layer's values.
        /// </summary>
        private double _minimumLatitude = 0;
        public double MinimumLatitude
        {
            get { return _minimumLatitude; }
            set
            {
                _minimumLatitude = value;
                RaisePropertyChanged("MinimumLatitude");
            }
        }
        private double _maximumLatitude = 0;
        public double MaximumLatitude
        {
            get { return _maximumLatitude; }
            set
            {
                _maximumLatitude = value;
                RaisePropertyChanged("MaximumLatitude");
            }
        }

        private double _minimumLongitude = 0;
        public double MinimumLongitude
        {
            get { return _minimumLongitude; }
            set
            {
                _minimumLongitude = value;
                RaisePropertyChanged("MinimumLongitude");
            }
        }
        private double _maximumLongitude = 0;
        public double MaximumLongitude
        {
            get { return _maximumLongitude; }
            set
            {
                _maximumLongitude = value;
                RaisePropertyChanged("MaximumLongitude");
            }
        }

        private bool _expanded = false;
        public bool Expanded
        {
            get { return _expanded; }
            set
            {
                _expanded = value;
                RaisePropertyChanged("Expanded");
            }
        }
        #endregion


        /// <summary>
        /// Called when the parent summary resolves this type from the service provider. SetApp must
        /// follow before any command runs, because the commands read _mjd_maplayer and _company.
        /// </summary>
        public MyJohnDeere_Browser_View_Organization_Farm_Field_MapLayer_ViewModel(JDMapView_TabNavigator jdMapViewTabNavigator)
        {
            this.fmu = jdMapViewTabNavigator;   
        }

        public void SetApp
            (
            CropRecordsApp app,
            ClientDeviceUser clientDeviceUser,
            Company company, 
            MJD_MapLayer mjd_maplayer
            )
        {
            App = app;
            _clientDeviceUser = clientDeviceUser;
            _mjd_maplayer = mjd_maplayer;
            _company = company;
            MapLayerTitle = mjd_maplayer.MapLayerTitle;
            MinimumLatitude = mjd_maplayer.MinimumLatitude;
            MaximumLatitude = mjd_maplayer.MaximumLatitude;
            MinimumLongitude = mjd_maplayer.MinimumLongitude;
            MaximumLongitude = mjd_maplayer.MaximumLongitude;
        }



        /// <summary>
        /// Each read of the property builds a new command, and the handler reads the layer's
        /// current values when it runs.
        /// </summary>
        public ICommand ViewMapLayerCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // Images go to a MapLayers folder under the company's temp directory;
                    // CreateDirectory also creates any missing parent folders.
                    var tempdir = System.IO.Path.Combine(_company.DBInfo.TempDirectory, "MapLayers");
                    if (!Directory.Exists(tempdir))
                    {
                        Directory.CreateDirectory(tempdir);
                    }

                    // The file is named after the layer ID, so a layer with ID abc targets
                    // MapLayers/abc.png, and viewing it again uses the same path.
                    var tempPath = System.IO.Path.Combine(tempdir, _mjd_maplayer.MapLayerID + ".png");
                    var pathDevice = new FilePathDevice(tempPath);
                    // The download call takes an app-style path, converted here from the device
                    // path, while the map view below receives the device path itself.
                    var pathApp = new CRPathIO().GetFilePathApp(pathDevice);
                    // The map view opens only when the download reports success; on false nothing
                    // is shown.
                    if (await _mjd_maplayer.GetMapLayerImage(pathApp))
                    {
                        fmu.DisplayJDMapView(TabbedView, _mjd_maplayer.MapLayerTitle, _mjd_maplayer.MinimumLatitude, _mjd_maplayer.MaximumLatitude, _mjd_maplayer.MinimumLongitude, _mjd_maplayer.MaximumLongitude, tempPath);
                    }
                });
            }
        }
        public ICommand SaveAsKMZCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    var dlg = new Microsoft.Win32.SaveFileDialog();

                    dlg.FileName = MapLayerTitle + ".kmz";
                    // ShowDialog returns a nullable bool. Only true, meaning the user confirmed
                    // the save, starts the download; false or null skips it.
                    Nullable<bool> result = dlg.ShowDialog();

                    if (result == true)
                    {
                        var filepath = new FilePathApp(dlg.FileName);
                        await _mjd_maplayer.GetMapLayerKMZ(filepath);
                    }
                });
            }
        }

        public ICommand DeleteMapLayerCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {

                });
            }
        }
    }
}
