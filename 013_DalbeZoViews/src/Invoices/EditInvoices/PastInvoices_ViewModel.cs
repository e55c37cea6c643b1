/*
 * Shows past invoices ten at a time, in Beldavio mode or for the partner company given to
 * Navigating, which must be called before LoadInvoices. LoadInvoiceModels resets to page 1,
 * replaces the list and computes the page count, while the next-page command appends the following
 * page. Every invoice view model and each edit tab share one command mediator. Its events are
 * routed by command name through _commandMap, so an invoice changed elsewhere replaces its row
 * here. Printing fetches the invoice and its billing tier fresh from the server and passes them to
 * the PDF converter.
 */
using System.Collections.ObjectModel;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows.Input;
using DalbeZo.Views.Invoices.DataRows;
using DalbeZo.Views.Invoices.EditInvoice;
using DalbeZo.Views.Invoices.HelperFunctions;
using DalbeZo.Views.MainWPF;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.Invoices;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.ServerConnection.BillingTiers;
using CropRecordsWPF;
using DynamicData;
using Microsoft.Extensions.Logging;

namespace DalbeZo.Views.Invoices.EditInvoices;

[SRDITransient]
public class PastInvoices_ViewModel : ViewModelBase
{
    private readonly EditInvoice_TabNavigator _editInvoiceTabNavigator;
    /// <summary>
    /// Pages are 1-based, and GetInvoicesFromServer requests whatever page this holds.
    /// </summary>
    private int _currentPage = 1;

    /// <summary>
    /// For example, 23 invoices give Math.Ceiling(2.3) = 3 pages.
    /// </summary>
    private const int PageSize = 10;

    private readonly ICompanyRepositoryClient _companyRepository;
    private readonly IPartnerInvoiceCreator _partnerInvoiceCreator;
    private readonly IBeldavioInvoiceCreator _beldavioInvoiceCreator;
    private readonly IInvoiceDocumentCreator _invoiceDocumentCreator;
    private readonly IInvoiceViewModelToPdfConverter _invoiceViewModelToPdfConverter;
    private readonly ILogger<PastInvoices_ViewModel> _logger;
    private readonly ClientDeviceUser _clientDeviceUser;
    private readonly CompositeDisposable _disposables = new();
    private bool _isPrinting = false;

    /// <summary>
    /// Maps mediator command names to local commands. It holds only NewChargeAddedCommand, and any
    /// other name is logged and ignored.
    /// </summary>
    private readonly Dictionary<string, ICommand> _commandMap;
    private readonly InvoiceCommandMediator _commandMediator;
    private readonly MELLAREXServerConnection _srServerConnection;

    public PastInvoices_ViewModel(
        CropRecordsApp app,
        ILogger<PastInvoices_ViewModel> logger,
        ClientDeviceUser clientDeviceUser,
        ICompanyRepositoryClient companyRepository,
        IPartnerInvoiceCreator partnerInvoiceCreator,
        IBeldavioInvoiceCreator beldavioInvoiceCreator,
        IInvoiceDocumentCreator invoiceDocumentCreator,
        IInvoiceViewModelToPdfConverter invoiceViewModelToPdfConverter,
        MELLAREXServerConnection srServerConnection,
        EditInvoice_TabNavigator editInvoiceTabNavigator
        )
    {
        _editInvoiceTabNavigator = editInvoiceTabNavigator;
        App = app ?? throw new ArgumentNullException(nameof(app));
        _logger = logger;
        _clientDeviceUser = clientDeviceUser ?? throw new ArgumentNullException(nameof(clientDeviceUser));
        _companyRepository = companyRepository ?? throw new ArgumentNullException(nameof(companyRepository));
        _partnerInvoiceCreator = partnerInvoiceCreator ?? throw new ArgumentNullException(nameof(partnerInvoiceCreator));
        _beldavioInvoiceCreator = beldavioInvoiceCreator ?? throw new ArgumentNullException(nameof(beldavioInvoiceCreator));
        _invoiceDocumentCreator = invoiceDocumentCreator ?? throw new ArgumentNullException(nameof(invoiceDocumentCreator));
        _invoiceViewModelToPdfConverter = invoiceViewModelToPdfConverter;
        _srServerConnection = srServerConnection;

        HeaderText = "Past Invoices";

        //Map our different smart command events here and subscribe our observable
        _commandMap = new Dictionary<string, ICommand>
        {
            { nameof(NewChargeAddedCommand), NewChargeAddedCommand }
        };

        // This single mediator is passed to every invoice creator call and to the edit tab, so
        // their events come back to ExecuteCommandFromObservable.
        _commandMediator = new InvoiceCommandMediator();
        _disposables.Add(_commandMediator.CommandExecuted.Subscribe(ExecuteCommandFromObservable));

        // A change to Loading re-evaluates the next-page button, whose CanExecute depends on it.
        _disposables.Add(this.SubscribeToPropertyChange(nameof(Loading), RefreshPageButtonsExecuteState));
    }

    private int TotalCount { get; set; }
    public int CurrentPage
    {
        get => _currentPage;
        set => SetProperty(ref _currentPage, value);
    }

