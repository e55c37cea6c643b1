/*
 * Backs the edit screen for an existing benchmark yield set. SetApp copies the set's fields into
 * backing fields and fixes the region choices. It then fetches the set's benchmark yields from the
 * server into row view models and ends loading. Save sends only the set's own fields back under
 * the stored set ID. On success it awaits the caller's callback and closes the tab. Cancel just
 * closes the tab. Both Save and Cancel return at once while the Loading flag is set.
 */
using DalbeZo;
using DalbeZo.Views.Admin.AdminYieldGoalGeneratorSetup;
using CropRecordsWPF;
using CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.BenchmarkYield;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.BenchmarkYieldSets;
using CropRecordsPCL.ServerConnection.Admin.AdminYpp.AdminYppYieldGoalGenerator.GetAllBenchmarkYields;
using CropRecordsPCL.ServerConnection.Admin.AdminYpp.AdminYppYieldGoalGenerator.SaveBenchmarkYieldSet;

using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [CropRecordsPCL.SRDITransient]
    public class BenchmarkYieldSetEditViewModel : ViewModelBase
    {
        /// <summary>
        /// Used for both the fetch in SetApp and the save.
        /// </summary>
        private MELLAREXServerConnection _serverConnection;

        public BenchmarkYieldSetEditViewModel(
            MELLAREXServerConnection serverConnection)
        {
            _serverConnection = serverConnection;

            // Both collections exist from construction, so a binding never sees null. SetApp later
            // replaces the region list.
            _regions = new ObservableCollection<string>();
            _benchmarkYieldViewModels = new ObservableCollection<BenchmarkYieldRowViewModel>();
        }


        /// <summary>
        /// Not exposed to the view. Save sends it back so the server updates this set rather than
        /// creating another.
        /// </summary>
        private Guid _benchmarkYieldSetId;


        private bool _active;
        public bool Active
        {
            get => _active;
            set => SetProperty(ref _active, value);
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

        private string _description;
        public string Description
        {
            get => _description;
            set => SetProperty(ref _description, value);
        }

        private double _predictionMultiplier;
        public double PredictionMultiplier
        {
            get => _predictionMultiplier;
            set => SetProperty(ref _predictionMultiplier, value);
        }

        private string _region;
        public string Region
        {
            get => _region;
            set => SetProperty(ref _region, value);
        }

        private ObservableCollection<BenchmarkYieldRowViewModel> _benchmarkYieldViewModels;
        public ObservableCollection<BenchmarkYieldRowViewModel> BenchmarkYieldViewModels
        {
            get => _benchmarkYieldViewModels;
            set => SetProperty(ref _benchmarkYieldViewModels, value);
        }

        private ObservableCollection<string> _regions;
        public ObservableCollection<string> Regions
        {
            get => _regions;
            set => SetProperty(ref _regions, value);
        }

        public override Type WPFViewType()
        {
            return typeof(BenchmarkYieldSetEditView);
        }

        public async Task SetApp(
            CropRecordsApp app,
            IBenchmarkYieldSetProperties benchmarkYieldSetProperties,
            Func<Task> onSave)
        {
            App = app;
            // These are backing-field writes, so no property change notifications are raised for
            // the loaded values.
            _benchmarkYieldSetId = benchmarkYieldSetProperties.BenchmarkYieldSetId;
            _description = benchmarkYieldSetProperties.Description;
            _region = benchmarkYieldSetProperties.Region;
            _active = benchmarkYieldSetProperties.Active;
            // The dates arrive as tick counts and are rebuilt here with an unspecified
            // DateTimeKind. Save converts them back with Ticks, so an unedited date round-trips to
            // the same number.
            _dateFrom = new DateTime(benchmarkYieldSetProperties.DateFrom);
            _dateTo = new DateTime(benchmarkYieldSetProperties.DateTo);
            // This replaces the collection made in the constructor without a notification. The
            // only choice is the single entry added here.
            _regions = new ObservableCollection<string>() { "Canada" };
            _predictionMultiplier = benchmarkYieldSetProperties.PredictionMultiplier;
            _onSave = onSave;

            // Rows come from the server by set ID. They are shown but never sent back by Save.
            var result = await AdminYppGetBenchmarkYieldRequest
                .AdminYppGetBenchBenchmarkYields(
                _serverConnection,
                benchmarkYieldSetProperties.BenchmarkYieldSetId);
            // On a null or failed result the grid stays empty with no message, and loading still
            // finishes below.
            if (result != null && result.Success == true)
            {
                foreach (var benchmarkYield in result.BenchmarkYields)
                {
                    // Rows are added to the existing observable collection, so a bound grid picks
                    // up each one.
                    _benchmarkYieldViewModels.Add(new BenchmarkYieldRowViewModel(
                                benchmarkYield.BenchmarkYield,
                                benchmarkYield.BenchmarkYieldZones));
                }
            }
            FinishLoading();
        }

        private ICommand _saveCommand;
        public ICommand SaveCommand
        {
            get
            {
                // _saveCommand is never assigned, so every read of this property returns a new
                // command wrapping Save.
                return _saveCommand ?? new DelegateCommand(async () => { await Save(); });
            }
        }

        private async Task Save()
        {
            // While SetApp is still loading or a save is in flight, further clicks do nothing.
            if (Loading)
            {
                return;
            }

            try
            {
                Loading = true;
                // The DTO carries only the set's own fields and its ID. Dates go as ticks, the
                // 100-nanosecond units DateTime counts from year 1. The rows in
                // BenchmarkYieldViewModels are not included.
                var updateResultDto = await AdminYppSaveBenchmarkYieldSetRequest.AdminYppSaveBenchmarkYieldSet(
                    _serverConnection,
                    new BenchmarkYieldSetDto()
                    {
                        BenchmarkYieldSetId = _benchmarkYieldSetId,
                        Active = _active,
                        DateFrom = _dateFrom.Ticks,
                        DateTo = _dateTo.Ticks,
                        Description = _description,
                        Region = _region,
                        PredictionMultiplier = _predictionMultiplier
                    });
                // On failure the tab stays open with the edits and nothing is reported. The
                // finally block clears Loading so the user can try again.
                if (updateResultDto.Success)
                {
                    // The callback is awaited before the tab closes, so the caller's work finishes
                    // first. If the callback throws, the tab stays open and Loading is still
                    // reset.
                    await _onSave();
                    TabbedView.CloseTabCommand.Execute(this);
                }
            }
            finally
            {
                Loading = false;
            }
        }

        private ICommand _cancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                return _cancelCommand ?? new DelegateCommand(() => { Cancel(); });
            }
        }

        private void Cancel()
        {
            if (Loading)
            {
                return;
            }

            try
            {
                Loading = true;
                // Loading is set only around the close call, which blocks a save from starting
                // during it.
                TabbedView.CloseTabCommand.Execute(this);
            }
            finally
            {
                Loading = false;
            }
        }

        /// <summary>
        /// Set by SetApp, which must therefore run before Save.
        /// </summary>
        private Func<Task> _onSave;

    }
}
