/*
 * Backs an administrator screen that loads ElnoRex entries from the server, splits them into
 * active and archived lists, filters them by owning company and opens other tabs for one or all of
 * them. SetApp must be called first: it fills the month names, loads the company list, loads the
 * entries, then wires the company search and the edit flyout to that data. Rows are kept in name
 * order, letters first and then the first number compared numerically, both on a full load and
 * when ToggleArchived moves a row between the two collections. DisplayedElnoRexRowViewModels is
 * the view the screen binds to. It is the default view of one of the two collections with
 * FilterCompanies attached, and the ShowActiveElnoRexs toggle swaps which collection it comes
 * from. Commands pass row names, or the list of active names, to the tab navigators, and
 * AddElnoRexsCommand asks the server for new entries and then reloads the list.
 */
using DalbeZo.Views.Admin.ElnoRexAdmin;
using DalbeZo.Views.MainWPF.TabbedView;
using DalbeZo.Views.ElnoRex;
using DalbeZo.Views.ElnoRex.ElnoRexSearchCompanies;
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.ServerConnection.ElnoRex;
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using DynamicData;
using Microsoft.Extensions.DependencyInjection;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Numerics;
using System.Text.RegularExpressions;
using System.Windows.Data;

namespace DalbeZo.Views.ElnoRex.ElnoRexConnect
{
    [CropRecordsPCL.SRDITransient]
    public class ElnoRexConnectViewModel : ViewModelBase
    {
        // Pass through
        private readonly ClientDeviceUser erc;
        /// <summary>
        /// erd is the server connection passed to every request helper in this class and to the
        /// edit flyout; the navigator fields back the commands that open other tabs, and erc is
        /// passed on to the farm field list.
        /// </summary>
        private readonly CropRecordsPCL.ServerConnection.MELLAREXServerConnection erd;
        private readonly ElnoRexDebug_TabNavigator ere;
        private readonly ElnoRexImageExport_TabNavigator erf;
        private readonly ElnoRexCompleteOperations_TabNavigator erg;
        private readonly ElnoRexDiagnostics_TabNavigator erh;
        private readonly ElnoRexFarmFieldListTabNavigator eri;
        private readonly ElnoRexImageTroubleshooting_TabNavigator erj;
        private readonly ElnoRexWorkerStatus_TabNavigator erk;
        // View Variables
        private bool _isLoading = false;
        private bool _isAdministratorMode;
        /// <summary>
        /// Starts true, so the first view shown is the active list; flipping it swaps
        /// DisplayedElnoRexRowViewModels through UpdateCombinedCollection.
        /// </summary>
        private bool _showActiveElnoRexs = true;
        /// <summary>
        /// Defaults to 0, which AddElnoRexsCommand treats as nothing to add, until a value is
        /// picked from NumberOfElnoRexsToAdd.
        /// </summary>
        private int _quantityToAdd;

        // Elnorexs Data
        private List<string> _elnoRexNames = [];
        /// <summary>
        /// Month names of the current culture, set in SetApp. Row months are stored as these
        /// strings and turned back into numbers by their position, so the order of this list must
        /// stay as built.
        /// </summary>
        private ObservableCollection<string> _months;

        // Companies Data
        private ObservableDictionary<Guid, CompanySummary> _filteredCompanies = [];
        /// <summary>
        /// After GetElnoRexs each row sits in exactly one of these two collections, and a
        /// successful ToggleArchived moves it from one to the other.
        /// </summary>
        private ObservableCollection<ElnoRexRowViewModel> _elnoRexRowViewModels = [];
        private ObservableCollection<ElnoRexRowViewModel> _archivedElnoRexRowViewModels = [];
        /// <summary>
        /// The choices offered for QuantityToAdd.
        /// </summary>
        private ObservableCollection<int> _numberOfElnoRexsToAdd = [1, 2, 3, 4, 5, 6, 7, 8, 9, 10];
        private ICollectionView _filteredElnoRexRowViewModels;
        private ICollectionView _filteredArchivedElnoRexRowViewModels;
        /// <summary>
        /// FilterCompanies reads SearchText and SelectedCompany from this search, and SetApp feeds
        /// it the owners found in the entry list.
        /// </summary>
        private ElnoRexSearchCompaniesViewModel _companySearch = new();
        public ElnoRexSearchCompaniesViewModel CompanySearch => _companySearch;
        private CompanySummary _selectedCompany;
        private string _searchText;
        /// <summary>
        /// This field and _companiesDict come from the full company list in GetCompanies, unlike
        /// _filteredCompanies, which holds only the companies that own an entry.
        /// </summary>
        private ObservableCollection<CompanySummary> _companiesFullCollection;
        private ObservableDictionary<Guid, CompanySummary> _companiesDict;
        /// <summary>
        /// Set by GetElnoRexs to the active list's view and by UpdateCombinedCollection to
        /// whichever list the toggle selects.
        /// </summary>
        private ICollectionView _displayedElnoRexRowViewModels;

