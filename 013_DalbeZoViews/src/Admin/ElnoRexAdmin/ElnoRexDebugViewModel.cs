/*
 * Backs an admin debug screen for one farm and field: choosing a farm loads its fields from the
 * local database, and choosing a field reloads that field's maps, operation days with image
 * counts, field status, processing counts and image reallocation requests from server
 * repositories. Property setters start these loads on thread-pool tasks, and every change to a
 * bound collection goes back through RunOnUIThread. RefreshMapList must finish before the
 * operation days are built, because it refills MergedOperationDates, which decides each day's
 * merged flag. Commands open a 3D viewer on the ticked days, request a merge of two days and
 * request a reallocation for a year, while a one-minute timer keeps the reallocation list current.
 */
using CropRecordsClientDB;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.ServerConnection.ElnoRex;
using CropRecordsPCL.ServerConnection.SimpleRequestLog.GetSimpleRequestLogEntriesRequest;
using CropRecordsWPF;
using DynamicData;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Threading;

namespace DalbeZo.Views.Admin.ElnoRexAdmin
{
    [CropRecordsPCL.SRDITransient]
    public class ElnoRexDebugViewModel : ViewModelBase
    {
        /// <summary>
        /// Started in the constructor; each tick runs on the UI thread and refreshes the
        /// reallocation list once a field has been selected.
        /// </summary>
        private readonly DispatcherTimer _imageReallocationTimer;

        private readonly ClientDeviceUser _clientDeviceUser;

        private readonly CropRecordsPCL.ServerConnection.MELLAREXServerConnection _serverConnection;

        private readonly DBInfo _dbInfo;

        private FarmAndFieldPicker.FarmAndFieldPicker.FarmNameAndID _selectedFarm;
        private readonly Helper.IElnoRexHelperRepository _elnoRexHelperRepository;
        private readonly IElnoRexServerRequestRepository _elnoRexServerRequestRepository;
        private readonly ISimpleRequestLogServerRequestRepository _simpleMessagesServerRequestRepository;

        private Field _selectedField;
        /// <summary>
        /// Lets only one field load run at a time, so a second quick field selection waits until
        /// the first has cleared and refilled MapList, MergedOperationDates and the day list
        /// instead of interleaving with it.
        /// </summary>
        private readonly SemaphoreSlim _fieldLoadLock = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Working list that GetListOfFarms rebuilds before copying its entries into the bound
        /// FarmList.
        /// </summary>
        public List<FarmAndFieldPicker.FarmAndFieldPicker.FarmNameAndID> _farmNameAndIDList = new List<FarmAndFieldPicker.FarmAndFieldPicker.FarmNameAndID>();
        
        public ObservableCollection<ElnoRexOperationDayViewModel> ElnoRexOperationDays { get; set; } = new ObservableCollection<ElnoRexOperationDayViewModel>();

        
        public ObservableCollection<DalbeZo.Views.ElnoRex.ElnoRexMapViewModel> MapList { get; set; } = new ObservableCollection<DalbeZo.Views.ElnoRex.ElnoRexMapViewModel>();
        public ObservableCollection<FarmAndFieldPicker.FarmAndFieldPicker.FarmNameAndID> FarmList { get; set; } = new ObservableCollection<FarmAndFieldPicker.FarmAndFieldPicker.FarmNameAndID>();
        public ObservableCollection<Field> FieldList { get; set; } = new ObservableCollection<Field>();

        public ObservableCollection<CropRecordsPCL.Models.ElnoRex.ElnoRexFieldStatusRecord> FieldStatusCollection { get; } = new ObservableCollection<CropRecordsPCL.Models.ElnoRex.ElnoRexFieldStatusRecord>();

        /// <summary>
        /// Computed on read, so it raises no notification itself; the methods that change the lists
        /// raise it by name after each change.
        /// </summary>
        public bool IsListPopulated => ElnoRexOperationDays is not null && ElnoRexOperationDays.Count > 0;

        public ObservableCollection<ReallocationRequest> ImageReallocationList { get; } = new ObservableCollection<ReallocationRequest>();

        public bool IsImageReallocationListPopulated => ImageReallocationList is not null && ImageReallocationList.Count > 0;

