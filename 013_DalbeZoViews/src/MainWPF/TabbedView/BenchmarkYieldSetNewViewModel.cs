/*
 * Backs the form for creating a benchmark yield set. The constructor sets the header text and
 * defaults both dates to the current time. SetApp stores the app and the save callback, fills the
 * region choices, and ends loading. Save sends a new set built from the form fields, and on
 * success awaits the callback and closes the tab. Cancel closes the tab without saving. Both
 * return at once while Loading is set.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Collections.ObjectModel;

using DalbeZo.Views.Admin.AdminYieldGoalGeneratorSetup;
using CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.BenchmarkYieldSets;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.ServerConnection.Admin.AdminYpp.AdminYppYieldGoalGenerator.SaveBenchmarkYieldSet;
using CropRecordsWPF;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [CropRecordsPCL.SRDITransient]
    public class BenchmarkYieldSetNewViewModel : ViewModelBase
    {
        private readonly MELLAREXServerConnection _serverConnection;

        public BenchmarkYieldSetNewViewModel(MELLAREXServerConnection serverConnection)
        {
            HeaderText = "Add Benchmark Yield Set";
            _serverConnection = serverConnection;

           // Default values for DateFrom and DateTo
            _dateFrom = DateTime.Now;
            _dateTo = DateTime.Now;
        }

        public void SetApp(                               
            CropRecordsApp app,
            Func<Task> onSave)
        {
            App = app;
            _onSave = onSave;

            // The field is written directly, so no change notification is raised. SelectedRegion
            // stays null until the user picks the single choice.
            _regions = new ObservableCollection<string>(){ "Canada" };

            FinishLoading();
        }

        /// <summary>
        /// Must be set by SetApp before Save runs, since Save awaits it.
        /// </summary>
        private Func<Task> _onSave;

        // Observable properties for the UI
        private string _description;
        public string Description
        {
            get => _description;
            set => SetProperty(ref _description, value);
        }

        private DateTime _dateFrom;
        public DateTime DateFrom
        {
            get => _dateFrom;
            set => SetProperty(ref _dateFrom, value);
        }

        private DateTime _dateTo;
        public DateTime DateTo
        {
            get => _dateTo;
            set => SetProperty(ref _dateTo, value);
        }

        private string _selectedRegion;
        public string SelectedRegion
        {
            get => _selectedRegion;
            set => SetProperty(ref _selectedRegion, value);
        }

        private bool _active;
        public bool Active
        {
            get => _active;
            set => SetProperty(ref _active, value);
        }

        private ObservableCollection<string> _regions;
        public ObservableCollection<string> Regions
        {
            get => _regions;
            set => SetProperty(ref _regions, value);
        }

        public override Type WPFViewType()
        {
            return typeof(BenchmarkYieldSetNewView);
        }

        /// <summary>
        /// This is an expression-bodied property, so each read creates a new command.
        /// </summary>
        public ICommand SaveCommand => new DelegateCommand(Save);
        private async Task Save()
        {
            if (Loading)
            {
                return;
            }

            try
            {
                Loading = true;
                // Unlike the edit screen, no set ID or prediction multiplier is filled in, so
                // those DTO members keep their defaults. Dates are sent as ticks.
                var saveDTO = new BenchmarkYieldSetDto()
                {
                    Active = _active,
                    DateFrom = _dateFrom.Ticks,
                    DateTo = _dateTo.Ticks,
                    Description = _description,
                    Region = _selectedRegion,
                };

                var updateResult = await AdminYppSaveBenchmarkYieldSetRequest.AdminYppSaveBenchmarkYieldSet(
                    _serverConnection,
                    saveDTO);
                // On failure the tab stays open with the form as entered and no message is shown.
                // The finally block resets Loading so Save can be retried.
                if (updateResult.Success)
                {
                    // Awaited before the tab closes, so the caller's refresh completes first.
                    await _onSave();
                    TabbedView.CloseTabCommand.Execute(this);
                }
            }
            finally
            {
                Loading = false;
            }
        }

        public ICommand CancelCommand => new DelegateCommand(Cancel);

        private void Cancel()
        {
            if (Loading)
            {
                return;
            }

            try
            {
                // Loading is set around the close so a save cannot start while the tab is closing.
                Loading = true;
                TabbedView.CloseTabCommand.Execute(this);
            }
            finally
            {
                Loading = false;
            }
        }
    }
}
