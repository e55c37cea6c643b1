/*
 * Edits a single invoice inside a tab. SetApp must run after construction: it stores the command
 * mediator, loads the full invoice from the company repository, and subscribes to the mediator's
 * CommandExecuted stream. Commands raised elsewhere by name through the mediator are routed
 * through a name-to-command dictionary to this class's commands. Those commands defer or not-bill
 * charge payments on the server, open pages or windows for adding charges, farms and fields, and
 * swap in a rebuilt invoice when a new charge comes back. Saving sends Beldavio or partner update
 * DTOs, depending on IsBeldavioInvoice, and then closes the tab.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DalbeZo.Views.Invoices.ChargePayments;
using DalbeZo.Views.Invoices.DataRows;
using DalbeZo.Views.Invoices.HelperFunctions;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using CropRecordsWPF.Helper;
using Microsoft.Extensions.Logging;

namespace DalbeZo.Views.Invoices.EditInvoice;

[SRDITransient]
public class EditInvoice_ViewModel : ViewModelBase
{
  private readonly EditChargePaymentTabNavigator _editChargePaymentTabNavigator;
  private IInvoice_Invoice_ViewModel _invoice;
  private bool _isBeldavioInvoice;
  private ICommand _cancelInvoiceEditingCommand;
  private ICommand _deferChargePaymentCommand;
  private ICommand _doNotBillChargePaymentCommand;
  private ICommand _addNewFieldChargeCommand;
  private ICommand _addNewFarmChargeCommand;
  private readonly IBeldavioInvoiceCreator _beldavioInvoiceCreator;
  private readonly IPartnerInvoiceCreator _partnerInvoiceCreator;
  private ICommand _newChargeAddedCommand;
  private readonly ClientDeviceUser _clientDeviceUser;
  /// <summary>
  /// Holds the mediator subscription made in SetApp. Each SetApp call that reaches the subscription
  /// adds one more entry.
  /// </summary>
  private readonly List<IDisposable> _disposables = new();
  private MELLAREXServerConnection _srServer;
  private ICommand _addNewFarmToInvoiceCommand;
  private ICommand _addNewFieldToInvoiceCommand;
  /// <summary>
  /// Built once in the constructor. ExecuteCommandFromObservable uses it to turn a mediator command
  /// name into one of this class's commands.
  /// </summary>
  private Dictionary<string, ICommand> _commandMap;
  private readonly ILogger<EditInvoice_ViewModel> _logger;
  private bool _isLoading;
  /// <summary>
  /// Null until SetApp runs. Every command that builds rows or opens the charge page passes it
  /// along, so those commands depend on SetApp having run first.
  /// </summary>
  private InvoiceCommandMediator _commandMediator;
  private readonly ICompanyRepositoryClient _companyRepository;
  private readonly IFarmInvoicesCreator _farmInvoicesCreator;
  private readonly IFieldInvoicesCreator _fieldInvoicesCreator;
  private Company _partnerCompany;

  public bool IsBeldavioInvoice
  {
    get => _isBeldavioInvoice;
    set => SetProperty(ref _isBeldavioInvoice, value);
  }

  public bool IsLoading
  {
    get => _isLoading;
    set
    {
      if (value == _isLoading) return;
      _isLoading = value;
      RaisePropertyChanged();
    }
  }

  /// <summary>
  /// Holds the device user's own company, not the invoice's company. Its CompanyID and its first
  /// contact's ContactID go into every additional-charge request.
  /// </summary>
  public Company Company
  {
    get => _partnerCompany;
    set
    {
      _partnerCompany = value;
      RaisePropertyChanged();
    }
  }

  public EditInvoice_ViewModel(CropRecordsApp app,
      IBeldavioInvoiceCreator beldavioInvoiceCreator,
      ClientDeviceUser clientDeviceUser,
      MELLAREXServerConnection serverConnection,
      ILogger<EditInvoice_ViewModel> logger,
      IPartnerInvoiceCreator partnerInvoiceCreator,
      ICompanyRepositoryClient companyRepository,
      IFarmInvoicesCreator farmInvoicesCreator,
      IFieldInvoicesCreator fieldInvoicesCreator,
      EditChargePaymentTabNavigator editChargePaymentTabNavigator)
  {
    _editChargePaymentTabNavigator = editChargePaymentTabNavigator;
    App = app;
    _beldavioInvoiceCreator = beldavioInvoiceCreator;
    _clientDeviceUser = clientDeviceUser;
    _logger = logger;
    _partnerInvoiceCreator = partnerInvoiceCreator;
    _companyRepository = companyRepository;
    _farmInvoicesCreator = farmInvoicesCreator;
    _fieldInvoicesCreator = fieldInvoicesCreator;
    _srServer = serverConnection;
    // Built from the device user's database info and the CompanyID of the user's contact.
    Company = new Company(_clientDeviceUser.dbinfo, _clientDeviceUser.Contact.CompanyID);
    HeaderText = "Edit Invoice";

    // Each value reads the property, which creates and caches its command through ??=, so the map
    // and the properties share the same instances. AddNewFarmToInvoiceCommand is not listed, so
    // that name is only logged if it arrives through the mediator.
    _commandMap = new Dictionary<string, ICommand>()
    {
      { nameof(DoNotBillChargePaymentCommand), DoNotBillChargePaymentCommand },
      { nameof(DeferChargePaymentCommand), DeferChargePaymentCommand },
      { nameof(AddNewFieldChargeCommand), AddNewFieldChargeCommand },
      { nameof(NewChargeAddedCommand), NewChargeAddedCommand },
      { nameof(AddNewFarmChargeCommand), AddNewFarmChargeCommand },
      { nameof(AddNewFieldToInvoiceCommand), AddNewFieldToInvoiceCommand },
    };
  }

  /// <summary>
  /// Returns a new DelegateCommand each time it is read, unlike the cached commands. The current
  /// invoice is wrapped in a one-item list because both DTO creators take a list. If a server call
  /// throws, CloseTab is never reached and the tab stays open.
  /// </summary>
  public ICommand SaveInvoiceCommand => new DelegateCommand(async () =>
  {
    var updatedInvoiceViewModels = new List<IInvoice_Invoice_ViewModel>() { _invoice };
    if (IsBeldavioInvoice)
    {
      var updateBeldavioInvoicesDto =
          _beldavioInvoiceCreator.MakeUpdatedBeldavioInvoiceDtos(updatedInvoiceViewModels);
      await Invoice_ServerRequests.UpdateAndCompleteBeldavioInvoice(_srServer, updateBeldavioInvoicesDto);
    }
    else
    {
      var updatePartnerInvoicesDto =
          _partnerInvoiceCreator.MakeUpdatedPartnerInvoiceDTOs(updatedInvoiceViewModels);
      await Invoice_ServerRequests.UpdateAndCompletePartnerInvoices(_srServer, updatePartnerInvoicesDto);
    }

    CloseTab();
  });

  public ICommand CancelInvoiceEditingCommand => _cancelInvoiceEditingCommand ??= new DelegateCommand(CloseTab);

  /// <summary>
  /// Opens a dialog seeded with the charge's current payment date. The save callback sends the
  /// chosen date as DateTime ticks and removes the charge locally only after the server call
  /// completes.
  /// </summary>
  public ICommand DeferChargePaymentCommand => _deferChargePaymentCommand ??= new RelayCommand<IInvoice_Charge_ViewModel>(async charge =>
  {
    Func<DateTime, Task> onSaveAction = async newPaymentDate =>
    {
      await ChargePayment_ServerRequests.DeferChargePayment(_srServer, charge.InvoiceChargePaymentID,
          newPaymentDate.Ticks);
      RemoveAndDisposeCharge(charge);
    };

    var viewModel = new DeferChargePayment_ViewModel(charge.PaymentDate, TabbedView, onSaveAction);
    App.DisplayWPFWindow(TabbedView, "Defer Charge Payment", ResizeMode.NoResize,
        new DeferChargePayment_View(), viewModel);
  });

  /// <summary>
  /// Marks the payment as do-not-bill on the server first, then drops it from the farm and field
  /// lists shown on screen.
  /// </summary>
  public ICommand DoNotBillChargePaymentCommand => _doNotBillChargePaymentCommand ??= new RelayCommand<Invoice_ChargeRow_ViewModel>(async charge =>
  {
    await ChargePayment_ServerRequests.SetChargePaymentToDoNotBill(_srServer, charge.InvoiceChargePaymentID);
    RemoveAndDisposeCharge(charge);
  });

  public ICommand AddNewFieldChargeCommand => _addNewFieldChargeCommand ??= new RelayCommand<Invoice_FieldRow_ViewModel>(async invoiceField =>
  {
    var currentInvoice = _invoice;
    // The owning farm is the first farm whose Fields contains this row. First throws if the row
    // belongs to no farm of the current invoice.
    var invoiceFarm = currentInvoice.Farms.First(x => x.Fields.Contains(invoiceField));
    // prep the viewModel request
    var additionalChargeRequest = new AdditionalChargeRequest(
        CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceAdditionalCharges.ChargeRequestType.FieldCharge,
        IsBeldavioInvoice, currentInvoice.InvoiceID, this.Company.CompanyID, currentInvoice.CompanyID,
        Company_Manager.Contacts(Company).First().ContactID, invoiceFarm.FarmID, invoiceField.FieldID);

    // Charge description options come from the current invoice and are passed only for field
    // charges. The farm-charge command below calls the navigator without them.
    var allChargeDescriptions = ChargeDescriptionOptionsBuilder.Build(currentInvoice);
    //initialize window
    _editChargePaymentTabNavigator.ShowEditChargePaymentPage(TabbedView, _commandMediator, CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceAdditionalCharges.ChargeRequestType.FieldCharge,
        additionalChargeRequest, allChargeDescriptions);
  });

  /// <summary>
  /// Same request as the field charge, but it carries only the farm ID and passes no description
  /// options.
  /// </summary>
  public ICommand AddNewFarmChargeCommand => _addNewFarmChargeCommand ??= new RelayCommand<Invoice_FarmRow_ViewModel>(async (invoiceFarm) =>
  {
    var currentInvoice = _invoice;
    // prep the viewModel request
    var additionalChargeRequest = new AdditionalChargeRequest(
        CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceAdditionalCharges.ChargeRequestType.FarmCharge,
        IsBeldavioInvoice, currentInvoice.InvoiceID, this.Company.CompanyID,
        currentInvoice.CompanyID, Company_Manager.Contacts(Company).First().ContactID, invoiceFarm.FarmID);

    _editChargePaymentTabNavigator.ShowEditChargePaymentPage(TabbedView, _commandMediator, CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceAdditionalCharges.ChargeRequestType.FarmCharge, additionalChargeRequest);
  });

  /// <summary>
  /// Receives the invoice DTO returned after a charge is added and rebuilds a view model of the
  /// matching kind with the same mediator. DTOs of any other type end the command early.
  /// </summary>
  public ICommand NewChargeAddedCommand => _newChargeAddedCommand ??= new RelayCommand<IInvoiceDTO>(async updatedInvoice =>
  {
    IsLoading = true;
    IInvoice_Invoice_ViewModel invoiceViewModel;
    switch (updatedInvoice)
    {
      case BeldavioInvoiceDTO beldavioInvoice:
        invoiceViewModel = _beldavioInvoiceCreator.MakeViewModel(beldavioInvoice, _commandMediator);
        break;
      case PartnerInvoiceDTO partnerInvoice:
        invoiceViewModel = _partnerInvoiceCreator.MakeViewModel(partnerInvoice, _commandMediator);
        break;
      default:
        return;
    }

    // Only a DTO for the invoice being edited replaces Invoice. A rebuilt invoice with another ID
    // is discarded.
    if (Invoice.InvoiceID == invoiceViewModel.InvoiceID)
    {
      Invoice = invoiceViewModel;
    }

    IsLoading = false;
  });

  /// <summary>
  /// Fetches the farm summaries for the invoice's company. The filtered list is passed to the
  /// dialog, and the callback appends a new farm row built from the chosen summary.
  /// </summary>
  public ICommand AddNewFarmToInvoiceCommand => _addNewFarmToInvoiceCommand ??= new RelayCommand<IInvoice_Invoice_ViewModel>(async (selectedInvoice) =>
  {
    var farmSummariesResult =
        await CompanyGetFarmsAndFieldsSummaries.GetFarmsSummaries(_srServer, selectedInvoice.CompanyID);
    // Offers only farms not already on the invoice. For example, if the company has farms A, B and
    // C and the invoice holds A, the dialog lists B and C. Where is deferred, so the filter runs
    // when the dialog enumerates it.
    var farmSummaries = farmSummariesResult.FarmSummaries.Where(farmSummary =>
        selectedInvoice.Farms.All(farm => farm.FarmID != farmSummary.FarmID));

    var viewModel = new Invoice_AddNewFarm_ViewModel(farmSummary =>
    {
      var invoiceFarmDto = InvoiceDTOCreator.MakeInvoiceFarmDTOFromSummary(farmSummary);
      // The new row takes the invoice's Beldavio flag and completed state so it matches the
      // existing rows.
      var invoiceFarmViewModel = _farmInvoicesCreator.MakeSingleFarmRow(invoiceFarmDto, _commandMediator, IsBeldavioInvoice,
          selectedInvoice.Completed);
      selectedInvoice.Farms.Add(invoiceFarmViewModel);
    }, farmSummaries);
    viewModel.TabbedView = TabbedView;
    App.DisplayWPFWindow(TabbedView, "Add new Farm to Invoice", ResizeMode.NoResize,
        new Invoice_AddNewFarm_View(), viewModel);
  });

  public ICommand AddNewFieldToInvoiceCommand => _addNewFieldToInvoiceCommand ??= new RelayCommand<Invoice_FarmRow_ViewModel>(async farmViewModel =>
  {
    var fieldsSummariesResult =
        await CompanyGetFarmsAndFieldsSummaries.GetFieldsSummaries(_srServer, farmViewModel.FarmID);
    // A farm with no field summaries on the server opens no dialog at all.
    if (!fieldsSummariesResult.FieldSummaries.Any())
    {
      return;
    }

    // Keeps only fields not yet on this farm row, compared by field ID.
    var fieldSummaries = fieldsSummariesResult.FieldSummaries.Where(fieldSummary =>
        farmViewModel.Fields.All(@field => @field.FieldID != fieldSummary.FieldId));

    var viewModel = new Invoice_AddNewField_ViewModel(fieldSummary =>
    {
      var invoiceFieldDto = InvoiceDTOCreator.MakeInvoiceFieldDTOFromSummary(fieldSummary);
      // The new field row inherits the farm row's ActiveFarmServices and the completed state of
      // the invoice currently being edited.
      var invoiceFieldViewModel = _fieldInvoicesCreator.MakeSingleFieldRow(invoiceFieldDto, _commandMediator, IsBeldavioInvoice,
          _invoice.Completed, farmViewModel.ActiveFarmServices);
      farmViewModel.Fields.Add(invoiceFieldViewModel);
    }, fieldSummaries);
    viewModel.TabbedView = TabbedView;
    App.DisplayWPFWindow(TabbedView, "Add new Field to Invoice", ResizeMode.NoResize,
        new Invoice_AddNewField_View(), viewModel);
  });

  public override Type WPFViewType() => typeof(EditInvoice_View);

  public IInvoice_Invoice_ViewModel Invoice
  {
    get => _invoice;
    set
    {
      // Assigning the same instance raises no PropertyChanged.
      if (Equals(value, _invoice))
        return;
      _invoice = value;
      RaisePropertyChanged();
    }
  }

  /// <summary>
  /// The passed view model lacks full farm details. The full invoice is fetched by ID, and only its
  /// Farms are copied onto the passed instance, so the caller's object becomes Invoice. The
  /// mediator is stored before MakeViewModel so the rebuilt rows receive it. An unrecognised view
  /// model type returns before Invoice is set or the subscription is made.
  /// </summary>
  public async Task SetApp(IInvoice_Invoice_ViewModel invoiceViewModel, InvoiceCommandMediator commandMediator,
      bool isBeldavio)
  {
    IsLoading = true;
    _commandMediator = commandMediator;
    IsBeldavioInvoice = isBeldavio;
    switch (invoiceViewModel)
    {
      case IInvoice_Beldavio_ViewModel beldavioInvoiceViewModel:
        var singleBeldavioResult =
            await _companyRepository.GetBeldavioInvoiceByInvoiceId(beldavioInvoiceViewModel.InvoiceID);
        var beldavioCompleteInvoiceViewModel = _beldavioInvoiceCreator.MakeViewModel(
            singleBeldavioResult.BeldavioInvoice, _commandMediator);
        invoiceViewModel.Farms = beldavioCompleteInvoiceViewModel.Farms;
        break;
      case IInvoicePartnerViewModel partnerInvoiceViewModel:
        var singlePartnerResult = await _companyRepository.GetPartnerInvoiceByInvoiceId(partnerInvoiceViewModel.InvoiceID);
        var partnerCompleteInvoiceViewModel =
            _partnerInvoiceCreator.MakeViewModel(singlePartnerResult.PartnerInvoice, _commandMediator);
        invoiceViewModel.Farms = partnerCompleteInvoiceViewModel.Farms;
        break;
      default:
        return;
    }

    Invoice = invoiceViewModel;
    _disposables.Add(
        _commandMediator.CommandExecuted.Subscribe(ExecuteCommandFromObservable)
    );
    IsLoading = false;
  }

  /// <summary>
  /// Runs for every mediator event. A known name executes the mapped command with the event's
  /// parameter; an unknown name is only logged.
  /// </summary>
  private void ExecuteCommandFromObservable(CommandMediatorEventArgs commandArgs)
  {
    if (_commandMap.TryGetValue(commandArgs.CommandName, out var command))
    {
      command.Execute(commandArgs.Parameter);
    }
    else
    {
      _logger.LogInformation(commandArgs.CommandName +
          " at EditInvoice_ViewModel not found, it may need to be implemented or added to the dictionary");
    }
  }

  /// <summary>
  /// Opens the farm, farm-charge and field expanders on every farm and field. A new command is
  /// created on each read, and it does nothing while no invoice is loaded.
  /// </summary>
  public ICommand ExpandAllCommand =>
      new DelegateCommand(() =>
      {
        if (_invoice == null)
          return;

        _invoice.Farms.ForEach(farm =>
        {
          farm.IsFarmExpanderExpanded = true;
          farm.IsFarmChargesExpanderExpanded = true;
          farm.Fields.ForEach(@field =>
          {
            @field.IsFieldExpanderExpanded = true;
          });
        });
      });

  /// <summary>
  /// Mirror of ExpandAllCommand that closes the same three expanders.
  /// </summary>
  public ICommand CollapseAllCommand =>
      new DelegateCommand(() =>
      {
        if (_invoice == null)
          return;

        _invoice.Farms.ForEach(farm =>
        {
          farm.IsFarmExpanderExpanded = false;
          farm.IsFarmChargesExpanderExpanded = false;
          farm.Fields.ForEach(@field =>
          {
            @field.IsFieldExpanderExpanded = false;
          });
        });
      });

  /// <summary>
  /// Deselects the charge first, then removes every entry with its ID from the farm and field
  /// lists, and finally disposes the instance that was passed in.
  /// </summary>
  private void RemoveAndDisposeCharge(IInvoice_Charge_ViewModel charge)
  {
    charge.IsSelected = false;
    RemoveChargeById(charge.InvoiceChargePaymentID);
    charge.Dispose();
  }

  /// <summary>
  /// Searches every farm's charges and every field's charges without stopping at the first hit.
  /// FirstOrDefault removes at most one match per collection, and each removed entry is disposed.
  /// </summary>
  private void RemoveChargeById(Guid chargePaymentId)
  {
    Invoice.Farms.ForEach(farm =>
    {
      // first find the charge payment in the current farm
      var farmCharge = farm.ChargePayments
          .FirstOrDefault(x => x.InvoiceChargePaymentID == chargePaymentId);
      if (farmCharge != null)
      {
        farm.ChargePayments.Remove(farmCharge);
        farmCharge.Dispose();
      }

      // then search each of the charges of each field in the current farm and remove the charge from it
      farm.Fields.ForEach(field =>
      {
        var fieldCharge = field.ChargePayments
            .FirstOrDefault(x => x.InvoiceChargePaymentID == chargePaymentId);
        if (fieldCharge != null)
        {
          field.ChargePayments.Remove(fieldCharge);
          fieldCharge.Dispose();
        }
      });
    });
  }

  /// <summary>
  /// Passes the list holding the mediator subscription to ClearList before the base disposal.
  /// </summary>
  public override void Dispose()
  {
    _disposables.ClearList();
    base.Dispose();
  }
}
