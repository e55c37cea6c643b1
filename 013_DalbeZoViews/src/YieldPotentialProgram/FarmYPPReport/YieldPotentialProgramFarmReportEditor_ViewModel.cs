/*
 * Backs the yield report editor screen for one farm. Load takes the farm and builds the list of
 * crop years, the list of crops that can be ticked, and a set of chart editors. Each editor is
 * filled with the summary image that IFarmSummaryImagesManager returns for the farm and the
 * selected crop year. Fifteen fixed charts are each held in a named field and also in
 * _imageEditors. The per-crop yield-by-variety editors sit in a dictionary keyed by crop name,
 * which is kept in step with the ticked crops. Changing CropYear rebuilds the crops and editors.
 * AutoGenerateCommand runs the generator on a pool thread, then refreshes the editors on the UI
 * context. Load must run before any command, because the commands work on the farm and the editors
 * it sets up.
 */
using System.Collections.ObjectModel;
using DalbeZo.Views.Controls;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.YieldPotentialProgram;
using CropRecordsPCL.Models.YieldPotentialProgram.FarmSummaryImage;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System.Windows.Input;

namespace DalbeZo.Views.YieldPotentialProgram.FarmYPPReport
{
    [SRDITransient]
    public class YieldPotentialProgramFarmReportEditor_ViewModel : ViewModelBase
    {
        private readonly IFarmRepository _farmRepository;
        private readonly ILogger<YieldPotentialProgramFarmReportEditor_ViewModel> _logger;
        /// <summary>
        /// Runs the actual report generation for AutoGenerateCommand, and is called from a
        /// thread-pool task rather than the UI thread.
        /// </summary>
        private readonly YieldPotentialProgramFarmReportAutoGenertor _yieldPotentialProgramFarmAutoGenerator;
        private readonly YieldPotentialReportPrinter _yieldPotentialReportPrinter;

        /// <summary>
        /// Set only by Load. Every image query, print and generation call in this class reads it,
        /// so it stays null until Load runs.
        /// </summary>
        private IFarm _farm;

        /// <summary>
        /// Holds the same fifteen instances as the named chart fields. GetImageEditors rebuilds it
        /// on every BindImageEditors call. It exists for bulk steps: view-only, tab binding and
        /// clearing.
        /// </summary>
        private List<YPPImageEditor_ViewModel<ISummaryImageViewModel>> _imageEditors;

        /// <summary>
        /// One item per distinct crop name planted in the selected year. The ticked items decide
        /// which yield-by-variety editors exist and which crops go to the generator.
        /// </summary>
        private ObservableCollection<MultiSelectComboBoxItem<string>> _cropNames = new ObservableCollection<MultiSelectComboBoxItem<string>>();

        /// <summary>
        /// Keyed by crop name after canola names are folded to their general name in BindCropNames.
        /// It holds one editor per ticked crop.
        /// </summary>
        private ObservableDictionary<string, YPPImageEditor_ViewModel<ISummaryImageViewModel>> _cropYieldByVarietyImageEditorsDict;

        /// <summary>
        /// Resolves a chart editor whenever one is needed, both for the fixed charts and for each
        /// newly ticked crop.
        /// </summary>
        private readonly IServiceProvider _serviceProvider;

        public YieldPotentialProgramFarmReportEditor_ViewModel(CropRecordsApp app,
            IFarmRepository farmRepository,
            ILogger<YieldPotentialProgramFarmReportEditor_ViewModel> logger, 
            YieldPotentialProgramFarmReportAutoGenertor yieldPotentialProgramFarmAutoGenerator,
            YieldPotentialReportPrinter yieldPotentialReportPrinter,
            IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
            App = app;
            HeaderText = "Yield Analytics Report";
            _yieldPotentialProgramFarmAutoGenerator = yieldPotentialProgramFarmAutoGenerator;
            _yieldPotentialReportPrinter = yieldPotentialReportPrinter;
            _logger = logger;
            _farmRepository = farmRepository;
            // This writes the backing field rather than CropYear, because the CropYear setter
            // rebinds crops and editors from _farm, which is only set later by Load.
            _cropYear = App.NavigationState.ClientDeviceUser.DefaultCropYear;
        }