    private int _maxPageCount = 1;
    public int MaxPageCount
    {
        get => _maxPageCount;
        set => SetProperty(ref _maxPageCount, value);
    }

    public bool IsPrinting
    {
        get => _isPrinting;
        set
        {
            _isPrinting = value;
            RaisePropertyChanged(nameof(IsPrinting));
        }
    }

    private string _searchString;
    public string SearchString
    {
        get => _searchString;
        set => SetProperty(ref _searchString, value);
    }

    public bool IsBeldavio { get; set; }

    private ObservableCollection<IInvoice_Invoice_ViewModel> _invoiceList = new();
    public ObservableCollection<IInvoice_Invoice_ViewModel> InvoiceList
    {
        get => _invoiceList;
        set
        {
            // Assigning the same collection again raises no notification.
            if (Equals(value, _invoiceList)) return;
            _invoiceList = value;
            RaisePropertyChanged(nameof(InvoiceList));
        }
    }

    private ICommand _editInvoiceCommand;
    public ICommand EditInvoiceCommand => _editInvoiceCommand ??= new RelayCommand<IInvoice_Invoice_ViewModel>(async selectedInvoice =>
    {
        // The shared mediator lets changes made in the edit tab update this list through
        // NewChargeAddedCommand.
        _editInvoiceTabNavigator.DisplayEditInvoiceView(TabbedView, selectedInvoice, _commandMediator, IsBeldavio);
    });


    private ICommand _printInvoiceReportCommand;
    public ICommand PrintInvoiceReportCommand => _printInvoiceReportCommand ??= new RelayCommand<IInvoice_Invoice_ViewModel>(async selectedInvoice =>
    {
        // The fetch and PDF work run on a pool thread, away from the UI thread.
        await Task.Run(async () =>
        {
            try
            {
                selectedInvoice.IsPrinting = true;
                var statusText = "";
                // An invoice of any other type is not printed, but the finally block still clears
                // its flag.
                switch (selectedInvoice)
                {
                    // Beldavio
                    case IInvoice_Beldavio_ViewModel beldavioInvoice:
                    {
                        // The invoice is fetched again by id so the PDF uses the server's current
                        // data, not the row shown in the grid.
                        var result = await _companyRepository.GetBeldavioInvoiceByInvoiceId(beldavioInvoice.InvoiceID);
                        var updatedInvoice = _beldavioInvoiceCreator.MakeViewModel(result.BeldavioInvoice, _commandMediator);
                        var billingTierResult =  await _srServerConnection.FetchPartnerBillingTier(beldavioInvoice.CompanyID, beldavioInvoice.Date.Ticks).ConfigureAwait(false);
                        // The tier name is used only when the reply and its BillingTier are both
                        // non-null; otherwise an empty status text is passed.
                        if (billingTierResult is { BillingTier: not null })
                        {
                            statusText = billingTierResult.BillingTier.Name;
                        }

                        _invoiceViewModelToPdfConverter.ConvertToPdf(updatedInvoice, statusText, false);
                        break;
                    }
                    // Partner
                    case IInvoicePartnerViewModel partnerInvoice:
                    {
                        var partnerResult = await _companyRepository.GetPartnerInvoiceByInvoiceId(partnerInvoice.InvoiceID);
                        var updatedInvoice = _partnerInvoiceCreator.MakeViewModel(partnerResult.PartnerInvoice, _commandMediator);
                        // Partner invoices look up the farm tier using both the company and the
                        // payable-to company, while Beldavio invoices use the partner tier by
                        // company only; both use the invoice date in ticks.
                        var billingTierResult =  await _srServerConnection.FetchFarmBillingTier(partnerInvoice.CompanyID, partnerInvoice.PayableToCompanyId, partnerInvoice.Date.Ticks).ConfigureAwait(false);
                        if (billingTierResult is { BillingTier: not null })
                        {
                            statusText = billingTierResult.BillingTier.Name;
                        }
                        _invoiceViewModelToPdfConverter.ConvertToPdf(updatedInvoice, statusText, false);
                        break;
                    }
                }

            }
            finally
            {
                // This runs even when the fetch or the conversion throws. The exception itself is
                // not caught here.
                selectedInvoice.IsPrinting = false;
            }
        });
    });

    private ICommand _newChargeAddedCommand;
    public ICommand NewChargeAddedCommand => _newChargeAddedCommand ??= new RelayCommand<IInvoiceDTO>(async updatedInvoice =>
    {
        IInvoice_Invoice_ViewModel updatedInvoiceViewModel;
        // An invoice of any other type is ignored.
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

        // Only a row already loaded is replaced. An invoice that is not on a loaded page is
        // ignored.
        var existing = InvoiceList.FirstOrDefault(x => x.InvoiceID == updatedInvoiceViewModel.InvoiceID);
        if (existing != null)
        {
            var index = InvoiceList.IndexOf(existing);
            InvoiceList[index] = updatedInvoiceViewModel;
        }
    });

