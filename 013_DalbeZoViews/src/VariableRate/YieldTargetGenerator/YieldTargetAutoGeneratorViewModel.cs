/*
 * Drives the yield target generator tab for one variable-rate prescription. SetApp stores the
 * prescription's crop planting and a callback, then loads the selectable benchmark yield sets from
 * the server. The generate command asks YieldGenerator for one target per zone, using the chosen
 * set and crop planting. It fills the row collection in zone order and sets the averages and
 * source details. The user can then scale every target by a percentage through the update command.
 * Accept passes the adjusted targets to the callback as a ten-slot array and closes the tab, while
 * Deny closes it without calling back.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.BenchmarkYieldSets;
using CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.Generator;
using CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.YieldGoalGenerator;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.ServerConnection.YieldPotentialProgram.GetBenchmarkYieldSet;
using CropRecordsWPF;


namespace DalbeZo.Views.VariableRate.YieldTargetGenerator
{
    [SRDITransient]
    public class YieldTargetAutoGeneratorViewModel : ViewModelBase
    {
        #region Member Variables
        private readonly MELLAREXServerConnection _serverConnection;
        private readonly YieldGenerator _yieldGenerator;

        private ObservableCollection<YieldTargetRowViewModel> _yieldTargetRowViewModels = new ObservableCollection<YieldTargetRowViewModel>();
        private ObservableCollection<IBenchmarkYieldSetProperties> _benchmarkYieldSets = new ObservableCollection<IBenchmarkYieldSetProperties>();

        /// <summary>
        /// Supplied by SetApp and called only from Accept, with the final adjusted targets.
        /// </summary>
        private Action<double[]> _updateYieldTargets;
        private ICropPlanting _cropPlanting;
        private IBenchmarkYieldSetProperties _selectedBenchmarkYieldSet;

        private string _benchmarkDataType;
        private string _errorMessage;
        private string _fieldFactor;
        private bool _hasError;
        private bool _isGenerated;
        private bool _isAdministrator;
        private double _targetAverage;
        private double _adjustedTargetAverage;
        private double _percentIncrease;

        private ICommand _acceptCommand;
        private ICommand _denyCommand;
        private ICommand _generateYieldTargetsCommand;
        private ICommand _updateTargetValuesCommand;
        #endregion

        #region Commands
        public ICommand AcceptCommand => _acceptCommand ?? (_acceptCommand = new DelegateCommand(Accept));
        public ICommand DenyCommand => _denyCommand ?? (_denyCommand = new DelegateCommand(Deny));
        public ICommand GenerateYieldTargetsCommand => _generateYieldTargetsCommand ?? (_generateYieldTargetsCommand = new DelegateCommand(async () => await GenerateYieldTarget()));
        public ICommand UpdateTargetValuesCommand => _updateTargetValuesCommand ?? (_updateTargetValuesCommand = new DelegateCommand(UpdateTargetValues));
        #endregion

        #region Properties
        public ObservableCollection<YieldTargetRowViewModel> YieldTargetRowViewModels { get => _yieldTargetRowViewModels; set => SetProperty(ref _yieldTargetRowViewModels, value); }
        public ObservableCollection<IBenchmarkYieldSetProperties> BenchmarkYieldSets { get => _benchmarkYieldSets; set => SetProperty(ref _benchmarkYieldSets, value); }
        public IBenchmarkYieldSetProperties SelectedBenchmarkYieldSet { get => _selectedBenchmarkYieldSet; set => SetProperty(ref _selectedBenchmarkYieldSet, value); }

        public string ErrorMessage { get => _errorMessage; set => SetProperty(ref _errorMessage, value); }
        public string FieldFactor { get => _fieldFactor; set => SetProperty(ref _fieldFactor, value); }
        public string BenchmarkDataType { get => _benchmarkDataType; set => SetProperty(ref _benchmarkDataType, value); }
        public bool HasError { get => _hasError; set => SetProperty(ref _hasError, value); }
        public bool IsGenerated { get => _isGenerated; set => SetProperty(ref _isGenerated, value); }
        public bool IsAdministrator { get => _isAdministrator; set => SetProperty(ref _isAdministrator, value); }
        public double TargetAverage { get => _targetAverage; set => SetProperty(ref _targetAverage, value); }
        public double AdjustedTargetAverage { get => _adjustedTargetAverage; set => SetProperty(ref _adjustedTargetAverage, value); }
      
        /// <summary>
        /// Text form of the percentage used by UpdateTargetValues. The getter shows at most two
        /// decimals, so 5 displays as "5" and 2.25 as "2.25". Input that double.TryParse rejects is
        /// ignored and the previous percentage stays. Changing it does not recompute targets by
        /// itself.
        /// </summary>
        public string PercentIncreaseString
        { 
            get => _percentIncrease.ToString("0.##");
            set
            {
                // Convert to double
                if (!double.TryParse(value, out var result)) return;
                SetProperty(ref _percentIncrease, result);
            } 
        }
        #endregion

        #region Constructor
        public YieldTargetAutoGeneratorViewModel(ClientDeviceUser clientDeviceUser)
        {
            _isAdministrator = clientDeviceUser.IsAdministrator;
            _serverConnection = clientDeviceUser.GetSRServerConnection();
            // The generator shares the server connection that is also used to load the benchmark
            // sets.
            _yieldGenerator = new YieldGenerator(_serverConnection);
        }

        public override Type WPFViewType()
        {
            return typeof(YieldTargetAutoGeneratorView);
        }

        /// <summary>
        /// Supplies the crop planting that GenerateYieldTarget needs, so it must complete before
        /// generation. If the server reports failure, the benchmark list is left unchanged and no
        /// error message is set.
        /// </summary>
        public async Task SetApp(CropRecordsApp app, VariableRatePrescription prescription, Action<double[]> updateYieldTargets)
        {
            App = app;
            HeaderText = "Yield Target Generator";
            
            // Set data from prescription
            _cropPlanting = prescription.CropPlanting;
            _updateYieldTargets = updateYieldTargets;

            #region Get benchmark Yield Sets
            BenchmarkYieldSetResultDto benchmarkYieldSetResultDto = await YppBenchmarkYieldSetRequest.YppGetValidBenchmarkYieldSets(_serverConnection);
            if (benchmarkYieldSetResultDto.Success)
            {
                foreach(var item in benchmarkYieldSetResultDto.BenchmarkYieldSets)
                {
                    // Items go into the existing observable collection, so the bound selector
                    // updates without the property being replaced.
                    _benchmarkYieldSets.Add(item);
                }
            }
            #endregion
        }
        #endregion

        #region Commands
        /// <summary>
        /// Generate Yield Target
        /// </summary>
        private async Task GenerateYieldTarget()
        {
            // Without a selected benchmark set, IsValid sets the error message and nothing is
            // generated; the previous rows remain.
            if(!IsValid()) return;
            
            // Rows are cleared before the request, so a failed generation leaves the list empty.
            _yieldTargetRowViewModels.Clear();
            var yieldTargetResult = await _yieldGenerator.GetYieldTargets(_selectedBenchmarkYieldSet, _cropPlanting);
            if(yieldTargetResult.HasError())
            {
                UpdateErrorMessage(true, yieldTargetResult.ErrorMessage);            
            }else
            {
                // Ordering by zone makes Accept write the targets into the array in zone order.
                // Each new row starts with its adjusted target equal to its rounded target.
                foreach(var target in yieldTargetResult.YieldTargets.OrderBy(x => x.Zone))
                {
                    _yieldTargetRowViewModels.Add(new YieldTargetRowViewModel(target.Zone, target.Target, target.Distribution, target.Max));
                }
                
                UpdateErrorMessage(false, "");
                TargetAverage = CalculateAverageTarget();
                AdjustedTargetAverage = CalculateAverageAdjustedTarget();
                // Default data has no field factor, so "N/A" is shown. Otherwise the factor is
                // rounded to two places with a period as the decimal separator, so 1.236 becomes
                // "1.24".
                FieldFactor = yieldTargetResult.DefaultData ? "N/A" : Math.Round(yieldTargetResult.FieldFactor, 2).ToString(System.Globalization.CultureInfo.InvariantCulture);
                BenchmarkDataType = yieldTargetResult.DefaultData ? "Default Benchmarks" : "Historical";                    
            }
            // IsGenerated becomes true whether the request succeeded or failed.
            IsGenerated = true;
        }

        /// <summary>
        /// Scales each target by the entered percentage and rounds half to even. Example: target
        /// 180 with 5 gives 180 × 1.05 = 189; with 0 every adjusted target returns to its target.
        /// </summary>
        private void UpdateTargetValues()
        {
            // If there are no yield targets, return
            if(_yieldTargetRowViewModels.Count == 0) return;
            
            foreach(var target in _yieldTargetRowViewModels)
            {
                target.AdjustedTarget = Math.Round(target.Target * (1 + _percentIncrease / 100));
            }
            TargetAverage = CalculateAverageTarget();
            AdjustedTargetAverage = CalculateAverageAdjustedTarget();
        }
        
          
        /// <summary>
        /// Calculate the average of current target
        /// </summary>
        private double CalculateAverageTarget()
        {
            if(_yieldTargetRowViewModels.Count == 0) return 0;
            // Sum of each target times its distribution, divided by 10 and rounded. Example: rows
            // (200, 60) and (150, 40) give (12000 + 6000) / 10 = 1800.
            return Math.Round(_yieldTargetRowViewModels.Sum(target => target.Target * target.Distribution) / 10);
        }

        private double CalculateAverageAdjustedTarget()
        {
            if(_yieldTargetRowViewModels.Count == 0) return 0;
            // Same weighting as CalculateAverageTarget, applied to the adjusted targets.
            return Math.Round(_yieldTargetRowViewModels.Sum(target => target.AdjustedTarget * target.Distribution) / 10);
        }
        #endregion

        #region Validation Method
        private bool IsValid()
        {
            //Check if Benchmark Yield Sets is selected
            if(_selectedBenchmarkYieldSet == null)
            {
                UpdateErrorMessage(true, "Please select a Benchmark Yield Set.");
            }else
            {
                UpdateErrorMessage(false, "");
            }
            // HasError was just set above, so this returns true exactly when a benchmark set is
            // selected.
            return !HasError;
        }
        
        private void UpdateErrorMessage(bool hasError, string errorMessage)
        {
            HasError = hasError;
            ErrorMessage = errorMessage;
        }
        #endregion

        #region Menu Functions
        private void Deny()
        {
            // Closes this tab without invoking the callback, so no targets are passed back.
            TabbedView.CloseTabCommand.Execute(this);
        }

        private void Accept()
        {
            // Convert yield targets to array of doubles
            var yieldTargets = new double[10];
            // Slots after the last row stay 0; for example, six zones fill indexes 0 to 5 and
            // leave 6 to 9 at 0.
            for(int i = 0; i < _yieldTargetRowViewModels.Count; i++)
            {
                yieldTargets[i] = _yieldTargetRowViewModels[i].AdjustedTarget;
            }
            // The callback runs before the tab closes.
            _updateYieldTargets(yieldTargets);
            TabbedView.CloseTabCommand.Execute(this);
        }
        #endregion
    }
}
