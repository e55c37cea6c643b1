/*
 * Backs a filter screen for ElnoRex images. It builds farm, field, ElnoRex and crop choice lists
 * from a supplied farm/field list and from server calls, then pages matching image rows from the
 * server into Images. SetApp must run first, because it stores the cache, the farm/field rows and
 * the initial selections that every later load reads. Each filter setter clears Images and starts
 * a new background load, and LoadMore appends the next page of 100. A generation counter shared by
 * all loads lets the UI thread drop rows that belong to a superseded filter. After each page, a
 * second request fetches the total number of matches.
 */
using DalbeZo.Views.ElnoRex;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using NetTopologySuite.Geometries;
using OxyPlot;
using SkiaSharp;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using DrawingSize = System.Drawing.Size;
using DrawingImage = System.Drawing.Image;

namespace DalbeZo.Views.ElnoRexImageList
{
    [SRDITransient]
    public class ElnoRexImageListFilter_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Page size. The first request asks for 100 rows and each LoadMore asks for 100 more, so
        /// ResultCount goes 100, 200, 300.
        /// </summary>
        private const long LoadMoreCount = 100;
        /// <summary>
        /// Number of rows requested so far across all pages. IsMore compares the loaded row count
        /// against this value.
        /// </summary>
        private long resultCount = LoadMoreCount;
        /// <summary>
        /// Total matches reported by the server's count request. It is reset to 0 when a request
        /// fails.
        /// </summary>
        private long fullResultCount = LoadMoreCount;
        private long resultStartIndex = 0;
        private DateTime _startDate = DateTime.Parse(DefaultStartDate);
        private DateTime _endDate = DateTime.Now;
        /// <summary>
        /// CreateFilter also compares against this value: a start date on this day is sent as no
        /// lower bound at all.
        /// </summary>
        private const string DefaultStartDate = "2021-01-01";
        private bool isLoading = false;
        private bool isMore = false;
        /// <summary>
        /// Incremented on every filter reset. A background load captures the value when it starts,
        /// and its UI updates are skipped once the counter has moved on. This keeps a slow reply to
        /// an old filter from mixing rows into a newer list.
        /// </summary>
        private int loadGeneration = 0;

        /// <summary>
        /// Backing field for SelectedFarm. SetApp writes it directly to avoid the setter's reload
        /// side effects.
        /// </summary>
        private CropRecordsClientDB.Farm_Desktop Farm;
        private CropRecordsClientDB.Field Field;

        private string ElnoRex;

        private string Crop;

        private MELLAREXServerConnection _serverConnection;
        private ClientDeviceUser _clientDeviceUser;
        private CropRecordsClientDB.DBInfo _dbinfo;
        /// <summary>
        /// Holds the farms and fields built by LoadFarms and LoadFields, so image rows can resolve
        /// farm names, field names and farm time by ID. SetApp creates a new one on each call.
        /// </summary>
        private ObjectCache objectCache;

        private bool isAdministratorMode = false;
        /// <summary>
        /// Copied onto the IsCheckable flag of every image row.
        /// </summary>
        private bool isImageCheckable = false;

        private double selectedImagesCount = 0;

        /// <summary>
        /// Source rows for the farm and field lists. A farm or field may appear in many rows but is
        /// listed once per ID.
        /// </summary>
        private List<ServerSync_ElnoRex_FarmFields_Result_V1> _farmFieldList;

        public BindingList<CropRecordsClientDB.Farm_Desktop> Farms { get; set; } = new BindingList<CropRecordsClientDB.Farm_Desktop>();
        public BindingList<CropRecordsClientDB.Field> Fields { get; set; } = new BindingList<CropRecordsClientDB.Field>();
        public BindingList<String> ElnoRexs { get; set; } = new BindingList<String>();
        public BindingList<String> Crops { get; set; } = new BindingList<String>();

        public BindingList<ElnoRexImageExportRowViewModel> Images { get; set; } = new BindingList<ElnoRexImageExportRowViewModel>();

