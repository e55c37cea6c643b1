/*
 * Drives an image troubleshooting screen for one ElnoRex: it loads the farms for that name, then,
 * as the user picks a farm, a field and an operation date in the filter view model, it fetches
 * that farm's fields, the field's date clusters and finally the day's images, and plots them.
 * InitFilters hooks four callbacks on Filters so that each selection runs the next stage, and each
 * stage clears everything downstream of it before refilling. Fetched images are kept in
 * PlotPoints, and RefreshPlot rebuilds SpatialPlotModel from the subset that passes the current
 * filters without calling the server again. SetApp must run before any selection, since it sets
 * the name and hooks the callbacks.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.ServerConnection.ElnoRex;
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using DynamicData;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using static DalbeZo.Views.FarmAndFieldPicker.FarmAndFieldPicker;

namespace DalbeZo.Views.ElnoRex.ElnoRexImageTroubleshooting
{
    [SRDITransient]
    public class ElnoRexImageTroubleshooting_ViewModel : ViewModelBase
    {

        private MELLAREXServerConnection _serverConnection = null;
        private ClientDeviceUser _clientDeviceUser = null;
        private IElnoRexServerRequestRepository _elnoRexServerRequestRepository = null;

        private readonly Guid _unfilteredGuid = Guid.Parse("532403a5-a42e-464d-b497-550c37f81318");
        private StringNaturalComparer _comparer;

        public bool FailedToLoad { get; set; } = false;

        public override Type WPFViewType()
        {
            return typeof(ElnoRexImageTroubleshootingView);
        }

        public ElnoRexImageTroubleshooting_ViewModel(ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection,
            IElnoRexServerRequestRepository elnoRexServerRequestRepository)
        {
            this._serverConnection = serverConnection;
            this._clientDeviceUser = clientDeviceUser;
            this._elnoRexServerRequestRepository = elnoRexServerRequestRepository;
            PlotController = new OxyPlot.PlotController();
            _plotPoints = new List<ElnoRexImageTroubleshooting_PlotPoint>();
            _filters = new ElnoRexImageTroubleshooting_Filter_ViewModel();
            _farmFields = new List<ServerSync_ElnoRex_FarmFields_Result_V1>();
        }
        public OxyPlot.PlotController PlotController { get; }

        private bool _isLoading;
        /// <summary>
        /// Raises change notification only when the value actually changes.
        /// </summary>
        public bool IsLoading
        {
            get { return _isLoading; }
            set
            {
                if (_isLoading != value)
                {
                    _isLoading = value;
                    RaisePropertyChanged(nameof(IsLoading));
                }
            }
        }

        private string _elnoRexName;
        public string ElnoRexName
        {
            get
            {
                return _elnoRexName;
            }
            set
            {
                if (_elnoRexName != value)
                {
                    _elnoRexName = value;
                    RaisePropertyChanged(nameof(ElnoRexName));
                }
            }
        }

        /// <summary>
        /// Runs when the farm filter changes, and replaces the field list with the fields returned
        /// for this ElnoRex on the selected farm.
        /// </summary>
        private async Task OnFarmSelectionChanged()
        {
            IsLoading = true;
            try
            {
                // The request is limited to this ElnoRex name and the one selected farm.
                var farmResult = await GetElnoRexFarmFieldsByFarmRequest.GetElnoRexFarmFieldsByFarm(_serverConnection, new List<string> { ElnoRexName }, new List<Guid> { Filters.Farm.FarmID }, false);
                // Kept so that GetPlotPoints can look up field names for images, so a farm must be
                // chosen before plot points are fetched.
                FarmFields = farmResult.Data;
                Filters.Fields.Clear();
                // The empty Guid marks "no field chosen", which OnFieldSelectionChanged uses to
                // skip its request.
                Filters.Field = new ElnoRexImageTroubleshooting_Filter_ViewModel.FieldInfo("", Guid.Empty);

                // A field can appear in several rows, so rows are reduced to one per FieldID. The
                // list is then sorted by name with the ordering helper, which handles
                // parenthesised numbers in names.
                Filters.Fields.AddRange(farmResult.Data.DistinctBy(x=>x.FieldID).Select(x => new ElnoRexImageTroubleshooting_Filter_ViewModel.FieldInfo(x.FieldName, x.FieldID)).OrderByParenthesizedNumberThenAlphaNumeric(x => x.FieldName));
            }
            finally
            {
                IsLoading = false;
            }
        }

        /// <summary>
        /// Runs when the field filter changes, and replaces the operation dates with the
        /// date-cluster keys for that field and this ElnoRex. IsLoading is set, and its change is
        /// raised again after a 300 ms pause.
        /// </summary>
        private async Task OnFieldSelectionChanged()
        {
            IsLoading = true;
            await Task.Delay(300);
            RaisePropertyChanged(nameof(IsLoading));
            try
            {
                Filters.OperationDates.Clear();
                // DateTime.MinValue is the "no date chosen" value, and the other handlers test for
                // it.
                Filters.OperationDate = DateTime.MinValue;

                if (Filters.Field.FieldId != Guid.Empty)
                {
                    var result = await CropRecordsPCL.ServerConnection.ElnoRex.ElnoRexImagesGetDateClusters.GetElnoRexImagesDateClustersForSpecifiedElnoRexsAndFieldIdRequest.GetElnoRexImagesDateClustersForSpecifiedElnoRexsAndFieldId(_serverConnection, Filters.Field.FieldId, true, new List<string> { ElnoRexName });

                    Filters.OperationDates.AddRange(result.DateClusters.Keys);
                }
            }
            finally
            {
                IsLoading = false;
                RaisePropertyChanged(nameof(IsLoading));
            }
        }

        /// <summary>
        /// Runs when the operation date changes. It resets the crop group and the sub-filters, then
        /// either loads and plots that day's images or shows an empty plot.
        /// </summary>
        private async Task OnOperationDateSelectionChanged()
        {
            IsLoading = true;
            try
            {
                Filters.CropGroup = ALL_CROPS;
                // GetPlotPoints only appends, so the list is cleared first. Otherwise points from
                // an earlier date would stay mixed into the plot.
                PlotPoints.Clear();
                ResetSubFilters();

                if (Filters.OperationDate != DateTime.MinValue)
                {

                    await GetPlotPoints();
                    RefreshPlot();
                }
                else
                {
                    this.SpatialPlotModel = ElnoRexImageTroubleshooting_PlotManager.GeneratePlot(null);
                }
            }
            finally
            {
                IsLoading = false;
            }
        }

        /// <summary>
        /// Re-plots from the points already cached and does nothing until a date is chosen and
        /// points exist. Each SWAT zone item also calls this when its check state changes.
        /// </summary>
        private void OnFilterChanged()
        {
            if (Filters.OperationDate != DateTime.MinValue && PlotPoints.Count > 0)
            {
                RefreshPlot();
            }
        }

        public static readonly string ALL_CROPS = "All crops";

        /// <summary>
        /// Puts the sub-filters back to their defaults. By default the plot shows images allocated
        /// to the chosen farm and field, with a crop planting, a valid size and content. The zone
        /// collection is replaced with an empty one, which GetPlotPoints refills.
        /// </summary>
        private void ResetSubFilters()
        {
            Filters.AllocatedToFarm = true;
            Filters.AllocatedToField = true;
            Filters.SwatZones = new ObservableCollection<ElnoRexImageTroubleshooting_Filter_ViewModel.SwatZoneItem>();
            Filters.CropPlanting = true;
            Filters.ValidSize = true;
            Filters.BlankImages = false;
        }

        private List<ElnoRexImageTroubleshooting_PlotPoint> _plotPoints;
        public List<ElnoRexImageTroubleshooting_PlotPoint> PlotPoints
        {
            get
            {
                return _plotPoints;
            }
            set
            {
                SetProperty(ref _plotPoints, value);
            }
        }

        private bool _filterToggle;

        public bool FilterToggle
        {
            get
            {
                return _filterToggle;
            }
            set
            {
                SetProperty(ref _filterToggle, value);
            }
        }

        private ElnoRexImageTroubleshooting_Filter_ViewModel _filters;

        public ElnoRexImageTroubleshooting_Filter_ViewModel Filters
        {
            get
            {
                return _filters;
            }
            set
            {
                SetProperty(ref _filters, value);
            }
        }

        /// <summary>
        /// Entry point after construction. The ElnoRex name is stored first because InitFilters
        /// uses it in its farm request.
        /// </summary>
        public async Task SetApp(CropRecordsApp app, string elnoRexName)
        {
            IsLoading = true;
            this.App = app;

            _comparer = new StringNaturalComparer();
            // Writes the field directly, so no change notification is raised for ElnoRexName.
            _elnoRexName = elnoRexName;
            HeaderText = "ElnoRex Image Troubleshooting";

            await InitFilters();
            this.SpatialPlotModel = ElnoRexImageTroubleshooting_PlotManager.GeneratePlot(null);

            IsLoading = false;
        }

        /// <summary>
        /// The callbacks are hooked before the farm list is filled, so later selections reach the
        /// handlers above. If the farm request fails or returns null, Filters.Farms is left as it
        /// was.
        /// </summary>
        private async Task InitFilters()
        {
            IsLoading = true;
            try
            {
                Filters.OnFarmPropertyChanged = OnFarmSelectionChanged;
                Filters.OnFieldPropertyChanged = OnFieldSelectionChanged;
                Filters.OnOperationDatePropertyChanged = OnOperationDateSelectionChanged;
                Filters.OnFilterPropertyChanged = OnFilterChanged;

                var farmResult = await _elnoRexServerRequestRepository.GetFarmsByElnoRexNameAsync(new List<string> { ElnoRexName });

                if (farmResult is not null && farmResult.Success)
                {
                    // The items of each data tuple are passed to FarmNameAndID in reverse order.
                    Farms = farmResult.Data.Select(x => new FarmNameAndID(x.Item2, x.Item1)).OrderByParenthesizedNumberThenAlphaNumeric(farm => farm.FarmName).ToList();
                    Filters.Farms = new ObservableCollection<FarmNameAndID>(Farms);
                }

                Filters.Fields = new ObservableCollection<ElnoRexImageTroubleshooting_Filter_ViewModel.FieldInfo>();
                Filters.OperationDates = new ObservableCollection<DateTime>();

                // ALL_CROPS always comes first, followed by the known crop groups in alphanumeric
                // order.
                Filters.CropGroups = new ObservableCollection<string>(new[]
                {
                    ALL_CROPS,
                }.Concat(ElnoRexImageTroubleShooting_CropGroups.CropGroups.OrderByAlphaNumeric(crop => crop)));
            }
            finally
            {
                IsLoading = false;
            }
        }

        private List<ServerSync_ElnoRex_FarmFields_Result_V1> _farmFields;
        private List<ServerSync_ElnoRex_FarmFields_Result_V1> FarmFields
        {
            get
            {
                return _farmFields;
            }
            set
            {
                SetProperty(ref _farmFields, value);
            }
        }

        private List<FarmNameAndID> _farms;

        private List<FarmNameAndID> Farms
        {
            get
            {
                return _farms;
            }
            set
            {
                SetProperty(ref _farms, value);
            }
        }

        private OxyPlot.PlotModel _scatterPlotModel;

        public OxyPlot.PlotModel SpatialPlotModel
        {
            get
            {
                return _scatterPlotModel;
            }
            set
            {
                if (_scatterPlotModel != value)
                {
                    _scatterPlotModel = value;
                    RaisePropertyChanged(nameof(SpatialPlotModel));
                }
            }
        }

        /// <summary>
        /// With AllImages set, only the crop group filter applies. Otherwise each toggle picks one
        /// side of its test. For example, a 300-byte image on the chosen farm and field, with a
        /// planting and a checked zone, passes when ValidSize is true and BlankImages is false.
        /// With ValidSize false it would need a size under 250.
        /// </summary>
        private void RefreshPlot()
        {
            List<ElnoRexImageTroubleshooting_PlotPoint> plotPoints;
            if (Filters.AllImages)
            {
                plotPoints = PlotPoints.Where(x => Filters.CropGroup == ALL_CROPS || x.CropGroup == Filters.CropGroup).ToList();
            }
            else
            {
                // Choosing ALL_CROPS lets every crop group through.
                plotPoints = PlotPoints.Where(x => Filters.CropGroup == ALL_CROPS || x.CropGroup == Filters.CropGroup)
                    .Where(x => Filters.AllocatedToFarm ? x.FarmId == Filters.Farm.FarmID : x.FarmId == Guid.Empty)
                    .Where(x => Filters.AllocatedToField ? x.FieldId == Filters.Field.FieldId : x.FieldId == Guid.Empty)
                    .Where(x => Filters.SwatZones.Where(s => s.IsChecked).Select(i => i.Zone).ToList().Contains(x.SwatZone))
                    .Where(x => Filters.CropPlanting ? x.HasCropPlanting == true : x.HasCropPlanting == false)
                    .Where(x => Filters.ValidSize ? x.ImageSize >= 250 : x.ImageSize < 250)
                    .Where(x => Filters.BlankImages ? x.ImageSize == 0 : x.ImageSize > 0)
                    .ToList();
            }

            var newModel = ElnoRexImageTroubleshooting_PlotManager.GeneratePlot(plotPoints);

            this.SpatialPlotModel = newModel;
        }

        /// <summary>
        /// Fetches the images for the selected farm, field, date and ElnoRex, appends one plot
        /// point per image, and rebuilds the SWAT zone list from the same result. On a null or
        /// failed result nothing is added.
        /// </summary>
        private async Task GetPlotPoints()
        {
            if (Filters.OperationDate == DateTime.MinValue)
            {
                return;
            }

            var filter = CreateFilter();

            var imagesResult = await GetElnoRexImagesRequest.GetElnoRexImages(_serverConnection, filter);
            if (imagesResult is not null && imagesResult.Success)
            {
                foreach (var image in imagesResult.ElnoRexImages)
                {
                    // When parsing fails, TryParse leaves zone at 0, so an unparsable zone is
                    // stored as zone 0.
                    int.TryParse(image.SwatZone.Trim(), out var zone);

                    PlotPoints.Add(new ElnoRexImageTroubleshooting_PlotPoint(image.Longitude, image.Latitude)
                    {
                        FarmId = image.FarmID,
                        FieldId = image.FieldID,
                        FieldName = FarmFields.FirstOrDefault(x => x.FieldID == image.FieldID)?.FieldName ?? "",
                        SwatZone = zone,
                        ImageSize = image.FileSize,
                        JunkImage = image.JunkImage,
                        CropGroup = image.CropGroup,
                        HasCropPlanting = image.CropPlantingID != Guid.Empty,
                    });
                }

                // Builds one item per distinct parsable zone number, sorted from highest to
                // lowest. Each item starts checked and calls OnFilterChanged when toggled, so at
                // first every parsed zone is shown.
                var zones = new ObservableCollection<ElnoRexImageTroubleshooting_Filter_ViewModel.SwatZoneItem>(imagesResult.ElnoRexImages.Select(x =>
                {
                    return int.TryParse(x.SwatZone, out var zoneNum) ? zoneNum : (int?)null;
                }).Where(x => x is not null).Select(x => x.Value).Distinct().ToList().Select(zoneNum => new ElnoRexImageTroubleshooting_Filter_ViewModel.SwatZoneItem(zoneNum, true, OnFilterChanged)).OrderByDescending(x => x.Zone));

                Filters.SwatZones.Clear();
                Filters.SwatZones.AddRange(zones);
            }
        }

        /// <summary>
        /// Builds the request for one whole day, from the start to the end of the chosen date. It
        /// asks for up to 50000 images at index 0 for the single chosen field, in administrator
        /// mode, with junk images included.
        /// </summary>
        private ServerSync_ElnoRex_GetImages_RequestFilter_V1 CreateFilter()
        {
            ServerSync_ElnoRex_GetImages_RequestFilter_V1 filter = new ServerSync_ElnoRex_GetImages_RequestFilter_V1
            {
                FarmID = Filters.Farm.FarmID,
                FieldIDs = new List<Guid> { Filters.Field.FieldId },
                Crop = string.Empty,
                ElnoRexNames = new List<string> { ElnoRexName },
                StartDate = CRDateTimeHelper.StartOfDay(Filters.OperationDate),
                EndDate = CRDateTimeHelper.EndOfDay(Filters.OperationDate),
                ResultStartIndex = 0,
                ResultCount = 50000,
                IsAdministratorMode = true,
                IncludeJunkImages = true,
            };

            return filter;
        }

        /// <summary>
        /// Returns a new command on each read. Running it flips FilterToggle.
        /// </summary>
        public DelegateCommand OpenFilterSettingsCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    FilterToggle = !FilterToggle;
                });
            }
        }

        private void SetFailedToLoad()
        {
            FailedToLoad = true;
            IsLoading = false;
        }

        /// <summary>
        /// Disposes the filter view model and empties the cached points before the base class
        /// cleans up.
        /// </summary>
        public override void Dispose()
        {
            Filters.Dispose();
            PlotPoints!.Clear();
            base.Dispose();
        }
    }
}