        public override Type WPFViewType()
        {
            return typeof(YieldPotentialProgramFarmReportEditor_View);
        }

        /// <summary>
        /// The order matters: _farm must be set before anything reads it. BindCropYears runs first
        /// so that CropYear is a year the farm actually has before the crops and editors are bound
        /// to it.
        /// </summary>
        public void Load(IFarm farm)
        {
            _farm = farm;
            // When the farm has recorded years, BindCropYears assigns CropYear through its setter,
            // which already binds the crop names and editors. The two calls below then build them
            // again from the same year.
            BindCropYears();
            BindCropNames();
            BindImageEditors();
        }

        /// <summary>
        /// Brings the yield-by-variety editors into line with the current ticks, adding or removing
        /// editors and reloading their images, without running the generator.
        /// </summary>
        public ICommand UpdateCropYieldByVarietyCommand
        {
            get
            {
                return _updateCropYieldByVarietyCommand ??= new DelegateCommand(UpdateCropYieldByVarietyImageEditors);
            }
        }

        /// <summary>
        /// Empties every chart editor. It reads _imageEditors and the dictionary with no null
        /// check, so it depends on Load having run.
        /// </summary>
        public ICommand ClearCommand
        {
            get { return _clearCommand ??= new DelegateCommand(ClearImageEditors); }
        }

        public ICommand PrintCommand
        {
            get
            {
                // Prints using the farm and the crop year currently selected, not whatever the
                // editors are showing.
                return _printCommand ??= new DelegateCommand(() =>
                {
                    _yieldPotentialReportPrinter.PrintFarmReport(_farm, _cropYear);
                });
            }
        }

        public ICommand AutoGenerateCommand
        {
            get
            {
                // Loading is raised before the background work starts and is lowered only in the
                // continuation, so it stays set for the whole run.
                return _autoGenerateCommand ??= new DelegateCommand(async () =>
                {
                    Loading = true;
                    // The lambda reads CropYear, CropNames and the option properties on a pool
                    // thread. The values used are whatever they hold at that moment.
                    await Task.Run(() =>
                    {
                        try
                        {
                            // OverwriteYPPCharts and FileNameSaveSuffix are read only here;
                            // nothing else in this class uses them.
                            var settings = new AutoGenerateYPPSettings
                            {
                                OverwriteYPPCharts = OverwriteYPPCharts,
                                GridSavingSuffix = FileNameSaveSuffix
                            };

                            // Passes only the Value of each ticked crop, the same string used as
                            // the key in the yield-by-variety dictionary.
                            var options = new YPPFarmReportOptions
                            {
                                CropYear = CropYear,
                                SelectedCrops = CropNames.Where(x => x.IsSelected).Select(x => x.Value).ToList()
                            };
                            _yieldPotentialProgramFarmAutoGenerator.AutoGenerateFarmReport(_farm, options, settings);

                        }
                        catch (Exception e)
                        {
                            // The exception is logged and swallowed, so the task completes
                            // normally and the refresh below still runs after a failed generation.
                            _logger.LogError(e.ToString());
                        }
                    }).ContinueWith(x =>
                    {
                        // This runs on the synchronization context captured when the command
                        // executed, so the editor and binding updates happen back on that thread.
                        // The existing editors are reused here, not recreated.
                        UpdateImageEditors();
                        UpdateCropYieldByVarietyImageEditors();
                        BindImageEditorsTabs();
                        // Reached whether or not generation failed, because errors were already
                        // caught inside the task.
                        Loading = false;
                    }, TaskScheduler.FromCurrentSynchronizationContext());
                });
            }
        }

