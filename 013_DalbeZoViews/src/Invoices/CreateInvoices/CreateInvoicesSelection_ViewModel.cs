/*
 * Backs the tab where a user picks an existing invoice to edit, or picks a partner to start a new
 * invoice for, in either Beldavio mode or partner mode. The navigator first calls SetApp to set
 * the partner list and mode, then calls LoadInvoices. LoadInvoices fetches invoices off the UI
 * thread, builds row view models, and removes from the partner list each partner that already has
 * an invoice. Two search texts rebuild the visible collections from the master lists
 * _allPartnerSummaries and _allInvoices. Edit and create open the create-invoice tab and hand it
 * the shared InvoiceCommandMediator and a removal delegate. Commands published on that mediator
 * come back through ExecuteCommandFromObservable to replace or add rows here.
 */
using System.Collections;
using System.Collections.ObjectModel;
using System.Reactive.Disposables;
using System.Windows.Input;
using DalbeZo.Views.Invoices.DataRows;
using DalbeZo.Views.Invoices.HelperFunctions;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using CropRecordsWPF.Helper;
using JalmeDor;
using System.Reactive.Linq;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.WindowsAPICodePack.Dialogs;

namespace DalbeZo.Views.Invoices.CreateInvoices
{
    [SRDITransient]
    public class CreateInvoicesSelection_ViewModel : ViewModelBase
    {
        private readonly CreateInvoices_TabNavigator _createInvoicesTabNavigator;
        /// <summary>
        /// Delay passed to both search-text subscriptions in the constructor.
        /// </summary>
        private const int TextFilterDelayInMilliseconds = 500;

        private readonly ClientDeviceUser _clientDeviceUser;
        private readonly ILogger<CreateInvoicesSelection_ViewModel> _logger;
        private readonly ICompanyRepositoryClient _companyRepository;
        private readonly IPartnerInvoiceCreator _partnerInvoiceCreator;
        private readonly IBeldavioInvoiceCreator _beldavioInvoiceCreator;
        private readonly DBInfo _dbInfo;
        /// <summary>
        /// Backs Company: the constructor sets it to the signed-in contact's company, and SetApp
        /// replaces it with the partner company whose ID selects the invoices in partner mode.
        /// </summary>
        private Company _partnerCompany;

        private bool _isLoading;

        private readonly InvoiceCommandMediator _commandMediator;
        /// <summary>
        /// Maps command names that arrive through the mediator to the commands run here; only
        /// NewChargeAddedCommand is registered, and any other name is just logged.
        /// </summary>
        private readonly Dictionary<string, ICommand> _commandMap;
        private readonly CompositeDisposable _disposables = new CompositeDisposable();

        private IEnumerable<FarmSummary> _farmSummaries;

        /// <summary>
        /// Handed to the create-invoice tab so it can drop a processed invoice from the visible
        /// list; it matches by InvoiceID, not by reference.
        /// </summary>
        private readonly Action<IInvoice_Invoice_ViewModel> _removeInvoiceFromListDelegate;

        /// <summary>
        /// Unfiltered sources that FilterPartners and FilterInvoices rebuild the visible
        /// collections from.
        /// </summary>
        private IEnumerable<CompanySummary> _allPartnerSummaries;
        private IEnumerable<IInvoice_Invoice_ViewModel> _allInvoices;
        private ObservableCollection<CompanySummary> _partnersSummary;
        private CompanySummary _selectedPartner;

        private ObservableCollection<IInvoice_Invoice_ViewModel> _invoices;
        private string _searchText;
        private string _companySearchString;
        private bool _isPartnersDropDownOpen;
        private bool _isBeldavio;

        private ICommand _editInvoiceCommand;
        private ICommand _createNewInvoiceCommand;
        private ICommand _newChargeAddedCommand;
        private ICommand _gotFocusCommand;