        /// <summary>
        /// Time-of-day bounds, used only when start and end fall on the same day.
        /// EnableTimeSelection resets them to span that whole day.
        /// </summary>
        DateTime startTime = DateTime.Now;
        DateTime endTime = DateTime.Now;

        /// <summary>
        /// The screen starts in the loading state, and SetApp clears it once the lists are built.
        /// </summary>
        public ElnoRexImageListFilter_ViewModel(ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection)
        {
            this._clientDeviceUser = clientDeviceUser;
            this._serverConnection = serverConnection;
            IsLoading = true;
        }

        /// <summary>
        /// Leaves the server connection unset until SetApp assigns ClientDeviceUser.
        /// </summary>
        public ElnoRexImageListFilter_ViewModel()
        {
            IsLoading = true;
        }

        /// <summary>
        /// Pairs this view model with the selection filter view type.
        /// </summary>
        public override Type WPFViewType()
        {
            return typeof(DalbeZo.Views.ElnoRex.ElnoRexImageList.ElnoRexSelectionFilterView);
        }

        /// <summary>
        /// Order matters here. The cache and the farm/field rows are stored before LoadFarms reads
        /// them, fields are rebuilt after the farm is chosen, and crops are awaited so the crop
        /// list is filled when this call returns. Outside admin mode, LoadFarms already selects the
        /// first farm, so a farmFilterID with no match leaves that farm selected. In admin mode it
        /// leaves no farm selected.
        /// </summary>
        public async Task SetApp(CropRecordsApp app, ClientDeviceUser clientDeviceUser, string elnoRexNameFilter, Guid farmFilterID, Guid fieldFilterID, bool isAdministratorMode, bool isImageCheckable, List<ServerSync_ElnoRex_FarmFields_Result_V1> farmFieldList)
        {
            ClientDeviceUser = clientDeviceUser;
            App = app;
            _dbinfo = app.NavigationState.dbinfo;
            objectCache = new ObjectCache(_dbinfo);
            _farmFieldList = farmFieldList;

            // Cleared so that a repeated SetApp call starts from no selection before LoadFarms
            // picks one.
            this.Farm = null;
            this.Field = null;

            this.isAdministratorMode = isAdministratorMode;
            this.isImageCheckable = isImageCheckable;

            LoadFarms();
            // Matches by ID against the freshly built list and assigns the backing field, so this
            // assignment itself triggers no reload.
            if(farmFilterID != Guid.Empty)
            {
                foreach(var farm in Farms)
                {
                    if(farm.FarmID == farmFilterID)
                    {
                        this.Farm = farm;
                        break;
                    }
                }               
            }

            // Rebuilt for the farm chosen above. A fieldFilterID with no match leaves Field at its
            // earlier value: null in admin mode, or the blank entry picked through SelectedFarm
            // otherwise.
            LoadFields();
            if (fieldFilterID != Guid.Empty)
            {
                foreach (var field in Fields)
                {
                    if (field.FieldID == fieldFilterID)
                    {
                        this.Field = field;
                        break;
                    }
                }
            }

            // Starts a background request and returns at once. The ElnoRex list fills in later on
            // the UI thread.
            LoadElnoRexs(isAdministratorMode);
            await LoadCrops();

            // The camera name is stored without checking it against ElnoRexs, which may still be
            // loading.
            this.ElnoRex = elnoRexNameFilter;

            HeaderText = "SWAT CAM Images";
            IsLoading = false;

            // Raised together once loading ends, so bound controls pick up selections that were
            // set through backing fields. UpdateStartDates then resets the date range and starts
            // the image load.
            RaisePropertyChanged(nameof(SelectedElnoRex));
            RaisePropertyChanged(nameof(SelectedFarm));
            RaisePropertyChanged(nameof(SelectedField));
            UpdateStartDates();
        }