        /// <summary>
        /// Every call replaces all editors with newly resolved ones. The order is fixed: the fixed
        /// charts are created and filled, then the per-crop dictionary is created from the ticks
        /// and filled, then TabbedView is passed down. View-only is applied last so it covers every
        /// editor just built.
        /// </summary>
        private void BindImageEditors()
        {
            GetImageEditors();
            UpdateImageEditors();
            GetCropYieldByVarietyImageEditors();
            UpdateCropYieldByVarietyImageEditors();
            BindImageEditorsTabs();
            // ViewOnly is applied only here. Changing ViewOnly later raises ShowEditControls for
            // this view model, but editors already built keep their setting until the next
            // BindImageEditors.
            if (_viewOnly)
            {
                SetImageEditorsViewOnly();    
            }
        }

        private void SetImageEditorsViewOnly()
        {
            foreach (var editor in _imageEditors)
            {
                editor.ShowEditControls = false;
            }

            foreach (var editor in _cropYieldByVarietyImageEditorsDict.Values)
            {
                editor.ShowEditControls = false;
            }
        }

        /// <summary>
        /// Creates empty editors for the crops ticked right now.
        /// UpdateCropYieldByVarietyImageEditors then finds them already present and only loads
        /// their images. The field is assigned directly, so no change notice is raised until that
        /// update runs.
        /// </summary>
        private void GetCropYieldByVarietyImageEditors()
        {
            _cropYieldByVarietyImageEditorsDict = new ObservableDictionary<string, YPPImageEditor_ViewModel<ISummaryImageViewModel>>();
            foreach (var cropName in CropNames)
            {
                if (cropName.IsSelected)
                {
                    _cropYieldByVarietyImageEditorsDict.Add(cropName.Value, _serviceProvider.GetRequiredService<YPPImageEditor_ViewModel<ISummaryImageViewModel>>());
                }
            }
        }

        /// <summary>
        /// Reconciles the dictionary with the ticks. A ticked crop with an editor gets its image
        /// reloaded. A ticked crop without one gets a new editor. An unticked crop that has one is
        /// cleared and removed, and an unticked crop without one is left alone. For example, if
        /// Wheat is ticked and Barley is unticked while both have editors, Wheat is reloaded and
        /// Barley is dropped.
        /// </summary>
        private void UpdateCropYieldByVarietyImageEditors()
        {
            foreach (var cropName in CropNames)
            {
                var exists = _cropYieldByVarietyImageEditorsDict.TryGetValue(cropName.Value, out YPPImageEditor_ViewModel<ISummaryImageViewModel> viewModel);
                if (cropName.IsSelected)
                {
                    // The crop name passed here is the folded name from BindCropNames, so one
                    // image query covers all canola plantings that were merged.
                    var image = IFarmSummaryImagesManager.CropYieldByVariety(_farm, cropName.Value, _cropYear);
                    if (exists)
                    {
                        SetImage(viewModel, image, cropName.Value);
                    }
                    else
                    {
                        var vm = _serviceProvider.GetRequiredService<YPPImageEditor_ViewModel<ISummaryImageViewModel>>();
                        SetImage(vm, image, cropName.Value);
                        _cropYieldByVarietyImageEditorsDict.Add(cropName.Value, vm);
                    }
                }
                else
                {
                    if (exists)
                    {
                        viewModel.ClearEverything();
                        _cropYieldByVarietyImageEditorsDict.Remove(cropName.Value);
                    }
                }
            }

            // The dictionary is changed in place rather than replaced, so the property is
            // announced by name to make bindings read it again.
            RaisePropertyChanged("CropYieldByVarietyImageEditorsDict");
        }

