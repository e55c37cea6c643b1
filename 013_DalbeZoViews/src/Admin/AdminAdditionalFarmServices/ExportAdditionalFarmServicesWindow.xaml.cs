/*
 * Exports, for a chosen crop year, a CSV with one row per grower and a Yes/No column per selected
 * service. The window builds its view model from the caller's connection, year list, current year
 * and services, then makes itself that view model's parent window so that commands can close it.
 * On export the data is fetched again for the selected year rather than reusing the caller's
 * loaded grid.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using Microsoft.Win32;
using RenraTec.CSV;

namespace DalbeZo.Views.Admin.AdminAdditionalFarmServices
{
    /// <summary>
    /// One check box in the dialog, identifying the service by its ID and showing its display name.
    /// </summary>
    public class ExportServiceOption : Object
    {
        public Guid AdditionalFarmServiceId { get; set; }
        public string DisplayName { get; set; } = null!;
        public bool IsSelected { get; set; }
    }

    public partial class ExportAdditionalFarmServicesWindow : Window
    {
        public ExportAdditionalFarmServicesWindow(MELLAREXServerConnection serverConnection, ObservableCollection<int> cropYears, int currentCropYear, IEnumerable<AdditionalFarmServiceDto> services)
        {
            InitializeComponent();

            var viewModel = new ExportAdditionalFarmServicesWindow_ViewModel(serverConnection, cropYears, currentCropYear, services);
            viewModel.ParentWindow = this;

            this.DataContext = viewModel;
        }
    }

    public class ExportAdditionalFarmServicesWindow_ViewModel : ViewModelBaseWPF
    {
        private readonly MELLAREXServerConnection _serverConnection;
        private int _selectedCropYear;
        /// <summary>
        /// Defaults to true, so growers with every service off are left out unless the user clears
        /// the option.
        /// </summary>
        private bool _excludeGrowersWithNoServices = true;

        public ObservableCollection<int> CropYears { get; set; }

        public int SelectedCropYear
        {
            get => _selectedCropYear;
            set => SetProperty(ref _selectedCropYear, value);
        }

        public bool ExcludeGrowersWithNoServices
        {
            get => _excludeGrowersWithNoServices;
            set => SetProperty(ref _excludeGrowersWithNoServices, value);
        }

        public ObservableCollection<ExportServiceOption> ServiceOptions { get; set; } = new ObservableCollection<ExportServiceOption>();

        public ExportAdditionalFarmServicesWindow_ViewModel(MELLAREXServerConnection serverConnection, ObservableCollection<int> cropYears, int currentCropYear, IEnumerable<AdditionalFarmServiceDto> services)
        {
            _serverConnection = serverConnection;
            this.CropYears = cropYears;
            SelectedCropYear = currentCropYear;

            // Options come from the services passed in, all selected by default.
            foreach (var service in services)
            {
                ServiceOptions.Add(new ExportServiceOption
                {
                    AdditionalFarmServiceId = service.AdditionalFarmServiceId,
                    DisplayName = service.DisplayName,
                    IsSelected = true
                });
            }
        }

        public ICommand ExportCommand => new DelegateCommand(async () =>
        {
            try
            {
                // Collected into a set so that each service in the response is checked quickly
                // against the selection.
                var selectedServiceIds = ServiceOptions
                .Where(s => s.IsSelected)
                .Select(s => s.AdditionalFarmServiceId)
                .ToHashSet();

                // Stops before any server call when nothing is selected.
                if (selectedServiceIds.Count == 0)
                {
                    MessageBox.Show("Please select at least one service to export.", "No Services Selected", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }

                var getFarmAdditionalFarmServicesResponse = await GetAllFarmAdditionalFarmServicesByGrowerRequest.GetAllFarmAdditionalFarmServices(_serverConnection, SelectedCropYear);

                // Only services both selected and returned for the selected year become columns,
                // in the server's order; a selected service missing from that year's response is
                // dropped.
                var allServiceIds = getFarmAdditionalFarmServicesResponse.AdditionalFarmServices.Where(s => selectedServiceIds.Contains(s.AdditionalFarmServiceId)).ToList();

                var csv = new CRCSV();
                var headings = new List<string> { "Grower Name" };

                foreach (var service in allServiceIds)
                {
                    headings.Add(service.DisplayName);
                }

                // Headings and row cells both follow allServiceIds, keeping each Yes/No under its
                // service's column.
                csv.AddHeadings(headings);

                foreach (var grower in getFarmAdditionalFarmServicesResponse.GrowersWithAdditionalFarmServices)
                {
                    var rowValues = new List<bool>();

                    foreach (var service in allServiceIds)
                    {
                        var farmService = grower.AdditionalFarmServices.FirstOrDefault(x => x.AdditionalFarmServiceId == service.AdditionalFarmServiceId);
                        // A grower with no stored record for a service counts as No here; the
                        // default enabled flag that the main screen uses is not applied.
                        rowValues.Add(farmService != null && farmService.Enabled);
                    }

                    // A grower is written when the exclude option is off, or when at least one
                    // service is Yes; with the option on, a row of all No is skipped.
                    bool excludeThisGrower = true;

                    if (ExcludeGrowersWithNoServices == true)
                    {
                        if (rowValues.All(v => !v) == false)
                        {
                            excludeThisGrower = false;
                        }
                    }
                    else
                    {
                        excludeThisGrower = false;
                    }

                    if (excludeThisGrower == false)
                    {
                        var row = new List<string> { grower.CompanyName };

                        foreach (var value in rowValues)
                        {
                            row.Add(value ? "Yes" : "No");
                        }

                        csv.AddRow(row);
                    }
                }

                SaveFileDialog saveFileDialog = new SaveFileDialog
                {
                    Filter = "CSV files (*.csv)|*.csv",
                    DefaultExt = ".csv",
                    FileName = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), $"AdditionalFarmServices_{this.SelectedCropYear}.csv")
                };

                // Cancelling the save dialog leaves the export window open with nothing written; a
                // confirmed save writes the file and closes the window.
                if (saveFileDialog.ShowDialog() == true)
                {
                    csv.Save(saveFileDialog.FileName);
                    this.CloseParentWindow();
                }
            }
            catch (Exception ex)
            {
                // Shows the full exception text and then rethrows it.
                MessageBox.Show($"Could not export CSV file: {ex.ToString()}");
                throw;
            }
        });

        /// <summary>
        /// Closes the window without exporting.
        /// </summary>
        public ICommand CancelCommand => new DelegateCommand(this.CloseParentWindow);
    }
}