        public CreateInvoicesSelection_ViewModel(
            CropRecordsApp app,
            ClientDeviceUser clientDeviceUser,
            ILogger<CreateInvoicesSelection_ViewModel> logger,
            ICompanyRepositoryClient companyRepository,
            IPartnerInvoiceCreator partnerInvoiceCreator,
            IBeldavioInvoiceCreator beldavioInvoiceCreator,
            IInvoiceDocumentCreator invoiceDocumentCreator,
            CreateInvoices_TabNavigator createInvoicesTabNavigator)
        {
            _createInvoicesTabNavigator = createInvoicesTabNavigator;
            App = app;

            _clientDeviceUser = clientDeviceUser;
            _logger = logger;
            _companyRepository = companyRepository;
            _partnerInvoiceCreator = partnerInvoiceCreator;
            _beldavioInvoiceCreator = beldavioInvoiceCreator;

            _dbInfo = _clientDeviceUser.dbinfo;
            HeaderText = "Select Invoice";
            Company = new Company(_clientDeviceUser.dbinfo, _clientDeviceUser.Contact.CompanyID);

            _commandMediator = new InvoiceCommandMediator();

            // Reading the property here creates the cached NewChargeAddedCommand now, so the map
            // holds the same instance that the getter returns later.
            _commandMap = new Dictionary<string, ICommand>
            {
                { "NewChargeAddedCommand", NewChargeAddedCommand }
            };

            _removeInvoiceFromListDelegate = processedInvoice =>
            {
                // The search runs on the calling thread and only the Remove is marshalled to the
                // UI thread, where the view's collection is changed.
                var findInvoince = Invoices.FirstOrDefault(inv => inv.InvoiceID == processedInvoice.InvoiceID);

                if (findInvoince != null)
                {
                    RunOnUIThread(() =>
                    {
                        Invoices.Remove(findInvoince);
                    });
                }
            };

            // SearchText drives the partner filter and CompanySearchString drives the invoice
            // filter; each subscription is kept in _disposables so that Dispose ends it.
            _disposables.Add(this.SubscribeToPropertyChange(nameof(SearchText), FilterPartners,  TimeSpan.FromMilliseconds(TextFilterDelayInMilliseconds)));
            _disposables.Add(this.SubscribeToPropertyChange(nameof(CompanySearchString), FilterInvoices,  TimeSpan.FromMilliseconds(TextFilterDelayInMilliseconds)));
            // Every command the mediator publishes is routed through _commandMap by name.
            _disposables.Add(_commandMediator.CommandExecuted.Subscribe(ExecuteCommandFromObservable));
        }

        public ObservableCollection<CompanySummary> Partners
        {
            get => _partnersSummary;
            set
            {
                // Collections are compared by reference, so a freshly built collection, as the
                // filters assign, always raises the change.
                if (Equals(value, _partnersSummary)) return;
                _partnersSummary = value;
                RaisePropertyChanged(nameof(Partners));
            }
        }

        public CompanySummary SelectedPartner
        {
            get => _selectedPartner;
            set
            {
                _selectedPartner = value;
                RaisePropertyChanged(nameof(SelectedPartner));
            }
        }

        public ObservableCollection<IInvoice_Invoice_ViewModel> Invoices
        {
            get { return _invoices; }
            set
            {
                _invoices = value;
                RaisePropertyChanged(nameof(Invoices));
            }
        }

        public Company Company
        {
            get { return _partnerCompany; }
            set
            {
                _partnerCompany = value;
                RaisePropertyChanged(nameof(Company));
            }
        }

        public bool IsLoading
        {
            get { return _isLoading; }
            set
            {
                _isLoading = value;
                RaisePropertyChanged("IsLoading");
            }
        }

        public string SearchText
        {
            get => _searchText;
            set
            {
                // An unchanged string raises no notification, so the subscribed partner filter
                // does not rerun.
                if (Equals(value, _searchText)) return;
                _searchText = value;
                RaisePropertyChanged("SearchText");
            }
        }
        
        public string CompanySearchString
        {
            get => _companySearchString;
            set => SetProperty(ref _companySearchString, value);
        }

        public bool IsPartnersDropDownOpen
        {
            get { return _isPartnersDropDownOpen; }
            set
            {
                if (value == _isPartnersDropDownOpen) return;
                _isPartnersDropDownOpen = value;
                RaisePropertyChanged(nameof(IsPartnersDropDownOpen));
            }
        }

        public bool IsBeldavio
        {
            get => _isBeldavio;
            set => SetProperty(ref _isBeldavio, value);
        }

        #region Commands
        /// <summary>
        /// Created once on first access and cached; the selected row's view model is opened as it
        /// is in the create-invoice tab.
        /// </summary>
        public ICommand EditInvoiceCommand => _editInvoiceCommand ?? (_editInvoiceCommand = new RelayCommand<IInvoice_Invoice_ViewModel>(async (selectedInvoice) =>
        {
            await _createInvoicesTabNavigator.DisplayCreateInvoices(this.TabbedView, selectedInvoice, _commandMediator, _removeInvoiceFromListDelegate);
        }));