        /// <summary>
        /// Each assignment inside the collection expression stores the editor in its named field
        /// and also yields it as a list element. The list and the fields therefore refer to the
        /// same instances. GetRequiredService throws if the editor type is not registered.
        /// </summary>
        private void GetImageEditors()
        {
            _imageEditors =
            [
                _acresByCropChart = _serviceProvider
                    .GetRequiredService<YPPImageEditor_ViewModel<ISummaryImageViewModel>>(),
                _acresByZoneChart = _serviceProvider
                    .GetRequiredService<YPPImageEditor_ViewModel<ISummaryImageViewModel>>(),
                _averageYieldVsYieldGoalChart = _serviceProvider
                    .GetRequiredService<YPPImageEditor_ViewModel<ISummaryImageViewModel>>(),
                _avereageYieldByFieldChart = _serviceProvider
                    .GetRequiredService<YPPImageEditor_ViewModel<ISummaryImageViewModel>>(),
                _nBoxPlotChart = _serviceProvider.GetRequiredService<YPPImageEditor_ViewModel<ISummaryImageViewModel>>(),
                _pBoxPlotChart = _serviceProvider.GetRequiredService<YPPImageEditor_ViewModel<ISummaryImageViewModel>>(),
                _kBoxPlotChart = _serviceProvider.GetRequiredService<YPPImageEditor_ViewModel<ISummaryImageViewModel>>(),
                _sBoxPlotChart = _serviceProvider.GetRequiredService<YPPImageEditor_ViewModel<ISummaryImageViewModel>>(),
                _znBoxPlotChart = _serviceProvider
                    .GetRequiredService<YPPImageEditor_ViewModel<ISummaryImageViewModel>>(),
                _cuBoxPlotChart = _serviceProvider
                    .GetRequiredService<YPPImageEditor_ViewModel<ISummaryImageViewModel>>(),
                _omBoxPlotChart = _serviceProvider
                    .GetRequiredService<YPPImageEditor_ViewModel<ISummaryImageViewModel>>(),
                _phBoxPlotChart = _serviceProvider
                    .GetRequiredService<YPPImageEditor_ViewModel<ISummaryImageViewModel>>(),
                _salinityEcBoxPlotChart = _serviceProvider
                    .GetRequiredService<YPPImageEditor_ViewModel<ISummaryImageViewModel>>(),
                _yieldDistributionByZoneAllYearsChart =
                    _serviceProvider.GetRequiredService<YPPImageEditor_ViewModel<ISummaryImageViewModel>>(),
                _yieldDistributionByZoneSelectedYearChart =
                    _serviceProvider.GetRequiredService<YPPImageEditor_ViewModel<ISummaryImageViewModel>>()
            ];
        }

        /// <summary>
        /// Loads each fixed chart for _farm and _cropYear with its display label. A chart whose
        /// image is not an ISummaryImageViewModel keeps whatever it already showed, because
        /// SetImage skips it.
        /// </summary>
        private void UpdateImageEditors()
        {
            SetImage(_acresByCropChart, IFarmSummaryImagesManager.AcresByCrop(_farm, _cropYear), "Acres by Crop");
            SetImage(_acresByZoneChart, IFarmSummaryImagesManager.AcresByZone(_farm, _cropYear), "Acres by Zone");
            SetImage(_averageYieldVsYieldGoalChart, IFarmSummaryImagesManager.AverageYieldVsYieldGoal(_farm, _cropYear), "Average Yield vs Yield Goal");
            SetImage(_avereageYieldByFieldChart, IFarmSummaryImagesManager.AverageYieldByField(_farm, _cropYear), "Average Yield by Field");
            SetImage(_nBoxPlotChart, IFarmSummaryImagesManager.NBoxPlot(_farm, _cropYear), "N Lbs/Ac");
            SetImage(_pBoxPlotChart, IFarmSummaryImagesManager.PBoxPlot(_farm, _cropYear), "P PPM");
            SetImage(_kBoxPlotChart, IFarmSummaryImagesManager.KBoxPlot(_farm, _cropYear), "K PPM");
            SetImage(_sBoxPlotChart, IFarmSummaryImagesManager.SBoxPlot(_farm, _cropYear), "S Lbs/Ac");
            SetImage(_znBoxPlotChart, IFarmSummaryImagesManager.ZnBoxPlot(_farm, _cropYear), "Zn PPM");
            SetImage(_cuBoxPlotChart, IFarmSummaryImagesManager.CuBoxPlot(_farm, _cropYear), "Cu PPM");
            SetImage(_omBoxPlotChart, IFarmSummaryImagesManager.OmBoxPlot(_farm, _cropYear), "Om %");
            SetImage(_phBoxPlotChart, IFarmSummaryImagesManager.pHBoxPlot(_farm, _cropYear), "pH");
            SetImage(_salinityEcBoxPlotChart, IFarmSummaryImagesManager.SalEcBoxPlot(_farm, _cropYear), "Salinity EC 1:1");
            SetImage(_yieldDistributionByZoneAllYearsChart, IFarmSummaryImagesManager.YieldDistributionByZoneAllYears(_farm, _cropYear), "Yield Distribution by Zone - All Years");
            SetImage(_yieldDistributionByZoneSelectedYearChart, IFarmSummaryImagesManager.YieldDistributionByZoneSelectedYear(_farm, _cropYear), "Yield Distribution by Zone - Selected Year");
            // GetImageEditors assigns the backing fields directly, so the named chart properties
            // are announced here after filling, not as each editor is created.
            RaiseImageEditorsPropertyChange();
        }

