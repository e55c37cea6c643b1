/*
 * Lists every grower with an on/off toggle per additional farm service for a chosen crop year, and
 * filters that list by name and by enabled services. Setting the app or changing the crop year
 * reloads from the server. Loading builds a farm view model per grower holding one service view
 * model per service, then calls FilterFarmList to fill VisibleCompanies. All service toggles share
 * one command that may warn the user, sends the change to the server and replaces the service's
 * DTO with the server's reply. The filter check boxes share a command that reruns the filtering.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using Microsoft.Win32;

namespace DalbeZo.Views.Admin.AdminAdditionalFarmServices
{
    [SRDITransient]
    public class AdminAdditionalFarmServices_ViewModel : ViewModelBase
    {
        private ClientDeviceUser _clientDeviceUser;
        private MELLAREXServerConnection _serverConnection;
        /// <summary>
        /// Starts at the current UTC year, the same year the disable warning in the toggle command
        /// checks against.
        /// </summary>
        private int _cropYear = DateTime.UtcNow.Year;
        private string _searchString = "";
        private string _noItemsText = "Please Search For Growers";
        private bool _isLoading = false;
        public override Type WPFViewType()
        {
            return typeof(AdminAdditionalFarmServices_View);
        }

        public int CropYear
        {
            get => _cropYear;
            set
            {
                // Unchanged values return early so that setting the same year does not trigger a
                // reload.
                if (_cropYear == value)
                    return;
                _cropYear = value;
                RaisePropertyChanged(nameof(CropYear));
                // The reload is started without awaiting; TryLoadData turns any failure into the
                // error text instead of throwing.
                TryLoadData();
            }
        }

        public ObservableCollection<int> CropYears { get; set; } = new ObservableCollection<int>();
        /// <summary>
        /// Null until the first load completes; FilterFarmList and Dispose run while these may
        /// still be null.
        /// </summary>
        public ObservableCollection<AdminAdditionalFarmServicesFarm_ViewModel> FarmCompanies { get; set; } = null!;
        public ObservableCollection<AdminAdditionalFarmServicesFarm_ViewModel> VisibleCompanies { get; set; } = null!;
        public ObservableCollection<AdditionalFarmServiceDto> FarmServices { get; set; } = null!;
        public ObservableCollection<AdminAdditionalFarmServicesFilter_ViewModel> FarmServiceFilters { get; set; } = null!;
        public string SearchString
        {
            get => _searchString;
            set { _searchString = value; RaisePropertyChanged(nameof(SearchString)); }
        }

        /// <summary>
        /// A new command object is created each time the binding reads this property.
        /// </summary>
        public ICommand SearchCommand => new DelegateCommand(FilterFarmList);

        public ICommand ExportToCSVCommand => new DelegateCommand
            (
                () =>
                {
                    // Passes the loaded service list so the export dialog can offer one check box
                    // per service for the current year.
                    ExportAdditionalFarmServicesWindow exportAdditionalFarmServicesWindow = new(_serverConnection, this.CropYears, this.CropYear, this.FarmServices);
                    exportAdditionalFarmServicesWindow.Owner = TabbedView.ParentWindow;
                    exportAdditionalFarmServicesWindow.ShowDialog();
                }
            );

        public string NoItemsText
        {
            get => _noItemsText;
            set { _noItemsText = value; RaisePropertyChanged(nameof(NoItemsText)); }
        }

        public bool IsLoading
        {
            get => _isLoading;
            set { _isLoading = value; RaisePropertyChanged(nameof(IsLoading)); }
        }

        private readonly ICommand _onEnabledChangeCommand;
        private readonly ICommand _filterFarmListCommand;
        public AdminAdditionalFarmServices_ViewModel(ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection)
        {
            _clientDeviceUser = clientDeviceUser;
            _serverConnection = serverConnection;
            _filterFarmListCommand = new DelegateCommand(FilterFarmList);

            // The parameter pairs the toggled service view model with its value before the change.
            _onEnabledChangeCommand = new RelayCommand<(AdminAdditionalFarmServicesService_ViewModel, bool)>(async (parameters) =>
            {
                var (viewModel, priorValue) = parameters;

                // The warning appears only for the current crop year, when the DTO says enabled,
                // the prior value is false and the end of the day of the DTO's timestamp has
                // passed. For example, a record stamped earlier today gives no warning, while one
                // stamped yesterday does.
                if (CropYear == DateTime.UtcNow.Year && viewModel.Dto.Enabled && !priorValue && DateTime.UtcNow > CRDateTimeHelper.EndOfDay(new DateTime(viewModel.Dto.TimestampTicks)))
                {
                    var warningResult = MessageBox.Show(
                        $"Charges may have been generated for this service already. Disabling this service will not remove these charges. Are you sure you wish to disable this service?",
                        "Charges May Exist",
                        MessageBoxButton.YesNo,
                        MessageBoxImage.Warning);

                    if (warningResult != MessageBoxResult.Yes)
                    {
                        // Answering No restores the toggle and skips the server call.
                        viewModel.Enabled = true;
                        return;
                    }
                }

                // The toggle is disabled while the request runs so the user cannot change it again
                // mid-request.
                viewModel.InputEnabled = false;

                var response = await EditFarmAdditionalFarmServiceRequest.EditFarmAdditionalFarmService(_serverConnection, viewModel.Dto.CompanyId, viewModel.Dto.AdditionalFarmServiceId, CropYear, priorValue);

                if (response != null)
                {
                    // A null response leaves the old DTO in place.
                    viewModel.Dto = response.FarmAdditionalFarmServiceDto;
                }

                viewModel.InputEnabled = true;
            });

            HeaderText = "Additional Farm Services";
            // The year list is filled at construction; no data is loaded until SetApp or a crop
            // year change.
            PopulateCropYears();
        }

        public async Task SetApp(CropRecordsApp app)
        {
            this.App = app;
            await TryLoadData();
        }

        /// <summary>
        /// Any exception from loading is caught here, hiding the spinner and showing a failure
        /// message in the empty-list text.
        /// </summary>
        private async Task TryLoadData()
        {
            try
            {
                await LoadData();
            }
            catch (Exception)
            {
                IsLoading = false;
                NoItemsText = "Unable to load growers";
            }
        }

        private async Task LoadData()
        {
            IsLoading = true;

            // The visible list is emptied first so stale growers are not shown during the server
            // call.
            VisibleCompanies?.Clear();

            ViewModelBase_Manager.ClearObservableCollection(FarmCompanies);
            ViewModelBase_Manager.ClearObservableCollection(FarmServiceFilters);
            
            var getFarmAdditionalFarmServicesResponse = await GetAllFarmAdditionalFarmServicesByGrowerRequest.GetAllFarmAdditionalFarmServices(_serverConnection, CropYear);

            // The service list from the response sets both the column set of every farm and the
            // filter list, in the server's order.
            FarmServices = new ObservableCollection<AdditionalFarmServiceDto>(getFarmAdditionalFarmServicesResponse.AdditionalFarmServices);

            var farmCompaniesList = getFarmAdditionalFarmServicesResponse.GrowersWithAdditionalFarmServices;

            var farmViewModels = new List<AdminAdditionalFarmServicesFarm_ViewModel>();

            foreach (var farmCompanyDtos in farmCompaniesList)
            {
                var farmVM = new AdminAdditionalFarmServicesFarm_ViewModel
                {
                    CompanyId = farmCompanyDtos.CompanyId,
                    CompanyName = farmCompanyDtos.CompanyName
                };

                foreach (var service in FarmServices)
                {
                    // Finds this grower's stored record for the service; a grower with no record
                    // gets a placeholder built from the service's default enabled flag and the
                    // selected crop year, so every farm has exactly one entry per service.
                    var existing = farmCompanyDtos.AdditionalFarmServices.FirstOrDefault(x => x.AdditionalFarmServiceId == service.AdditionalFarmServiceId);

                    if (existing == null)
                    {
                        existing = new FarmAdditionalFarmServiceDto
                        {
                            AdditionalFarmServiceId = service.AdditionalFarmServiceId,
                            CompanyId = farmCompanyDtos.CompanyId,
                            CropYear = _cropYear,
                            Enabled = service.DefaultEnabled
                        };
                    }

                    var serviceVM = new AdminAdditionalFarmServicesService_ViewModel(farmVM, existing, _onEnabledChangeCommand, this.CropYear);

                    farmVM.Services.Add(serviceVM);
                }

                farmViewModels.Add(farmVM);
            }

            // Collections are replaced rather than refilled, so change notifications are raised
            // for them explicitly below.
            FarmCompanies = new ObservableCollection<AdminAdditionalFarmServicesFarm_ViewModel>(farmViewModels);

            var farmServiceFilters = new List<AdminAdditionalFarmServicesFilter_ViewModel>();

            foreach (var farmService in FarmServices)
            {
                var farmServiceFilter = new AdminAdditionalFarmServicesFilter_ViewModel(_filterFarmListCommand)
                {
                    AdditionalFarmServiceId = farmService.AdditionalFarmServiceId
                };

                farmServiceFilters.Add(farmServiceFilter);
            }

            FarmServiceFilters = new ObservableCollection<AdminAdditionalFarmServicesFilter_ViewModel>(farmServiceFilters);

            RaisePropertyChanged(nameof(FarmCompanies));
            RaisePropertyChanged(nameof(FarmServices));
            RaisePropertyChanged(nameof(FarmServiceFilters));

            // Also clears the loading flag set at the start of the load.
            FilterFarmList();
        }

        private void PopulateCropYears()
        {
            int currentYear = DateTime.UtcNow.Year;

            // Lists years from 2024 through next year; in 2025 the list is 2024, 2025 and 2026.
            for (int year = 2024; year <= currentYear + 1; year++)
            {
                CropYears.Add(year);
            }
        }

        private void FilterFarmList()
        {
            // Nothing to filter before the first load finishes.
            if (FarmServiceFilters == null || FarmCompanies == null)
                return;

            if (!IsLoading)
            {
                this.IsLoading = true;
            }

            this.VisibleCompanies?.Clear();

            var selectedFilters = FarmServiceFilters
                .Where(x => x.Enabled)
                .ToList();

            // With no search text and no checked filters the visible list stays empty and the
            // "Please Search For Growers" text is kept.
            if (_searchString.Length > 0 || selectedFilters.Count > 0)
            {

                IEnumerable<AdminAdditionalFarmServicesFarm_ViewModel> query =
                    _searchString.Length > 0
                        ? FarmCompanies.Where(x => x.CompanyName.Contains(_searchString, StringComparison.CurrentCultureIgnoreCase))
                        : FarmCompanies;

                // Each checked filter narrows the query further, so a grower must have every
                // checked service enabled; with filters A and B checked, a grower with only A
                // enabled is dropped.
                if (selectedFilters.Count > 0)
                {
                    foreach (var filter in selectedFilters)
                    {
                        query = query.Where(x => x.Services.Any(y => y.Dto.AdditionalFarmServiceId == filter.AdditionalFarmServiceId && y.Enabled));
                    }
                }

                // The deferred query is evaluated here, applying the name match and all service
                // filters in one pass.
                VisibleCompanies = new ObservableCollection<AdminAdditionalFarmServicesFarm_ViewModel>(query);

                NoItemsText = "No Growers Found";
            }

            RaisePropertyChanged(nameof(VisibleCompanies));

            IsLoading = false;
        }

        /// <summary>
        /// Clears every collection after the base disposal; FarmCompanies, FarmServices,
        /// FarmServiceFilters and VisibleCompanies may still be null here.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            ViewModelBase_Manager.ClearObservableCollection(VisibleCompanies);
            ViewModelBase_Manager.ClearObservableCollection(FarmCompanies);
            ViewModelBase_Manager.ClearObservableCollection(CropYears);
            ViewModelBase_Manager.ClearObservableCollection(FarmServices);
            ViewModelBase_Manager.ClearObservableCollection(FarmServiceFilters);
        }
    }
}
