/*
 * View model for one invoice charge row. Each row starts selected and publishes every IsSelected
 * assignment on a stream that parent rows can subscribe to for recomputing totals. Its three
 * commands do no work themselves: each sends this row and an action name through the shared
 * InvoiceCommandMediator and leaves the handling to whoever listens on it. The edit button is
 * offered only on open invoices for cost types other than Single.
 */
using DalbeZo.Views.Invoices.HelperFunctions;
using CropRecordsWPF;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows.Input;
using CropRecordsPCL.Models.Invoices.InvoicePricing.InvoicePriceLists;
using InvoicePriceListChargeCostTypes = CropRecordsPCL.Models.Invoices.InvoicePricing.InvoicePriceLists.InvoicePriceListChargeCostTypes;

namespace DalbeZo.Views.Invoices.DataRows;

public class Invoice_ChargeRow_ViewModel : ViewModelBase, IInvoice_Charge_ViewModel
{
    public Guid InvoiceChargePaymentID { get; set; }
    public Guid InvoiceChargeID { get; set; }
    public string ChargeTypeName { get; set; }
    public string ChargeTypeIdentifier { get; set; }
    public string ChargeScheduleName { get; set; }
    public string ChargeCostTypeName { get; set; }
    public string ChargeCostTypeIdentifier { get; set; }
    public double ChargeAcres { get; set; }
    public string ChargeAcresUnit { get; set; }
    public bool AreaHasBeenOverridden { get; set; }
    public string ChargeDescription { get; set; }
    public double ChargeCost { get; set; }
    public bool IsFirstTimeCharge { get; set; }
    public int ChargeQuantity { get; set; }
    public double Amount { get; set; }
    public double MinimumCharge { get; set; }
    public double CalculatedCost { get; set; }
    public DateTime PaymentDate { get; set; }
    public Guid? InvoiceFieldID { get; set; }
    public Guid? AdditionalFarmServiceId { get; set; }
    public bool FarmServiceIsInactive { get; set; }

    private readonly InvoiceCommandMediator _commandMediator;

    /// <summary>
    /// Starts true while the subject has emitted nothing, so subscribers see a value only after the
    /// first assignment.
    /// </summary>
    private bool _isSelected = true;
    private readonly Subject<bool> _isSelectedSubject = new();

    /// <summary>
    /// Computed on each read: false when the invoice is completed or the cost type identifier
    /// equals Single, true otherwise.
    /// </summary>
    public bool EditButtonEnabled => !_isCompletedInvoice && ChargeCostTypeIdentifier != InvoicePriceListChargeCostTypes.InvoiceCostTypes.Single;

    public bool IsSelected
    {
        get => _isSelected;
        set
        {
            // Every assignment, even of the same value, raises PropertyChanged and emits on the
            // stream.
            _isSelected = value;
            RaisePropertyChanged(nameof(IsSelected));
            _isSelectedSubject?.OnNext(value);
        }
    }

    /// <summary>
    /// AsObservable exposes the subject as a plain observable, so subscribers cannot push values
    /// into it.
    /// </summary>
    public IObservable<bool> IsSelectedObservable =>
        _isSelectedSubject.AsObservable();

    private bool _isBeldavioInvoice;
    public bool IsBeldavioInvoice
    {
        get => _isBeldavioInvoice;
        set => SetProperty(ref _isBeldavioInvoice, value);
    }

    private bool _isCompletedInvoice;
    public bool IsCompletedInvoice
    {
        get => _isCompletedInvoice;
        set => SetProperty(ref _isCompletedInvoice, value);
    }

    #region Commands

    private ICommand _doNotBillChargePaymentCommand;
    public ICommand DoNotBillChargePaymentCommand
    {
        get
        {
            // Created on first read and then reused; the same holds for the other two commands.
            return _doNotBillChargePaymentCommand ??= new DelegateCommand(() =>
                {
                    // The row itself and a name string are the whole message; the listener on the
                    // mediator decides what to do with them.
                    _commandMediator.OnNotify(new CommandMediatorEventArgs(this, "DoNotBillChargePaymentCommand"));
                });
        }
    }

    private ICommand _deferChargePaymentCommand;
    public ICommand DeferChargePaymentCommand
    {
        get
        {
            return _deferChargePaymentCommand ??= new DelegateCommand(() =>
            {
                _commandMediator.OnNotify(new CommandMediatorEventArgs(this, "DeferChargePaymentCommand"));
            });
        }
    }

    private ICommand _showEditChargeCommand;
    public ICommand ShowEditChargeCommand
    {
        get
        {
            return _showEditChargeCommand ??= new DelegateCommand(() =>
            {
                _commandMediator.OnNotify(new CommandMediatorEventArgs(this, "ShowEditChargeCommand"));
            });
        }
    }

    #endregion

    public Invoice_ChargeRow_ViewModel(InvoiceCommandMediator commandMediator, bool isBeldavioInvoice, bool isCompletedInvoice)
    {
        _commandMediator = commandMediator;
        IsBeldavioInvoice = isBeldavioInvoice;
        IsCompletedInvoice = isCompletedInvoice;
    }

    public override void Dispose()
    {
        // Releases the selection subject before the base class cleanup runs.
        _isSelectedSubject.Dispose();

        base.Dispose();
    }
}