        public ICommand CreateNewInvoiceCommand => _createNewInvoiceCommand ?? (_createNewInvoiceCommand = new DelegateCommand(async () =>
        {
            // Needs a selected partner with a non-blank name and a non-empty ID; otherwise the
            // command does nothing.
            if (_selectedPartner == null || string.IsNullOrWhiteSpace(_selectedPartner.CompanyName) || _selectedPartner.CompanyID == Guid.Empty)
                return;
            
            // Looks the partner up again by ID in the current, possibly filtered, Partners list;
            // the DTO builders get whatever FirstOrDefault returns.
            var selectedPartnerSummary = Partners.FirstOrDefault(p => p.CompanyID == _selectedPartner.CompanyID);

            IInvoice_Invoice_ViewModel newInvoiceViewModel;
            
            // The mode set in SetApp picks both the DTO builder and the view model creator, and
            // both are wired to the same mediator.
            if (_isBeldavio)
            {
                var newInvoice = BeldavioInvoiceDtoCreator.MakeBeldavioInvoiceDTOFromSummary(selectedPartnerSummary);
                newInvoiceViewModel = _beldavioInvoiceCreator.MakeViewModel(newInvoice, _commandMediator);
            }
            else
            {
                var newInvoice = PartnerInvoiceDtoCreator.MakePartnerInvoiceDTOFromSummary(selectedPartnerSummary);
                newInvoiceViewModel = _partnerInvoiceCreator.MakeViewModel(newInvoice, _commandMediator);
            }
            
            // If a create-invoice tab is already open, the navigator only focuses it, and this new
            // view model is not shown.
            await _createInvoicesTabNavigator.DisplayCreateInvoices(this.TabbedView, newInvoiceViewModel, _commandMediator, _removeInvoiceFromListDelegate);
        }));

        /// <summary>
        /// Not cached, so a new command is built on each get; it exports the visible, filtered
        /// Invoices rather than _allInvoices.
        /// </summary>
        public ICommand ExportInvoiceSelectionCSVCommand => new DelegateCommand(() =>
        {
            CreateInvoicesSelectionCSVExporter csvExporter = new CreateInvoicesSelectionCSVExporter();
            csvExporter.ExportCSV(Invoices);
        });

        public ICommand NewChargeAddedCommand => _newChargeAddedCommand ?? (_newChargeAddedCommand = new RelayCommand<IInvoiceDTO>(async (updatedInvoice) =>
        {
            IInvoice_Invoice_ViewModel updatedInvoiceViewModel;

            // Only the two known DTO types are handled; any other type, or null, returns without
            // touching either list.
            switch (updatedInvoice)
            {
                case BeldavioInvoiceDTO beldavioInvoice:
                    updatedInvoiceViewModel = _beldavioInvoiceCreator.MakeViewModel(beldavioInvoice, _commandMediator);
                    break;
                case PartnerInvoiceDTO partnerInvoice:
                    updatedInvoiceViewModel = _partnerInvoiceCreator.MakeViewModel(partnerInvoice, _commandMediator);
                    break;
                default:
                    return;
            }

            // Matching by InvoiceID lets the creator's fresh view model replace the stale row in
            // place; an unmatched invoice is appended at the end without re-sorting.
            var existingInvoice = Invoices.FirstOrDefault(x => x.InvoiceID == updatedInvoiceViewModel.InvoiceID);

            if (existingInvoice != null)
            {
                var index = Invoices.IndexOf(existingInvoice);
                // Replaces the item in the visible collection; _allInvoices is updated below so
                // the next filter keeps the change.
                Invoices[index] = updatedInvoiceViewModel;
            }
            else
            {
                Invoices.Add(updatedInvoiceViewModel);
            }

            // _allInvoices is null before loading or the sorted query built by loading, so it is
            // turned into a list before one entry can be replaced or appended.
            var allInvoicesList = _allInvoices?.ToList() ?? new List<IInvoice_Invoice_ViewModel>();
            var allIndex = allInvoicesList.FindIndex(x => x.InvoiceID == updatedInvoiceViewModel.InvoiceID);
            if (allIndex >= 0)
            {
                allInvoicesList[allIndex] = updatedInvoiceViewModel;
            }
            else
            {
                allInvoicesList.Add(updatedInvoiceViewModel);
            }
            _allInvoices = allInvoicesList;
        }));

        public ICommand GotFocusCommand => _gotFocusCommand ?? (_gotFocusCommand = new DelegateCommand(() =>
        {
            // Opening the drop-down on focus shows the partner list as soon as the search box is
            // entered.
            IsPartnersDropDownOpen = true;
        }));

        #endregion

        public override Type WPFViewType()
        {
            return typeof(CreateInvoicesSelection_View);
        }