        /// <summary>
        /// Setting the user also replaces the server connection with the one the user supplies,
        /// overriding any connection passed to the constructor. A null value throws on that call.
        /// </summary>
        public ClientDeviceUser ClientDeviceUser
        {
            get { return _clientDeviceUser; }
            set
            {
                _clientDeviceUser = value;

                _serverConnection = _clientDeviceUser.GetSRServerConnection();

                RaisePropertyChanged(nameof(ClientDeviceUser));
            }
        }

        /// <summary>
        /// Keeps StartDate on or before EndDate by moving EndDate forward. Each assignment reloads
        /// images, so pushing the other bound causes two loads. The generation counter keeps only
        /// the rows of the last one.
        /// </summary>
        public DateTime StartDate
        {
            get { return _startDate; }
            set
            {
                _startDate = value;
                RaisePropertyChanged(nameof(StartDate));

                if (_startDate > EndDate)
                {
                    EndDate = _startDate;
                }

                EnableTimeSelection();
                LoadFilteredImages();
            }
        }

        /// <summary>
        /// Mirrors StartDate. An end before the start drags StartDate back to it: with the start on
        /// day 10, setting the end to day 8 makes both dates day 8.
        /// </summary>
        public DateTime EndDate
        {
            get { return _endDate; }
            set
            {
                _endDate = value;
                RaisePropertyChanged(nameof(EndDate));

                if (_endDate < StartDate)
                {
                    StartDate = _endDate;
                }

                EnableTimeSelection();
                LoadFilteredImages();
            }
        }

        /// <summary>
        /// When both dates fall on the same calendar day, the time range is reset to that whole day
        /// and time selection is enabled; otherwise only whole dates filter. The backing fields are
        /// written directly so no extra load starts, which is why the change notices are raised
        /// here by hand.
        /// </summary>
        private void EnableTimeSelection()
        {
            if (CRDateTimeHelper.StartOfDay(StartDate) == CRDateTimeHelper.StartOfDay(EndDate))
            {
                startTime = CRDateTimeHelper.StartOfDay(StartDate);
                endTime = CRDateTimeHelper.EndOfDay(StartDate);
                IsTimeSelectable = true;
            }
            else
            {
                IsTimeSelectable = false;
            }
            RaisePropertyChanged(nameof(StartTime));
            RaisePropertyChanged(nameof(EndTime));
        }

        bool isTimeSelectable;
        public bool IsTimeSelectable
        {
            get { return isTimeSelectable; }
            set
            {
                isTimeSelectable = value;
                RaisePropertyChanged(nameof(IsTimeSelectable));
            }
        }

        /// <summary>
        /// Applies the same ordering rule as the dates, but within one day. CreateFilter reads it
        /// only while IsTimeSelectable is true.
        /// </summary>
        public DateTime StartTime
        {
            get { return startTime; }
            set
            {
                startTime = value;
                RaisePropertyChanged(nameof(StartTime));

                if (startTime > EndTime)
                {
                    EndTime = startTime;
                }

                LoadFilteredImages();
            }
        }

        public DateTime EndTime
        {
            get { return endTime; }
            set
            {
                endTime = value;
                RaisePropertyChanged(nameof(EndTime));

                if (endTime < StartTime)
                {
                    StartTime = endTime;
                }

                LoadFilteredImages();
            }
        }

        public bool IsLoading
        {
            get { return isLoading; }
            set
            {
                isLoading = value;
                RaisePropertyChanged(nameof(IsLoading));
            }
        }

        public bool IsMore
        {
            get { return isMore; }
            set
            {
                isMore = value;
                RaisePropertyChanged(nameof(IsMore));
            }
        }

        /// <summary>
        /// A farm change rebuilds Fields and selects Fields[0], which LoadFields always makes the
        /// blank field, so the field choice resets. That field change then resets the dates and
        /// reloads images. Assigning the same instance again does nothing.
        /// </summary>
        public CropRecordsClientDB.Farm_Desktop SelectedFarm
        {
            set
            {
                if (!object.ReferenceEquals(Farm, value))
                {
                    this.Farm = value;
                    RaisePropertyChanged(nameof(SelectedFarm));

                    LoadFields();
                    SelectedField = Fields[0];
                }
            }

            get
            {
                return this.Farm;
            }
        }

