/*
 * Backs a company-wide soil sampling statistics screen. The constructor loads the season list.
 * Once SetApp supplies the company and season, the class asks the server for that season's totals
 * and per-farm rows, then fills the counter properties and the Farms collection. Picking another
 * season through the Season property runs that request again. The rows can be re-sorted by column
 * header, saved to CSV through a save dialog, or used to open three related statistics tabs.
 * Export and the navigation commands read the _company field that SetApp sets, so SetApp has to
 * run before any of them.
 */
using DalbeZo.Views;
using DalbeZo.Views.MainWPF.TabbedView;
using DalbeZo.Views.SoilSampling.SoilSamplingLogisticsScreen;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using NodaTime;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using RenraTec.CSV;

namespace DalbeZo.Views.SoilSampling.CompanySoilSamplingStatsScreen
{
	[SRDITransient]
    public class CompanySoilSamplingStats_View_ViewModel : ViewModelBase
    {
		/// <summary>
		/// The three injected navigators are used only by the navigation commands. Each one is
		/// handed the base class's TabbedView together with the stored company and season.
		/// </summary>
		private readonly BusinessRegionStatisticsView_TabNavigator _businessRegionStatisticsViewTabNavigator;
		private readonly SampledByStatisticsView_TabNavigator _sampledByStatisticsViewTabNavigator;
		private readonly SoilSamplingResponsibilities_TabNavigator _soilSamplingResponsibilitiesTabNavigator;

		public override Type WPFViewType()
        {
            return typeof(CompanySoilSamplingStats_View);
        }

		public string CompanyName => _companyName;

		public BindingList<string> Seasons { get; set; } = new BindingList<string>();

		/// <summary>
		/// Setting the season through this property, for example from the season picker, starts a
		/// fresh server fetch at once. SetApp and GetSeasons write _season directly, so they do not
		/// trigger a fetch.
		/// </summary>
		public string Season
		{
			get { return _season; }
			set
			{
				_season = value;
				RaisePropertyChanged(nameof(Season));
				GetCompanySoilSamplingStats();
			}
		}

		public ObservableCollection<CompanySoilSamplingStats_Farm_ViewModel> Farms { get; set; } = new ObservableCollection<CompanySoilSamplingStats_Farm_ViewModel>();

		/// <summary>
		/// The counters are strings so they can show "loading..." until the server answers. Each
		/// fetch resets NumSoilTested, NumReady and NumRemaining to this text but not
		/// TotalSoilTests, so the previous total stays visible while a reload runs.
		/// </summary>
		private string _numSoilTested = "loading...";

		public string NumSoilTested
		{
			get => _numSoilTested;
			set
			{
				_numSoilTested = value;
				RaisePropertyChanged(nameof(NumSoilTested));
			}
		}

		private string _numRemaining = "loading...";

		public string NumRemaining
		{
			get => _numRemaining;
			set
			{
				_numRemaining = value;
				RaisePropertyChanged(nameof(NumRemaining));
			}
		}

		private string _numReady = "loading...";

		public string NumReady
		{
			get => _numReady;
			set
			{
				_numReady = value;
				RaisePropertyChanged(nameof(NumReady));
			}
		}

		private string _totalSoilTests = "loading...";

		public string TotalSoilTests
		{
			get => _totalSoilTests;
			set
			{
				_totalSoilTests = value;
				RaisePropertyChanged(nameof(TotalSoilTests));
			}
		}

		/// <summary>
		/// GetSeasons runs here, so Seasons and _season are filled before SetApp is called. SetApp
		/// later overwrites _season with the caller's season without raising another fetch from the
		/// setter.
		/// </summary>
		public CompanySoilSamplingStats_View_ViewModel(
            ClientDeviceUser clientDeviceUser,
            MELLAREXServerConnection serverConnection,
			BusinessRegionStatisticsView_TabNavigator businessRegionStatisticsViewTabNavigator,
			SampledByStatisticsView_TabNavigator sampledByStatisticsViewTabNavigator,
			SoilSamplingResponsibilities_TabNavigator soilSamplingResponsibilitiesTabNavigator)
        {
			_businessRegionStatisticsViewTabNavigator = businessRegionStatisticsViewTabNavigator;
			_sampledByStatisticsViewTabNavigator = sampledByStatisticsViewTabNavigator;
			_soilSamplingResponsibilitiesTabNavigator = soilSamplingResponsibilitiesTabNavigator;
			_clientDeviceUser = clientDeviceUser;
            _serverConnection = serverConnection;

			GetSeasons();
		}