        /// <summary>
        /// Each string must match a property name exactly as it is spelled in this class,
        /// AvereageYieldByFieldChart included, or the view will not see the change.
        /// </summary>
        private void RaiseImageEditorsPropertyChange()
        {
            RaisePropertyChanged("AcresByCropChart");
            RaisePropertyChanged("AcresByZoneChart");
            RaisePropertyChanged("AverageYieldVsYieldGoalChart");
            RaisePropertyChanged("AvereageYieldByFieldChart");
            RaisePropertyChanged("NBoxPlotChart");
            RaisePropertyChanged("PBoxPlotChart");
            RaisePropertyChanged("KBoxPlotChart");
            RaisePropertyChanged("SBoxPlotChart");
            RaisePropertyChanged("ZnBoxPlotChart");
            RaisePropertyChanged("CuBoxPlotChart");
            RaisePropertyChanged("OmBoxPlotChart");
            RaisePropertyChanged("PhBoxPlotChart");
            RaisePropertyChanged("SalinityEcBoxPlotChart");
            RaisePropertyChanged("YieldDistributionByZoneAllYearsChart");
            RaisePropertyChanged("YieldDistributionByZoneSelectedYearChart");
        }

        private void SetImage(YPPImageEditor_ViewModel<ISummaryImageViewModel> model,
            IFarmSummaryImage farmSummaryImage, string name)
        {
            // A null image, or one that is not an ISummaryImageViewModel, fails the pattern match.
            // The editor is then left untouched rather than cleared.
            if (farmSummaryImage is not ISummaryImageViewModel image)
            {
                return;
            }

            // The third argument is always passed as an empty string from this class.
            model.SetImage(image, name, "");
        }

        /// <summary>
        /// After the base refresh, the possibly new TabbedView is pushed down to every chart
        /// editor.
        /// </summary>
        public override void RefreshChildTabbedViews()
        {
            base.RefreshChildTabbedViews();
            BindImageEditorsTabs();
        }

        private void BindImageEditorsTabs()
        {
            // Before Load, _imageEditors is null and there is nothing to bind. BindImageEditors
            // builds the dictionary right after the list and before its own call here.
            if (_imageEditors == null)
            {
                return;
            }
            foreach (var imageEditor in _imageEditors)
            {
                imageEditor.TabbedView = TabbedView;
            }

            foreach (var imageEditor in _cropYieldByVarietyImageEditorsDict.Values)
            {
                imageEditor.TabbedView = TabbedView;
            }
        }

        private void ClearImageEditors()
        {
            foreach (var imageEditor in _imageEditors)
            {
                imageEditor.ClearEverything();
            }

            foreach (var viewModel in _cropYieldByVarietyImageEditorsDict.Values)
            {
                viewModel.ClearEverything();
            }
        }

        /// <summary>
        /// Display text for the crop picker, kept in step by SetSelectedCropsText whenever a crop
        /// item's properties change.
        /// </summary>
        public string SelectedCropsText
        {
            get => _selectedCropsText;
            set => SetProperty(ref _selectedCropsText, value);
        }

        private string _selectedCropsText;