        /// <summary>
        /// Only stores its dependencies, so no server call happens until SetApp. The edit flyout
        /// model is resolved here, and GetRequiredService throws if that type is not registered.
        /// </summary>
        public ElnoRexConnectViewModel(
            ClientDeviceUser clientDeviceUser,
            CropRecordsPCL.ServerConnection.MELLAREXServerConnection serverConnection,
            IServiceProvider serviceProvider,
            ElnoRexDebug_TabNavigator elnoRexDebugTabNavigator,
            ElnoRexImageExport_TabNavigator elnoRexImageExportTabNavigator,
            ElnoRexCompleteOperations_TabNavigator elnoRexCompleteOperationsTabNavigator,
            ElnoRexDiagnostics_TabNavigator elnoRexDiagnosticsTabNavigator,
            ElnoRexFarmFieldListTabNavigator elnoRexFarmFieldListTabNavigator,
            ElnoRexImageTroubleshooting_TabNavigator elnoRexImageTroubleshootingTabNavigator,
            ElnoRexWorkerStatus_TabNavigator elnoRexWorkerStatusTabNavigator)
        {
            // Pass through
            this.erc = clientDeviceUser;
            this.erd = serverConnection;
            this.ere = elnoRexDebugTabNavigator;
            this.erf = elnoRexImageExportTabNavigator;
            this.erg = elnoRexCompleteOperationsTabNavigator;
            this.erh = elnoRexDiagnosticsTabNavigator;
            this.eri = elnoRexFarmFieldListTabNavigator;
            this.erj = elnoRexImageTroubleshootingTabNavigator;
            this.erk = elnoRexWorkerStatusTabNavigator;

            EditElnoRexFlyout = serviceProvider.GetRequiredService<EditElnoRexFlyoutViewModel>();
        }
        public EditElnoRexFlyoutViewModel EditElnoRexFlyout { get; set; }

        public bool IsLoading
        {
            get { return _isLoading; }
            set
            {
                SetProperty(ref _isLoading, value);
            }
        }
        public bool IsAdministratorMode
        {
            get { return _isAdministratorMode; }
            set
            {
                SetProperty(ref _isAdministratorMode, value);
            }
        }

        public bool ShowActiveElnoRexs
        {
            get => _showActiveElnoRexs;
            set
            {
                // SetProperty's result gates the rebuild, so assigning the current value again
                // does not recreate the view.
                if (SetProperty(ref _showActiveElnoRexs, value))
                {
                    UpdateCombinedCollection();
                }
            }
        }
        public int QuantityToAdd
        {
            get => _quantityToAdd;
            set
            {
                SetProperty(ref _quantityToAdd, value);
            }
        }