		/// <summary>
		/// Starts as the farm column, so the first click on the Farm header counts as a repeat. It
		/// therefore flips the order to descending instead of ascending.
		/// </summary>
		private string _currentColumnToSortBy = FarmColumn;

		private string _companyName = "";

		private string _season = "";

        #region Server Sync_Get

        private CropRecordsClientDB.Company _company;
        private MELLAREXServerConnection _serverConnection;
        private ClientDeviceUser _clientDeviceUser;

        /// <summary>
        /// Copies the company name and season into their backing fields and raises change
        /// notifications for both, because the fields are written directly. It then starts the
        /// stats fetch. The company must not be null, since its name is read straight away.
        /// </summary>
        public void SetApp(CropRecordsApp app, Company company, string season)
        {
            App = app;
            _company = company;

            _companyName = _company.CompanyName;
            _season = season;

			RaisePropertyChanged(nameof(CompanyName));
			RaisePropertyChanged(nameof(Season));
			HeaderText = "Soil Sampling Stats";

            GetCompanySoilSamplingStats();
        }
        #endregion

        #region Exports

        /// <summary>
        /// A new command object is built each time the property is read. The suggested file name
        /// uses the company's sync directory name, or the company name with special characters
        /// removed when that is null or empty, followed by a yyyyMMdd_HHmmss timestamp. Export runs
        /// only when ShowDialog returns true; a cancel returns false or null.
        /// </summary>
        public ICommand ExportCSVCommand => new DelegateCommand(() =>
        {
            var fileDialog = new Microsoft.Win32.SaveFileDialog();
            DateTime dt = DateTime.Now;
            string directoryName = !String.IsNullOrEmpty(_company.FileSyncDirectoryName) ?
                _company.FileSyncDirectoryName :
                CropRecordsPCL.Helper.String_Helper.RemoveSpecialCharacters(_company.CompanyName);
            fileDialog.FileName = $"SoilSamplingStatsForAllFarms_{directoryName}_{dt:yyyyMMdd_HHmmss}.csv";

            bool? result = fileDialog.ShowDialog();
            if (result == true)
            {
                Export(fileDialog.FileName);
            }
        });

        /// <summary>
        /// Rows follow the current order of Farms, so any column sort carries into the file. Each
        /// row's values must stay in the same order as the headers. The Remaining column writes the
        /// string property RemainingToBeSampled2, and the Ready column writes ReadyToBeSampled.
        /// </summary>
        public void Export(string filePath)
        {
            var CSV = new CRCSV();

            List<string> headers = new List<string>();
            headers.Add(FarmColumn);
            headers.Add(TownColumn);
            headers.Add(StateColumn);
            headers.Add("Country");
            headers.Add(SoilTestedColumn);
            headers.Add(RemainingColumn);
            headers.Add("Ready");
            headers.Add(TotalColumn);
            headers.Add(PriorityColumn);
            headers.Add(MultipleDepthsColumn);
            headers.Add(BusinessRegionColumn);
            headers.Add(AssignedSamplerColumn);

            CSV.AddHeadings(headers);

            foreach (var farmData in Farms)
            {
                List<string> values = new List<string>()
                {
                    farmData.FarmName,
                    farmData.Town,
                    farmData.State,
                    farmData.Country,
                    farmData.FieldsSampled.ToString(),
                    farmData.RemainingToBeSampled2,
                    farmData.ReadyToBeSampled.ToString(),
                    farmData.FieldsToBeSampled.ToString(),
                    farmData.PriorityCount.ToString(),
                    farmData.MultiDepthCount.ToString(),
                    farmData.BusinessRegion,
                    farmData.AssignedSampler
                };
                CSV.AddRow(values);
            }

            CSV.Save(filePath);
        }
        #endregion