        public void SetApp(IEnumerable<CompanySummary> partnerSummaries, Guid partnerId, bool isBeldavio, IEnumerable<FarmSummary> farmSummaries)
        {
            // Runs before LoadInvoices, which reads the mode and partner company set here; the
            // fields are written directly, so no Partners or Company change is raised.
            IsLoading = true;
            _partnersSummary = new ObservableCollection<CompanySummary>(partnerSummaries);
            // Both fields hold the same collection, so partners that loading removes from Partners
            // before any filter runs are also gone from the list FilterPartners rebuilds from.
            _allPartnerSummaries = _partnersSummary;
            // In Beldavio mode the navigator passes Guid.Empty here, and loading does not read
            // this ID in that mode.
            _partnerCompany = new Company(_dbInfo, partnerId);
            IsBeldavio = isBeldavio;
            _farmSummaries = farmSummaries;

            IsLoading = false;
        }

        /// <summary>
        /// Fire-and-forget: the work runs on a pool thread, returns at once, and any exception
        /// is logged and the loading state is cleared.
        /// </summary>
        public void LoadInvoices()
        {
            // Callers cannot await the load; Invoices stays null until the UI-thread step in
            // LoadInvoicesForNewCharges assigns it.
            Task.Run(async () =>
            {
                try
                {
                    await LoadInvoicesForNewCharges();
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex, "Loading invoices at CreateInvoicesSelection_ViewModel failed");
                    // Clears the flag that LoadInvoicesForNewCharges left set when it threw before
                    // its last line.
                    Loading = false;
                }
            });
        }

        private async Task LoadInvoicesForNewCharges()
        {
            Loading = true;
            
            List<IInvoice_Invoice_ViewModel> invoices;

            // Beldavio mode loads every Beldavio invoice; partner mode loads only the invoices for
            // the partner company given in SetApp.
            if (_isBeldavio)
            {
                var beldavioInvoices = await _companyRepository.BuildAndFetchBeldavioInvoices(shouldReturnSummary: false);
                invoices = _beldavioInvoiceCreator.MakeViewModels(beldavioInvoices, _commandMediator);
            }
            else
            {
                var partnerInvoices = await _companyRepository.BuildAndFetchPartnerInvoices(_partnerCompany.CompanyID, shouldReturnSummary: false);
                invoices = _partnerInvoiceCreator.MakeViewModels(partnerInvoices, _commandMediator);
            }

            // Sorted by company name, then by newest date first; for example, rows (B, d1), (A,
            // d1), (A, d3), with d3 the later date, become (A, d3), (A, d1), (B, d1). The query is
            // deferred, so each FilterInvoices call sorts it again.
            _allInvoices = invoices.OrderBy(x => x.CompanyName).ThenByDescending(x => x.Date);
            
            // This method runs on a pool thread, so the visible collections are replaced and
            // edited on the UI thread.
            RunOnUIThread(() =>
            {
                Invoices = new ObservableCollection<IInvoice_Invoice_ViewModel>(_allInvoices);

                Invoices.ForEach(inv =>
                {
                    // Drops each partner that already has a loaded invoice, so new invoices are
                    // offered only for the rest; when no partner matches, FirstOrDefault yields
                    // null and Remove removes nothing.
                    Partners.Remove(_partnersSummary.FirstOrDefault(x => x.CompanyID == inv.CompanyID));
                });
            });
            
            Loading = false;
        }

        private void ExecuteCommandFromObservable(CommandMediatorEventArgs commandArgs)
        {
            // The mediator's parameter is passed unchanged, so for NewChargeAddedCommand it must
            // be an IInvoiceDTO.
            if (_commandMap.TryGetValue(commandArgs.CommandName, out ICommand command))
            {
                command.Execute(commandArgs.Parameter);
            }
            else
            {
                _logger.LogInformation($"{commandArgs.CommandName} at CreateInvoicesSelection_ViewModel was not found, it may need to be implemented or added to the dictionary");
            }
        }

        private void FilterPartners()
        {
            // Rebuilds from _allPartnerSummaries rather than the current Partners, so a wider
            // search brings back partners hidden by a narrower one.
            Partners = new ObservableCollection<CompanySummary>(_allPartnerSummaries.Where(ps => ps.CompanyName.ContainsIgnoreCase(_searchText)));
        }
        
        private void FilterInvoices()
        {
            // Rebuilding from _allInvoices brings back invoices that were removed through the
            // delegate.
            Invoices = new ObservableCollection<IInvoice_Invoice_ViewModel>(_allInvoices
                .Where(i => i.CompanyName.ContainsIgnoreCase(_companySearchString)));
        }

        #region Dispose
        public override void Dispose()
        {
            // Subscriptions end first, so no filter or mediator callback runs against the
            // collections being cleared.
            _disposables.Dispose();

            this.Invoices.ClearObservableCollection();
            Partners.ClearObservableCollection();

            base.Dispose();
        }

        #endregion

    }
}
