/*
 * Backs the farm-level yield overview. Load stores the farm and sets the header and area-unit
 * texts, then queues background work that, after a short delay, fills the crop-year list on the UI
 * thread. Assigning SelectedCropYear parses its year into CropYear, and the CropYear setter
 * rebuilds the planting rows for that year, so every year change reloads plantings from the
 * repository. Each row is a separately resolved view model that shares this tab's TabbedView so
 * its commands open editors in the same host. Load must run before any year is chosen, because
 * GetCropPlantings reads the farm that Load stores.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace DalbeZo.Views.YieldPotentialProgram.FarmYPPOverview
{
    [SRDITransient]
    public class FarmYPPOverview_ViewModel : ViewModelBase
    {
        private readonly FarmYPPOverview_TabNavigator _farmYPPOverviewTabNavigator;
        private IClientDeviceUser _clientDeviceUser;
        private readonly IFarmRepository _farmRepository;
        private IFarm _farm;
        private ILogger<FarmYPPOverview_ViewModel> _logger;
        private readonly RelayCommand_Factory _relayCommandFactory;
        private FarmYPPOverview_View_CropYear_ViewModel _selectedCropYear;
        private string _farmName = "";
        private string _acresUnitHeading;
        public override Type WPFViewType()
        {
            return typeof(FarmYPPOverview_View);
        }
        public FarmYPPOverview_ViewModel(CropRecordsApp app,
            IClientDeviceUser clientDeviceUser, IFarmRepository farmRepository,
            ILogger<FarmYPPOverview_ViewModel> logger,
            RelayCommand_Factory relayCommandFactory,
            FarmYPPOverview_TabNavigator farmYPPOverviewTabNavigator,
            IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
            _farmYPPOverviewTabNavigator = farmYPPOverviewTabNavigator;
            HeaderText = "YPP";
            App = app;
            _clientDeviceUser = clientDeviceUser;
            _farmRepository = farmRepository;
            _logger = logger;
            _relayCommandFactory = relayCommandFactory;
            // Starts from the user's default crop year, replacing the current-year field
            // initializer. Writing the field instead of the property avoids loading plantings
            // before a farm exists.
            _cropYear = App.NavigationState.ClientDeviceUser.DefaultCropYear;
        }

        public async Task Load(IFarm farm)
        {
            _farm = farm;
            HeaderText = "Yield Analytics-" + farm.FarmName;
            FarmName = farm.FarmName;
            // Only the exact string "hectares" gives the Hectares heading; any other unit,
            // including null, shows Acres.
            AcresUnitHeading = farm.AcresUnit == "hectares" ? "Hectares" : "Acres";
            // Load returns before the year list is filled. Any exception thrown while the list is
            // built is caught and discarded.
            _ = Task.Run(async () =>
            {
                try
                {
                    // The 100 ms delay means the list is built after Load has already returned to
                    // its caller.
                    await Task.Delay(100);
                    RunOnUIThread(() =>
                    {
                        YearListVisible = false;

                        // The list is cleared first so that a repeated Load does not duplicate
                        // years.
                        ViewModelBase_Manager.ClearBindingList(CropYears);

                        // Get the crop years from the farm.
                        IEnumerable<int> cropYears = _farmRepository.CropYears(farm);
                        int cropYearsMax, cropYearsMin;
                        // If the current year is Y, the base range runs from Y+1 down to Y-5,
                        // which is seven years. A farm year outside that range widens it; for
                        // example, a planting year of Y-8 lowers the minimum to Y-8.
                        cropYearsMax = DateTime.Now.Year + 1;
                        cropYearsMin = DateTime.Now.Year - 5;

                        foreach (var yr in cropYears)
                        {
                            if (yr < cropYearsMin)
                            { cropYearsMin = yr; }
                            if (yr > cropYearsMax)
                            { cropYearsMax = yr; }
                        }

                        // Entries are added newest first, and every year between the bounds is
                        // included, even years with no plantings.
                        for (int i = cropYearsMax; i >= cropYearsMin; i--)
                        {
                            CropYears.Add(new FarmYPPOverview_View_CropYear_ViewModel(App, i.ToString()));
                        }


                        // Looks for an entry equal to the current CropYear, which is the user's
                        // default unless something has already changed it.
                        var selectedYearList = CropYears.Where(t => t.CropYear == CropYear.ToString()).ToList();
                        if (selectedYearList.Count > 0)
                        {
                            // This matches only if CropYear still equals the default year.
                            // Otherwise it returns null, and the setter ignores null, so nothing
                            // is selected. A match selects the entry, which in turn loads that
                            // year's plantings.
                            SelectedCropYear = selectedYearList.FirstOrDefault(c => c.CropYear == App.NavigationState.ClientDeviceUser.DefaultCropYear.ToString());
                        }
                        else
                        {
                            // A CropYear outside the generated range is appended to the end of the
                            // list but is not selected.
                            CropYears.Add(new FarmYPPOverview_View_CropYear_ViewModel(App, CropYear.ToString()));
                        }

                        LoadingData = false;
                    });
                }
                catch (Exception e)
                { }
            });
        }
        public string FarmName
        {
            get => _farmName;
            set
            {
                _farmName = value;
                RaisePropertyChanged(nameof(FarmName));
            }
        }

        public BindingList<FarmYPPOverview_View_CropYear_ViewModel> CropYears { get; set; } = new();
        public FarmYPPOverview_View_CropYear_ViewModel SelectedCropYear
        {
            get => _selectedCropYear;
            set
            {
                _selectedCropYear = value;

                // The backing field keeps a null value, but null skips parsing, the planting
                // reload and the notification.
                if (_selectedCropYear == null) return;
                // Entries are built from integers, so parsing the string returns the original
                // year.
                CropYear = int.Parse(_selectedCropYear.CropYear);
                RaisePropertyChanged(nameof(SelectedCropYear));
            }
        }

        public BindingList<FarmYPPOverview_View_CropPlanting_ViewModel> CropPlantingViewModels { get; set; } = new();

        private int _cropYear = DateTime.Now.Year;
        private readonly IServiceProvider _serviceProvider;

        public int CropYear
        {
            get => _cropYear;
            set
            {
                _cropYear = value;

                // Every assignment, including the same year again, clears and refetches the rows.
                // It relies on _farm having been set by Load.
                GetCropPlantings(_cropYear);

                RaisePropertyChanged(nameof(CropYear));
            }
        }

        public string AcresUnitHeading
        {
            get => _acresUnitHeading;
            set
            {
                _acresUnitHeading = value;
                RaisePropertyChanged(nameof(AcresUnitHeading));
            }
        }

        private bool _yearListVisible;
        public bool YearListVisible
        {
            get => _yearListVisible;
            set
            {
                _yearListVisible = value;
                RaisePropertyChanged(nameof(YearListVisible));
            }
        }

        private void GetCropPlantings(int cropyear)
        {

            // Clearing first makes the grid show only the new year's plantings.
            ViewModelBase_Manager.ClearBindingList(CropPlantingViewModels);
            var cropPlantings = _farmRepository.CropPlantingsForCropYear(_farm, cropyear);
            // Sorts the fetched plantings in place using their default comparison before the rows
            // are created.
            cropPlantings.Sort();
            foreach (var cp in cropPlantings)
            {
                // A fresh row is resolved from the container for each planting, so rows do not
                // share state.
                var newCropPlantingViewModel = _serviceProvider.GetRequiredService<FarmYPPOverview_View_CropPlanting_ViewModel>();
                // The host is set before SetCropPlanting so the row's commands open editors in
                // this same tab host.
                newCropPlantingViewModel.TabbedView = TabbedView;
                newCropPlantingViewModel.SetCropPlanting(App, cp);
                CropPlantingViewModels.Add(newCropPlantingViewModel);
            }

        }
        public override void Dispose()
        {

            base.Dispose();
        }
        /// <summary>
        /// Each read creates a new command, which opens the farm report editor for the farm passed
        /// to Load.
        /// </summary>
        public ICommand FarmReportCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    _farmYPPOverviewTabNavigator.DisplayYieldPotentialProgramFarmReportEditor(TabbedView, _farm);
                });
            }
        }
    }
}