        /// <summary>
        /// Compared by reference, so a different Field object with the same ID still counts as a
        /// change and resets the dates.
        /// </summary>
        public CropRecordsClientDB.Field SelectedField
        {
            set
            {
                if (!object.ReferenceEquals(Field, value))
                {
                    this.Field = value;
                    RaisePropertyChanged(nameof(SelectedField));

                    UpdateStartDates();
                }
            }

            get
            {
                return this.Field;
            }
        }

        /// <summary>
        /// Resets the date range on a worker thread. The default range runs from the default start
        /// date through today. For a field that exists in the database, the server's latest image
        /// date for this farm, field and crop narrows it to that day and the day before. Example: a
        /// latest image at 14:30 on day D gives a start of D−1 00:00 and an end of D 00:00. Those
        /// are different days, so time selection stays off. The backing fields are set directly to
        /// skip the setters' loads, and one load follows on the UI thread.
        /// </summary>
        private void UpdateStartDates()
        {
            Task.Run(async () =>
            {
                _startDate = CRDateTimeHelper.StartOfDay(DateTime.Parse(DefaultStartDate));
                _endDate = CRDateTimeHelper.StartOfDay(DateTime.Now);

                if (Field != null && Field.ExistsInDatabase)
                {
                    GetElnoRexMaximumImageDateResultDTO result = await GetElnoRexMaximumImageDateRequest.GetElnoRexMaximumImageDate(_serverConnection, Farm.FarmID, Field.FieldID, Crop);

                    if (result != null && result.Success)
                    {
                        // The ticks are read as a DateTime and cut to midnight before the one-day
                        // window is built from them.
                        var maximumDate = CRDateTimeHelper.StartOfDay(new DateTime(result.LocalTimeTicks));

                        _startDate = maximumDate.AddDays(-1);
                        _endDate = maximumDate;
                    }
                }

                RunOnUIThread(() =>
                {
                    RaisePropertyChanged(nameof(StartDate));
                    RaisePropertyChanged(nameof(EndDate));

                    EnableTimeSelection();
                    LoadFilteredImages();
                });
            });
        }

        /// <summary>
        /// An empty or blank name means no ElnoRex filter in CreateFilter. Any real change restarts
        /// the image list.
        /// </summary>
        public string SelectedElnoRex
        {
            set
            {
                if (this.ElnoRex != value)
                {
                    this.ElnoRex = value;
                    RaisePropertyChanged(nameof(SelectedElnoRex));
                    LoadFilteredImages();
                }
            }

            get
            {
                return this.ElnoRex;
            }
        }

        /// <summary>
        /// Passed to the filter as it is. It is also sent to the latest-date lookup, but changing
        /// it reloads images without rerunning that lookup.
        /// </summary>
        public string SelectedCrop
        {
            set
            {
                if (this.Crop != value)
                {
                    this.Crop = value;
                    RaisePropertyChanged(nameof(SelectedCrop));
                    LoadFilteredImages();
                }
            }

            get
            {
                return this.Crop;
            }
        }

        /// <summary>
        /// Count of checked image rows, recomputed by ElnoRexImage_IsCheckedChanged.
        /// </summary>
        public double SelectedImagesCount
        {
            get { return selectedImagesCount; }
            set
            {
                selectedImagesCount = value;
                RaisePropertyChanged(nameof(SelectedImagesCount));
            }
        }

        public long ResultCount
        {
            get { return resultCount; }
            set
            {
                resultCount = value;
                RaisePropertyChanged(nameof(ResultCount));
            }
        }

        public long FullResultCount
        {
            get { return fullResultCount; }
            set
            {
                fullResultCount = value;
                RaisePropertyChanged(nameof(FullResultCount));
            }
        }