        public ObservableCollection<string> Months
        {
            get { return _months; }
            set
            {
                SetProperty(ref _months, value);
            }
        }
        public ObservableDictionary<Guid, CompanySummary> FilteredCompanies
        {
            get { return _filteredCompanies; }
            set
            {
                SetProperty(ref _filteredCompanies, value);
            }
        }
        public ObservableCollection<ElnoRexRowViewModel> ElnoRexRowViewModels
        {
            get { return _elnoRexRowViewModels; }
            set
            {
                SetProperty(ref _elnoRexRowViewModels, value);
            }
        }
        public ObservableCollection<ElnoRexRowViewModel> ArchivedElnoRexRowViewModels
        {
            get { return _archivedElnoRexRowViewModels; }
            set
            {
                SetProperty(ref _archivedElnoRexRowViewModels, value);
            }
        }
        public ObservableCollection<int> NumberOfElnoRexsToAdd
        {
            get { return _numberOfElnoRexsToAdd; }
            set
            {
                SetProperty(ref _numberOfElnoRexsToAdd, value);
            }
        }
        public ICollectionView FilteredElnoRexRowViewModels
        {
            get { return _filteredElnoRexRowViewModels; }
            set
            {
                SetProperty(ref _filteredElnoRexRowViewModels, value);
            }
        }
        public ICollectionView DisplayedElnoRexRowViewModels
        {
            get { return _displayedElnoRexRowViewModels; }
            set
            {
                SetProperty(ref _displayedElnoRexRowViewModels, value);
            }
        }
        public ICollectionView FilteredArchivedElnoRexRowViewModels
        {
            get { return _filteredArchivedElnoRexRowViewModels; }
            set
            {
                SetProperty(ref _filteredArchivedElnoRexRowViewModels, value);
            }
        }
        public ObservableCollection<CompanySummary> CompaniesFullCollection
        {
            get { return _companiesFullCollection; }
            set
            {
                SetProperty(ref _companiesFullCollection, value);
            }
        }
        public ObservableDictionary<Guid, CompanySummary> CompaniesDict
        {
            get { return _companiesDict; }
            set
            {
                SetProperty(ref _companiesDict, value);
            }
        }
        /// <summary>
        /// Tells the base which WPF view presents this model.
        /// </summary>
        public override Type WPFViewType()
        {
            return typeof(ElnoRexConnectView);
        }