        #region Navigation

        public ICommand SamplerStatisticsCommand => new DelegateCommand(() =>
		{
			_sampledByStatisticsViewTabNavigator.DisplaySampledByStatisticsView(TabbedView, _company, _season);
		});

		public ICommand BusinessRegionStatisticsCommand => new DelegateCommand(() =>
		{
			_businessRegionStatisticsViewTabNavigator.DisplayBusinessRegionStatisticsView(TabbedView, _company, _season);
		});

		public ICommand SoilSamplingResponsibilitiesCommand => new DelegateCommand(() =>
		{
			_soilSamplingResponsibilitiesTabNavigator.DisplayCompanySoilSamplingResponsibilitiesView(TabbedView, _company, _season);
		});
		#endregion Navigation

		#region Seasons

		/// <summary>
		/// SetSeasonData receives the Seasons list and _season by reference; previousSeason is a
		/// local whose result is not kept. Season's change event is raised by hand because the
		/// field was written without going through the setter.
		/// </summary>
		private void GetSeasons()
		{
			string previousSeason = string.Empty;
			ViewModelHelpers.SetSeasonData(Seasons, ref _season, ref previousSeason);
			RaisePropertyChanged(nameof(Season));
		}

		#endregion Seasons

        #region Company Soil Sampling Stats