        /// <summary>
        /// Rebuilds Farms from the farm/field rows. Admin mode first adds a reference farm with a
        /// fixed ID, which CreateFilter also sends when no farm is chosen, and an "Unknown" entry
        /// whose ID is left as constructed. Rows are deduplicated by FarmID, keeping the name from
        /// the first row seen, and then sorted by name with StringNaturalComparer.
        /// </summary>
        private void LoadFarms()
        {
            ViewModelBase_Manager.ClearBindingList(Farms);

            if (isAdministratorMode)
            {
                var referenceFarm = new CropRecordsClientDB.Farm_Desktop(_dbinfo);
                referenceFarm.FarmID = Guid.Parse("532403a5-a42e-464d-b497-550c37f81318");
                Farms.Add(referenceFarm);

                var unknownFarm = new CropRecordsClientDB.Farm_Desktop(_dbinfo);
                unknownFarm.FarmName = "Unknown";
                Farms.Add(unknownFarm);
            }

            List<CropRecordsClientDB.Farm_Desktop> objs = new List<Farm_Desktop>();
            HashSet<Guid> existingIds = new HashSet<Guid>();
            foreach (var row in _farmFieldList)
            {
                if (!existingIds.Contains(row.FarmID))
                {
                    CropRecordsClientDB.Farm_Desktop newObj = new Farm_Desktop(_dbinfo);
                    newObj.FarmID = row.FarmID;
                    newObj.FarmName = row.FarmName;

                    objs.Add(newObj);
                    existingIds.Add(newObj.FarmID);
                }
            }
            StringNaturalComparer sc = new StringNaturalComparer();
            foreach (Farm_Desktop item in objs.OrderBy(x => x.FarmName, sc))
            {
                // A cache entry is added once per ID. An existing entry is kept, so names keep
                // resolving through the first object cached for that ID.
                if (!this.objectCache.Contains(item.FarmID))
                {
                    this.objectCache.AddObject(item.FarmID, item);
                }

                Farms.Add(item);
            }

            // Outside admin mode a farm is selected whenever one exists. Through SelectedFarm,
            // this also loads the fields and starts an image load.
            if (!isAdministratorMode && Farms.Count > 0)
            {
                SelectedFarm = Farms[0];
            }
        }

        /// <summary>
        /// The blank Field always sits at index 0, even when no farm is chosen, and SelectedFarm
        /// relies on that when it picks Fields[0]. Only the selected farm's rows add fields, and
        /// only if the farm has a non-empty ID, one field per FieldID.
        /// </summary>
        private void LoadFields()
        {
            ViewModelBase_Manager.ClearBindingList(Fields);
            Fields.Add(new CropRecordsClientDB.Field(_dbinfo));
            if (SelectedFarm != null && SelectedFarm.FarmID != Guid.Empty)
            {
                List<CropRecordsClientDB.Field> objs = new List<Field>();
                HashSet<Guid> existingIds = new HashSet<Guid>();

                foreach (var row in _farmFieldList)
                {
                    if(row.FarmID == SelectedFarm.FarmID)
                    {
                        if(!existingIds.Contains(row.FieldID))
                        {
                            var field = new Field(_dbinfo);
                            field.FieldID = row.FieldID;
                            field.FieldName = row.FieldName;
                            objs.Add(field);

                            existingIds.Add(field.FieldID);
                        }
                    }
                }

                StringNaturalComparer sc = new StringNaturalComparer();
                foreach (Field item in objs.OrderBy(x => x.FieldName, sc))
                {
                    if (!this.objectCache.Contains(item.FieldID))
                    {
                        this.objectCache.AddObject(item.FieldID, item);
                    }

                    Fields.Add(item);
                }
            }
        }

