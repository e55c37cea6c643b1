/*
 * Backs a flyout that edits one row's owner company, seed month and day, and days until fifty
 * percent cover, then sends the change to the server. Initialize must run first: it stores the
 * connection and the month list, keeps a name-sorted copy of the companies, and builds the company
 * search that opening and saving both read. Opening copies the row into editor fields. Save writes
 * them back to the row, closes the flyout, and sends the update in the background, putting the old
 * values back if the call fails.
 */
using DalbeZo.Views.ElnoRex.ElnoRexSearchCompanies;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using System.Collections.ObjectModel;
using DynamicData;

namespace DalbeZo.Views.ElnoRex.ElnoRexConnect
{
    [SRDITransient]
    public class EditElnoRexFlyoutViewModel : ViewModelBase
    {
        /// <summary>
        /// Month names whose positions become month numbers for the server; Initialize swaps in the
        /// caller's collection itself, not a copy.
        /// </summary>
        private ObservableCollection<string> _months = [];
        private CompanySummary _selectedCompany;
        private MELLAREXServerConnection _serverConnection;
       
        private string _seedDateSeedDateMonth;
        private int _seedDateDay;
        private int _daysUntilFiftyPercent;
        private ElnoRexRowViewModel _currentRow;
        private ObservableCollection<CompanySummary> _companiesFullCollection = [];
        private ElnoRexSearchCompaniesViewModel _companySearch;
        private string _searchText;

        public ElnoRexSearchCompaniesViewModel CompanySearch => _companySearch;
        
        /// <summary>
        /// Must be called before OpenFlyout, because CurrentRow and SaveElnoRexInfo dereference
        /// CompanySearch, which is null until here. The search is given the dictionary, while
        /// CompaniesFullCollection gets its values ordered by CompanyName.
        /// </summary>
        public void Initialize(ObservableDictionary<Guid, CompanySummary> companies, ObservableCollection<string> months, MELLAREXServerConnection serverConnection)
        {
            _serverConnection = serverConnection;
            _companySearch = new ElnoRexSearchCompaniesViewModel();
            _companiesFullCollection = new ObservableCollection<CompanySummary>(companies.Values.OrderBy(x => x.CompanyName));
            _months = months;
            _companySearch.Initialize(companies);
        }

        public ElnoRexRowViewModel CurrentRow
        {
            get => _currentRow;
            set
            {
                _currentRow = value;
                SetProperty(ref _currentRow, value);
                if (_currentRow == null) return;
                // Edits go into these fields rather than the row until Save. The search's
                // selection is set as well because saving takes the owner from CompanySearch, not
                // from SelectedCompany.
                SelectedCompany = _currentRow.SelectedOwner;
                SeedDateMonth = _currentRow.SeedDateMonth;
                SeedDateDay = _currentRow.SeedDateDay;
                DaysUntilFiftyPercent = _currentRow.DaysUntilFiftyPercent;
                CompanySearch.SelectedCompany = _currentRow.SelectedOwner;
                RaisePropertyChanged(nameof(CurrentRow));
            }
        }
        
        public string SearchText
        {
            get => _searchText;
            set => SetProperty(ref _searchText, value);
        }

        public ObservableCollection<CompanySummary> CompaniesFullCollection
        {
            get => _companiesFullCollection;
            set => SetProperty(ref _companiesFullCollection, value);
        }

        public CompanySummary SelectedCompany
        {
            get => _selectedCompany;
            set
            {
                if (_selectedCompany != value)
                {
                    _selectedCompany = value;
                    // A chosen company's name goes into the search text; setting null leaves the
                    // text unchanged.
                    if (_selectedCompany != null)
                    {
                        SearchText = _selectedCompany.CompanyName;;
                    }
                    OnPropertyChanged(nameof(SelectedCompany));
                }
            }
        }

        public ObservableCollection<string> Months
        {
            get => _months;
            set => SetProperty(ref _months, value);
        }
        