        private int _imagesInProcessing;

        /// <summary>
        /// Number of unprocessed image requests for the selected field, set from the server in
        /// OnFieldSelectionChanged; the setter notifies only when the value actually changes, and
        /// MapsInProcessing below works the same way for maps.
        /// </summary>
        public int ImagesInProcessing
        {
            get
            {
                return _imagesInProcessing;
            }
            set
            {
                if (value == _imagesInProcessing) return;
                _imagesInProcessing = value;
                OnPropertyChanged("ImagesInProcessing");
            }
        }
        private int _mapsInProcessing;

        public int MapsInProcessing
        {
            get
            {
                return _mapsInProcessing;
            }
            set
            {
                if (value == _mapsInProcessing) return;
                _mapsInProcessing = value;
                OnPropertyChanged("MapsInProcessing");
            }
        }

        private CropRecordsPCL.Models.ElnoRex.ElnoRexFieldStatusRecord _fieldStatus;
        public CropRecordsPCL.Models.ElnoRex.ElnoRexFieldStatusRecord FieldStatus
        {
            get
            {
                return _fieldStatus;
            }
            set
            {
                _fieldStatus = value;
                OnPropertyChanged("FieldStatus");
                // The collection mirrors this property as zero or one record so a grid can bind to
                // it; assigning null, as a new field load does first, leaves it empty.
                FieldStatusCollection.Clear();
                if (_fieldStatus != null)
                {
                    FieldStatusCollection.Add(_fieldStatus);
                }
            }
        }
        

        private string _mergeDatesRequestedText = string.Empty;
        /// <summary>
        /// Start and end dates of each merged map of the selected field, filled by RefreshMapList;
        /// a day counts as merged only when it equals one of these values exactly.
        /// </summary>
        public List<DateTime> MergedOperationDates = new List<DateTime>();

        /// <summary>
        /// The default "All" matches the first entry SetupReallocationYears adds, and the chosen
        /// string is passed unchanged with the reallocation request.
        /// </summary>
        private string _reallocationYear = "All";
        public ObservableCollection<string> ReallocationYears { get; set; } = new ObservableCollection<string>();

        public string ReallocationYear
        {
            get { return _reallocationYear; }
            set
            {
                if (_reallocationYear == value)
                {
                    return;
                }

                _reallocationYear = value;
                RaisePropertyChanged(nameof(ReallocationYear));
            }
        }
        public string MergeDatesRequestedText
        {
            get { return _mergeDatesRequestedText; }
            set
            {
                if (_mergeDatesRequestedText == value)
                {
                    return;
                }

                _mergeDatesRequestedText = value;
                RaisePropertyChanged(nameof(MergeDatesRequestedText));
            }
        }
        public override Type WPFViewType()
        {
            return typeof(ElnoRexDebugView);
        }

        public ElnoRexDebugViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, CropRecordsPCL.ServerConnection.MELLAREXServerConnection serverConnection, Helper.IElnoRexHelperRepository elnoRexHelperRepository, IElnoRexServerRequestRepository elnoRexServerRequestRepository, ISimpleRequestLogServerRequestRepository simpleMessagesServerRequestRepository)
        {
            App = app;
            // The database info is captured once here and used for every later local farm and
            // field lookup in this view model.
            _dbInfo = app.NavigationState.dbinfo;
            _clientDeviceUser = clientDeviceUser;
            _serverConnection = serverConnection;
            HeaderText = "ElnoRex Debug";
            _elnoRexHelperRepository = elnoRexHelperRepository;
            _elnoRexServerRequestRepository = elnoRexServerRequestRepository;
            _simpleMessagesServerRequestRepository = simpleMessagesServerRequestRepository;

            //Start a timer to periodically refresh the image reallocation list
            _imageReallocationTimer = new DispatcherTimer()
            {
                Interval = TimeSpan.FromMinutes(1) // Check every minute
            };
            _imageReallocationTimer.Tick += OnImageReallocationTimerTick;
            _imageReallocationTimer.Start();

            SetupReallocationYears();
        }
        /// <summary>
        /// Sets the available reallocation years, from the current year down to 2021.  This is used in the UI to allow the user to select which year they want to reallocate.
        /// </summary>
        private void SetupReallocationYears()
        {
            ReallocationYears.Add("All");
            // Counts down from the current year and stops after 2021, so the list reads "All",
            // then the newest year first, with 2021 last.
            for (int year = DateTime.Now.Year; year > 2020; year--)
            {
                ReallocationYears.Add(year.ToString());
            }

        }