        /// <summary>
        /// IsLoading stays true for the whole load. If either server request fails, the related
        /// collections keep their earlier contents, and the rest of the setup still runs with them.
        /// </summary>
        public async Task SetApp(CropRecordsApp app, bool isAdministratorMode)
        {
            IsLoading = true;

            App = app;
            // The navigator commands below all open their tabs through TabbedView, which gets the
            // same app here.
            TabbedView.App = app;
            HeaderText = "Admin SWAT CAMS";

            IsAdministratorMode = isAdministratorMode;
            // _months must be filled before GetElnoRexs, which indexes it for every row. The
            // company search is initialised only after GetElnoRexs, because that is where
            // _filteredCompanies is replaced.
            _months = GetMonths();
            await GetCompanies();
            await GetElnoRexs();

            _companySearch.Initialize(_filteredCompanies);

            EditElnoRexFlyout.Initialize(_companiesDict, _months, erd);

            // Whenever the selected company or the search's filtered list changes, an open edit
            // flyout is closed and the displayed view runs FilterCompanies again. The
            // null-conditional call covers a view that was never built because the entry request
            // failed.
            CompanySearch.PropertyChanged += (sender, args) =>
            {
                if (args.PropertyName == nameof(CompanySearch.SelectedCompany) ||
                    args.PropertyName == nameof(CompanySearch.FilteredCompanies))
                {

                    // Closing applies only when the flyout has a current row.
                    if(EditElnoRexFlyout.CurrentRow != null)
                    {
                        EditElnoRexFlyout.CurrentRow.ShowElnoRexFlyout = false;
                    }
                    DisplayedElnoRexRowViewModels?.Refresh();
                    RaisePropertyChanged(nameof(DisplayedElnoRexRowViewModels));
                }
            };

            IsLoading = false;
        }
        private async Task GetElnoRexs()
        {
            // Returns without touching any collection when the request yields nothing or reports
            // errors, so the rows from an earlier load stay on screen.
            var results = await AdminGetElnoRexsRequest.AdminGetElnoRexs(erd);
            if (results == null || results.Errors)
            {
                return;
            }

            List<ElnoRexRowViewModel> elnoRexRows = [];
            ObservableDictionary<Guid, CompanySummary> companiesDict = [];
            foreach (ServerSync_Admin_GetElnoRexs_ElnoRex_Result_V1 elnoRex in results.ElnoRexs)
            {
                // Each row gets its own CompanySummary built from the owner fields, even when the
                // owner ID is empty, so FilterCompanies can read SelectedOwner on every row.
                CompanySummary company = new()
                {
                    CompanyID = elnoRex.OwnedByCompanyID,
                    CompanyName = elnoRex.OwnedByCompany
                };

                //This line ensures that the company of the elnoRex is added into the filtering combo box, even the company was
                //durring the intial load from the server
                if (elnoRex.OwnedByCompanyID != Guid.Empty)
                {
                    // TryAdd keeps the first summary for an owner and ignores later entries with
                    // the same ID, so each owner appears once in the filter list.
                    companiesDict.TryAdd(elnoRex.OwnedByCompanyID, company);
                }

                // A stored month from 1 to 12 picks the name at index month minus one, so 3 gives
                // _months[2]. A value of 0, 13 or anything else falls back to _months[12], the
                // thirteenth entry that MonthNames always has.
                var elnoRexRow = new ElnoRexRowViewModel()
                {
                    SelectedOwner = company,
                    SeedDateMonth = elnoRex.AverageSeedingDateMonth >= 1 && elnoRex.AverageSeedingDateMonth < 13
                    ? _months[elnoRex.AverageSeedingDateMonth - 1]
                    : _months[12],
                    Name = elnoRex.ElnoRexName,
                    SeedDateDay = elnoRex.AverageSeedingDateDay,
                    DaysUntilFiftyPercent = elnoRex.DaysUntilFiftyPercentCover,
                    Archived = elnoRex.Archived
                };

                elnoRexRows.Add(elnoRexRow);
            }
            // Owners are collected from the entry list, not from GetCompanies, so the search only
            // offers companies that own at least one entry.
            FilteredCompanies = companiesDict;

            // Sorting happens once, before the split. Where keeps that order, so both collections
            // start in name order, which InsertSortedElnoRex relies on.
            elnoRexRows = OrderElnoRexsByName(elnoRexRows);

            // Both collections are replaced with new instances, so any view or handler tied to the
            // old instances no longer sees changes.
            ElnoRexRowViewModels = new ObservableCollection<ElnoRexRowViewModel>(
                elnoRexRows.Where(x => !x.Archived)
            );
            ArchivedElnoRexRowViewModels = new ObservableCollection<ElnoRexRowViewModel>(
                elnoRexRows.Where(x => x.Archived)
            );


            // The default view is shared per collection instance. The company filter is attached
            // to the view of the active collection at this point, and every call to GetElnoRexs
            // rebuilds that collection and reattaches the filter.
            DisplayedElnoRexRowViewModels = CollectionViewSource.GetDefaultView(ElnoRexRowViewModels);
            DisplayedElnoRexRowViewModels.Filter = FilterCompanies;

            // Only the names of active rows are kept, so the commands that pass _elnoRexNames to
            // other tabs never include archived entries.
            _elnoRexNames = [.. ElnoRexRowViewModels.Select(x => x.Name)];
        }
        /// <summary>
        /// Loads worker status for every active row, with at most five requests at a time. A
        /// failure on one row is caught and logged, so the other rows still finish. Archived rows
        /// are not visited.
        /// </summary>
        public async Task PerformAsyncFarmStatusOperations()
        {
            var options = new ParallelOptions { MaxDegreeOfParallelism = 5 };

            await Parallel.ForEachAsync(ElnoRexRowViewModels, options, async (elnoRex, cancellationToken) =>
            {
                try
                {
                    await LoadElnoRexStatus(elnoRex);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Error processing elnorex " + elnoRex.Name + ": " + ex.Message);
                }
            });
        }
        /// <summary>
        /// WorkersStatus is replaced only when the result is not null and its Success is true. Any
        /// other result leaves the row's earlier status in place.
        /// </summary>
        private async Task LoadElnoRexStatus(ElnoRexRowViewModel elnoRex)
        {
            try
            {
                var elnoRexWorkerStatusAPIResult = await GetElnoRexWorkersStatusByElnoRexNameRequest
                    .GetElnoRexWorkersStatusByElnoRexName(erd, elnoRex.Name);

                if (elnoRexWorkerStatusAPIResult != null && elnoRexWorkerStatusAPIResult.Success == true)
                {
                    elnoRex.WorkersStatus =
                        ElnoRexWorkerStatus.ElnorexWorkerStatus_Manager.GetSummaryStatus(elnoRexWorkerStatusAPIResult.Data);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error processing elnorex " + elnoRex.Name + ": " + ex.Message);
            }
        }
        private async Task GetCompanies()
        {
            var responseObj = await CropRecordsPCL.ServerConnection.ElnoRex.AdminGetCompaniesRequest.AdminGetAllCompaniesRequest.AdminGetAllCompanies(erd);

            // With no response or an error flag, CompaniesDict and CompaniesFullCollection keep
            // their earlier values.
            if (responseObj == null)
            {
                return;
            }

            if (responseObj.Errors == true)
            {
                return;
            }

            ObservableDictionary<Guid, CompanySummary> companies = [];
            // Companies are walked in name order, and TryAdd keeps the first one seen for a
            // repeated ID, so among duplicates the one whose name sorts first wins.
            foreach (var company in responseObj.Data.OrderBy(x => x.CompanyName))
            {
                // We have some irregular companies that need baby sitting, because of filtering
                // For right now we are going to ensure that all empty names do not get added
                // Maybe we will change our fervent opinion on this topic, in which case we would remove this check
                // Also allowing empty guids to get in is bad as well
                if (company.CompanyID != Guid.Empty && !string.IsNullOrEmpty(company.CompanyName))
                {
                    companies.TryAdd(company.CompanyID, company);
                }
            }

            CompaniesDict = companies;

            // Sorting the values again gives the full collection its name order without depending
            // on the dictionary's enumeration order.
            CompaniesFullCollection = new ObservableCollection<CompanySummary>(
                companies.Values.OrderBy(x => x.CompanyName)
            );
        }

        /// <summary>
        /// Decides which rows the displayed view shows. With no search text every row shows. With
        /// text but no picked company, a row shows when its owner name contains the text, ignoring
        /// case. With a picked company its name is matched instead, so picking a company named Ab
        /// also shows rows owned by Abc. The picked company counts only while SearchText is not
        /// empty.
        /// </summary>
        private bool FilterCompanies(object obj)
        {
            // Anything other than a row is hidden.
            if (obj is not ElnoRexRowViewModel data)
            {
                return false;
            }

            if (String.IsNullOrEmpty(CompanySearch.SearchText))
            {
                return true;
            }

            if (CompanySearch.SelectedCompany == null)
            {
                return data.SelectedOwner.CompanyName.Contains(CompanySearch.SearchText, StringComparison.OrdinalIgnoreCase);
            }

            return data.SelectedOwner.CompanyName.Contains(CompanySearch.SelectedCompany.CompanyName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Used for the full load. For example, B2, A10 and A9 come out as A9, A10, B2: the two A
        /// names tie on letters, and 9 is less than 10.
        /// </summary>
        private List<ElnoRexRowViewModel> OrderElnoRexsByName(List<ElnoRexRowViewModel> elnoRexs)
        {
            // Sorts by the first run of letters, then by the first run of digits read as a number,
            // so "A10" comes after "A9" rather than after "A1". A name with no digits sorts before
            // those with digits under the same letter run.
            return elnoRexs
                .OrderBy(item => Regex.Match(item.Name, @"[a-zA-Z]+").Value)
                .ThenBy(item => FirstNumber(item.Name))
                .ToList();
        }

        /// <summary>
        /// The first run of digits as a number, or -1 for a name with no digits.
        /// </summary>
        internal static BigInteger FirstNumber(string name) =>
            BigInteger.TryParse(Regex.Match(name, @"\d+").Value, out var number) ? number : BigInteger.MinusOne;

        /// <summary>
        /// Builds the update payload from a row. The month goes back to a number by its position in
        /// _months plus one, so the third name gives 3 and the thirteenth entry gives 13, while a
        /// name not in the list gives 0.
        /// </summary>
        private ServerSync_Admin_GetElnoRexs_ElnoRex_Result_V1 CreateElnoRexFromViewModel(ElnoRexRowViewModel elnoRex)
        {
            return new ServerSync_Admin_GetElnoRexs_ElnoRex_Result_V1()
            {
                ElnoRexName = elnoRex.Name,
                OwnedByCompany = elnoRex.SelectedOwner.CompanyName,
                OwnedByCompanyID = elnoRex.SelectedOwner.CompanyID,
                AverageSeedingDateMonth = _months.IndexOf(elnoRex.SeedDateMonth) + 1,
                AverageSeedingDateDay = elnoRex.SeedDateDay,
                DaysUntilFiftyPercentCover = elnoRex.DaysUntilFiftyPercent,
                Archived = elnoRex.Archived
            };
        }

        /// <summary>
        /// Copies all 13 entries of the current culture's MonthNames into a new collection.
        /// </summary>
        private ObservableCollection<string> GetMonths()
        {
            return [.. CultureInfo.CurrentCulture.DateTimeFormat.MonthNames];
        }

        /// <summary>
        /// Reads the field behind ShowActiveElnoRexs, which the setter has already updated before
        /// it calls this method.
        /// </summary>
        private void UpdateCombinedCollection()
        {
            // Determine the appropriate collection based on the toggle state
            ObservableCollection<ElnoRexRowViewModel> currentSource = _showActiveElnoRexs
        ? ElnoRexRowViewModels
        : ArchivedElnoRexRowViewModels;

            // Switches the displayed view to the default view of whichever collection the toggle
            // selects. Both collections must already have been built by GetElnoRexs.
            DisplayedElnoRexRowViewModels = CollectionViewSource.GetDefaultView(currentSource);
            // The filter is set again on each switch, so the chosen collection's view hides rows
            // the same way as the other.
            DisplayedElnoRexRowViewModels.Filter = FilterCompanies;

            // Explicitly refresh the view after setting the source
            DisplayedElnoRexRowViewModels.Refresh();

            // Notify the UI to update
            RaisePropertyChanged(nameof(DisplayedElnoRexRowViewModels));
        }

        //Commands
        public RelayCommand<ElnoRexRowViewModel> ToggleArchivedCommand => new(ToggleArchived);

        /// <summary>
        /// Archived is flipped before the payload is built, because CreateElnoRexFromViewModel
        /// sends the row's current Archived value. If the update fails, the flag is flipped back
        /// and the row stays in its list.
        /// </summary>
        private async Task ToggleArchived(ElnoRexRowViewModel view)
        {
            view.Archived = !view.Archived;

            var cc = CreateElnoRexFromViewModel(view);
            var updateResult = await AdminUpdateElnoRexRequest.AdminUpdateElnoRex(erd, cc);
            if (updateResult == null || updateResult.Errors)
            {
                view.Archived = !view.Archived;
                return;
            }

            // Toggle the archived status
            if (view.Archived)
            {
                // Move from ElnoRexRowViewModels to ArchivedElnoRexRowViewModels
                ElnoRexRowViewModels.Remove(view);
                // The row moves only after the server has accepted the change, and it is placed by
                // name so the target list stays ordered.
                InsertSortedElnoRex(ArchivedElnoRexRowViewModels, view);
            }
            else
            {
                // Move from ArchivedElnoRexRowViewModels to ElnoRexRowViewModels
                ArchivedElnoRexRowViewModels.Remove(view);
                InsertSortedElnoRex(ElnoRexRowViewModels, view);
            }
        }
        /// <summary>
        /// Orders two rows by their first letter run, ignoring case, and then by their first digit
        /// run as a number. For a10 against A9, the letters tie and 10 is compared with 9, so A9
        /// comes first.
        /// </summary>
        private static int CompareElnoRexRowViewModels(ElnoRexRowViewModel row1, ElnoRexRowViewModel row2)
        {
            // Extract letters and numbers as strings
            string letters1 = Regex.Match(row1.Name, @"[a-zA-Z]+").Value;
            string letters2 = Regex.Match(row2.Name, @"[a-zA-Z]+").Value;

            int letterComparison = string.Compare(letters1, letters2, StringComparison.OrdinalIgnoreCase);
            if (letterComparison != 0)
            {
                return letterComparison;
            }

            // Compare the numeric parts numerically
            BigInteger number1 = FirstNumber(row1.Name);
            BigInteger number2 = FirstNumber(row2.Name);

            return number1.CompareTo(number2);
        }
        private void InsertSortedElnoRex(ObservableCollection<ElnoRexRowViewModel> elnoRexs, ElnoRexRowViewModel elnoRex)
        {
            // BinarySearch only finds the right insertion point if the target list is already in
            // the order CompareElnoRexRowViewModels gives. A negative result is the bitwise
            // complement of that point: with A1 and A3 in the list, inserting A2 returns ~1 and
            // lands at index 1. A non-negative result means an equal name is already present, and
            // then the row is not inserted.
            int index = elnoRexs.BinarySearch(elnoRex, Comparer<ElnoRexRowViewModel>.Create(CompareElnoRexRowViewModels));
            if (index < 0)
            {
                elnoRexs.Insert(~index, elnoRex);
            }
        }

        /// <summary>
        /// Each command property builds a new command on every read. The row commands open a tab
        /// for that one row's name, with TabbedView as the host.
        /// </summary>
        public RelayCommand<ElnoRexRowViewModel> ViewByFieldForRowCommand => new(async elnoRexRowViewModel =>
        {
            await eri.DisplayElnoRexFarmFieldList(TabbedView, erc, [elnoRexRowViewModel.Name], true);
        });

        public RelayCommand<ElnoRexRowViewModel> ViewImagesByRowCommand => new(async viewModel =>
        {
            await erf.DisplayElnoRexImageExport(TabbedView, [viewModel.Name], null, viewModel, true);
        });

        /// <summary>
        /// OpenFlyout gets the row first, and then the row's flag is flipped, so invoking it again
        /// on the same row flips the flag back.
        /// </summary>
        public RelayCommand<ElnoRexRowViewModel> EditElnoRexFlyoutToggleCommand => new(async row =>
        {
            EditElnoRexFlyout.OpenFlyout(row);
            row.ShowElnoRexFlyout = !row.ShowElnoRexFlyout;
        });

        public RelayCommand<ElnoRexRowViewModel> ViewImageTroubleshootingCommand => new(async row =>
        {
            await erj.DisplayElnoRexElnoRexImageTroubleshooting(TabbedView, row.Name);
        });
        /// <summary>
        /// Passes false with the row's name, while the list-wide commands below pass true with an
        /// empty name.
        /// </summary>
        public RelayCommand<ElnoRexRowViewModel> ViewOperationStatusForElnoRexCommand => new(async row =>
        {
            await erg.DisplayElnoRexCompleteOperations(TabbedView, false, row.Name);
        });
        public RelayCommand<ElnoRexRowViewModel> ViewWorkerStatusForElnoRexCommand => new(async row =>
        {
            await erk.DisplayElnoRexWorkerStatus(TabbedView, false, row.Name);
        });



        /// <summary>
        /// Opens the same field list as ViewByFieldForRowCommand, but for all active names at once.
        /// </summary>
        public DelegateCommand ViewByFieldsCommand => new(async () =>
        {
            await eri.DisplayElnoRexFarmFieldList(TabbedView, erc, _elnoRexNames, true);
        });

        /// <summary>
        /// Flips the toggle through the property, so the view switch in UpdateCombinedCollection
        /// runs.
        /// </summary>
        public DelegateCommand ShowActiveElnoRexsCommand => new(() =>
        {
            ShowActiveElnoRexs = !ShowActiveElnoRexs;
        });

        /// <summary>
        /// Like ViewImagesByRowCommand, but for all active names and with no row passed.
        /// </summary>
        public DelegateCommand ViewImagesCommand => new(async () =>
        {
            await erf.DisplayElnoRexImageExport(TabbedView, _elnoRexNames, null, null, true);
        });

        public DelegateCommand ViewDeBuggerCommand => new(async () =>
        {
            await ere.DisplayElnoRexDebugger3D(TabbedView);
        });
        public DelegateCommand ViewCompletedOperationsCommand => new(async () =>
        {
            await erg.DisplayElnoRexCompleteOperations(TabbedView, true, "");
        });
        public DelegateCommand ViewWorkerStatusCommand => new(async () =>
        {
            await erk.DisplayElnoRexWorkerStatus(TabbedView, true, "");
        });

        public DelegateCommand OpenElnoRexFarmListCommand => new(async () =>
        {
            await erh.DisplayElnoRexFarmList(TabbedView, _elnoRexNames);
        });
        public DelegateCommand AddElnoRexsCommand => new(async () =>
        {
            // A quantity of 0 returns before any request and leaves IsLoading untouched.
            if (QuantityToAdd == 0)
            {
                return;
            }

            IsLoading = true;
            var result = await AdminAddElnoRexsRequest.AdminAddElnoRexs(erd, QuantityToAdd);

            // IsLoading is cleared on failure too, so a failed add does not leave the screen in
            // its loading state.
            if (result == null || result.Errors)
            {
                IsLoading = false;
                return;
            }

            // After a successful add, the whole list is reloaded from the server. The rows, the
            // filtered companies, the displayed view and _elnoRexNames are all rebuilt from that
            // reload, so the new units get their server-assigned names.
            await GetElnoRexs();
            IsLoading = false;
        });
        /// <summary>
        /// Disposes the base first, then every row currently held in either list.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            foreach (var elnoRex in ElnoRexRowViewModels)
            {
                elnoRex.Dispose();
            }

            foreach (var elnoRex in ArchivedElnoRexRowViewModels)
            {
                elnoRex.Dispose();
            }
        }
    }
}
