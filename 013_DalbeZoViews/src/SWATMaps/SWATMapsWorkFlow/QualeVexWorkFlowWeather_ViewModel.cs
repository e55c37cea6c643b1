/*
 * View model behind a WPF screen that fetches weather observations for one field and farming
 * season from the server, shows them as rows in a bound list and exports them to CSV. SetField
 * stores the farm, field, hydrology and folder, derives the season window from the crop seed date,
 * then fetches through WeatherDetailsRetriever and refills WeatherDetails. A second, deferred path
 * is driven by Load and then repeated ApplyPending calls: an int state moves through the
 * PendingStates values with Interlocked compare-exchange, the fetch runs off the calling thread,
 * and a later call applies the result. Changing the season start or end turns export off until
 * GetWeatherDetailsFromServer turns it back on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using DalbeZo.Helper;
using DalbeZo.Views.FieldFileSelector;
using DalbeZo.Views.MainWPF;
using DalbeZo.Views.MainWPF.TabbedView;
using DalbeZo.WPF;
using CropRecordsClientDB;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using GongSolutions.Wpf.DragDrop;
using Microsoft.Extensions.Logging;
using Microsoft.Win32;
using NLog;
using Xceed.Wpf.Toolkit;
using Clipboard = System.Windows.Clipboard;
using DataObject = System.Windows.DataObject;
using DragDropEffects = System.Windows.DragDropEffects;
using MessageBoxResult = System.Windows.MessageBoxResult;
using Size = System.Windows.Size;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    /// <summary>
    /// Also acts as a GongSolutions drop target, which is why DragOver and Drop are implemented
    /// here.
    /// </summary>
    [CropRecordsPCL.SRDITransient]
    public class QualeVexWorkFlowWeather_ViewModel : SWATMapsWorkFlowBase, IDropTarget
    {
        /// <inheritdoc />
        public QualeVexWorkFlowWeather_ViewModel(ILogger<QualeVexWorkFlowWeather_ViewModel> logger, ClientDeviceUser clientDeviceUser,
            WeatherDetailsCSVExporter weatherDetailsCsvExporter, WeatherDetailsRetriever weatherDetailsRetriever, AdminPessl_TabNavigator_TabNavigator adminPesslTabNavigatorTabNavigator)
        {
            _logger = logger;
            _clientDeviceUser = clientDeviceUser;
            _weatherDetailsCsvExporter = weatherDetailsCsvExporter;
            _weatherDetailsRetriever = weatherDetailsRetriever;
            _adminPesslTabNavigatorTabNavigator = adminPesslTabNavigatorTabNavigator;

            // Created once and exposed without a setter, so each refill clears and adds to this
            // same BindingList and bindings to it stay attached.
            WeatherDetails = new BindingList<WeatherDetailsRow>();
        }

        private ILogger<QualeVexWorkFlowWeather_ViewModel> _logger;
        private ClientDeviceUser _clientDeviceUser;
        private WeatherDetailsCSVExporter _weatherDetailsCsvExporter;
        private WeatherDetailsRetriever _weatherDetailsRetriever;
        private AdminPessl_TabNavigator_TabNavigator _adminPesslTabNavigatorTabNavigator;

        public BindingList<WeatherDetailsRow> WeatherDetails { get; }

        /// <summary>
        /// Lower season year accepted by TryGetWeatherDetails; an earlier year returns null without
        /// a server request.
        /// </summary>
        private int _minFarmingSeason = 2019;
        /// <summary>
        /// Read once when the instance is built, so it stays at that year for the instance's
        /// lifetime.
        /// </summary>
        private int _maxFarmingSeason = DateTime.Now.Year;

        /// <summary>
        /// Holds the result fetched on the background thread until the WeatherDataAvailable stage
        /// is applied by a later ApplyPending call.
        /// </summary>
        private ServerSync_GetWeatherDetailsForField_Result_V2? _initializationWeatherData = null;

        /// <summary>
        /// Kept as an int rather than the enum so Interlocked.CompareExchange and Exchange can
        /// update it atomically.
        /// </summary>
        private int _pendingInitializationState = (int)PendingStates.None;
        /// <summary>
        /// Success path is None, Pending (Load), GettingWeatherData, WeatherDataAvailable,
        /// ApplyingWeatherData, then None again; a failed or impossible fetch goes straight back to
        /// None.
        /// </summary>
        private enum PendingStates
        {
            None = 0,
            Pending = 1,
            GettingWeatherData = 2,
            WeatherDataAvailable = 3,
            ApplyingWeatherData = 4
        }

        #region Global Values

        private Farm_Desktop _farm;

        private Field _field;

        private ICropPlanting _cropPlanting;

        private ICropPlantingHydrology _cropPlantingHydrology;

        private IFieldHydrology _fieldHydrology;

        private string _gkFieldFolderPath = "";

        /// <summary>
        /// Nullable because it is only supplied by Load; the commands call it with ?. so they do
        /// nothing with it before then.
        /// </summary>
        private IQualeVexStatusUpdater? _statusUpdater;

        private bool _isLoading;
        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                _isLoading = value;
                RaisePropertyChanged(nameof(IsLoading));
            }
        }

        private bool _isPesslAdmin;
        public bool IsPesslAdmin
        {
            get => _isPesslAdmin;
            set
            {
                _isPesslAdmin = value;
                RaisePropertyChanged(nameof(IsPesslAdmin));
            }
        }

        /// <summary>
        /// Stays at DateTime.MinValue until SetField sets it from the crop seed date.
        /// </summary>
        private DateTime _farmingSeasonStart = DateTime.MinValue;
        public DateTime FarmingSeasonStart
        {
            get => _farmingSeasonStart;
            set
            {
                _farmingSeasonStart = value;
                // The file name follows the range, and export is switched off because the rows on
                // screen still belong to the old range; GetWeatherDetailsFromServer switches it
                // back on.
                UpdateCSVExportFileName();
                ExportCSVButtonEnabled = false;
                RaisePropertyChanged(nameof(FarmingSeasonStart));
            }
        }

        private DateTime _farmingSeasonEnd = DateTime.MinValue;
        public DateTime FarmingSeasonEnd
        {
            get => _farmingSeasonEnd;
            set
            {
                _farmingSeasonEnd = value;
                UpdateCSVExportFileName();
                ExportCSVButtonEnabled = false;
                RaisePropertyChanged(nameof(FarmingSeasonEnd));
            }
        }

        private double _SelectedLatitude;
        public double SelectedLatitude
        {
            get => _SelectedLatitude;
            set
            {
                _SelectedLatitude = value;
                RaisePropertyChanged(nameof(SelectedLatitude));
            }
        }

        private double _SelectedLongitude;
        public double SelectedLongitude
        {
            get => _SelectedLongitude;
            set
            {
                _SelectedLongitude = value;
                RaisePropertyChanged(nameof(SelectedLongitude));
            }
        }

        /// <summary>
        /// Shows "UNKNOWN" until a non-null result arrives; a null result leaves whatever name was
        /// last shown.
        /// </summary>
        private string _selectedStationName = "UNKNOWN";
        public string SelectedStationName
        {
            get => _selectedStationName;
            set
            {
                _selectedStationName = value;
                RaisePropertyChanged(nameof(SelectedStationName));
            }
        }

        private string _exportCSVFileName = string.Empty;
        public string ExportCSVFileName
        {
            get => _exportCSVFileName;
            set
            {
                _exportCSVFileName = value;
                RaisePropertyChanged(nameof(ExportCSVFileName));
            }
        }

        private string _windStationName = "UNKNOWN";
        public string WindStationName
        {
            get => _windStationName;
            set
            {
                _windStationName = value;
                RaisePropertyChanged(nameof(WindStationName));
            }
        }

        private string _rhStationName = "UNKNOWN";
        public string RHStationName
        {
            get => _rhStationName;
            set
            {
                _rhStationName = value;
                RaisePropertyChanged(nameof(RHStationName));
            }
        }

        private string _solarRadiationDataType = "UNKNOWN";
        public string SolarRadiationDataType
        {
            get => _solarRadiationDataType;
            set
            {
                _solarRadiationDataType = value;
                RaisePropertyChanged(nameof(SolarRadiationDataType));
            }
        }

        private int _progressBarProgress;
        public int ProgressBarProgress
        {
            get => _progressBarProgress;
            set
            {
                _progressBarProgress = value;
                RaisePropertyChanged(nameof(ProgressBarProgress));
            }
        }

        private int _progressBarMaximum;
        public int ProgressBarMaximum
        {
            get => _progressBarMaximum;
            set
            {
                _progressBarMaximum = value;
                RaisePropertyChanged(nameof(ProgressBarMaximum));
            }
        }     
        
        /// <summary>
        /// Year of the crop seed date; TryGetWeatherDetails checks it against _minFarmingSeason and
        /// _maxFarmingSeason.
        /// </summary>
        private int _farmingSeason;
        public int FarmingSeason
        {
            get => _farmingSeason;
            set
            {
                _farmingSeason = value;
                RaisePropertyChanged(nameof(FarmingSeason));
            }
        }

        private bool _isCancelable = false;
        public bool IsCancelable
        {
            get => _isCancelable;
            set
            {
                _isCancelable = value;
                RaisePropertyChanged(nameof(IsCancelable));
            }
        }
        #endregion

        /// <inheritdoc />
        public void Load(SWATMapsWorkFlowState state, IQualeVexStatusUpdater statusUpdater)
        {
            _statusUpdater = statusUpdater;
            IsPesslAdmin = ClientDeviceUserSettings_Manager.IsPesslAdmin(_clientDeviceUser);
            // Moves only None to Pending; if a deferred fetch is already in another stage the call
            // leaves it alone, so repeated Loads cannot start a second one.
            Interlocked.CompareExchange(ref _pendingInitializationState, (int)PendingStates.Pending, (int)PendingStates.None);
        }

        /// <summary>
        /// Called repeatedly; each call advances at most one stage: the first call after Load
        /// starts the fetch, and a later call, after the fetch has stored its result, applies it.
        /// </summary>
        public void ApplyPending()
        {
            // Only the caller whose compare-exchange moves Pending to GettingWeatherData starts a
            // fetch; any concurrent caller sees a different state and falls through.
            if (Interlocked.CompareExchange(ref _pendingInitializationState, (int)PendingStates.GettingWeatherData, (int)PendingStates.Pending) == (int)PendingStates.Pending)
            {
                // Needs SetField to have stored a field with a real ID and a crop-planting
                // hydrology; otherwise the state goes back to None so a later Load can try again.
                if (_field != null && _field.FieldID != Guid.Empty && _cropPlantingHydrology != null)
                {
                    // The fetch runs off the calling thread and reports back only through the
                    // state field, so this call returns at once with IsLoading set.
                    new Thread(async () =>
                    {
                        _initializationWeatherData = await TryGetWeatherDetails();
                        if (_initializationWeatherData != null)
                        {
                            // The result is stored before the state is published, so a call that
                            // sees WeatherDataAvailable finds it in _initializationWeatherData.
                            Interlocked.Exchange(ref _pendingInitializationState, (int)PendingStates.WeatherDataAvailable);
                        }
                        else
                        {
                            // A null result comes from a season out of range, coordinates out of
                            // range or no server reply; loading ends and nothing is applied.
                            IsLoading = false;
                            Interlocked.Exchange(ref _pendingInitializationState, (int)PendingStates.None);
                        }
                    }).Start();
                    IsLoading = true;
                    return;
                }
                else
                {
                    IsLoading = false;
                    Interlocked.Exchange(ref _pendingInitializationState, (int)PendingStates.None);
                    return;
                }
            }

            // ApplyingWeatherData is held while rows are filled, so no other call can apply the
            // same result twice.
            if (Interlocked.CompareExchange(ref _pendingInitializationState, (int)PendingStates.ApplyingWeatherData, (int)PendingStates.WeatherDataAvailable) == (int)PendingStates.WeatherDataAvailable)
            {
                ApplyPendingInitialization(_initializationWeatherData);
                // Cleared so the applied result is not kept or reused by the next cycle.
                _initializationWeatherData = null;
                IsLoading = false;
                Interlocked.Exchange(ref _pendingInitializationState, (int)PendingStates.None);
                return;
            }
        }

        private void ApplyPendingInitialization(ServerSync_GetWeatherDetailsForField_Result_V2 weatherData)
        {
            FillInWeatherDetailsWithResult(weatherData);
            // The column configuration and list were replaced or refilled inside
            // FillInWeatherDetailsWithResult, so bindings are told to re-read both.
            RaisePropertyChanged(nameof(WeatherDetailsListColumnConfiguration));
            RaisePropertyChanged(nameof(WeatherDetails));
            UpdateCSVExportFileName();
        }
        private void UpdateCSVExportFileName()
        {
            // A start of 2023-05-03 and end of 2023-10-15 give WaterMaps\WeatherCSV\2023-05-03 to
            // 2023-10-15.csv, later joined to the field folder; since each setter calls this, the
            // name briefly mixes a new start with the old end while SetField sets them one at a
            // time.
            ExportCSVFileName = @$"WaterMaps\WeatherCSV\{FarmingSeasonStart.Year}-{FarmingSeasonStart.Month.ToString("00")}-{FarmingSeasonStart.Day.ToString("00")} to {FarmingSeasonEnd.Year}-{FarmingSeasonEnd.Month.ToString("00")}-{FarmingSeasonEnd.Day.ToString("00")}.csv";            
        }

        private void ExportCSV()
        {
            // The relative name from UpdateCSVExportFileName is appended to the field folder with
            // one backslash separator.
            string fullPath = _gkFieldFolderPath + @"\" + ExportCSVFileName;
            WeatherDetailsCSVExporterResult result = _weatherDetailsCsvExporter.ExportCSV(WeatherDetails, fullPath);
            // Only the two failure results raise a dialog, shown through RunOnUIThread; on Success
            // nothing is shown here and the command's status message follows.
            if (result == WeatherDetailsCSVExporterResult.CantAccessFile)
            {
                RunOnUIThread(() =>
                {
                    Helper.Dialog.showMessageBox(ParentWindow,
                        "Can't access the file, is it already open in Excel? You will need to close excel or give it a different file name and try again.",
                        "Error", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                });
            }
            else if (result == WeatherDetailsCSVExporterResult.Error)
            {
                RunOnUIThread(() =>
                {
                    Helper.Dialog.showMessageBox(ParentWindow,
                        "Something went wrong with trying to export this CSV.",
                        "Error", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                });
            }
        }

        /// <summary>
        /// Fetches without resuming on the captured context and hands the result to RunOnUIThread
        /// to fill the rows. A null result returns early, leaving rows and the export flag
        /// untouched; a null field or empty ID skips the fetch entirely but still switches export
        /// on.
        /// </summary>
        private async Task GetWeatherDetailsFromServer(IField? field)
        {
            if (field != null && field.FieldID != Guid.Empty)
            {
                // POINT OF REFERENCE: Grabbing weather data from server;
                ServerSync_GetWeatherDetailsForField_Result_V2? weather = await TryGetWeatherDetails().ConfigureAwait(false);
                if (weather == null)
                {
                    return;
                }

                RunOnUIThread(() => { FillInWeatherDetailsWithResult(weather); });
            }
            // Reached after a successful fill or after a skipped fetch, never after a null result.
            ExportCSVButtonEnabled = true;
            RaisePropertyChanged(nameof(GetWeatherDetailsFromServer));
        }

        /// <summary>
        /// Rejects seasons outside 2019 to the current year by absolute value, so 2018 returns null
        /// with no request, and -2020 counts as 2020. Otherwise it reloads the field hydrology when
        /// it is stored in the database, so the request uses its current coordinates and data
        /// source, and passes the start and end fields as the date range.
        /// </summary>
        private async Task<ServerSync_GetWeatherDetailsForField_Result_V2?> TryGetWeatherDetails()
        {
            if (Math.Abs(FarmingSeason) < _minFarmingSeason)
            {
                return null;
            }

            if (Math.Abs(FarmingSeason) > _maxFarmingSeason)
            {
                return null;
            }

            // Precondition: SetField must have stored a hydrology object, since it is used here
            // without a null check.
            if (_fieldHydrology.ExistsInDatabase)
            {
                _fieldHydrology.Reload();
            }

            ServerSync_GetWeatherDetailsForField_Result_V2? weather =
                await _weatherDetailsRetriever.GetWeatherDetails(_field, _fieldHydrology, _farmingSeasonStart,
                    _farmingSeasonEnd).ConfigureAwait(false);
            return weather;
        }

        /// <summary>
        /// Rebuilds the column configuration from WeatherDetailsRow's properties and empties the
        /// rows on every call, so a null result leaves an empty grid with its columns in place.
        /// </summary>
        private void FillInWeatherDetailsWithResult(ServerSync_GetWeatherDetailsForField_Result_V2? weather)
        {
            List<ListColumn> weatherDetailsListColumns = ListColumn.LoadListColumns(typeof(WeatherDetailsRow).GetProperties());
            weatherDetailsListColumns.Sort();
            WeatherDetailsListColumnConfiguration = new ListColumnConfiguration() { ListColumns = weatherDetailsListColumns };
            WeatherDetails.Clear();
            if (weather == null)
            {
                return;
            }

            // Tabs in station text become spaces; an ID of 12 with name "North\tFarm" shows "12:
            // North Farm".
            SelectedStationName = weather.ChosenStationID + ": " + weather.ChosenStationName.Replace("\t", " ");
            WindStationName = weather.ChosenWindStationID.Replace("\t", " ");
            RHStationName = weather.ChosenRHStationID.Replace("\t", " ");
            SolarRadiationDataType = weather.SolarRadiationDataType;

            // Each value is rounded to two decimals before the cast to float, so 21.456 becomes
            // 21.46; the SolarRadiation property writes the SolarRadiation__w_per_m2 field that
            // the CSV exporter reads.
            foreach (ServerSync_WeatherDetail_V2 weatherDetail in weather.WeatherDetails)
            {
                WeatherDetailsRow weatherDetailsRow = new WeatherDetailsRow
                { 
                    ObservationDT = weatherDetail.ObservationDT,
                    HighTemp__degC = (float)Math.Round(weatherDetail.HighTemp__degC, 2),
                    Humidity__percentage = (float)Math.Round(weatherDetail.Humidity__percentage, 2),
                    LowTemp__degC = (float)Math.Round(weatherDetail.LowTemp__degC, 2),
                    Precipitation__mm = (float)Math.Round(weatherDetail.Precipitation__mm, 2),
                    SolarRadiation = (float)Math.Round(weatherDetail.SolarRadiation__w_per_m2, 2),
                    Temp__degC = (float)Math.Round(weatherDetail.Temp__degC, 2),
                    Wind__km_per_h = (float)Math.Round(weatherDetail.Wind__km_per_h, 2)
                };
                WeatherDetails.Add(weatherDetailsRow);
            }
        }

        /// <summary>
        /// The body runs in a Task.Run that is not awaited, so the returned task completes before
        /// the fields are set or data arrives; IsLoading turning false signals that the load has
        /// ended.
        /// </summary>
        public async Task SetField(Farm_Desktop farm, Field field, ICropPlanting? cropPlanting, ICropPlantingHydrology? cropPlantingHydrology, IFieldHydrology? fieldHydrology, string? gkFieldFolderPath)
        {
            Task.Run(async () =>
            {
                Stopwatch totalElapsedStopwatch = Stopwatch.StartNew();
                // State is assigned inside RunOnUIThread; cropPlantingHydrology is dereferenced
                // below, so it must not be null.
                RunOnUIThread(() =>
                {
                    IsLoading = true;
                    _farm = farm;
                    _field = field;
                    _cropPlanting = cropPlanting;
                    _cropPlantingHydrology = cropPlantingHydrology;
                    _fieldHydrology = fieldHydrology;
                    _gkFieldFolderPath = gkFieldFolderPath;

                    FarmingSeasonStart = _cropPlantingHydrology.CropSeedDate;
                    FarmingSeason = _cropPlantingHydrology.CropSeedDate.Year;
                    // Ends on today's date while today is before 16 October of the season year,
                    // and on 15 October otherwise; with seed date 2023-05-03, today 2023-07-20
                    // gives 2023-07-20, and today 2023-11-02 gives 2023-10-15.
                    if (DateTime.Now < new DateTime(FarmingSeason, 10, 16))
                    {
                        // Uses the season year with today's month and day, so for a season year
                        // before the current one this branch is never reached.
                        FarmingSeasonEnd = new DateTime(FarmingSeason, DateTime.Now.Month, DateTime.Now.Day);
                    }
                    else
                    {
                        FarmingSeasonEnd = new DateTime(FarmingSeason, 10, 15);
                    }
                });
                // Fetches for the field and range just stored; rows are filled on the UI thread
                // inside GetWeatherDetailsFromServer.
                await GetWeatherDetailsFromServer(_field).ConfigureAwait(false);
                RunOnUIThread(() =>
                {
                    UpdateCSVExportFileName();

                    // Coordinates are shown after the fetch, from the hydrology passed in.
                    SelectedLatitude = fieldHydrology.Lat;
                    SelectedLongitude = fieldHydrology.Lon;


                    IsLoading = false;
                });
                
                
                totalElapsedStopwatch.Stop();
                // Logs the wall-clock time of the whole load, fetch included.
                _logger?.LogInformation($"SetField took {totalElapsedStopwatch.ElapsedMilliseconds}ms.");
            });
            
        }

        #region Drag and Drop

        /// <inheritdoc />
        public void DragOver(IDropInfo dropInfo)
        {
            // Only an enabled, visible TextBox can take a drop. A dragged FileSystemNode is
            // accepted when it is a file whose extension, lowered, is .shp, so Field.SHP is
            // accepted and a folder is not.
            if (dropInfo.VisualTarget is TextBox { IsEnabled: true, IsVisible: true } target)
            {
                if (dropInfo.Data is FileSystemNode fsn)
                {
                    if (fsn.IsDirectory)
                    {
                        dropInfo.Effects = DragDropEffects.None;
                    }
                    else
                    {
                        dropInfo.Effects = Path.GetExtension(fsn.FilePath)?.ToLower().Equals(".shp") == true
                        ? DragDropEffects.Copy
                        : DragDropEffects.None;
                    }
                }
                else if (dropInfo.Data is DataObject dataObject && dataObject.ContainsFileDropList())
                {
                    // A drop list from the operating system is accepted only when it holds exactly
                    // one path and that path ends in .shp; two shapefiles together are refused by
                    // the Count check.
                    IEnumerable<string> items = dataObject.GetFileDropList().Cast<string>();
                    dropInfo.Effects = items.Any(item => Path.GetExtension(item)?.ToLower().Equals(".shp") == true)
                        && items.Count() == 1
                        ? DragDropEffects.Copy
                        : DragDropEffects.None;
                }
                else
                {
                    dropInfo.Effects = DragDropEffects.None;
                }
            }
            else
            {
                dropInfo.Effects = DragDropEffects.None;
            }
        }

        /// <inheritdoc />
        public void Drop(IDropInfo dropInfo)
        {
            // Repeats the target checks from DragOver but not the extension or count checks, and
            // calls the hook for either kind of dragged data.
            if (dropInfo.VisualTarget is not TextBox target)
            {
                return;
            }
            if (!target.IsEnabled)
            {
                return;
            }
            if (!target.IsVisible)
            {
                return;
            }

            if (dropInfo.Data is FileSystemNode fsn)
            {
                DragDropOccurred();
            }
            
            else if (dropInfo.Data is DataObject dataObject && dataObject.ContainsFileDropList())
            {
                DragDropOccurred();
            }
        }

        /// <summary>
        /// Receives none of the drop data, so an override has to get what it needs elsewhere.
        /// </summary>
        public virtual void DragDropOccurred()
        {
            //Implemented in derived class
        }

        #endregion


        /// <summary>
        /// Replaced with a new instance on each FillInWeatherDetailsWithResult call.
        /// </summary>
        private ListColumnConfiguration _weatherDetailsListColumnConfiguration;

        /// <inheritdoc />
        public ListColumnConfiguration WeatherDetailsListColumnConfiguration
        {
            get => _weatherDetailsListColumnConfiguration;
            set
            {
                _weatherDetailsListColumnConfiguration = value;
                RaisePropertyChanged(nameof(WeatherDetailsListColumnConfiguration));
            }
        }

        /// <inheritdoc />
        public override void Dispose()
        {
            // Disposes only the configuration current at that moment before the base class
            // cleanup.
            _weatherDetailsListColumnConfiguration?.Dispose();
            base.Dispose();
        }


        /// <summary>
        /// Each read builds a new command; the "done" message is shown once the fetch ends,
        /// including when it returned no data.
        /// </summary>
        public ICommand GenerateNewFarmingSeasonData
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {
                    _statusUpdater?.UpdateStatusMessage("Requesting new Weather Data...");
                    await GetWeatherDetailsFromServer(_field).ConfigureAwait(false);
                    _statusUpdater?.UpdateStatusMessage("Requesting new Weather Data...done.");
                });
            }
        }

        private bool _exportCSVButtonEnabled;
        public bool ExportCSVButtonEnabled
        {
            get => _exportCSVButtonEnabled;
            set
            {
                _exportCSVButtonEnabled = value;
                RaisePropertyChanged(nameof(ExportCSVButtonEnabled));
            }
        }

        /// <summary>
        /// "CSV Exported." is shown after ExportCSV whatever the result; failures are reported
        /// separately by its dialogs.
        /// </summary>
        public ICommand ExportCSVButton
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(() =>
                {
                    ExportCSV();
                    _statusUpdater?.UpdateStatusMessage("CSV Exported.");
                });
            }
        }

        /// <summary>
        /// Opens the Pessl admin view in this screen's tabbed view through the injected navigator.
        /// </summary>
        public ICommand PesslCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(() =>
                {
                    _adminPesslTabNavigatorTabNavigator.DisplayAdminPessl(TabbedView);
                });
            }
        }

        protected override void ClearGrids()
        {
            // NOT NEEDED
        }
    }
}