        public ObservableCollection<MultiSelectComboBoxItem<string>> CropNames
        {
            get => _cropNames;
            set => SetProperty(ref _cropNames, value);
        }

        /// <summary>
        /// Ticks are taken from the yield-by-variety images already saved for the farm and year.
        /// The tick test uses the raw crop name, before canola names are folded. Items are
        /// de-duplicated by folded name, and the first planting with a given name decides its tick.
        /// For example, two plantings whose names ContainsCanola folds to the same general name
        /// produce one item.
        /// </summary>
        private void BindCropNames()
        {
            var cropYieldByVarietyItems = GetCropYieldByVarietyItems();
            var cropPlantings = _farm.CropPlantingsForCropYear(CropYear);

            var cropNames = new ObservableCollection<MultiSelectComboBoxItem<string>>();

            string generalCropName = default;
            foreach (var cropPlanting in cropPlantings)
            {
                var cropName = ICropPlanting_Manager.CropName(cropPlanting);
                var isSelected = cropYieldByVarietyItems.Any(x => x.Value == cropName);
                if (YPPFarmReportExtensions.ContainsCanola(cropName, out generalCropName))
                {
                    cropName = generalCropName;
                }

                var cropItem = new MultiSelectComboBoxItem<string>(cropName, isSelected, cropName);

                if (cropNames.Count == 0 || cropNames.All(x => x.Value != cropName))
                {
                    cropNames.Add(cropItem);
                    // Only items that are actually added get the handler, so any property change
                    // on a listed crop refreshes SelectedCropsText.
                    cropItem.PropertyChanged += (sender, args) =>
                    {
                        SetSelectedCropsText();
                    };
                }
            }

            // The whole collection is replaced instead of refilled, so bindings receive a new
            // instance each time the year changes.
            CropNames = cropNames;
            SetSelectedCropsText();
        }

        /// <summary>
        /// Produces one ticked item per saved yield-by-variety image, named after the image.
        /// BindCropNames compares only the Value of these items. If no images exist, it returns an
        /// empty list and nothing starts ticked.
        /// </summary>
        private List<MultiSelectComboBoxItem<string>> GetCropYieldByVarietyItems()
        {
            var cropYieldByVarietyImages = IFarmSummaryImagesManager.CropYieldByVarietyImages(_farm, _cropYear);
            if (cropYieldByVarietyImages.Count > 0)
            {
                return cropYieldByVarietyImages.Select(x => new MultiSelectComboBoxItem<string>(x.SummaryImageName, true, x.SummaryImageName)).ToList();
            }

            return [];
        }

        /// <summary>
        /// For example, if Wheat and Barley are ticked in that order, the text becomes "Wheat,
        /// Barley". If nothing is ticked, the placeholder text is shown.
        /// </summary>
        private void SetSelectedCropsText()
        {
            var selectedCrops = CropNames.Where(x => x.IsSelected).Select(x => x.Value).ToList();

            if (selectedCrops.Count == 0)
            {
                SelectedCropsText = "Select Crops...";
            }
            else
            {
                SelectedCropsText = string.Join(", ", selectedCrops);
            }

            RaisePropertyChanged("SelectedCropsText");
        }

        private ICommand _updateCropYieldByVarietyCommand;
        private ICommand _clearCommand;
        private ICommand _printCommand;
        private ICommand _autoGenerateCommand;

        private int _cropYear;

        /// <summary>
        /// The setter rebinds crops and editors after SetProperty without checking whether the
        /// value changed. Setting the same year again therefore still rebuilds every editor and
        /// resets the ticks from the saved images.
        /// </summary>
        public int CropYear
        {
            get => _cropYear;
            set
            {
                SetProperty(ref _cropYear, value);
                BindCropNames();
                BindImageEditors();
            }
        }

        /// <summary>
        /// Listed newest first, from the later of the latest recorded year and next calendar year,
        /// down to the earliest recorded year.
        /// </summary>
        public ObservableCollection<int> CropYears
        {
            get => _cropYears;
            set => SetProperty(ref _cropYears, value);
        }