        /// <summary>
        /// The request runs on the thread pool. The continuation is scheduled on the
        /// synchronization context that was current at the call, which is the UI thread when called
        /// from the view, so bound properties and Farms change there. A faulted task or an error
        /// result leaves result null or flagged, and the counters then stay at "loading...".
        /// </summary>
        private void GetCompanySoilSamplingStats()
        {
            // Show loading text
            NumSoilTested = "loading...";
            NumReady = "loading...";
            NumRemaining = "loading...";
            // Declared outside the task so the lambda can assign it and the continuation can read
            // it afterwards.
            GetCompanySoilTestStats2ResultDTO result = null;
            Task.Run(async () =>
            {
                result = await GetCompanySoilTestStats2Request.GetCompanySoilTestStats2(this._serverConnection, _season);
            }).ContinueWith(t =>
            {
                if (result == null || result.Errors)
                    return;
                NumSoilTested = result.NumSoilTested.ToString();
                NumReady = result.NumReady.ToString();
                // Remaining is derived here, not read from the server. For example, 120 to test
                // with 45 tested gives "75".
                NumRemaining = (result.NumToSoilTest - result.NumSoilTested).ToString();
                TotalSoilTests = result.NumToSoilTest.ToString();
                // The old rows are cleared, then one row view model is built per farm in the
                // result. Each row gets the same App, company, season and user, plus its own farm
                // record.
                ViewModelBase_Manager.ClearObservableCollection(Farms);
                foreach (var farm in result.Farms)
                {
                    CompanySoilSamplingStats_Farm_ViewModel farmViewModel = new CompanySoilSamplingStats_Farm_ViewModel();
                    farmViewModel.SetApp(App, _company, _season, _clientDeviceUser, farm);
                    Farms.Add(farmViewModel);
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }
        #endregion Company Soil Sampling Stats

        #region Column sorting

        /// <summary>
        /// These names serve both as the CSV headings and as the strings the view's headers pass to
        /// ColumnSortCommand. GetSortedFarms matches against them exactly after trimming.
        /// </summary>
        public const string StatusColumn = "Status";
		public const string FarmColumn = "Farm";
		public const string TownColumn = "Town";
		public const string StateColumn = "State";
		public const string SoilTestedColumn = "Soil Tested";
		public const string ReadyToGTColumn = "Ready To GT";
		public const string RemainingColumn = "Remaining";
		public const string TotalColumn = "Total";
		public const string PriorityColumn = "Priority";
		public const string MultipleDepthsColumn = "Multiple Depths";
		public const string BusinessRegionColumn = "Business Region";
		public const string AssignedSamplerColumn = "Assigned Sampler";
		public const string ConsultantColumn = "Consultant 1";

        public ICommand ColumnSortCommand => new RelayCommand<string>(OnColumnSort);

        /// <summary>
        /// Surrounding whitespace is trimmed from the header name. A null or empty name is ignored,
        /// and the task returned is always already complete.
        /// </summary>
        private Task OnColumnSort(string columnName)
        {
            if (!string.IsNullOrEmpty(columnName))
                SortColumns(columnName.Trim());
            return Task.CompletedTask;
        }

        private bool _sortByDescending = false;

        /// <summary>
        /// Clicking the same column again flips the direction; a new column always starts
        /// ascending. Unless the farm column itself is sorted, ties are broken by farm name
        /// ascending. The current column is recorded last, so the next click compares against this
        /// one.
        /// </summary>
        private void SortColumns(string column)
        {
            if (string.IsNullOrEmpty(column))
                return;
            if (column == _currentColumnToSortBy)
                _sortByDescending = !_sortByDescending;
            else
                _sortByDescending = false;
            // This copies the rows first, because the OrderBy chain is lazy and is only enumerated
            // after Farms is cleared. Sorting Farms itself would then yield nothing. Re-adding the
            // rows into the same collection keeps the existing binding.
            var list = Farms.ToList();
            var listToBeSorted = GetSortedFarms(column);
            var data = _sortByDescending ? list.OrderByDescending(listToBeSorted) :
                                list.OrderBy(listToBeSorted);
            data = column == FarmColumn ? data : data.ThenBy(f => f.FarmName);
            ViewModelBase_Manager.ClearObservableCollection(Farms);
            foreach (var item in data)
            {
                Farms.Add(item);
            }
            _currentColumnToSortBy = column;
        }

        /// <summary>
        /// Returns a key selector boxed as object. LINQ therefore compares keys with the default
        /// comparer through each value's runtime IComparable, and null keys sort first when
        /// ascending. Any name not listed falls back to farm name.
        /// </summary>
        private Func<CompanySoilSamplingStats_Farm_ViewModel, object> GetSortedFarms(string sortColumn)
        {
			Func<CompanySoilSamplingStats_Farm_ViewModel, object> listToBeSorted;
            switch (sortColumn)
            {
                case var name when name == StatusColumn:
					listToBeSorted = f => f.FarmStatus;
                    break;
                case var name when name == FarmColumn:
					listToBeSorted = f => f.FarmName;
					break;
				case var name when name == TownColumn:
					listToBeSorted = f => f.Town;
					break;
                case var name when name == StateColumn:
					listToBeSorted = f => f.State;
					break;
                case var name when name == SoilTestedColumn:
					listToBeSorted = f => f.FieldsSampled;
					break;
                case var name when name == ReadyToGTColumn:
					listToBeSorted = f => f.ReadyToGroundTruth;
					break;
                case var name when name == RemainingColumn:
					listToBeSorted = f => f.RemainingToBeSampled;
					break;
                case var name when name == TotalColumn:
					listToBeSorted = f => f.FieldsToBeSampled;
					break;
                case var name when name == PriorityColumn:
					listToBeSorted = f => f.PriorityCount;
					break;
                case var name when name == MultipleDepthsColumn:
					listToBeSorted = f => f.MultiDepthCount;
					break;
                case var name when name == BusinessRegionColumn:
					listToBeSorted = f => f.BusinessRegion;
					break;
                case var name when name == AssignedSamplerColumn:
					listToBeSorted = f => f.AssignedSampler;
					break;
                case var name when name == ConsultantColumn:
					listToBeSorted = f => f.ConsultantContact;
					break;
                default:
					listToBeSorted = f => f.FarmName;
					break;
            }
            return listToBeSorted;
		}
        #endregion Column Sorting
        #region Disposable

		/// <summary>
		/// The farm rows are cleared before the base class disposes.
		/// </summary>
		public override void Dispose()
		{
			ViewModelBase_Manager.ClearObservableCollection(Farms);

			base.Dispose();
		}

		#endregion Disposable
	}
}