        public string SeedDateMonth
        {
            get => _seedDateSeedDateMonth;
            set => SetProperty(ref _seedDateSeedDateMonth, value);
        }
        
        public int SeedDateDay
        {
            get => _seedDateDay;
            set => SetProperty(ref _seedDateDay, value);
        }
        
        public int DaysUntilFiftyPercent
        {
            get => _daysUntilFiftyPercent;
            set => SetProperty(ref _daysUntilFiftyPercent, value);
        }
        
        public void OpenFlyout(ElnoRexRowViewModel row)
        {
            CurrentRow = row;
        }

        public override Type WPFViewType() => typeof(EditElnoRexFlyoutView);
        
        /// <summary>
        /// The month is sent as its index in Months plus one, so the entry at index 2 becomes 3,
        /// and a name missing from the list gives 0. SelectedOwner must be non-null.
        /// </summary>
        private ServerSync_Admin_GetElnoRexs_ElnoRex_Result_V1 CreateElnoRexFromViewModel(ElnoRexRowViewModel elnoRex)
        {
            return new ServerSync_Admin_GetElnoRexs_ElnoRex_Result_V1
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
        /// True only when a connection exists, the request returns a result, and that result has no
        /// Errors flag; with no connection nothing is sent and the result is false.
        /// </summary>
        private async Task<bool> UpdateElnoRex(ElnoRexRowViewModel view)
        {
            var elnoRex = CreateElnoRexFromViewModel(view);

            var result = _serverConnection != null ? await AdminUpdateElnoRexRequest.AdminUpdateElnoRex(_serverConnection, elnoRex) : null;
            return result != null && !result.Errors;
        }
        
        private void SaveElnoRexInfo()
        {
            // With no company chosen, or one whose ID is Guid.Empty, Save does nothing and the
            // flyout stays open.
            if (CompanySearch.SelectedCompany == null ||
                CompanySearch.SelectedCompany.CompanyID == Guid.Empty)
            {
                return;
            }

            // The old values must be read before the writes below overwrite them, so
            // UpdateElnoRexOrRestore can put them back.
            var row = CurrentRow;
            var oldOwner = row.SelectedOwner;
            var oldMonth = row.SeedDateMonth;
            var oldDay = row.SeedDateDay;
            var oldDays = row.DaysUntilFiftyPercent;

            CurrentRow.SelectedOwner = CompanySearch.SelectedCompany;
            CurrentRow.SeedDateMonth = SeedDateMonth;
            CurrentRow.SeedDateDay = SeedDateDay;
            CurrentRow.DaysUntilFiftyPercent = DaysUntilFiftyPercent;
            
            // Not awaited; the flyout closes before the server replies. If the update fails, the
            // row gets its previous values back and a message is shown.
            _ = UpdateElnoRexOrRestore(row, oldOwner, oldMonth, oldDay, oldDays);

            CurrentRow.ShowElnoRexFlyout = false;
        }

        /// <summary>
        /// On failure it writes the saved values back to the row object passed in, which may no
        /// longer be CurrentRow.
        /// </summary>
        private async Task UpdateElnoRexOrRestore(ElnoRexRowViewModel row, CompanySummary owner, string month, int day, int days)
        {
            if (!await UpdateElnoRex(row))
            {
                row.SelectedOwner = owner;
                row.SeedDateMonth = month;
                row.SeedDateDay = day;
                row.DaysUntilFiftyPercent = days;
                System.Windows.MessageBox.Show("The changes could not be saved to the server.");
            }
        }

        /// <summary>
        /// Each read of this property builds a new command.
        /// </summary>
        public DelegateCommand SaveCommand => new DelegateCommand(SaveElnoRexInfo);
        
        public DelegateCommand CloseCommand => new DelegateCommand(() =>
        {
            // Closes without touching the row, so edits in the editor fields are dropped;
            // CurrentRow must be set.
            CurrentRow.ShowElnoRexFlyout = false;
        });
    }
}