    private AsyncCommand _goToNextPageCommand;
    public ICommand GoToNextPageCommand => _goToNextPageCommand ??= new AsyncCommand(
        async () =>
        {
            // The page number is raised before the fetch because GetInvoicesFromServer reads it,
            // and it is lowered again on failure. For example, a failed load of page 3 leaves
            // CurrentPage at 2.
            CurrentPage += 1;
            Loading = true;
            try
            {
                var invoicesPaginatedResult = await GetInvoicesFromServer();
                // The page is appended to the current rows. TotalCount and MaxPageCount are not
                // recalculated here.
                InvoiceList.AddRange(invoicesPaginatedResult.invoices);
            }
            catch (Exception ex)
            {
                CurrentPage -= 1;
                _logger.LogError(ex, "Failed to load the next page of invoices");
            }
            finally
            {
                Loading = false;
            }
        },
        () => CurrentPage < MaxPageCount && !Loading
    );

    private ICommand _filterBySearchStringCommand;
    public ICommand FilterBySearchStringCommand => _filterBySearchStringCommand ??= new AsyncCommand(
        async () =>
        {
            try
            {
                // Searching starts again from page 1 with the current SearchString.
                await LoadInvoiceModels();
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Failed to load invoices");
                Loading = false;
            }
        }
    );

    public override Type WPFViewType() => typeof(PastInvoices_View);
    private Guid? _partnerCompanyId;

    /// <summary>
    /// This only stores the mode and company; LoadInvoices performs the fetch.
    /// </summary>
    public void Navigating(bool isBeldavio, Guid? partnerCompanyId)
    {
        IsBeldavio = isBeldavio;
        _partnerCompanyId = partnerCompanyId;
    }

    public void LoadInvoices()
    {
        // The load is started and not awaited. Errors are logged, and Loading is cleared on the UI
        // thread.
        Task.Run(async () =>
        {
            try
            {
                await LoadInvoiceModels();
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Failed to load invoices");
                RunOnUIThread(() => Loading = false);
            }
        });
    }

    private async Task LoadInvoiceModels()
    {
        Loading = true;
        // The page is reset before the fetch so a new search or reload always asks for page 1.
        CurrentPage = 1;
        var invoicesPaginatedResult = await GetInvoicesFromServer();
        TotalCount = invoicesPaginatedResult.totalCount;
        // The count is cast to double to avoid integer division. A total of 0 gives 0 pages, so
        // the next-page command stays disabled.
        MaxPageCount = (int)Math.Ceiling((double)TotalCount / PageSize);
        // The list is replaced on the UI thread because this method can run on a pool thread.
        RunOnUIThread(() =>
        {
            InvoiceList = new ObservableCollection<IInvoice_Invoice_ViewModel>(invoicesPaginatedResult.invoices);
            Loading = false;
        });
    }

    private async Task<(List<IInvoice_Invoice_ViewModel> invoices, int totalCount)> GetInvoicesFromServer()
    {
        (List<IInvoice_Invoice_ViewModel> invoices, int totalCount) result = new(new List<IInvoice_Invoice_ViewModel>(), 0);
        var paginatedResult = new InvoiceSearchParameters
        {
            CurrentPage = CurrentPage,
            PageSize = PageSize,
            CompanySearchString = SearchString
        };

        if (IsBeldavio)
        {
            var invoicesPaginatedResult = await _companyRepository.GetBeldavioInvoicesPaginated(paginatedResult);
            result.invoices = _beldavioInvoiceCreator.MakeViewModels(invoicesPaginatedResult.BeldavioInvoices, _commandMediator);
            result.totalCount = invoicesPaginatedResult.TotalCount;
        }
        else
        {
            if (_partnerCompanyId == null)
            {
                // Loading is cleared here because the caller sees an empty page with a total count
                // of 0.
                Loading = false;
                return result;
            }
            var invoicesPaginatedResult = await _companyRepository.GetPartnerInvoicesPaginated(_partnerCompanyId.Value, paginatedResult);

            result.invoices = _partnerInvoiceCreator.MakeViewModels(invoicesPaginatedResult.PartnerInvoices, _commandMediator);
            result.totalCount = invoicesPaginatedResult.TotalCount;
        }

        return result;
    }

    private void RefreshPageButtonsExecuteState()
    {
        // RaiseCanExecuteChanged is only called while more pages remain. CanExecute also checks
        // Loading.
        if (CurrentPage < MaxPageCount)
        {
            _goToNextPageCommand?.RaiseCanExecuteChanged();
        }
    }

    public override void Dispose()
    {
        // The subscriptions are disposed first, so no mediator event reaches the list after it has
        // been cleared.
        _disposables.Dispose();
        InvoiceList.ClearObservableCollection();
        base.Dispose();
    }

    private void ExecuteCommandFromObservable(CommandMediatorEventArgs commandArgs)
    {
        // A name missing from the map only produces an information log, and nothing is executed.
        if (_commandMap.TryGetValue(commandArgs.CommandName, out var command))
        {
            command.Execute(commandArgs.Parameter);
        }
        else
        {
            _logger.LogInformation($"{commandArgs.CommandName} at CreateInvoicesSelection_ViewModel was not found, it may need to be implemented or added to the dictionary");
        }
    }
}