        /// <summary>
        /// The empty first entry is the no-filter choice. Names from the admin or the regular
        /// request are appended later on the UI thread. On failure a warning is shown and only the
        /// empty entry remains.
        /// </summary>
        private void LoadElnoRexs(bool isAdministratorMode)
        {
            ViewModelBase_Manager.ClearBindingList(ElnoRexs);
            ElnoRexs.Add("");

            if (isAdministratorMode)
            {
                Task.Run(async () =>
                {
                    AdminGetElnoRexsResultDTO result = await AdminGetElnoRexsRequest.AdminGetElnoRexs(_serverConnection);

                    RunOnUIThread(() =>
                    {
                        if (result == null || !result.Success)
                        {
                            MessageBox.Show("Information currently unavailable. Please re-try later.", "SWAT CAM", MessageBoxButton.OK, MessageBoxImage.Warning);
                            return;
                        }

                        foreach (ServerSync_Admin_GetElnoRexs_ElnoRex_Result_V1 elnoRex in result.ElnoRexs)
                        {
                            ElnoRexs.Add(elnoRex.ElnoRexName);
                        }
                    });
                });
            }
            else
            {
                Task.Run(async () =>
                {
                    GetElnoRexsResultDTO result = await GetElnoRexsRequest.GetElnoRexs(_serverConnection);
                    
                    RunOnUIThread(() =>
                    {
                        if (result == null || !result.Success)
                        {
                            MessageBox.Show("Information currently unavailable. Please re-try later.", "SWAT CAM", MessageBoxButton.OK, MessageBoxImage.Warning);
                            return;
                        }

                        foreach (ServerSync_GetElnoRexs_ElnoRex_Result_V1 elnoRex in result.ElnoRexs)
                        {
                            ElnoRexs.Add(elnoRex.ElnoRexName);
                        }
                    });
                });
            }
        }