        private ObservableCollection<int> _cropYears = new ObservableCollection<int>();

        /// <summary>
        /// Example: recorded years 2019 and 2021 with a current calendar year of 2024 give max
        /// 2025. The list is then 2025, 2024 and so on down to 2019, seven entries. If the user's
        /// year is 2020, it is not recorded, so CropYear becomes the first year the repository
        /// returned. With no recorded years, only the current CropYear is listed, and CropYear is
        /// not reassigned, so no rebinding happens here.
        /// </summary>
        private void BindCropYears()
        {
            CropYears.Clear();
            var baseClickedCropYear = CropYear;
            var cropYears = _farmRepository.CropYears(_farm).ToList();
            if (cropYears.Count == 0)
            {
                CropYears.Add(baseClickedCropYear);
                return;
            }

            var min = cropYears.Min();
            var max = (cropYears.Max() > DateTime.Now.Year + 1) ? cropYears.Max() : DateTime.Now.Year + 1;

            var yearList = new ObservableCollection<int>();
            for (var i = max; i >= min; i--)
            {
                yearList.Add(i);
            }

            if (!cropYears.Contains(baseClickedCropYear))
            {
                baseClickedCropYear = cropYears.FirstOrDefault();
            }

            // CropYear is set before CropYears is replaced, so its setter rebinds the crops and
            // editors while the old, already cleared list is still bound.
            CropYear = baseClickedCropYear;
            CropYears = yearList;
        }

        /// <summary>
        /// Exposes the per-crop editors to the view. Internal updates write the field and raise the
        /// change by name instead of going through this setter.
        /// </summary>
        public ObservableDictionary<string, YPPImageEditor_ViewModel<ISummaryImageViewModel>>
            CropYieldByVarietyImageEditorsDict
        {
            get => _cropYieldByVarietyImageEditorsDict;
            set => SetProperty(ref _cropYieldByVarietyImageEditorsDict, value);
        }


        public YPPImageEditor_ViewModel<ISummaryImageViewModel> AcresByZoneChart
        {
            get => _acresByZoneChart;
            set => SetProperty(ref _acresByZoneChart, value);
        }

        private YPPImageEditor_ViewModel<ISummaryImageViewModel> _acresByZoneChart;

        public string FileNameSaveSuffix
        {
            get => _fileNameSaveSuffix;
            set => SetProperty(ref _fileNameSaveSuffix, value);
        }

        private string _fileNameSaveSuffix;

        /// <summary>
        /// Also announces ShowEditControls, because that property is derived from this flag and has
        /// no setter of its own.
        /// </summary>
        public bool ViewOnly
        {
            get => _viewOnly;
            set
            {
                SetProperty(ref _viewOnly, value);
                RaisePropertyChanged("ShowEditControls");
            }
        }

        public bool ShowEditControls
        {
            get => !_viewOnly;
        }

        private bool _viewOnly;

        /// <summary>
        /// Read only when AutoGenerateCommand builds its settings, where it becomes
        /// OverwriteYPPCharts.
        /// </summary>
        public bool OverwriteYPPCharts
        {
            get => _overwriteYppCharts;
            set => SetProperty(ref _overwriteYppCharts, value);
        }

        private bool _overwriteYppCharts;

        public YPPImageEditor_ViewModel<ISummaryImageViewModel> AcresByCropChart
        {
            get => _acresByCropChart;
            set => SetProperty(ref _acresByCropChart, value);
        }

        private YPPImageEditor_ViewModel<ISummaryImageViewModel> _acresByCropChart;

        public YPPImageEditor_ViewModel<ISummaryImageViewModel> AverageYieldVsYieldGoalChart
        {
            get => _averageYieldVsYieldGoalChart;
            set => SetProperty(ref _averageYieldVsYieldGoalChart, value);
        }

        private YPPImageEditor_ViewModel<ISummaryImageViewModel> _averageYieldVsYieldGoalChart;

