/*
 * Drives a tab that loads one invoice at a time, either a Beldavio invoice or a partner invoice,
 * lets the user edit its farms, fields and charge payments, and then saves it and writes a PDF.
 * SetApp must run first: it records which invoice kind is in use, subscribes to the command
 * mediator and loads the full invoice, and most commands then read the single entry in Invoices.
 * Charge commands reach this class either through bindings or through mediator messages, which
 * ExecuteCommandFromObservable routes by name through a lookup table. Generating sends updated
 * DTOs to the server, converts the selected invoices to PDF, reports each one through a
 * caller-supplied delegate and closes the tab.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DalbeZo.Views.Invoices.ChargePayments;
using DalbeZo.Views.Invoices.DataRows;
using DalbeZo.Views.Invoices.HelperFunctions;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceAdditionalCharges;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.ServerConnection.BillingTiers;
using CropRecordsWPF;
using CropRecordsWPF.Helper;
using Microsoft.Extensions.Logging;

namespace DalbeZo.Views.Invoices.CreateInvoices;

/// <summary>
/// Holds per-invoice state set by SetApp, next to services that are set once in the constructor.
/// </summary>
[SRDITransient]
public class CreateInvoices_ViewModel : ViewModelBase
{
    /// <summary>
    /// Opens the edit charge payment page for the add-farm-charge and add-field-charge commands.
    /// </summary>
    private readonly EditChargePaymentTabNavigator _editChargePaymentTabNavigator;
    /// <summary>
    /// Used only by ShowPastInvoicesCommand.
    /// </summary>
    private readonly PastInvoices_TabNavigator _pastInvoicesTabNavigator;
    private readonly ClientDeviceUser _clientDeviceUser;
    private readonly ICompanyRepositoryClient _companyRepository;
    private readonly ILogger<CreateInvoices_ViewModel> _logger;
    private readonly IPartnerInvoiceCreator _partnerInvoiceCreator;
    private readonly IBeldavioInvoiceCreator _beldavioInvoiceCreator;
    private readonly IInvoiceDocumentCreator _invoiceDocumentCreator;
    private readonly IInvoiceViewModelToPdfConverter _invoiceViewModelToPdfConverter;

    private readonly IFarmInvoicesCreator _farmInvoicesCreator;
    private readonly IFieldInvoicesCreator _fieldInvoicesCreator;

    private readonly RecallChargesTabNavigator _recallChargesTabNavigator;

    /// <summary>
    /// Backing field for Company, which is the user's own company. Charge requests use its
    /// CompanyID and first contact as the partner side, and partner recalls use it as the partner
    /// id.
    /// </summary>
    private CropRecordsClientDB.Company _partnerCompany;
    private bool _isDebug;
    private bool _isLoading;
    /// <summary>
    /// Set in SetApp from the runtime type of the summary. It chooses between the Beldavio and
    /// partner creators and endpoints. SetApp writes the field directly, so that write raises no
    /// change notification.
    /// </summary>
    private bool _isBeldavio;
    private bool _isPrinting;
    /// <summary>
    /// Set by SetApp. Every view-model creator receives it so that new rows can send commands back,
    /// and its CommandExecuted stream feeds ExecuteCommandFromObservable.
    /// </summary>
    private InvoiceCommandMediator _commandMediator;
    /// <summary>
    /// Supplied by the caller of SetApp. GenerateInvoicesCommand calls it once for each invoice
    /// after that invoice has been saved and converted to PDF.
    /// </summary>
    private Action<IInvoice_Invoice_ViewModel> _removeProcessedInvoiceDelegate;

    /// <summary>
    /// Maps command names to commands for mediator dispatch. The keys come from nameof, so renaming
    /// a command property keeps its key in step. A command missing from this table cannot be
    /// reached through the mediator.
    /// </summary>
    private readonly Dictionary<string, ICommand> _commandMap;

    private readonly MELLAREXServerConnection _srServer;
    /// <summary>
    /// After a load this holds exactly one invoice, because GetServerInvoiceDataAsync replaces it
    /// with a one-element collection.
    /// </summary>
    private ObservableCollection<IInvoice_Invoice_ViewModel> _invoices;
    private string _statusText;
    private string _statusTextType;
    private bool _isReadyToInvoice;

    /// <summary>
    /// Subscriptions that must be released when the tab is disposed.
    /// </summary>
    private readonly List<IDisposable> _disposables = [];

    /// <summary>
    /// Stores the services, sets the header and debug flag, builds the user's company from the
    /// device user's database info, and fills the command table.
    /// </summary>
    public CreateInvoices_ViewModel(
        CropRecordsApp app,
        ClientDeviceUser clientDeviceUser,
        MELLAREXServerConnection serverConnection,
        ILogger<CreateInvoices_ViewModel> logger,
        ICompanyRepositoryClient companyRepository,
        IPartnerInvoiceCreator partnerInvoiceCreator,
        IBeldavioInvoiceCreator beldavioInvoiceCreator,
        IInvoiceDocumentCreator invoiceDocumentCreator,
        IFarmInvoicesCreator farmInvoicesCreator,
        IFieldInvoicesCreator fieldInvoicesCreator,
        RecallChargesTabNavigator recallChargesTabNavigator,
        IInvoiceViewModelToPdfConverter invoiceViewModelToPdfConverter,
        EditChargePaymentTabNavigator editChargePaymentTabNavigator,
        PastInvoices_TabNavigator pastInvoicesTabNavigator)
    {
        _editChargePaymentTabNavigator = editChargePaymentTabNavigator;
        _pastInvoicesTabNavigator = pastInvoicesTabNavigator;
        App = app;
        _clientDeviceUser = clientDeviceUser;
        _srServer = serverConnection;
        _logger = logger;
        _companyRepository = companyRepository;
        _partnerInvoiceCreator = partnerInvoiceCreator;
        _beldavioInvoiceCreator = beldavioInvoiceCreator;
        _invoiceDocumentCreator = invoiceDocumentCreator;
        _farmInvoicesCreator = farmInvoicesCreator;
        _fieldInvoicesCreator = fieldInvoicesCreator;
        _recallChargesTabNavigator = recallChargesTabNavigator;
        _invoiceViewModelToPdfConverter = invoiceViewModelToPdfConverter;
        HeaderText = "Create Invoices";
        IsDebug = GlobalFlags.IsDebug();
        Company = new CropRecordsClientDB.Company(_clientDeviceUser.dbinfo, _clientDeviceUser.Contact.CompanyID);
        // Each entry reads a command property, and the property creates and caches its instance
        // through ??=. The table and the view bindings therefore share the same command objects.
        _commandMap = new Dictionary<string, ICommand>
        {
            { nameof(DoNotBillChargePaymentCommand), DoNotBillChargePaymentCommand },
            { nameof(DeferChargePaymentCommand), DeferChargePaymentCommand },
            { nameof(ShowEditChargeCommand), ShowEditChargeCommand },
            { nameof(AddNewFieldChargeCommand), AddNewFieldChargeCommand },
            { nameof(AddNewFarmChargeCommand), AddNewFarmChargeCommand },
            { nameof(NewChargeAddedCommand), NewChargeAddedCommand },
            { nameof(AddNewFieldToInvoiceCommand), AddNewFieldToInvoiceCommand }
        };
    }

    /// <summary>
    /// Always raises change notification on set, even when the value is unchanged.
    /// </summary>
    public CropRecordsClientDB.Company Company
    {
        get => _partnerCompany;
        set
        {
            _partnerCompany = value;
            RaisePropertyChanged(nameof(Company));
        }
    }

    public bool IsBeldavio
    {
        get => _isBeldavio;
        set => SetProperty(ref _isBeldavio, value);
    }

    public bool IsDebug
    {
        get => _isDebug;
        set
        {
            _isDebug = value;
            RaisePropertyChanged(nameof(IsDebug));
        }
    }

    public bool IsLoading
    {
        get => _isLoading;
        set
        {
            _isLoading = value;
            RaisePropertyChanged(nameof(IsLoading));
        }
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

    public ObservableCollection<IInvoice_Invoice_ViewModel> Invoices
    {
        get => _invoices;
        set
        {
            _invoices = value;
            RaisePropertyChanged(nameof(Invoices));
        }
    }

    /// <summary>
    /// Computed on every read with no backing field. It is false when Invoices is null or empty.
    /// GetServerInvoiceDataAsync raises its change notification after replacing Invoices.
    /// </summary>
    public bool HasInactiveAdditionalFarmServiceCharges
    {
        get
        {
            if (Invoices is { Count: > 0 })
            {
                return Invoices.Any(x => x.HasInactiveAdditionalFarmServiceCharges);
            }

            return false;
        }
    }

    public string StatusText
    {
        get => _statusText;
        set => SetProperty(ref _statusText, value);
    }

    public string StatusTextType
    {
        get => _statusTextType;
        set => SetProperty(ref _statusTextType, value);
    }

    /// <summary>
    /// True once StatusText is non-empty, for example after GetCompleteInvoiceData stores a billing
    /// tier name.
    /// </summary>
    public bool ShowStatusText => !string.IsNullOrEmpty(StatusText);

    /// <summary>
    /// Only partner invoices set this. Together with IsBeldavio it decides whether
    /// GenerateInvoicesCommand can run.
    /// </summary>
    public bool IsReadyToInvoice
    {
        get => _isReadyToInvoice;
        set => SetProperty(ref _isReadyToInvoice, value);
    }

    private AsyncCommand _generateInvoicesCommand;
    /// <summary>
    /// Can run for any Beldavio invoice, and for a partner invoice only once IsReadyToInvoice is
    /// true. SetApp and SetIsReadyToInvoice call RaiseCanExecuteChanged so the button state follows
    /// these flags.
    /// </summary>
    public AsyncCommand GenerateInvoicesCommand
    {
        get
        {
            // Closes the tab only when saving and printing succeeded. On failure the error is
            // logged, shown to the user and the tab stays open.
            return _generateInvoicesCommand ??= new AsyncCommand(async () =>
            {
                // The save and the PDF work run on a thread-pool thread so the UI stays responsive
                // while IsPrinting is shown.
                await Task.Run(async () =>
                {
                    try
                    {
                        IsPrinting = true;
                        // The same selected list feeds the DTO builder, the PDF converter and the
                        // removal delegate, so all three act on the same set of invoices.
                        var invoiceViewModels =
                            _invoices.Where(x => x.IsSelected != false).ToList();
                        // Beldavio and partner invoices use different DTO builders and different
                        // server endpoints.
                        if (_isBeldavio)
                        {
                            var updatedInvoices = _beldavioInvoiceCreator.MakeUpdatedBeldavioInvoiceDtos(invoiceViewModels);
                            await Invoice_ServerRequests.UpdateAndCompleteBeldavioInvoice(_srServer, updatedInvoices);
                        }
                        else
                        {
                            var updatedInvoices = _partnerInvoiceCreator.MakeUpdatedPartnerInvoiceDTOs(invoiceViewModels);
                            await Invoice_ServerRequests.UpdateAndCompletePartnerInvoices(_srServer, updatedInvoices);
                        }

                        // The PDF is written only after the server update has succeeded.
                        // StatusText, the billing tier name, goes into the document. The preview
                        // command passes true here where this command passes false.
                        _invoiceViewModelToPdfConverter.ConvertViewModelsToPdf(invoiceViewModels, StatusText, false);

                        // This is reached only when both the save and the PDF step finished
                        // without throwing.
                        invoiceViewModels.ForEach(x => _removeProcessedInvoiceDelegate(x));
                    }
                    catch (Exception e)
                    {
                        _logger.LogError("There was an error try to save invoices or printing to PDF: " + e.Message);
                        // Rethrowing faults the task, which lets the continuation show the error
                        // dialog.
                        throw;
                    }
                    finally
                    {
                        // Runs on success and on failure alike, so the printing indicator is
                        // always cleared.
                        IsPrinting = false;
                    }
                }).ContinueWith(t =>
                {
                    if (t.IsFaulted)
                    {
                        MessageBox.Show("There was an error saving invoices or printing to PDF: " +
                            t.Exception?.GetBaseException().Message, "Create Invoices",
                            MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                    // Disposes every loaded invoice, not only the selected ones, before the tab
                    // closes.
                    _invoices.ForEach(x => x.Dispose());
                    CloseTab();
                }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
            }, () => IsBeldavio || IsReadyToInvoice);
        }

    }

    private AsyncCommand _previewInvoicesCommand;

    public AsyncCommand PreviewInvoicesCommand
    {
        get
        {
            // Builds the same selection as GenerateInvoicesCommand, but saves nothing and reports
            // nothing back. Errors are only logged, so the user sees no dialog when a preview
            // fails.
            return _previewInvoicesCommand ??= new AsyncCommand(async () =>
            {
                await Task.Run(() =>
                {
                    try
                    {
                        IsPrinting = true;
                        var invoiceViewModels =
                            _invoices.Where(x => x.IsSelected != false).ToList();
                        _invoiceViewModelToPdfConverter.ConvertViewModelsToPdf(invoiceViewModels, StatusText, true);
                    }
                    catch (Exception e)
                    {
                        _logger.LogError("There was an error try to preview invoices or printing to PDF: " + e.Message);
                    }
                    finally
                    {
                        IsPrinting = false;
                    }
                });
            });
        }
    }

    private ICommand _showPastInvoicesCommand;
    public ICommand ShowPastInvoicesCommand => _showPastInvoicesCommand ??= new DelegateCommand(() =>
    {
        // Passes the current invoice kind so the past-invoices tab shows the matching history.
        _pastInvoicesTabNavigator.DisplayPastInvoices(TabbedView, _isBeldavio);
    });

    private ICommand _doNotBillChargePaymentCommand;
    public ICommand DoNotBillChargePaymentCommand => _doNotBillChargePaymentCommand ??=
        new RelayCommand<IInvoice_Charge_ViewModel>(async charge =>
        {
            // The server call comes first. If it throws, the local removal below is not reached
            // and the charge stays visible.
            await ChargePayment_ServerRequests.SetChargePaymentToDoNotBill(_srServer, charge.InvoiceChargePaymentID);
            RemoveAndDisposeCharge(charge);
        });

    private ICommand _deferChargePaymentCommand;
    public ICommand DeferChargePaymentCommand => _deferChargePaymentCommand ??=
        new RelayCommand<IInvoice_Charge_ViewModel>(async charge =>
        {
            // Callback that the defer dialog runs with the chosen date, sent to the server as
            // ticks.
            var showNextScreen = async (DateTime newPaymentDate) =>
            {
                await ChargePayment_ServerRequests.DeferChargePayment(_srServer, charge.InvoiceChargePaymentID,
                    newPaymentDate.Ticks);

                // A charge deferred to today stays in the list, and any other date removes it. For
                // example, choosing tomorrow removes the row, while choosing today leaves it in
                // place.
                if (!newPaymentDate.IsToday())
                {
                    RemoveAndDisposeCharge(charge);
                }
            };
            // The dialog opens with the charge's current payment date.
            var viewModel = new DeferChargePayment_ViewModel(charge.PaymentDate, TabbedView, showNextScreen);
            App.DisplayWPFWindow(TabbedView, "Defer Charge Payment", ResizeMode.NoResize, new DeferChargePayment_View(), viewModel);
        });

    private ICommand _showEditChargeCommand;
    public ICommand ShowEditChargeCommand => _showEditChargeCommand ??=
        new RelayCommand<IInvoice_Charge_ViewModel>(async charge =>
        {
            // When the edit form completes, the acre override is sent to the server for this
            // charge.
            var chargeFormCompletedAction = async (double acres) =>
            {
                await Charge_ServerRequests.OverrideChargeAcres(_srServer, charge.InvoiceChargeID, acres);
            };
            // Reloads the first invoice from the server so the edited acres appear. IsLoading is
            // shown for the duration.
            var getInvoiceAction = async () =>
            {
                IsLoading = true;
                var invoiceViewModel = _invoices.First();
                await GetServerInvoiceDataAsync(invoiceViewModel);
                IsLoading = false;
            };
            var viewModel = new EditCharge_ViewModel(TabbedView, chargeFormCompletedAction, getInvoiceAction);
            viewModel.OverrideArea = charge.ChargeAcres;
            App.DisplayWPFWindow(TabbedView, "Edit Charge", ResizeMode.NoResize, new EditCharge_View(), viewModel);
        });

    private ICommand _addNewFieldChargeCommand;
    public ICommand AddNewFieldChargeCommand => _addNewFieldChargeCommand ??=
        new RelayCommand<Invoice_FieldRow_ViewModel>(async invoiceField =>
        {
            // Finds the farm by searching the first invoice's farms for this field row. First
            // throws if no farm contains the row.
            var currentInvoiceViewModel = _invoices.First();
            var farm = currentInvoiceViewModel.Farms.First(x => x.Fields.Contains(invoiceField));
            // Pairs the partner company and its first contact with the invoice's company, farm and
            // field. Company_Manager.Contacts must return at least one contact, because First
            // throws on an empty list.
            var additionalChargeRequest = new AdditionalChargeRequest(ChargeRequestType.FieldCharge, _isBeldavio,
                currentInvoiceViewModel.InvoiceID,
                Company.CompanyID, currentInvoiceViewModel.CompanyID, Company_Manager.Contacts(Company).First().ContactID, farm.FarmID,
                invoiceField.FieldID);

            // Only field charges pass description options. The farm-charge command below opens the
            // page without them.
            var chargeDescriptionOptions = ChargeDescriptionOptionsBuilder.Build(currentInvoiceViewModel);
            _editChargePaymentTabNavigator.ShowEditChargePaymentPage(TabbedView, _commandMediator, ChargeRequestType.FieldCharge, additionalChargeRequest, chargeDescriptionOptions);
        });

    private ICommand _addNewFarmChargeCommand;
    public ICommand AddNewFarmChargeCommand => _addNewFarmChargeCommand ??=
        new RelayCommand<Invoice_FarmRow_ViewModel>(async invoiceFarm =>
        {
            var currentInvoiceViewModel = _invoices.First();
            // Built like the field-charge request, but without a field id.
            var additionalChargeRequest = new AdditionalChargeRequest(ChargeRequestType.FarmCharge, _isBeldavio, currentInvoiceViewModel.InvoiceID,
                Company.CompanyID, currentInvoiceViewModel.CompanyID, Company_Manager.Contacts(Company).First().ContactID, invoiceFarm.FarmID);
            _editChargePaymentTabNavigator.ShowEditChargePaymentPage(TabbedView, _commandMediator, ChargeRequestType.FarmCharge, additionalChargeRequest);
        });

    private ICommand _newChargeAddedCommand;
    /// <summary>
    /// Reached through the mediator once a charge has been saved. It rebuilds the view model from
    /// the returned DTO, choosing by the DTO's runtime type, and replaces slot 0. The
    /// ObservableCollection replace then updates the bound view.
    /// </summary>
    public ICommand NewChargeAddedCommand => _newChargeAddedCommand ??=
        new RelayCommand<IInvoiceDTO>(async updatedInvoice =>
        {
            IsLoading = true;
            IInvoice_Invoice_ViewModel invoiceViewModel;
            switch (updatedInvoice)
            {
                case BeldavioInvoiceDTO beldavioInvoiceDTO:
                    invoiceViewModel = _beldavioInvoiceCreator.MakeViewModel(
                        beldavioInvoiceDTO, _commandMediator);
                    break;
                case PartnerInvoiceDTO partnerInvoiceDTO:
                    invoiceViewModel = _partnerInvoiceCreator.MakeViewModel(partnerInvoiceDTO,
                        _commandMediator);
                    break;
                default:
                    // Any other DTO type leaves the invoice as it is.
                    return;
            }

            _invoices[0] = invoiceViewModel;
            IsLoading = false;
        });


    private ICommand _addNewFarmToInvoiceCommand;
    /// <summary>
    /// Offers every farm of the invoice's company that is not on the invoice yet. For example, if
    /// the company has farms A, B and C and the invoice holds A, the dialog lists B and C. This
    /// command is not in _commandMap, so mediator messages cannot reach it.
    /// </summary>
    public ICommand AddNewFarmToInvoiceCommand => _addNewFarmToInvoiceCommand ??=
        new RelayCommand<IInvoice_Invoice_ViewModel>(async selectedInvoice =>
        {
            var selectableFarms = (await CompanyGetFarmsAndFieldsSummaries.GetFarmsSummaries(_srServer,
                selectedInvoice.CompanyID)).FarmSummaries
                .Where(farmSummary =>
                    selectedInvoice.Farms.All(farm => farm.FarmID != farmSummary.FarmID));

            var viewModel = new Invoice_AddNewFarm_ViewModel(farmSummary =>
            {
                var invoiceFarmDTO = InvoiceDTOCreator.MakeInvoiceFarmDTOFromSummary(farmSummary);
                // The invoice kind is taken from the selected invoice's type here, not from
                // _isBeldavio.
                var isInvoiceBeldavio = selectedInvoice is IInvoice_Beldavio_ViewModel;
                var invoiceFarmViewModel = _farmInvoicesCreator.MakeSingleFarmRow(invoiceFarmDTO, _commandMediator,
                    isInvoiceBeldavio, selectedInvoice.Completed);

                // The new row is appended to the invoice's farm collection, which updates the
                // bound view.
                selectedInvoice.Farms.Add(invoiceFarmViewModel);
            }
            , selectableFarms)
            {
                TabbedView = TabbedView
            };
            App.DisplayWPFWindow(TabbedView, "Add new Farm to Invoice", ResizeMode.NoResize, new Invoice_AddNewFarm_View(), viewModel);
        });

    private ICommand _addNewFieldToInvoiceCommand;
    public ICommand AddNewFieldToInvoiceCommand => _addNewFieldToInvoiceCommand ??=
        new RelayCommand<Invoice_FarmRow_ViewModel>(async farmViewModel =>
        {
            // The new field row takes its completed state from the first invoice.
            var invoice = _invoices.First();
            var fieldsSummaries =
                await CompanyGetFarmsAndFieldsSummaries.GetFieldsSummaries(_srServer, farmViewModel.FarmID);

            // When the farm has no fields at all, no dialog opens. When every field is already
            // listed, the dialog opens with an empty list.
            if (!fieldsSummaries.FieldSummaries.Any())
            {
                return;
            }

            var selectableFields = fieldsSummaries.FieldSummaries.Where(fieldSummary =>
                farmViewModel.Fields.All(@field => @field.FieldID != fieldSummary.FieldId));

            var viewModel = new Invoice_AddNewField_ViewModel(fieldSummary =>
            {
                var invoiceFieldDTO = InvoiceDTOCreator.MakeInvoiceFieldDTOFromSummary(fieldSummary);

                // The new field row inherits the farm's active farm services.
                var invoiceFieldViewModel = _fieldInvoicesCreator.MakeSingleFieldRow(invoiceFieldDTO, _commandMediator,
                    _isBeldavio, invoice.Completed, farmViewModel.ActiveFarmServices);
                farmViewModel.Fields.Add(invoiceFieldViewModel);
            }, selectableFields)
            {
                TabbedView = TabbedView
            };
            App.DisplayWPFWindow(TabbedView, "Add new Field to Invoice", ResizeMode.NoResize, new Invoice_AddNewField_View(), viewModel);
        });

    private ICommand _setReadyToInvoiceCommand;
    public ICommand SetReadyToInvoiceCommand => _setReadyToInvoiceCommand ??=
        new AsyncCommand(async () =>
        {
            var invoice = this.Invoices.FirstOrDefault();
            // Only partner invoices have a ready-to-invoice step. For Beldavio invoices the
            // command does nothing.
            if (invoice is Invoice_PartnerInvoice_ViewModel partnerInvoice)
            {
                // The partner invoice runs its own ready step, and its resulting flag is then
                // copied into this view model.
                await partnerInvoice.SetReadyToInvoiceCommand.ExecuteAsync();

                SetIsReadyToInvoice(partnerInvoice);
            }
        });

    private ICommand _recallChargesCommand;
    public ICommand RecallChargesCommand => _recallChargesCommand ??=
        new AsyncCommand(async () =>
        {
            // Recall works on the first invoice only. Partner invoices send the user's company as
            // partner and the invoice company as farm.
            var invoice = _invoices.First();
            Guid partnerId, farmId;
            switch (invoice)
            {
                case Invoice_PartnerInvoice_ViewModel:
                    partnerId = Company.CompanyID;
                    farmId = invoice.CompanyID;
                    break;
                case IInvoice_Beldavio_ViewModel:
                    partnerId = invoice.CompanyID;
                    // A Beldavio invoice is addressed to the partner itself, so an empty farm id
                    // is sent.
                    farmId = Guid.Empty;
                    break;
                default: return;
            }
            // After the recall the same invoice is reloaded from the server so that the list
            // matches.
            var refreshInvoiceAction = () => GetServerInvoiceDataAsync(invoice);
            await _recallChargesTabNavigator.DisplayRecallChargesPage(TabbedView, partnerId, farmId, invoice.InvoiceID, refreshInvoiceAction);
        });

    private ICommand _updateNamesCommand;
    /// <summary>
    /// Names are updated on the server first, so that the reload that follows brings back the new
    /// farm and field names.
    /// </summary>
    public ICommand UpdateNamesCommand => _updateNamesCommand ??= new AsyncCommand(async () =>
    {
        IsLoading = true;
        var invoice = _invoices.First();
        await Invoice_ServerRequests.UpdateInvoiceFarmAndFieldNames(_srServer, invoice.InvoiceID);
        await GetServerInvoiceDataAsync(invoice);
        IsLoading = false;
    });

    /// <summary>
    /// Tells the tab host which WPF view renders this view model.
    /// </summary>
    public override Type WPFViewType()
    {
        return typeof(CreateInvoices_View);
    }

    /// <summary>
    /// The order matters. The invoice kind and the mediator must be set before the load, because
    /// GetCompleteInvoiceData passes _commandMediator to the creators. RaiseCanExecuteChanged runs
    /// after the load has set IsReadyToInvoice.
    /// </summary>
    public async Task SetApp(IInvoice_Invoice_ViewModel invoiceSummary, InvoiceCommandMediator commandMediator,
        Action<IInvoice_Invoice_ViewModel> removeProcessedInvoiceDelegate)
    {
        IsLoading = true;
        _isBeldavio = invoiceSummary is IInvoice_Beldavio_ViewModel;

        _commandMediator = commandMediator;
        // The subscription is kept in _disposables so that Dispose can release it.
        _disposables.Add(_commandMediator.CommandExecuted.Subscribe(ExecuteCommandFromObservable));

        await GetServerInvoiceDataAsync(invoiceSummary);
        _removeProcessedInvoiceDelegate = removeProcessedInvoiceDelegate;
        GenerateInvoicesCommand.RaiseCanExecuteChanged();
        IsLoading = false;
    }

    /// <summary>
    /// Loads the invoice and publishes it as the only entry in Invoices.
    /// </summary>
    private async Task GetServerInvoiceDataAsync(IInvoice_Invoice_ViewModel invoiceSummary)
    {
        // when clicking "add charge" from within the create invoices tab, the invoice does not exist yet, so we use the basic info from the summary model
        var invoiceViewModel = invoiceSummary.InvoiceID != Guid.Empty ? await GetCompleteInvoiceData(invoiceSummary) : invoiceSummary;
        // Only partner invoices carry the ready flag. For Beldavio invoices the previous value is
        // kept.
        if (invoiceViewModel is Invoice_PartnerInvoice_ViewModel partnerInvoice)
        {
            // Copies the partner invoice's ready flag into this view model.
            IsReadyToInvoice = partnerInvoice.IsReadyToInvoice;
        }
        // Replaces the whole collection instead of editing it, so bindings to Invoices receive one
        // change notification.
        Invoices = [invoiceViewModel];
        RaisePropertyChanged(nameof(HasInactiveAdditionalFarmServiceCharges));
    }
   
    /// <summary>
    /// Fetches the invoice DTO and builds a full view model only to take its Farms. The Farms are
    /// copied onto the summary passed in, and that summary is returned, so its other properties are
    /// kept. The billing tier then sets the status line.
    /// </summary>
    private async Task<IInvoice_Invoice_ViewModel> GetCompleteInvoiceData(IInvoice_Invoice_ViewModel invoiceViewModel)
    {
        switch (invoiceViewModel)
        {
            case IInvoice_Beldavio_ViewModel beldavioInvoice:
                var beldavioInvoiceDTO = await _companyRepository.BuildAndFetchSingleBeldavioInvoice(beldavioInvoice.CompanyID, false);
                var beldavioViewModel = _beldavioInvoiceCreator.MakeViewModel(beldavioInvoiceDTO, _commandMediator);

                invoiceViewModel.Farms = beldavioViewModel.Farms;
                // Fetches the partner's billing tier for a Beldavio invoice. When no tier comes
                // back, StatusText keeps its previous value.
                var beldavioTierDto = await CompanyBillingTierServerRequests.FetchPartnerBillingTier(_srServer, invoiceViewModel.CompanyID, null)
                    .ConfigureAwait(false);
                if (beldavioTierDto is not null && beldavioTierDto.BillingTier is not null)
                {
                    StatusText = beldavioTierDto.BillingTier.Name;
                    StatusTextType = "Partner Status: ";
                }

                return invoiceViewModel;
            case IInvoicePartnerViewModel partnerInvoice:
                // Partner invoices are looked up by the payable-to company together with the farm
                // company.
                var partnerInvoiceDTO = await _companyRepository.BuildAndFetchSinglePartnerInvoice(partnerInvoice.PayableToCompanyId, partnerInvoice.CompanyID, false);
                var partnerInvoiceViewModel = _partnerInvoiceCreator.MakeViewModel(partnerInvoiceDTO, _commandMediator);

                invoiceViewModel.Farms = partnerInvoiceViewModel.Farms;
                // The farm tier is requested for the invoice company relative to the payable-to
                // company. The status label reads "Farm Status: " here, while the Beldavio case
                // uses "Partner Status: ".
                var farmBillingTierTask = CompanyBillingTierServerRequests.FetchFarmBillingTier(_srServer, partnerInvoice.CompanyID, partnerInvoice.PayableToCompanyId, null)
                    .ConfigureAwait(false);
                var farmBillingTier = await farmBillingTierTask;
                if (farmBillingTier is not null && farmBillingTier.BillingTier is not null)
                {
                    StatusText = farmBillingTier.BillingTier.Name;
                    StatusTextType = "Farm Status: ";
                }
                return invoiceViewModel;
            // Only Beldavio and partner view models are supported. Any other type stops the load
            // with this exception.
            default: throw new InvalidCastException("Unsupported type " + invoiceViewModel.GetType().Name);
        }
    }

    /// <summary>
    /// Runs the command whose name matches the mediator message and passes the message parameter to
    /// it. Unknown names are only logged at information level.
    /// </summary>
    private void ExecuteCommandFromObservable(CommandMediatorEventArgs commandArgs)
    {
        if (_commandMap.TryGetValue(commandArgs.CommandName, out var handler))
        {
            handler.Execute(commandArgs.Parameter);
        }
        else
        {
            _logger.LogInformation($"{commandArgs.CommandName} at CreateInvoices_ViewModel was not found, it may need to be implemented or added to the dictionary");
        }
    }

    /// <summary>
    /// Deselects the charge, then searches the farm-level list and each field-level list of every
    /// invoice by payment id. In each list it removes the first match only. Afterwards it disposes
    /// the instance passed in, not the instances it found.
    /// </summary>
    private void RemoveAndDisposeCharge(IInvoice_Charge_ViewModel charge)
    {
        charge.IsSelected = false;
        _invoices.ForEach(inv =>
        {
            inv.Farms.ForEach(farm =>
            {
                var farmCharge =
                    farm.ChargePayments.FirstOrDefault(x =>
                        x.InvoiceChargePaymentID == charge.InvoiceChargePaymentID);
                if (farmCharge is not null)
                {
                    farm.ChargePayments.Remove(farmCharge);
                }

                farm.Fields.ForEach(field =>
                {
                    var fieldCharge =
                        field.ChargePayments.FirstOrDefault(a =>
                            a.InvoiceChargePaymentID == charge.InvoiceChargePaymentID);
                    if (fieldCharge is not null)
                    {
                        field.ChargePayments.Remove(fieldCharge);
                    }
                });
            });
        });
        charge.Dispose();
    }

    /// <summary>
    /// Keeps the local flag in step with the partner invoice and refreshes whether Generate can
    /// run.
    /// </summary>
    private void SetIsReadyToInvoice(Invoice_PartnerInvoice_ViewModel partnerInvoice)
    {
        IsReadyToInvoice = partnerInvoice.IsReadyToInvoice;
        GenerateInvoicesCommand.RaiseCanExecuteChanged();
    }

    /// <summary>
    /// A new command is created on every read of this property. Each farm expander, farm charges
    /// expander and field expander is opened.
    /// </summary>
    public ICommand ExpandAllCommand => new DelegateCommand(() =>
    {
        if (_invoices == null) return;
        foreach (var invoice in _invoices)
        {
            foreach (var farm in invoice.Farms)
            {
                farm.IsFarmExpanderExpanded = true;
                farm.IsFarmChargesExpanderExpanded = true;
                farm.Fields.ForEach(@field =>
                {
                    @field.IsFieldExpanderExpanded = true;
                });
            }
        }
    });

    /// <summary>
    /// Mirror of ExpandAllCommand that closes the same three expander levels.
    /// </summary>
    public ICommand CollapseAllCommand => new DelegateCommand(() =>
    {
        if (_invoices == null) return;
        foreach (var invoice in _invoices)
        {
            foreach (var farm in invoice.Farms)
            {
                farm.IsFarmExpanderExpanded = false;
                farm.IsFarmChargesExpanderExpanded = false;
                farm.Fields.ForEach(@field =>
                {
                    @field.IsFieldExpanderExpanded = false;
                });
            }
        }
    });

    private ICommand _batchEditChargesCommand;
    /// <summary>
    /// Collects the first invoice's farm-level charges and then its field-level charges. For
    /// example, a farm with 2 farm charges and 2 fields holding 1 charge each yields a list of 4,
    /// with the farm charges first.
    /// </summary>
    public ICommand BatchEditChargesCommand => _batchEditChargesCommand ??= new DelegateCommand(() =>
    {
        if (_invoices == null || _invoices.Count == 0) return;

        var invoice = _invoices.First();
        var charges = new List<IInvoice_Charge_ViewModel>();

        foreach (var farm in invoice.Farms)
        {
            foreach (var charge in farm.ChargePayments)
            {
                charges.Add(charge);
            }
            foreach (var @field in farm.Fields)
            {
                foreach (var charge in @field.ChargePayments)
                {
                    charges.Add(charge);
                }
            }
        }

        // With no charges the batch dialog is not opened.
        if (charges.Count == 0) return;

        // The dialog reports the ids it removed on the server, and each one is removed from the
        // local tree here.
        Action<List<Guid>> callback = (List<Guid> removedChargeIds) =>
        {
            foreach (var id in removedChargeIds)
            {
                RemoveChargeById(id);
            }
        };

        var viewModel = new ChargePayments.BatchEditCharges_ViewModel(
            TabbedView, _srServer, invoice.InvoiceID, charges, callback);
        App.DisplayWPFWindow(TabbedView, "Batch Edit Charges", ResizeMode.CanResize,
            new ChargePayments.BatchEditCharges_View(), viewModel);
    });

    /// <summary>
    /// Unlike RemoveAndDisposeCharge, this disposes each instance it finds, and it takes only an
    /// id.
    /// </summary>
    private void RemoveChargeById(Guid chargePaymentId)
    {
        _invoices.ForEach(inv =>
        {
            inv.Farms.ForEach(farm =>
            {
                var farmCharge = farm.ChargePayments.FirstOrDefault(x => x.InvoiceChargePaymentID == chargePaymentId);
                if (farmCharge is not null)
                {
                    farm.ChargePayments.Remove(farmCharge);
                    farmCharge.Dispose();
                }

                farm.Fields.ForEach(field =>
                {
                    var fieldCharge = field.ChargePayments.FirstOrDefault(a => a.InvoiceChargePaymentID == chargePaymentId);
                    if (fieldCharge is not null)
                    {
                        field.ChargePayments.Remove(fieldCharge);
                        fieldCharge.Dispose();
                    }
                });
            });
        });
    }

    /// <summary>
    /// Empties _disposables through ClearList first, so the mediator subscription is handled before
    /// the base class disposes.
    /// </summary>
    public override void Dispose()
    {
        _disposables.ClearList();
        base.Dispose();
    }
}
