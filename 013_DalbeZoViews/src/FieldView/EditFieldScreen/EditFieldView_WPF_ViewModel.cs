/*
 * Edits one field record through bindable properties. Most setters copy the new value into the
 * Field, its farm-field setting or its hydrology record, and save only when the stored value
 * actually differs. Load must run first. It fills backing fields on the UI thread, fetches the
 * soil survey polygon components and builds the region and soil sample lists. It also starts a
 * background fetch of the farm's fields from the server and draws the field border once the map
 * canvas has loaded. Renaming a field or its sync directory is checked against both the local farm
 * fields and that server list. Commands cover polygon lookup by coordinates or shapefile,
 * generating soil test sample names, printing and editing regions, and a weak event handler keeps
 * the region list in step with other screens.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Microsoft.Win32;
using DalbeZo.Maps;
using DalbeZo.Views.MainWPF.TabbedView;
using DalbeZo.Views.SoilSurvey.SoilSurveyViewerControl;
using DalbeZo.Views.VariableRate.LandForms;
using CropRecordsClientDB;
using CropRecordsClientDB.Models;
using CropRecordsPCL;
using CropRecordsPCL.FileSync;
using CropRecordsPCL.GIS;
using CropRecordsPCL.GIS.MultiKMZExport;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Reports;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using CropRecordsPCL.Models;

namespace DalbeZo.Views.FieldView.EditFieldScreen
{
    [SRDITransient]
    public class EditFieldView_WPF_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Used by HeadingClickedAction to open the soil survey legend as a tab when this view
        /// model is hosted in a tabbed view.
        /// </summary>
        private readonly SoilSurveyLegendViewView_TabNavigator _soilSurveyLegendViewViewTabNavigator;
        /// <summary>
        /// Connection used for the soil survey polygon requests and the farm fields request started
        /// in Load.
        /// </summary>
        private MELLAREXServerConnection _serverConnection;
        private readonly IFieldRepository _fieldRepository;
        private readonly SoilSurveyReportXMLLoader _soilSurveyReportXmlLoader;
        private readonly ReportsLauncher _reportsLauncher;
        private readonly ICRIO _crIO;
        private readonly FieldSentinelImagery_TabNavigator _fieldSentinelImageryTabNavigator;
        /// <summary>
        /// Database handle taken from the app's navigation state in Load; polygon cache reads, new
        /// field regions and new soil test sample names are all created against it.
        /// </summary>
        DBInfo dbinfo;
        ClientDeviceUser _clientDeviceUser;
        Field _field;
        Farm_Desktop _farm;
        FarmFieldSetting_Desktop _farmFieldSettingDesktop;




        /// <summary>
        /// Obtained from the repository in Load; the Ze, IrrigationMethod, BulkDensity, Lat and Lon
        /// setters dereference it, so they must not be set before Load.
        /// </summary>
        IFieldHydrology _fieldHydrology;

        IFieldSwatMapLocator _fieldSwatMapLocator;
        private readonly IFileSyncFolderFinder _fileSyncFolderFinder;
        /// <summary>
        /// Region shown in the edit popup; Update notifications for this region's ID redraw it on
        /// the map.
        /// </summary>
        EditFieldView_WPF_FieldRegion_ViewModel _selectedFieldRegion;
        /// <summary>
        /// Soil survey polygon currently shown; SetPolygonID reads it to choose which cached
        /// polygon's components to list.
        /// </summary>
        int polyID;
        long acresNominal;
        double acresGPS;
        private bool _latLonPopupVisible;
        private bool _showFieldHydrologyData;
        /// <summary>
        /// _ze, _bulkDensity, _lat and _lon mirror the hydrology record and are shown as
        /// two-decimal strings by their properties.
        /// </summary>
        private double _ze;
        private double _bulkDensity;
        private double _lat;
        private double _lon;
        private bool _showRawSoilSurvey;
        private bool _buildingMap = false;
        private bool _showEditFieldRegionPopup;
        private bool _enableCheckBoxes = false;
        private bool _showLandForms;
        /// <summary>
        /// Field's own coordinates, set in Load and shown only through LatLon; they are separate
        /// from _lat and _lon, which belong to the hydrology record.
        /// </summary>
        double _latitude;
        double _longitude;
        /// <summary>
        /// canvasLoaded and mapNeedsLoaded form a handshake. Whichever finishes second, the map
        /// canvas loading or Load, calls LoadMap, so the border is drawn exactly once in either
        /// order.
        /// </summary>
        private bool canvasLoaded = false;
        private bool mapNeedsLoaded = false;

        public override Type WPFViewType() { return typeof(EditFieldView_WPF); }

        public EditFieldView_WPF_FieldRegion_ViewModel SelectedFieldRegion
        {
            get
            {
                return _selectedFieldRegion;
            }
            set
            {
                _selectedFieldRegion = value;
                RaisePropertyChanged("SelectedFieldRegion");
            }
        }

        DalbeZo.Views.LandLocations.LandLocationPicker_ViewModel LandLocationPicker_ViewModel { get; set; }

        /// <summary>
        /// Text-facing polygon ID. Text that is not an integer is dropped without any notification,
        /// so the bound box keeps showing what was typed.
        /// </summary>
        public string PolyID
        {
            get
            {
                return polyID.ToString();
            }

            set
            {
                int tmp = 0;
                bool couldParse = int.TryParse(value, out tmp);
                if (!couldParse) return;
                polyID = tmp;
                // The components are reloaded in the background, and only after that finishes is
                // the ID written to the field and PropertyChanged raised, both from a thread-pool
                // continuation. ContinueWith runs on any completion, so the save also happens if
                // the fetch throws. Example: "123" sets polyID to 123, reloads the components for
                // polygon 123, then stores 123 in SoilSurveyPolygonID if it differed.
                Task.Run(async () => await SetPolygonID().ConfigureAwait(false)).ContinueWith((t) =>
                 {
                     if (_field.SoilSurveyPolygonID != polyID)
                     {
                         _field.SoilSurveyPolygonID = polyID;
                         _fieldRepository.Save(_field);
                     }
                     RaisePropertyChanged("PolyID");
                 });
            }
        }



        string _fieldName = "";
        public string FieldName
        {
            get
            {
                return _fieldName;
            }

            set
            {
                // A name used by another field, or any name while the server list is still
                // missing, shows a message and leaves both the stored and displayed name
                // unchanged.
                if (ValidateUniqueFieldName(value, _field.FieldID) == false)
                {
                    return;
                }
                _fieldName = value;
                UpdateHeaderText(_fieldName);
                if (_field.FieldName != _fieldName)
                {
                    _field.FieldName = _fieldName;
                    _fieldRepository.Save(_field);
                }

                // Renaming also renames the sync directory through the FileSyncDirectoryName
                // setter, which runs its own uniqueness check, so the name can change while the
                // directory change is rejected.
                UpdateFileSyncName(value);

                RaisePropertyChanged("FieldName");
            }
        }

        private string _shortFieldName = string.Empty;
        public string ShortFieldName
        {
            get
            {
                return _shortFieldName;
            }

            set
            {
                // The field is saved only when SetProperty reports a change and the field's stored
                // short name differs.
                if (SetProperty(ref _shortFieldName, value))
                {
                    if (_field.ShortFieldName != _shortFieldName)
                    {
                        _field.ShortFieldName = _shortFieldName;
                        _fieldRepository.Save(_field);
                    }
                }
            }
        }

        string _fileSyncDirectoryName = "";
        public string FileSyncDirectoryName
        {
            get
            {
                return _fileSyncDirectoryName;
            }

            set
            {
                // Uniqueness is checked against the text as entered, and invalid characters are
                // stripped only afterwards, so the stored directory name can differ from the one
                // that was checked.
                if (ValidateUniqueFieldDirectory(value) == false)
                {
                    return;
                }

                _fileSyncDirectoryName = value;

                _fileSyncDirectoryName = FilePaths_Helper.RemoveInvalidCharactersFromFileSyncDirectoryName(_fileSyncDirectoryName);

                if (_field.FileSyncDirectoryName != _fileSyncDirectoryName)
                {
                    _field.FileSyncDirectoryName = _fileSyncDirectoryName;
                    _fieldRepository.Save(_field);
                }

                RaisePropertyChanged("FileSyncDirectoryName");
            }
        }

        string landLocation = "";
        public string LandLocation
        {
            get
            {
                return landLocation;
            }

            set
            {
                landLocation = value;

                if (_field.LandLocation != landLocation)
                {
                    _field.LandLocation = landLocation;
                    _fieldRepository.Save(_field);
                }

                RaisePropertyChanged("LandLocation");
            }
        }

        public long AcresNominal
        {
            get
            {
                return acresNominal;
            }

            // AcresNominal, AcresGPS, AcresUnit, LandLocation, VRPrescriptionWarnings and
            // LandForms all follow this pattern: store the value, save the field only if it
            // changed, then notify.
            set
            {
                acresNominal = value;

                if (_field.AcresNominal != acresNominal)
                {
                    _field.AcresNominal = acresNominal;
                    _fieldRepository.Save(_field);
                }

                RaisePropertyChanged("AcresNominal");
            }
        }

        public double AcresGPS
        {
            get
            {
                return acresGPS;
            }

            set
            {
                acresGPS = value;

                if (_field.AcresGPS != acresGPS)
                {
                    _field.AcresGPS = acresGPS;
                    _fieldRepository.Save(_field);
                }

                RaisePropertyChanged("AcresGPS");
            }
        }

        string _acresUnit = "acres";
        public string AcresUnit
        {
            get
            {
                return _acresUnit;
            }

            set
            {
                _acresUnit = value;

                if (_field.AcresUnit != _acresUnit)
                {
                    _field.AcresUnit = _acresUnit;
                    _fieldRepository.Save(_field);
                }

                RaisePropertyChanged("AcresUnit");
            }
        }
        /// <summary>
        /// Choices offered to the unit picker; AcresUnit itself accepts any string.
        /// </summary>
        public BindingList<string> AcresUnitList { get; set; } = new BindingList<string>(new List<string>() { "acres", "hectares" });

        bool _active = true;
        public bool Active
        {
            get
            {
                return _active;
            }

            // Active is kept on the farm-field setting, not on the field; with no setting loaded
            // the value is only held locally.
            set
            {
                _active = value;
                if (_farmFieldSettingDesktop != null && _farmFieldSettingDesktop.Active != _active)
                {
                    _farmFieldSettingDesktop.Active = _active;
                    _farmFieldSettingDesktop.Save();
                }

                RaisePropertyChanged("Active");
            }
        }


        bool _hideNonAgriculturalLand = true;
        public bool HideNonAgriculturalLand
        {
            get
            {
                return _hideNonAgriculturalLand;
            }

            set
            {
                _hideNonAgriculturalLand = value;

                // Changing the filter reloads the soil survey components, and the notification is
                // raised only after the reload completes, from a background continuation.
                Task.Run(async () =>
                {
                    await SetPolygonID().ConfigureAwait(false);
                }).ContinueWith((t) =>
                {
                    RaisePropertyChanged("HideNonAgriculturalLand");
                });
            }
        }

        public bool LatLonPopupVisible
        {
            get
            {
                return _latLonPopupVisible;
            }
            set
            {
                _latLonPopupVisible = value;
                RaisePropertyChanged("LatLonPopupVisible");
            }
        }

        string _latLonTextBoxText = "";
        public string LatLonTextBoxText
        {
            get
            {
                return _latLonTextBoxText;
            }
            set
            {
                _latLonTextBoxText = value;
                RaisePropertyChanged("LatLonTextBoxText");
            }
        }

        string vrPrescriptionWarnings = "";
        public string VRPrescriptionWarnings
        {
            get
            {
                return vrPrescriptionWarnings;
            }

            set
            {
                vrPrescriptionWarnings = value;

                if (_field.VRWarnings != vrPrescriptionWarnings)
                {
                    _field.VRWarnings = vrPrescriptionWarnings;
                    _fieldRepository.Save(_field);
                }

                RaisePropertyChanged("VRPrescriptionWarnings");
            }
        }

        public bool ShowFieldHydrologyData
        {
            get
            {
                return _showFieldHydrologyData;
            }
            set
            {
                _showFieldHydrologyData = value;
                RaisePropertyChanged("ShowFieldHydrologyData");
            }
        }
        /// <summary>
        /// Bound as text and parsed with the current culture; unparsable input is ignored. Example:
        /// "1.234" stores 1.234 in the hydrology record, but the box then shows "1.23".
        /// </summary>
        public string Ze
        {
            get
            {
                return _ze.ToString("0.00");
            }
            set
            {
                double tmp = 0.0;
                var isValid = double.TryParse(value, out tmp);
                if (isValid == false)
                    return;
                _ze = tmp;

                if (_fieldHydrology.Ze != tmp)
                {
                    _fieldHydrology.Ze = tmp;
                    _fieldHydrology.Save();
                }

                RaisePropertyChanged("Ze");
            }
        }
        string _irrigationMethod = "";
        public string IrrigationMethod
        {
            get
            {
                return _irrigationMethod;
            }
            set
            {
                _irrigationMethod = value;

                if (_fieldHydrology.IrrigationMethod != _irrigationMethod)
                {
                    _fieldHydrology.IrrigationMethod = _irrigationMethod;
                    _fieldHydrology.Save();
                }

                RaisePropertyChanged("IrrigationMethod");
            }
        }
        /// <summary>
        /// Same parse, save-if-changed and two-decimal display rules as Ze.
        /// </summary>
        public string BulkDensity
        {
            get
            {
                return _bulkDensity.ToString("0.00");
            }
            set
            {
                double tmp = 0.0;
                var isValid = double.TryParse(value, out tmp);
                if (isValid == false)
                    return;
                _bulkDensity = tmp;

                if (_fieldHydrology.BulkDensity != _bulkDensity)
                {
                    _fieldHydrology.BulkDensity = _bulkDensity;
                    _fieldHydrology.Save();
                }

                RaisePropertyChanged("BulkDensity");
            }
        }
        /// <summary>
        /// Hydrology latitude, handled like Ze; it is independent of the field coordinates shown by
        /// LatLon.
        /// </summary>
        public string Lat
        {
            get
            {
                return _lat.ToString("0.00");
            }
            set
            {
                double tmp = 0.0;
                var isValid = double.TryParse(value, out tmp);
                if (isValid == false)
                    return;
                _lat = tmp;

                if (_fieldHydrology.Lat != _lat)
                {
                    _fieldHydrology.Lat = _lat;
                    _fieldHydrology.Save();
                }

                RaisePropertyChanged("Lat");
            }
        }
        /// <summary>
        /// Hydrology longitude; same rules as Lat.
        /// </summary>
        public string Lon
        {
            set
            {
                double tmp = 0.0;
                var isValid = double.TryParse(value, out tmp);
                if (isValid == false)
                    return;

                _lon = tmp;

                if (_fieldHydrology.Lon != _lon)
                {
                    _fieldHydrology.Lon = _lon;
                    _fieldHydrology.Save();
                }

                RaisePropertyChanged("Lon");
            }
            get
            {
                return _lon.ToString("0.00");
            }
        }

        public bool ShowRawSoilSurvey
        {
            get { return _showRawSoilSurvey; }
            set
            {
                _showRawSoilSurvey = value;
                RaisePropertyChanged("ShowRawSoilSurvey");
            }
        }


        string _soilSurveyViewType = "Standard View";
        /// <summary>
        /// Any value other than "Standard View" switches the raw soil survey display on.
        /// </summary>
        public string SoilSurveyViewType
        {
            get { return _soilSurveyViewType; }
            set
            {
                _soilSurveyViewType = value;
                RaisePropertyChanged("SoilSurveyViewType");
                ShowRawSoilSurvey = _soilSurveyViewType != "Standard View";
            }
        }

        bool _showMapsControl = true;
        public bool ShowMapsControl
        {
            get { return _showMapsControl; }
            set
            {
                _showMapsControl = value;
                RaisePropertyChanged("ShowMapsControl");
            }
        }

        public BindingList<EditFieldView_WPF_FieldRegion_ViewModel> FieldRegions { get; set; } = new BindingList<EditFieldView_WPF_FieldRegion_ViewModel>();

        public BindingList<SoilTestsSampleNameRow> SoilTestSampleNames { get; private set; } = new BindingList<SoilTestsSampleNameRow>();

        public bool BuildingMap
        {
            get
            {
                return _buildingMap;
            }
            set
            {
                _buildingMap = value;
                RaisePropertyChanged("BuildingMap");
            }
        }

        public BindingList<SoilSurveyViewer_Cmp_ViewModel> SoilSurveyComponents { get; set; } = new BindingList<SoilSurveyViewer_Cmp_ViewModel>();


        public bool ShowEditFieldRegionPopup
        {
            get
            {
                return _showEditFieldRegionPopup;
            }
            set
            {
                _showEditFieldRegionPopup = value;
                RaisePropertyChanged("ShowEditFieldRegionPopup");
            }
        }

        /// <summary>
        /// Starts from the debug flag; Load recomputes it from the flag and the user's roles.
        /// </summary>
        private bool _showSentinelImagery = GlobalFlags.IsDebug();
        public bool ShowSentinelImagery
        {
            get => _showSentinelImagery;
            set
            {
                _showSentinelImagery = value;
                RaisePropertyChanged(nameof(ShowSentinelImagery));
            }
        }

        public CropRecordsMapControl2_ViewModel MapsControl_ViewModel { get; set; }

        public bool EnableCheckBoxes
        {
            set
            {
                _enableCheckBoxes = value;
                RaisePropertyChanged("EnableCheckBoxes");
            }
            get
            {
                return _enableCheckBoxes;
            }
        }


        string _landForms = "";
        public string LandForms
        {
            get
            {
                return _landForms;
            }

            set
            {
                _landForms = value;

                if (_field.LandForms != _landForms)
                {
                    _field.LandForms = _landForms;
                    _fieldRepository.Save(_field);
                }

                RaisePropertyChanged("LandForms");
            }
        }

        public bool ShowLandForms
        {
            get
            {
                return _showLandForms;
            }
            set
            {
                _showLandForms = value;
                RaisePropertyChanged("ShowLandForms");
            }
        }

        /// <summary>
        /// Read-only text built from the field's coordinates. Example: 50 and -100 give "50, -100".
        /// It is only re-announced by Load.
        /// </summary>
        public string LatLon
        {
            get
            {
                return $"{_latitude}, {_longitude}";
            }
        }

        /// <summary>
        /// Filled by the background request that LoadFieldsFromServer starts. While it is still
        /// null, both server checks return false, so every field or directory rename is rejected.
        /// </summary>
        public FarmGetFieldsResultDTO FarmFieldsDTO { get; set; }

        /// <summary>
        /// Stores the injected services and creates a new SourceScreen ID. Regions this screen
        /// saves carry that ID, so their Create notifications are skipped here. It also hooks the
        /// map canvas load for the LoadMap handshake.
        /// </summary>
        public EditFieldView_WPF_ViewModel(ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection, IFieldSwatMapLocator fieldSwatMapLocator, IFileSyncFolderFinder fileSyncFolderFinder, IFieldRepository fieldRepository, SoilSurveyReportXMLLoader soilSurveyReportXMLLoader, DalbeZo.Views.LandLocations.LandLocationPicker_ViewModel landLocationPicker_ViewModel, ReportsLauncher reportsLauncher, CropRecordsMapControl2_ViewModel cropRecordsMapControl2_ViewModel, ICRIO crIO, FieldSentinelImagery_TabNavigator fieldSentinelImageryTabNavigator, SoilSurveyLegendViewView_TabNavigator soilSurveyLegendViewViewTabNavigator)
        {
            _soilSurveyLegendViewViewTabNavigator = soilSurveyLegendViewViewTabNavigator;
            _clientDeviceUser = clientDeviceUser;
            _serverConnection = serverConnection;
            _fieldSwatMapLocator = fieldSwatMapLocator;
            _fileSyncFolderFinder = fileSyncFolderFinder;
            _fieldRepository = fieldRepository;
            _soilSurveyReportXmlLoader = soilSurveyReportXMLLoader;
            _reportsLauncher = reportsLauncher;
            _crIO = crIO;
            _fieldSentinelImageryTabNavigator = fieldSentinelImageryTabNavigator;

            MapsControl_ViewModel = cropRecordsMapControl2_ViewModel;
            SourceScreen = Guid.NewGuid();
            polyID = 0;
            MapsControl_ViewModel.OnCanvasLoaded += CropRecordsMapControl2ViewModel_OnCanvasLoaded;
            LandLocationPicker_ViewModel = landLocationPicker_ViewModel;
        }

        /// <summary>
        /// If Load has already asked for the map, it draws it now. Otherwise it only records that
        /// the canvas is ready so that Load can draw it.
        /// </summary>
        private void CropRecordsMapControl2ViewModel_OnCanvasLoaded()
        {
            if (mapNeedsLoaded)
            {
                LoadMap();
                mapNeedsLoaded = false;
            }

            canvasLoaded = true;
        }

        /// <summary>
        /// Uses two UI-thread passes separated by the polygon fetch. The first sets dbinfo and
        /// polyID, which SetPolygonID needs. The second builds the lists, which need the field and
        /// farm.
        /// </summary>
        public async Task Load(CropRecordsApp app, Field field, Farm_Desktop farm)
        {
            App = app;
            _field = field;
            _fieldHydrology = _fieldRepository.FieldHydrology(_field);
            _farm = farm;

            // Sentinel imagery is shown in debug builds or to users whose account flags mark them
            // as employees or administrators.
            ShowSentinelImagery = GlobalFlags.IsDebug() || _clientDeviceUser.IsBeldavioEmployee || _clientDeviceUser.IsAdministrator;

            RunOnUIThread(() =>
            {
                UpdateHeaderText(field.FieldName);
                // _farmFieldSettingDesktop.Active is read below without a null check, so Load
                // expects the farm to have a setting for this field.
                _farmFieldSettingDesktop = Farm_Manager.FarmFieldSetting(farm, field.FieldID);
                dbinfo = app.NavigationState.dbinfo;
                polyID = Convert.ToInt32(field.SoilSurveyPolygonID);
                RaisePropertyChanged("PolyID");

                // Backing fields are written directly so that the setters' uniqueness checks,
                // message boxes and saves do not run while existing values are loaded.
                _fieldName = field.FieldName;
                RaisePropertyChanged("FieldName");

                _shortFieldName = field.ShortFieldName;
                RaisePropertyChanged(nameof(ShortFieldName));

                _fileSyncDirectoryName = field.FileSyncDirectoryName;
                RaisePropertyChanged("FileSyncDirectoryName");

                landLocation = field.LandLocation;
                RaisePropertyChanged("LandLocation");

                acresNominal = field.AcresNominal;
                RaisePropertyChanged("AcresNominal");

                acresGPS = field.AcresGPS;

                RaisePropertyChanged("AcresGPS");

                _acresUnit = field.AcresUnit;
                RaisePropertyChanged("AcresUnit");

                _active = _farmFieldSettingDesktop.Active;
                RaisePropertyChanged("Active");

                // This one goes through the setter; the value already equals the field's, so no
                // save results.
                VRPrescriptionWarnings = field.VRWarnings;
                RaisePropertyChanged("VRPrescriptionWarnings");

                _landForms = field.LandForms;
                RaisePropertyChanged("LandForms");

                ShowLandForms = GlobalFlags.IsDebug();

                _latitude = field.Latitude;
                _longitude = field.Longitude;
                RaisePropertyChanged("LatLon");
            });

            // Awaits the component fetch, using the polyID and dbinfo set above; a server failure
            // while filling the cache propagates out of Load here.
            await SetPolygonID();

            RunOnUIThread(() =>
            {
                
                GetFieldRegions();

                LoadSampleIDs();

                // Starts the farm fields request without waiting; renames are rejected until it
                // completes.
                LoadFieldsFromServer();

                _ze = _fieldHydrology.Ze;
                RaisePropertyChanged("Ze");

                _irrigationMethod = _fieldHydrology.IrrigationMethod;
                RaisePropertyChanged("IrrigationMethod");

                _bulkDensity = _fieldHydrology.BulkDensity;
                RaisePropertyChanged("BulkDensity");

                _lat = _fieldHydrology.Lat;
                RaisePropertyChanged("Lat");

                _lon = _fieldHydrology.Lon;
                RaisePropertyChanged("Lon");


                // Checkboxes stay disabled for about a second after load. Re-enabling is scheduled
                // on the synchronization context that is current inside this UI-thread callback.
                EnableCheckBoxes = false;

                Task.Run(async () =>
                {
                    await Task.Delay(1000);
                }).ContinueWith((t) =>
                {
                    EnableCheckBoxes = true;
                }, TaskScheduler.FromCurrentSynchronizationContext());

                if (canvasLoaded == true)
                {
                    LoadMap();
                }
                else
                {
                    mapNeedsLoaded = true;
                }
            });
        }

        /// <summary>
        /// Fire-and-forget request that replaces FarmFieldsDTO when it completes; nothing here
        /// observes its outcome.
        /// </summary>
        private void LoadFieldsFromServer()
        {
            Task.Run(async () =>
            {
                FarmFieldsDTO = await FarmGetFields_ServerRequest.FarmGetFields(_serverConnection, _farm.FarmID);
            });
        }

        /// <summary>
        /// Both checks always run. If either fails, the user sees the duplicate-directory message
        /// and the caller discards the new value.
        /// </summary>
        private bool ValidateUniqueFieldDirectory(string fieldDirectoryToValidate)
        {
            // check server
            bool serverValidation = ValidateUniqueFieldDirectoryFromServer(fieldDirectoryToValidate, _field.FieldID);

            // check local database
            bool localValidation = ValidateUniqueFieldDirectoryFromLocalDb(fieldDirectoryToValidate);

            if (!(serverValidation && localValidation))
            {
                MessageBox.Show("A directory with this name already exists. Please choose a different name.");
                return false;
            }

            return true;

        }

        /// <summary>
        /// The second parameter is the ID of the field being renamed, used to ignore its own server
        /// entry.
        /// </summary>
        private bool ValidateUniqueFieldName(string fieldNameToValidate, Guid fieldNametoValidate)
        {
            //check server
            bool serverValidation = ValidateUniqueFieldNameFromServer(fieldNameToValidate, fieldNametoValidate);

            // check local database
            bool localValidation = ValidateUniqueFieldNameFromLocalDb(fieldNameToValidate);

            if ((!serverValidation || !localValidation))
            {
                MessageBox.Show("A field with this name already exists. Please choose a different name.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Compares case-insensitively against every local field of the farm except the one being
        /// edited, and stops at the first clash. A farm with no other fields yields true.
        /// </summary>
        public bool ValidateUniqueFieldDirectoryFromLocalDb(string directoryNameToValidate)
        {
            var fields = _farm.Fields();
            foreach (var f in fields)
            {
                if (f.FileSyncDirectoryName.ToLowerInvariant() == directoryNameToValidate.ToLowerInvariant() && (_field == null || f.FieldID != _field.FieldID))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns false when the server list is not loaded. Otherwise it returns true unless a
        /// field with another ID has the same directory name ignoring case. Example: "north"
        /// clashes with another field's "North".
        /// </summary>
        public bool ValidateUniqueFieldDirectoryFromServer(string directoryNameToValidate, Guid fieldIDToValidate)
        {
            bool returnValue = false;
            if (FarmFieldsDTO != null)
            {
                returnValue = true;
                foreach (var field in FarmFieldsDTO.Fields)
                {
                    if (field.FileSyncDirectoryName.ToLowerInvariant() == directoryNameToValidate.ToLowerInvariant() && field.FieldID != fieldIDToValidate)
                    {
                        returnValue = false;
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Same case-insensitive rule as the directory check, applied to field names.
        /// </summary>
        public bool ValidateUniqueFieldNameFromLocalDb(string fieldNameToValidate)
        {
            var fields = _farm.Fields();
            foreach (var f in fields)
            {
                if (f.FieldName.ToLowerInvariant() == fieldNameToValidate.ToLowerInvariant() && (_field == null || f.FieldID != _field.FieldID))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Same rules as the server directory check, applied to field names.
        /// </summary>
        public bool ValidateUniqueFieldNameFromServer(string fieldNameToValidate, Guid fieldIDToValidate)
        {
            bool returnValue = false;
            if (FarmFieldsDTO != null)
            {
                returnValue = true;
                foreach (var field in FarmFieldsDTO.Fields)
                {
                    if (field.FieldName.ToLowerInvariant() == fieldNameToValidate.ToLowerInvariant() && field.FieldID != fieldIDToValidate)
                    {
                        returnValue = false;
                    }
                }
            }

            return returnValue;
        }

        public ICommand ColumnCommand
        {
            get
            {
                return new RelayCommand<string>(ColumnClicked);
            }
        }

        private async Task ColumnClicked(string columnName)
        {

        }

        /// <summary>
        /// Creates up to five soil test sample names for this field, one per area from "zone 1,2"
        /// to "zone 9,10", and then reloads the list whatever the outcome.
        /// </summary>
        public ICommand GenerateSoilTestIDsCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    if (!string.IsNullOrWhiteSpace(_farm.SoilTestPrefix))
                    {
                        // Takes the leading digits after stripping spaces and a leading "(".
                        // Example: "(3) North" becomes "3) North", giving 3. A name without
                        // leading digits gets the brace message.
                        var fieldNumberStr = new string(_field.FieldName.Trim().Trim('(').TakeWhile(char.IsDigit).ToArray());
                        if (int.TryParse(fieldNumberStr, out int fieldNumber))
                        {
                            // A field number of 0 creates nothing and shows no message; the list
                            // is still reloaded.
                            if (fieldNumber > 0)
                            {
                                var soilTestFieldAreas = Common.SoilTestFieldAreas(_clientDeviceUser.UserDB.dbinfo);
                                var existingNamesAndAreas = FieldManager.SoilTestSampleNamesAndFieldAreas(_field, true);

                                // x from 0 to 4 produces area names pairing 2x+1 and 2x+2, such as
                                // "zone 1,2" for x=0 and "zone 9,10" for x=4.
                                for (var x = 0; x <= 4; x++)
                                {
                                    var soilTestFieldArea = "zone " + ((x * 2) + 1) + "," + ((x * 2) + 2);

                                    // ensure we dont already have a sample for this field area
                                    if (!existingNamesAndAreas.Any(n => n.SoilTestFieldArea == soilTestFieldArea))
                                    {
                                        // Numbers run in blocks of five per field: field 3 gives
                                        // prefix+11 for "zone 1,2" through prefix+15 for "zone
                                        // 9,10". Areas that already have a sample are skipped, so
                                        // running it again adds only what is missing.
                                        var soilTestSampleName = _farm.SoilTestPrefix + (((fieldNumber - 1) * 5) + x + 1);
                                        var fieldArea = soilTestFieldAreas.FirstOrDefault(a => a.FieldArea == soilTestFieldArea);

                                        // An area name missing from the database's standard field
                                        // areas shows an error for that area and moves on to the
                                        // next.
                                        if (fieldArea == null)
                                        {
                                            MessageBox.Show($"Unknown field area '{soilTestFieldArea}'. Please ensure you have entered all standard field areas.", "Edit Field", MessageBoxButton.OK, MessageBoxImage.Error);
                                            continue;
                                        }

                                        var st = new SoilTestSampleName(dbinfo)
                                        {
                                            FieldID = _field.FieldID,
                                            SoilTestFieldAreaID = fieldArea.SoilTestFieldAreaID,
                                            SampleName = soilTestSampleName
                                        };

                                        st.Save();
                                    }
                                }
                            }
                        }
                        else
                        {
                            MessageBox.Show("The field name should have the field number at the start in braces like: '(1)'", "Edit Field", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }
                    else
                    {
                        MessageBox.Show("The farm must have a Soil Sampling Prefix for this function.", "Edit Field", MessageBoxButton.OK, MessageBoxImage.Error);
                    }

                    LoadSampleIDs();
                });
            }
        }

        /// <summary>
        /// Rebuilds the sample list on the UI thread; with no field loaded the list ends up empty.
        /// </summary>
        void LoadSampleIDs()
        {
            RunOnUIThread(() =>
            {
                SoilTestSampleNames.Clear();
                if (_field != null)
                {
                    var names = FieldManager.SoilTestSampleNamesAndFieldAreas(_field, true);
                    foreach (var t in names)
                    {
                        SoilTestSampleNames.Add(new SoilTestsSampleNameRow(t.SoilTestFieldArea, t.SoilTestSampleName));
                    }
                }
            });
        }
        /// <summary>
        /// Draws the first region typed "Field Border" and marks it selected. With no such region
        /// the map is left as it is.
        /// </summary>
        private void LoadMap()
        {
            // refresh the boundary
            if (FieldRegions.Count > 0)
            {
                var regionToSelect = FieldRegions.FirstOrDefault(t => t.FieldRegionType == "Field Border");
                if (regionToSelect != null)
                {
                    SelectFieldRegionAction(regionToSelect);
                }
            }
        }

        /// <summary>
        /// Sets the tab or window title shown for this screen.
        /// </summary>
        private void UpdateHeaderText(string fieldName)
        {
            HeaderText = $"Edit Field - {fieldName}";
        }

        /// <summary>
        /// Clears and rebuilds the region rows from the field's stored regions, each wrapped in a
        /// row view model tied to the app, user, field and farm.
        /// </summary>
        void GetFieldRegions()
        {
            ViewModelBase_Manager.ClearBindingList(FieldRegions);

            var fieldRegions = _field.FieldRegions();
            foreach (var t in fieldRegions)
            {
                var fieldRegion = new EditFieldView_WPF_FieldRegion_ViewModel();
                fieldRegion.SetFieldRegion(App, _clientDeviceUser, _field, _farm, t);
                FieldRegions.Add(fieldRegion);
            }
        }

        /// <summary>
        /// Clears the components, then reads polygon polyID from the local cache. If it is missing,
        /// it asks the server once and reads the cache again. Components are added on the UI
        /// thread: all of them when HideNonAgriculturalLand is false, otherwise only those with
        /// Profile "A". If the polygon is still missing, the list stays empty.
        /// </summary>
        private async Task SetPolygonID()
        {
            RunOnUIThread(() =>
            {
                ViewModelBase_Manager.ClearBindingList(SoilSurveyComponents);
            });

            SoilSurveyPolygonCache cachedobj = new SoilSurveyPolygonCache(dbinfo, polyID);
            if (cachedobj.ExistsInDatabase == false)
            {
                await GetPolyFromServer(polyID);
                cachedobj = new SoilSurveyPolygonCache(dbinfo, polyID);
            }

            RunOnUIThread(() =>
           {
               if (cachedobj.ExistsInDatabase == true)
               {
                   foreach (var component in cachedobj.SoilSurvey_Polygon_Obj_V1.Components)
                   {
                       if (HideNonAgriculturalLand == false || component.Profile == "A")
                       {
                           var cmp = new SoilSurveyViewer_Cmp_ViewModel(component);
                           SoilSurveyComponents.Add(cmp);
                       }
                   }
               }
           });
        }

        /// <summary>
        /// Created once and reused; it only toggles the coordinate entry popup.
        /// </summary>
        public ICommand LatLonButtonPressedCommand => latLonButtonPressedCommand ?? (latLonButtonPressedCommand = new DelegateCommand(LatLonButtonPressedAction));
        ICommand latLonButtonPressedCommand;
        private void LatLonButtonPressedAction()
        {
            LatLonPopupVisible = !LatLonPopupVisible;
        }

        /// <summary>
        /// Expects "lat,lon" text, for example "50.1,-100.2", which gives 50.1 and -100.2. Anything
        /// else fails to parse or yields a count other than two, and nothing happens. Errors from
        /// the lookup are also swallowed, so the popup simply closes.
        /// </summary>
        public ICommand GetPolygonFromLatLonButtonPressedCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    LatLonPopupVisible = false;
                    string str = LatLonTextBoxText;
                    try
                    {
                        List<double> LatLon = (str.Split(',')).Select(x => double.Parse(x)).ToList();
                        if (LatLon.Count == 2)
                        {
                            double lat = LatLon[0];
                            double lon = LatLon[1];
                            await GetPolyFromLatLon(lat, lon);
                        }
                    }
                    catch (Exception)
                    {
                        // ignore...
                    }
                });
            }
        }

        /// <summary>
        /// Queries the server by coordinates with polygon ID 0 and caches every polygon returned.
        /// It then sets PolyID through its setter, which reloads the components from the now-filled
        /// cache and saves the ID on the field.
        /// </summary>
        private async Task GetPolyFromLatLon(double lat, double lon)
        {
            GetSoilSurveyResultDTO result = await GetSoilSurveyRequest.GetSoilSurvey(_serverConnection, lat, lon, 0).ConfigureAwait(false);
            if (result != null && result.Polygons != null)
            {
                foreach (SoilSurvey_Polygon_Obj_V1 poly in result.Polygons)
                    SoilSurveyPolygonCache_Manager.CachePolygon(_clientDeviceUser.UserDB.dbinfo, poly);
            }
            RunOnUIThread(() =>
           {
               PolyID = result.PolyID.ToString();
           });
        }

        /// <summary>
        /// Queries by polygon ID with zero coordinates and caches the polygons returned; exceptions
        /// are rethrown to SetPolygonID.
        /// </summary>
        private async Task GetPolyFromServer(int polyID)
        {
            try
            {
                var result = await GetSoilSurveyRequest.GetSoilSurvey(_serverConnection, 0, 0, polyID).ConfigureAwait(false);
                if (result != null && result.Polygons != null)
                {
                    foreach (SoilSurvey_Polygon_Obj_V1 poly in result.Polygons)
                        SoilSurveyPolygonCache_Manager.CachePolygon(_clientDeviceUser.dbinfo, poly);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// The file dialog opens in the MapsData folder of the field's active "GK-Field" topic when
        /// this device owns that folder and it exists. A chosen file is reduced to one coordinate
        /// pair, which then drives the same lookup as typed coordinates.
        /// </summary>
        public ICommand GetPolygonIDFromFileCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    string initialDirectory = "";
                    // Blocks on the asynchronous topic lookup before the dialog is shown.
                    FileSyncTopicDesktop gkFieldTopic = FieldManager.FileSyncTopics(_field, _clientDeviceUser).GetAwaiter().GetResult().FirstOrDefault(t => t.Active == true && t.TopicType == "GK-Field");
                    if (gkFieldTopic != null && gkFieldTopic.FolderPathOwner == true)
                    {
                        initialDirectory = Path.Combine(gkFieldTopic.FolderPath.ToString(), "MapsData");
                        if (Directory.Exists(initialDirectory) == false)
                        {
                            initialDirectory = "";
                        }
                    }
                    OpenFileDialog dlg1 = new OpenFileDialog();
                    dlg1.Filter = "Shape Files|*.shp;|All Files(*.*)|*.*";
                    dlg1.FileName = "";
                    if (initialDirectory != "")
                        dlg1.InitialDirectory = initialDirectory;

                    var returnValue = dlg1.ShowDialog();
                    if (returnValue == true)
                    {
                        var fileInfo = new FileInfo(dlg1.FileName);
                        if (fileInfo.Exists)
                        {
                            var latLon = SoilSurvey_Manager.GetLatLonFromFile(fileInfo);
                            await GetPolyFromLatLon(latLon.Lat, latLon.Lon);
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Created once; routes the entered text through the PolyID setter so the same parse,
        /// reload and save rules apply.
        /// </summary>
        public RelayCommand<string> PolygonIDEnterKeyCommand => polygonIDEnterKeyCommand ?? (polygonIDEnterKeyCommand = new RelayCommand<string>(PolygonIDEnterKeyAction));

        private RelayCommand<string> polygonIDEnterKeyCommand;

        async Task PolygonIDEnterKeyAction(string newPolygonID)
        {
            PolyID = newPolygonID;
        }

        public RelayCommand<string> HeadingClickedCommand => headingClickedCommand ?? (headingClickedCommand = new RelayCommand<string>(HeadingClickedAction));
        RelayCommand<string> headingClickedCommand;
        /// <summary>
        /// In a tabbed host the legend opens as a tab; otherwise it opens in its own resizable 700
        /// by 600 window without a tab close button.
        /// </summary>
        async Task HeadingClickedAction(string chartType)
        {

            if (TabbedView != null)
            {
                _soilSurveyLegendViewViewTabNavigator.DisplaySoilSurveyLegendViewView(TabbedView, chartType);
            }
            else
            {
                var view = new SoilSurveyLegendView_ViewModel();
                view.Load(App, chartType);
                view.ShowTabCloseButton = false;
                App.DisplayWPFTabbedWindow(false, "Soil Survey Legend", ResizeMode.CanResizeWithGrip, view, 700, 600);
            }
        }
        public ICommand CreateSwatSoilsMapCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                });
            }
        }

        /// <summary>
        /// Looks for elevation files in the owned topic folder, first under MobileApp and then
        /// under MapsData. The path stays empty when there is no field, no owned topic or no
        /// complete file set. The grid is built from that path and prepared with int.MaxValue.
        /// </summary>
        private static GrdFile GetElevationGrid(Farm_Desktop farm, Field field, ClientDeviceUser clientDeviceUser)
        {
            string grdFile = string.Empty;
            var gkFieldTopic = field != null ? FieldManager.GKFieldTopic(field, farm, clientDeviceUser).GetAwaiter().GetResult() : null;
            if (gkFieldTopic != null && gkFieldTopic.FolderPathOwner == true)
            {
                grdFile = GetElevationPath(gkFieldTopic, "MobileApp");
                if (string.IsNullOrWhiteSpace(grdFile))
                {
                    grdFile = GetElevationPath(gkFieldTopic, "MapsData");
                }
            }

            GrdFile elevationGrid = new(grdFile, true, "COL_TAB");
            elevationGrid.PrepareGrdFileFor3DUsage(int.MaxValue);
            return elevationGrid;
        }

        /// <summary>
        /// A set counts only when its .grd, .col_tab and .gdw files all exist. Elevation is
        /// preferred over Lidar, and an empty string is returned when neither set is complete.
        /// </summary>
        private static string GetElevationPath(FileSyncTopicDesktop gkFieldTopic, string subFolder)
        {
            string grdFile = string.Empty;
            var fullPath = Path.Combine(gkFieldTopic.FolderPath.ToString(), subFolder);

            if (File.Exists(Path.Combine(fullPath, "Elevation.grd")) && File.Exists(Path.Combine(fullPath, "Elevation.col_tab")) && File.Exists(Path.Combine(fullPath, "Elevation.gdw")))
            {
                grdFile = Path.Combine(fullPath, "Elevation.grd");
            }
            else if (File.Exists(Path.Combine(fullPath, "Lidar.grd")) && File.Exists(Path.Combine(fullPath, "Lidar.col_tab")) && File.Exists(Path.Combine(fullPath, "Lidar.gdw")))
            {
                grdFile = Path.Combine(fullPath, "Lidar.grd");
            }

            return grdFile;
        }

        /// <summary>
        /// After a KMZ save location is chosen, a located SWAT map KMZ under the field's topic
        /// folder must exist and pass SWAT.IsSwatMapValid with 95 before BuildingMap is toggled and
        /// the success message is shown. Otherwise the command ends without a message.
        /// </summary>
        public ICommand CreateGridSoilNutrientMapsCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    var viewLists = new List<string>
                    {
                        "NO3",
                        "P_Olsen",
                        "K",
                        "S",
                        "OMPercent",
                        "OrderID"
                    };

                    // The save dialog starts in the field's mobile app folder and suggests "<field
                    // name> Grid Soil Nutrients.kmz".
                    string initialDirectory = await _fileSyncFolderFinder.GetMobileAppFolderAsync(_field, _farm);

                    Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();
                    saveFileDialog.InitialDirectory = initialDirectory;
                    saveFileDialog.Filter = "KMZ File|*.kmz";

                    saveFileDialog.FileName = _field.FieldName + " Grid Soil Nutrients.kmz";
                    saveFileDialog.Title = "Save KMZ Files";
                    saveFileDialog.DefaultExt = ".kmz";
                    var returnValue = saveFileDialog.ShowDialog();
                    if (returnValue.Value && !string.IsNullOrWhiteSpace(saveFileDialog.FileName))
                    {
                        GetElevationGrid(_farm, _field, _clientDeviceUser);

                        bool isMapCreated = false;
                        var swatMapKMZFileSyncTopicHistory = await _fieldSwatMapLocator.FindSwatMapKmzFileSyncTopicHistory(_farm.OwnedByCompany, _farm, _field, false, true);
                        if (swatMapKMZFileSyncTopicHistory != null)
                        {
                            var gkFieldTopic = await FieldManager.GKFieldTopic(_field, _farm, _clientDeviceUser);
                            var swatMapPath = _crIO.Path.Combine(new FilePathApp[] { gkFieldTopic.FolderPath, new FilePathApp(swatMapKMZFileSyncTopicHistory.FilePath) });
                            if (File.Exists(swatMapPath.ToString()) && SWAT.IsSwatMapValid(new CRKmz(swatMapPath.ToString()), 95))
                            {
                                FieldManager.SoilTestSampleNamesAndFieldAreas(_field, true);
                                BuildingMap = true;
                                await Task.Run(async () =>
                                {
                                });
                                BuildingMap = false;
                                isMapCreated = true;
                            }
                        }

                        if (isMapCreated == true)
                            MessageBox.Show("Grid Soil Nutrient Maps created.", "Soil Nutrient Maps", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                });

            }
        }

        public ICommand PrintSoilSurveyCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    PrintSoilSurvey(false);
                });
            }
        }

        public ICommand PrintSoilSurveyWithLegendCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    PrintSoilSurvey(true);
                });
            }
        }

        /// <summary>
        /// Builds a one-field soil survey report, passes the current non-agricultural-land filter,
        /// and prints it and opens the resulting PDF.
        /// </summary>
        private void PrintSoilSurvey(bool showLegend)
        {
            var fields = new List<IField>() { _field };
            var report = _soilSurveyReportXmlLoader.LoadReport(_farm, fields, _clientDeviceUser, showLegend, _hideNonAgriculturalLand);
            _reportsLauncher.PrintAndLaunchPDF(report);
        }

        /// <summary>
        /// Registers only when not already subscribed, so repeated calls do not add duplicate
        /// handlers. WeakEventManager lets the notification source hold this view model without
        /// keeping it alive.
        /// </summary>
        public override void SubscribeEvents()
        {
            if (SubscribedToEvents == false)
            {
                WeakEventManager<CREventSource, FieldRegion_EventArgs>.AddHandler(App.crNotificationSource, "FieldRegion_Event", On_FieldRegion_Event);
            }
            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents == true)
            {
                WeakEventManager<CREventSource, FieldRegion_EventArgs>.RemoveHandler(App.crNotificationSource, "FieldRegion_Event", On_FieldRegion_Event);
            }
            base.UnsubscribeEvents();
        }

        /// <summary>
        /// Ignores events for other fields. Creates add a row only when they come from another
        /// screen and the region exists in the database. Destroy removes rows matching the region
        /// ID.
        /// </summary>
        public void On_FieldRegion_Event(object Source, FieldRegion_EventArgs args)
        {
            if (_field != null && _field.FieldID == args.FieldID)
            {
                if (args.EventTypeVerb == CREventTypeVerb.Create)
                {
                    // This screen's own creates are skipped because AddFieldRegionAction has
                    // already added their row.
                    if (args.SourceScreen != SourceScreen)
                    {
                        var fieldRegion = new EditFieldView_WPF_FieldRegion_ViewModel();
                        var fieldRegionToLoad = new FieldRegion(dbinfo, args.FieldRegionID);
                        if (fieldRegionToLoad.ExistsInDatabase == true)
                        {
                            fieldRegion.SetFieldRegion(App, _clientDeviceUser, _field, _farm, fieldRegionToLoad);
                            FieldRegions.Add(fieldRegion);
                        }
                    }
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Update)
                {
                    // An Update event for the region being shown redraws it on the map.
                    if (SelectedFieldRegion != null && SelectedFieldRegion.FieldRegion.FieldRegionID == args.FieldRegionID)
                    {
                        SelectFieldRegionAction(SelectedFieldRegion);
                    }
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
                {
                    FieldRegions.RemoveMatchingItems(args.FieldRegionID);
                }
            }
        }

        public RelayCommand<EditFieldView_WPF_FieldRegion_ViewModel> SelectFieldRegionCommand
        {
            get
            {
                return new RelayCommand<EditFieldView_WPF_FieldRegion_ViewModel>(async (fieldRegion) =>
                {
                    SelectFieldRegionAction(fieldRegion);
                });
            }
        }

        /// <summary>
        /// Clears the map and, when the region has a shape, adds it as a WKT layer and zooms to it.
        /// It then marks this row selected and clears the flag on every other row. The body
        /// contains no await, so callers that do not await it still finish before they continue.
        /// </summary>
        private async Task SelectFieldRegionAction(EditFieldView_WPF_FieldRegion_ViewModel fieldRegion)
        {
            MapsControl_ViewModel.ClearData();

            if (fieldRegion.FieldRegionShape != "")
            {
                MapsControl_ViewModel.AddMapLayerFromWKT("Field Region", fieldRegion.FieldRegionShape);
                MapsControl_ViewModel.ZoomExtents();
            }

            fieldRegion.RowSelected = true;
            foreach (var t in FieldRegions)
            {
                if (t == fieldRegion)
                    continue;
                t.RowSelected = false;
            }
        }

        public RelayCommand<EditFieldView_WPF_FieldRegion_ViewModel> EditFieldRegionCommand
        {
            get
            {
                // Only chooses the region and opens the popup; the map selection is unchanged.
                return new RelayCommand<EditFieldView_WPF_FieldRegion_ViewModel>(async (fieldRegion) =>
                {
                    SelectedFieldRegion = fieldRegion;
                    ShowEditFieldRegionPopup = true;
                });
            }
        }

        public ICommand CloseEditFieldRegionPopupCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    ShowEditFieldRegionPopup = false;
                });
            }
        }

        public ICommand EditLandFormsCommand
        {
            get
            {
                // Opens the landform editor in a separate window, seeded with the current landform
                // text.
                return new DelegateCommand(() =>
                {
                    LandFormEditor_ViewModel landFormEditor_ViewModel = new LandFormEditor_ViewModel();
                    landFormEditor_ViewModel.Load(App, _landForms);
                    App.DisplayWPFWindow(null, "Edit Landforms", ResizeMode.CanResizeWithGrip, new LandFormEditor(), landFormEditor_ViewModel, 800, 600);
                });
            }
        }

        public ICommand AddFieldRegionCommand => addFieldRegionCommand ?? (addFieldRegionCommand = new DelegateCommand(AddFieldRegionAction));
        ICommand addFieldRegionCommand;
        /// <summary>
        /// Saves a new blank "Field Border" region tagged with this screen's SourceScreen, so the
        /// resulting Create event is skipped by On_FieldRegion_Event instead of adding a second
        /// row. The row is then added, drawn, selected and opened in the edit popup.
        /// </summary>
        void AddFieldRegionAction()
        {
            var fieldRegion = new FieldRegion(dbinfo)
            {
                FieldID = _field.FieldID,
                Description = "",
                FieldRegionType = "Field Border"
            };

            fieldRegion.Save(SourceScreen);

            var fieldRegionToDisplay = new EditFieldView_WPF_FieldRegion_ViewModel();
            fieldRegionToDisplay.SetFieldRegion(App, _clientDeviceUser, _field, _farm, fieldRegion);

            FieldRegions.Add(fieldRegionToDisplay);

            SelectFieldRegionAction(fieldRegionToDisplay);

            SelectedFieldRegion = fieldRegionToDisplay;
            ShowEditFieldRegionPopup = true;
        }

        /// <summary>
        /// Clears the soil survey component rows before the base disposal runs.
        /// </summary>
        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(SoilSurveyComponents);

            base.Dispose();
        }
        /// <summary>
        /// Strips special characters from the given name and assigns the result through the
        /// FileSyncDirectoryName setter, so its uniqueness check and invalid-character removal
        /// still apply.
        /// </summary>
        void UpdateFileSyncName(string farmName)
        {
            var fileSyncName = String_Helper.RemoveSpecialCharacters(farmName);
            FileSyncDirectoryName = fileSyncName;
        }

        public ICommand ShowSentinelImageryCommand
        {
            get
            {
                // Opens the imagery view in the hosting tabbed view for the current farm and
                // field.
                return new DelegateCommand(async () =>
                {
                    await _fieldSentinelImageryTabNavigator.DisplayFieldSentinelImageryView(TabbedView, _farm.FarmID, _farm.FarmName, _field.FieldID, _field.FieldName);
                });
            }
        }
    }
}