        public YPPImageEditor_ViewModel<ISummaryImageViewModel> AvereageYieldByFieldChart
        {
            get => _avereageYieldByFieldChart;
            set => SetProperty(ref _avereageYieldByFieldChart, value);
        }
        private YPPImageEditor_ViewModel<ISummaryImageViewModel> _avereageYieldByFieldChart;

        public YPPImageEditor_ViewModel<ISummaryImageViewModel> NBoxPlotChart
        {
            get => _nBoxPlotChart;
            set => SetProperty(ref _nBoxPlotChart, value);
        }
        private YPPImageEditor_ViewModel<ISummaryImageViewModel> _nBoxPlotChart;

        public YPPImageEditor_ViewModel<ISummaryImageViewModel> PBoxPlotChart
        {
            get => _pBoxPlotChart;
            set => SetProperty(ref _pBoxPlotChart, value);
        }
        private YPPImageEditor_ViewModel<ISummaryImageViewModel> _pBoxPlotChart;

        public YPPImageEditor_ViewModel<ISummaryImageViewModel> KBoxPlotChart
        {
            get => _kBoxPlotChart;
            set => SetProperty(ref _kBoxPlotChart, value);
        }
        private YPPImageEditor_ViewModel<ISummaryImageViewModel> _kBoxPlotChart;

        public YPPImageEditor_ViewModel<ISummaryImageViewModel> SBoxPlotChart
        {

            get => _sBoxPlotChart;
            set => SetProperty(ref _sBoxPlotChart, value);
        }
        private YPPImageEditor_ViewModel<ISummaryImageViewModel> _sBoxPlotChart;

        public YPPImageEditor_ViewModel<ISummaryImageViewModel> ZnBoxPlotChart
        {
            get => _znBoxPlotChart;
            set => SetProperty(ref _znBoxPlotChart, value);
        }
        private YPPImageEditor_ViewModel<ISummaryImageViewModel> _znBoxPlotChart;

        public YPPImageEditor_ViewModel<ISummaryImageViewModel> CuBoxPlotChart
        {
            get => _cuBoxPlotChart;
            set => SetProperty(ref _cuBoxPlotChart, value);
        }
        private YPPImageEditor_ViewModel<ISummaryImageViewModel> _cuBoxPlotChart;

        public YPPImageEditor_ViewModel<ISummaryImageViewModel> OmBoxPlotChart
        {
            get => _omBoxPlotChart;
            set => SetProperty(ref _omBoxPlotChart, value);
        }
        private YPPImageEditor_ViewModel<ISummaryImageViewModel> _omBoxPlotChart;

        public YPPImageEditor_ViewModel<ISummaryImageViewModel> PhBoxPlotChart
        {
            get => _phBoxPlotChart;
            set => SetProperty(ref _phBoxPlotChart, value);
        }
        private YPPImageEditor_ViewModel<ISummaryImageViewModel> _phBoxPlotChart;

        public YPPImageEditor_ViewModel<ISummaryImageViewModel> SalinityEcBoxPlotChart
        {
            get => _salinityEcBoxPlotChart;
            set => SetProperty(ref _salinityEcBoxPlotChart, value);
        }
        private YPPImageEditor_ViewModel<ISummaryImageViewModel> _salinityEcBoxPlotChart;

        public YPPImageEditor_ViewModel<ISummaryImageViewModel> YieldDistributionByZoneAllYearsChart
        {
            get => _yieldDistributionByZoneAllYearsChart;
            set => SetProperty(ref _yieldDistributionByZoneAllYearsChart, value);
        }
        private YPPImageEditor_ViewModel<ISummaryImageViewModel> _yieldDistributionByZoneAllYearsChart;

        public YPPImageEditor_ViewModel<ISummaryImageViewModel> YieldDistributionByZoneSelectedYearChart
        {
            get => _yieldDistributionByZoneSelectedYearChart;
            set => SetProperty(ref _yieldDistributionByZoneSelectedYearChart, value);
        }
        private YPPImageEditor_ViewModel<ISummaryImageViewModel> _yieldDistributionByZoneSelectedYearChart;
    }
}