        /// <summary>
        /// SetApp awaits this method, unlike LoadElnoRexs. The list is reset to a single empty
        /// entry first, and blank crop names from the server are skipped.
        /// </summary>
        private async Task LoadCrops()
        {
            RunOnUIThread(() =>
            {
                ViewModelBase_Manager.ClearBindingList(Crops);
                Crops.Add("");
            });

            GetElnoRexCropsResultDTO result = await GetElnoRexCropsRequest.GetElnoRexCrops(_serverConnection);

            RunOnUIThread(() =>
            {
                if (result != null && result.Success)
                {
                    foreach (ServerSync_ElnoRex_Crops_Result_V1 row in result.ElnoRexCrops)
                    {
                        if (!string.IsNullOrWhiteSpace(row.CropName))
                        {
                            Crops.Add(row.CropName);
                        }

                    }
                }
                else
                {
                    MessageBox.Show("Information currently unavailable. Please re-try later.", "SWAT CAM", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            });
        }

        /// <summary>
        /// Appends the next page without bumping the generation, so the new rows join the current
        /// list. Example: after the first page, ResultCount is 100; LoadMore requests 100 rows
        /// starting at index 100 and sets ResultCount to 200, which IsMore then compares against
        /// the loaded count.
        /// </summary>
        public async Task LoadMore()
        {
            long originalStartIndex = ResultCount;
            ResultCount = ResultCount + LoadMoreCount;

            LoadFilteredImages(originalStartIndex, LoadMoreCount);
        }
        
        /// <summary>
        /// Starts a fresh first page: clears Images, invalidates older loads by bumping the
        /// generation, and resets paging to 100 rows from index 0. Every filter setter calls this.
        /// </summary>
        private void LoadFilteredImages()
        {
            ViewModelBase_Manager.ClearBindingList(Images);
            loadGeneration++;
            resultStartIndex = 0;
            ResultCount = LoadMoreCount;
            LoadFilteredImages(resultStartIndex, ResultCount);
        }

        /// <summary>
        /// Runs on a worker thread. Rows are built there, and each one is handed to the UI thread,
        /// which adds it only if no newer load has started. A null or failed payload shows the
        /// error and stops before the count request.
        /// </summary>
        private void LoadFilteredImages(long startIndex, long count)
        {
            int generation = loadGeneration;
            Task.Run(async () =>
            {
                // Junk images are excluded from this list.
                ServerSync_ElnoRex_GetImages_RequestFilter_V1 filter = CreateFilter(startIndex, count, includeJunkImages: false);

                GetElnoRexImagesResultDTO payload = await GetElnoRexImagesRequest.GetElnoRexImages(_serverConnection, filter);
                if (payload == null)
                {
                    RunOnUIThread(() =>
                    {
                        DisplayErrorMessage();
                    });
                    return;
                }
                else if (!payload.Success)
                {
                    RunOnUIThread(() =>
                    {
                        DisplayErrorMessage();
                    });
                    return;
                }

                foreach (ServerSync_ElnoRex_Image_Result_V1 item in payload.ElnoRexImages)
                {
                    ElnoRexImageExportRowViewModel elnoRexImage = new ElnoRexImageExportRowViewModel();
                    elnoRexImage.ElnoRexImageID = item.ElnoRexImageID;

                    elnoRexImage.Latitude = item.Latitude;
                    elnoRexImage.Longitude = item.Longitude;
                    elnoRexImage.GpsAccuracy = item.GPSAccuracy;

                    elnoRexImage.ImagePath = item.ImagePath;

                    elnoRexImage.ElnoRexName = item.ElnoRexName;

                    elnoRexImage.SystemTimeRaw = item.SystemTimeRaw;
                    // Farm time comes from the cache, using the row's farm ID and system ticks,
                    // and is formatted with the general "G" pattern.
                    elnoRexImage.FarmTime = objectCache.GetFarmTime(item.FarmID, item.SystemTimeTicks).ToString("G");

                    // Zero local ticks fall back to the farm time, marked with a superscript one
                    // so the two kinds of value can be told apart.
                    if (item.LocalTimeTicks == 0)
                    {
                        elnoRexImage.LocalTime = elnoRexImage.FarmTime + "¹";
                    }
                    else
                    {
                        elnoRexImage.LocalTime = new DateTime(item.LocalTimeTicks).ToString("G");
                    }

                    elnoRexImage.FarmName = objectCache.GetFarmName(item.FarmID);
                    elnoRexImage.FarmID = item.FarmID;
                    elnoRexImage.FieldID = item.FieldID;
                    elnoRexImage.FieldName = objectCache.GetFieldName(item.FieldID);

                    elnoRexImage.CropPlantingID = item.CropPlantingID;
                    elnoRexImage.SwatZone = item.SwatZone;
                    elnoRexImage.Crop = item.Crop;
                    elnoRexImage.CropGroup = item.CropGroup;

                    elnoRexImage.BucketName = item.BucketName;
                    elnoRexImage.ExtraJson = item.ExtraJSON;
                    elnoRexImage.HighResolution = item.HighResolution;

                    // A zero size is shown as "Unknown" instead of 0.
                    if(item.FileSize == 0)
                    {
                        elnoRexImage.FileSize = "Unknown";
                    }
                    else
                    {
                        elnoRexImage.FileSize = item.FileSize.ToString();
                    }
                    

                    elnoRexImage.ImageSpacing = item.ImageSpacing;

                    elnoRexImage.ImageWidth = item.ImageWidth;
                    elnoRexImage.ImageHeight = item.ImageHeight;

                    elnoRexImage.TabbedView = this.TabbedView;
                    elnoRexImage.ClientDeviceUser = ClientDeviceUser;
                    elnoRexImage.IsCheckable = this.isImageCheckable;

                    // Each row is posted separately and checks the generation captured at the
                    // start, so a reset partway through the loop drops the remaining rows.
                    RunOnUIThread(() =>
                    {
                        if (generation == loadGeneration)
                        {
                            Images.Add(elnoRexImage);
                        }
                    });
                }
                                    
                // Example: with ResultCount at 100, a full page of 100 rows sets IsMore to true,
                // while a page of 37 rows sets it to false. A stale generation leaves IsMore
                // untouched.
                RunOnUIThread(() =>
                {
                    if (generation == loadGeneration)
                    {
                        IsMore = Images.Count == ResultCount;
                    }
                });

                // The total count reuses the same filter object. A null reply is ignored, a failed
                // reply shows the error, and only a success for the current generation updates
                // FullResultCount.
                GetElnoRexImagesCountResultDTO serverImageListCountResult = await GetElnoRexImagesCountRequest.GetElnoRexImagesCount(_serverConnection, filter);
                RunOnUIThread(() =>
                {
                    if (serverImageListCountResult != null)
                    {
                        if (serverImageListCountResult.Success)
                        {
                            if (generation == loadGeneration)
                            {
                                FullResultCount = serverImageListCountResult.ElnoRexImagesCount;
                            }
                        }
                        else
                        {
                            DisplayErrorMessage();
                        }
                    }
                });
            });
        }

        /// <summary>
        /// Recounts the checked rows from scratch on each change rather than adjusting the count by
        /// one.
        /// </summary>
        private void ElnoRexImage_IsCheckedChanged(object sender, EventArgs e)
        {
            SelectedImagesCount = 0;
            foreach (ElnoRexImageExportRowViewModel row in Images)
            {
                if(row.IsChecked)
                {
                    SelectedImagesCount++;
                }
            }
        }

        /// <summary>
        /// Touches Images and shows a message box, so callers run it on the UI thread. It clears
        /// the list whatever generation is current.
        /// </summary>
        private void DisplayErrorMessage()
        {
            FullResultCount = 0;
            Images.Clear();
            IsMore = false;

            MessageBox.Show("Information currently unavailable. Please re-try later.", "SWAT CAM", MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        /// <summary>
        /// Builds the server request from the current selections. With no farm chosen, admin mode
        /// sends the reference farm's fixed ID and other modes send a newly generated ID that
        /// differs on every call. No field, or a blank ElnoRex name, sends an empty list.
        /// </summary>
        public ServerSync_ElnoRex_GetImages_RequestFilter_V1 CreateFilter(long startIndex, long count, bool includeJunkImages)
        {
            ServerSync_ElnoRex_GetImages_RequestFilter_V1 filter = new ServerSync_ElnoRex_GetImages_RequestFilter_V1();

            var referenceFarmId = Guid.Parse("532403a5-a42e-464d-b497-550c37f81318");
            var unknownFarmId = Guid.NewGuid();

            filter.FarmID = SelectedFarm == null ? (this.isAdministratorMode ? referenceFarmId : unknownFarmId) : SelectedFarm.FarmID;
            filter.FieldIDs = SelectedField == null ? new List<Guid>() { } : new List<Guid>() { SelectedField.FieldID };
            filter.Crop = SelectedCrop;
            filter.ElnoRexNames = string.IsNullOrWhiteSpace(SelectedElnoRex) ? new List<string>() { } : new List<string>() { SelectedElnoRex };

            // Same-day ranges use the chosen times. Multi-day ranges use whole days, and a start
            // on the default date or an end on today becomes an open bound. Example: the default
            // start through today sends DateTime.MinValue to DateTime.MaxValue, while day 3 to day
            // 5 sends day 3 00:00 to the end of day 5.
            if(IsTimeSelectable)
            {
                filter.StartDate = StartTime;
                filter.EndDate = EndTime;
            }
            else
            {
                filter.StartDate = (CRDateTimeHelper.StartOfDay(StartDate) == CRDateTimeHelper.StartOfDay(DateTime.Parse(DefaultStartDate))) ? DateTime.MinValue : CRDateTimeHelper.StartOfDay(StartDate);
                filter.EndDate = (CRDateTimeHelper.EndOfDay(EndDate) == CRDateTimeHelper.EndOfDay(DateTime.Now)) ? DateTime.MaxValue : CRDateTimeHelper.EndOfDay(EndDate);
            }
            
            filter.ResultStartIndex = startIndex;
            filter.ResultCount = count;

            filter.IsAdministratorMode = isAdministratorMode;

            filter.IncludeJunkImages = includeJunkImages;

            return filter;
        }

        /// <summary>
        /// Empties the bound lists before the base cleanup runs.
        /// </summary>
        public override void Dispose()
        {
            Farms.Clear();
            Fields.Clear();
            ElnoRexs.Clear();
            Crops.Clear();

            Images.Clear();

            base.Dispose();
        }
    }
}