        /// <summary>
        /// Loads the list of farms for the current device user, allowing them to be selected in the UI.
        /// </summary>
        /// <returns></returns>
        public Task Load()
        {
            // GetListOfFarms runs synchronously, so the returned task is already complete and
            // awaiting it only keeps the caller asynchronous.
            GetListOfFarms();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Retrieves the list of farms
        /// </summary>
        private void GetListOfFarms()
        {
            _farmNameAndIDList.Clear();
            // A blank-named entry is placed ahead of the user's farms, so the picker always has at
            // least one row.
            _farmNameAndIDList.Add(new FarmAndFieldPicker.FarmAndFieldPicker.FarmNameAndID("", Guid.Empty));
            if (_clientDeviceUser != null)
            {
                // Farms are read only when a device user is present; without one the list holds
                // just the blank entry.
                foreach (Farm_Desktop _farm in ClientDeviceUserManager.Farms(this._clientDeviceUser, true, false, true))
                {
                    _farmNameAndIDList.Add(new FarmAndFieldPicker.FarmAndFieldPicker.FarmNameAndID(_farm.FarmName, _farm.FarmID));
                }
            }
            FarmList.AddRange(_farmNameAndIDList);
        }

        public FarmAndFieldPicker.FarmAndFieldPicker.FarmNameAndID SelectedFarm
        {
            get
            {
                return _selectedFarm;
            }
            set
            {
                _selectedFarm = value;
                RaisePropertyChanged(nameof(SelectedFarm));

                if (_selectedFarm == null)
                {
                    return;
                }

                // The field lookup runs on a thread-pool task so the setter returns at once; a
                // null farm stops before any load is started.
                Task.Run(async () =>
                {
                    await OnFarmSelectionChanged();
                });
            }
        }

        public Field SelectedField
        {
            get
            {
                return _selectedField;
            }
            set
            {
                _selectedField = value;
                RaisePropertyChanged(nameof(SelectedField));
                if (_selectedField == null)
                {
                    return;
                }
                // Field loads also run off the UI thread but queue on _fieldLoadLock; releasing it
                // in finally means a failed load does not block later selections.
                Task.Run(async () =>
                {
                    await _fieldLoadLock.WaitAsync();
                    try
                    {
                        await OnFieldSelectionChanged();
                    }
                    finally
                    {
                        _fieldLoadLock.Release();
                    }
                });
            }
        }

        /// <summary>
        /// Refreshes the list of SWAT maps for the selected field, updating the ObservableCollection that is bound to the UI.
        /// </summary>
        /// <returns></returns>
        private async Task RefreshMapList()
        {
            //Clear out the list
            RunOnUIThread(() =>
            {
                ViewModelBase_Manager.ClearObservableCollection(MapList);
                OnPropertyChanged("IsListPopulated");
            });

            //Pull the data
            GetElnoRexMapsResultDTO mapsResults = await _elnoRexServerRequestRepository.GetElnoRexMaps(DateTime.MinValue, DateTime.MaxValue, _selectedField.FieldID);

            //Forget the merged dates of the previously selected field
            MergedOperationDates.Clear();

            //Add it to a temp list
            List<DalbeZo.Views.ElnoRex.ElnoRexMapViewModel> tempMapList = new List<DalbeZo.Views.ElnoRex.ElnoRexMapViewModel>();
            // The map request above spans DateTime.MinValue to DateTime.MaxValue, so every map of
            // the field is returned regardless of date, and MergedOperationDates has already been
            // cleared so only this field's merged dates are kept.
            foreach (var map in mapsResults.Maps)
            {
                //Store the merged dates for later comparison
                if (map.Merged)
                {
                    MergedOperationDates.Add(map.ActivityDateStart);
                    MergedOperationDates.Add(map.ActivityDateEnd);
                }

                // Each map view model is resolved from the current user's service provider and
                // given the map's own start and end dates.
                DalbeZo.Views.ElnoRex.ElnoRexMapViewModel mapViewModel = this._clientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<DalbeZo.Views.ElnoRex.ElnoRexMapViewModel>();
                mapViewModel.Initialize(map.ActivityDateStart, map.ActivityDateEnd);

                tempMapList.Add(mapViewModel);
            }

            //Sort by activity end date
            tempMapList = tempMapList.OrderByDescending(x => x.ActivityEndDate).ToList();

            //Add the temp list to the main list
            RunOnUIThread(() =>
            {
                // The temp list was sorted newest end date first off the UI thread, so the bound
                // collection receives all maps in a single add.
                MapList.AddRange(tempMapList);
                OnPropertyChanged("IsListPopulated");
            });
        }

        /// <summary>
        /// Contains the logic that is fired when the selected farm is changed.  This is defined as a method, rather than written inline in the SelectedFarm property setter.
        /// </summary>
        /// <returns> a task </returns>
        private Task OnFarmSelectionChanged()
        {
            // The fields are read from the local database on the background task; only the
            // collection updates below are sent to the UI thread.
            Farm_Desktop farm_Desktop = new Farm_Desktop(_dbInfo, SelectedFarm.FarmID);
            List<Field> fields = farm_Desktop.Fields();

            RunOnUIThread(() =>
            {
                // Clearing the days and reallocation requests here keeps data from a field of the
                // previous farm off screen once the new farm's fields are shown.
                ViewModelBase_Manager.ClearObservableCollection(ElnoRexOperationDays);
                RaisePropertyChanged(nameof(IsListPopulated));

                ViewModelBase_Manager.ClearObservableCollection(ImageReallocationList);
                RaisePropertyChanged(nameof(IsImageReallocationListPopulated));

                //empty the field list
                ViewModelBase_Manager.ClearObservableCollection(FieldList);
                //Populate the field list
                FieldList.AddRange(fields);
            });

            return Task.CompletedTask;
        }

        /// <summary>
        /// Contains the logic that is fired when the selected field is changed.  This is defined as a method, rather than written inline in the SelectedField property setter.
        /// </summary>
        /// <returns> a task </returns>
        private async Task OnFieldSelectionChanged()
        {

            // Awaited first because it refills MergedOperationDates, which the loop below reads to
            // set each day's Merged flag.
            await RefreshMapList();


            //Clear the list of SWAT operation days, swat image reallocation list and field status.  This allows us to show an empty list while we wait for the new data to load, rather than showing the old data until the new data loads.
            RunOnUIThread(() =>
            {
                ViewModelBase_Manager.ClearObservableCollection(ElnoRexOperationDays);
                FieldStatus = null;
                ViewModelBase_Manager.ClearObservableCollection(ImageReallocationList);
                OnPropertyChanged(nameof(IsListPopulated));
            });

            // Built from the local database for the image-day lookup; the status request above it
            // asks only about the current calendar year.
            Field field = new Field(_dbInfo, SelectedField.FieldID);


            //First, ask the server when the Field was last planted
            GetElnorexFieldStatusResultDTO cropInfo = await FarmAdminGetFieldCropDetailsRequestDTO_ServerRequest.GetElnorexFieldStatus(_serverConnection, SelectedField.FieldID, SelectedFarm.FarmID, DateTime.Now.Year);

            //Then, ask the server what dates of Operator data are available for our field.
            Dictionary<DateTime, long> ElnoRexOperationDayList = await _elnoRexHelperRepository.GetElnoRexImageDays(field, true);

            //Go through the dates we've retrieved and add them to a list of ElnoRexOperationDayViewModels.
            List<ElnoRexOperationDayViewModel> ElnoRexOperationDayViewModels = new List<ElnoRexOperationDayViewModel>();
            // The repository result is keyed by operation date, with the image count for that date
            // as the value.
            foreach (KeyValuePair<DateTime, long> day in ElnoRexOperationDayList)
            {
                DateTime operationDay = day.Key;
                long imageCount = day.Value;
                // A merged map spanning days A to E puts A and E in the list, so days A and E are
                // flagged as merged while a day C between them is not.
                bool merged = MergedOperationDates.Contains(operationDay);
                ElnoRexOperationDayViewModel viewModel = new ElnoRexOperationDayViewModel(operationDay, false, imageCount, merged);
                ElnoRexOperationDayViewModels.Add(viewModel);

            }

            
            // Newest operation day first.
            List<ElnoRexOperationDayViewModel> sortedList = ElnoRexOperationDayViewModels.OrderByDescending(day => day.OperationDay).ToList();

            // The status, day list and both counts are awaited one after another, and nothing is
            // shown until all of them have returned.
            GetElnoRexUnprocessedRequestsResultDTO unprocessedImageCount = await _elnoRexServerRequestRepository.GetUnprocessedRequestsCountForFieldIdAsync(SelectedField.FieldID);

            GetUnprocessedMapCountResultDTO unprocessedMapCount = await _elnoRexServerRequestRepository.GetUnprocessedMapCountForFieldIdAsync(SelectedField.FieldID);

            // When the status request returns null nothing is added, so the lists cleared above
            // stay empty.
            if (cropInfo != null)
            {
                RunOnUIThread(async () =>
                {
                    ElnoRexOperationDays.AddRange(sortedList);

                    // RowSpacing is formatted with the invariant culture, so 0.76 stays "0.76"
                    // rather than "0,76" on a comma-decimal machine, and HasFieldBoundary becomes
                    // "True" or "False".
                    FieldStatus = new CropRecordsPCL.Models.ElnoRex.ElnoRexFieldStatusRecord()
                    {
                        Crop = cropInfo.Crop,
                        RowSpacing = cropInfo.RowSpacing.ToString(CultureInfo.InvariantCulture),
                        ValidBoundary = cropInfo.HasFieldBoundary.ToString(),
                        SwatMapFileName = cropInfo.SwatMapFileName
                    };

                    // The counts are set after the day list and status, and the reallocation list
                    // is reloaded last inside the same UI callback.
                    ImagesInProcessing = unprocessedImageCount.NumUnprocessedRequests;
                    MapsInProcessing = unprocessedMapCount.NumUnprocessedMaps;

                    OnPropertyChanged(nameof(IsListPopulated));

                    //Load the image reallocation list for this field
                    await RefreshImageReallocationList();
                    
                    
                });
            }
        }

        /// <summary>
        /// Opens the SWAT Cam viewer for the selected farm, field, and date range
        /// </summary>
        public ICommand OpenElnoRexViewer
        {
            get
            {
                // A new command object is built each time the property is read; the viewer
                // receives only the days whose IsSelected is true, and its load is started without
                // waiting, so the command finishes once the window is shown.
                return new DelegateCommand(() =>
                {
                    //Create the viewer
                    Farm_Desktop farm_Desktop = new Farm_Desktop(_dbInfo, SelectedFarm.FarmID);

                    DalbeZo.Views.ElnoRex.ElnoRexDiagnostics.ElnoRexDiagnostics3dViewModel viewerViewModel = _clientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<DalbeZo.Views.ElnoRex.ElnoRexDiagnostics.ElnoRexDiagnostics3dViewModel>();
                    viewerViewModel.ShowTabCloseButton = false;
                    // Opens the viewer in its own tabbed window at 1200 by 800.
                    App.DisplayWPFTabbedWindow(false, "SWAT Cam Images", System.Windows.ResizeMode.CanResizeWithGrip, viewerViewModel, 1200, 800);

                    //Send the date range request
                    viewerViewModel.LoadViewModel(farm_Desktop, _selectedField, App.NavigationState.dbinfo, ElnoRexOperationDays.Where(x => x.IsSelected).ToList()).FireAndForgetSafeAsync();

                    return Task.CompletedTask;
                });
            }
        }

        public ICommand MergeSelectedDates
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    //Get the list of selected operation days
                    List<ElnoRexOperationDayViewModel> selectedOperationDays = ElnoRexOperationDays.Where(x => x.IsSelected).ToList();
                    // Exactly two ticked days are required; zero, one or three ticked days only
                    // set the prompt text.
                    if (selectedOperationDays.Count != 2)
                    {
                        MergeDatesRequestedText = "Please Select 2 dates to merge";
                        return Task.CompletedTask;
                    }
                    // The order of ticking does not matter: ticking the later day first still
                    // makes the earlier day the start.
                    DateTime startDate = selectedOperationDays.Min(x => x.OperationDay);
                    DateTime endDate = selectedOperationDays.Max(x => x.OperationDay);

                    _elnoRexServerRequestRepository.MergeElnoRexMap(startDate, endDate, _selectedField.FieldID);
                    // The text is set right after the request is issued and does not depend on the
                    // server's answer.
                    MergeDatesRequestedText = $"Merge Requested: {startDate.ToShortDateString()} - {endDate.ToShortDateString()} - Results will be available in a few hours";

                    return Task.CompletedTask;
                });
            }
        }

        public ICommand ReallocateElnoRexImagesCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // Sends the farm, the field and the chosen year string ("All" or a year), then
                    // reloads the list so the new request appears with its status.
                    await _elnoRexServerRequestRepository.ReallocateElnoRexImagesAsync(SelectedFarm.FarmID, SelectedField.FieldID, ReallocationYear);
                    await RefreshImageReallocationList();
                });
            }
        }

        /// <summary>
        /// Builds the reallocation rows from the server's request log, asking for entries of this
        /// farm and field whose type matches the reallocation request DTO's class name.
        /// </summary>
        private async Task RefreshImageReallocationList()
        {
            //Get the list of reallocation requests for this field/farm
            var requestLogResults = await _simpleMessagesServerRequestRepository.GetSimpleRequestLogEntriesAsync(typeof(CropRecordsPCL.ServerConnection.ReallocateElnoRexImagesRequestDTO).Name, Guid.Empty, SelectedFarm.FarmID, SelectedField.FieldID);

            // A null result leaves the list already on screen untouched.
            if (requestLogResults == null)
            {
                return;
            }
            // Newest request first, ordered by when each entry was created.
            List<ReallocationRequest> reallocationRequests = requestLogResults.SimpleRequestLogEntries
                .Select(entry =>
                {
                    // The year comes from the stored request JSON; PercentComplete comes from the
                    // result JSON when one exists and is 0 for entries with no result yet.
                    var request = JsonConvert.DeserializeObject<CropRecordsPCL.ServerConnection.ReallocateElnoRexImagesRequestDTO>(entry.RequestJson);
                    return new ReallocationRequest
                    {
                        Year = request.Year,
                        PercentComplete = entry.ResultJson != null ? (JsonConvert.DeserializeObject<CropRecordsPCL.ServerConnection.ReallocateElnoRexImagesResultDTO>(entry.ResultJson).PercentComplete) : 0,
                        Created = entry.Created,
                        Started = entry.Started,
                        Completed = entry.Completed,
                        Status = entry.Status
                    };
                })
                .OrderByDescending(x => x.Created)
                .ToList();


            RunOnUIThread(() =>
            {
                // The list is replaced wholesale on the UI thread, so rows of requests no longer
                // returned disappear.
                ViewModelBase_Manager.ClearObservableCollection(ImageReallocationList);
                ImageReallocationList.AddRange(reallocationRequests);
                RaisePropertyChanged(nameof(IsImageReallocationListPopulated));
            });
        }

        /// <summary>
        /// Declared async void because it is an event handler; it runs on the UI thread as the
        /// DispatcherTimer raises it.
        /// </summary>
        private async void OnImageReallocationTimerTick(object? sender, EventArgs e)
        {
            if (_selectedField == null)
            {
                return; // No field selected, don't refresh the list
            }
            await RefreshImageReallocationList();
        }

        
    }
    /// <summary>
    /// One row of the reallocation list, built in RefreshImageReallocationList from a log entry and
    /// its deserialized request and result JSON.
    /// </summary>
    public class ReallocationRequest
    {
        public string Year { get; set; }
        /// <summary>
        /// The setter is internal, so only code in this assembly can assign it; it stays 0 until
        /// the server has stored a result.
        /// </summary>
        public int PercentComplete { get; internal set; }
        public DateTime Created { get; set; }
        public DateTime Started { get; set; }
        public DateTime Completed { get; set; }
        public string Status { get; set; }
    }
}
