/*
 * View model for one farm-level charge row, carrying an optional farm id instead of field data.
 * Like Invoice_ChargeRow_ViewModel, it starts selected and publishes every IsSelected assignment
 * on a stream for parent totals. It hands its bill and defer actions to the shared
 * InvoiceCommandMediator as this row plus an action name. It has no edit command and no
 * completed-invoice flag.
 */
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows.Input;
using DalbeZo.Views.Invoices.HelperFunctions;
using CropRecordsWPF;

namespace DalbeZo.Views.Invoices.DataRows;

public class Invoice_FarmChargeRow_ViewModel : ViewModelBase, IInvoice_Charge_ViewModel
{
    public Guid InvoiceChargePaymentID { get; set; }
    public Guid? InvoiceFarmID { get; set; }
    public Guid InvoiceChargeID { get; set; }
    public string ChargeTypeName { get; set; }
    public string ChargeTypeIdentifier { get; set; }
    public string ChargeScheduleName { get; set; }
    public string ChargeCostTypeName { get; set; }
    public string ChargeCostTypeIdentifier { get; set; }
    public double ChargeAcres { get; set; }
    public string ChargeAcresUnit { get; set; }
    public string ChargeDescription { get; set; }
    public double ChargeCost { get; set; }
    public int ChargeQuantity { get; set; }
    public double Amount { get; set; }
    public double MinimumCharge { get; set; }
    public double CalculatedCost { get; set; }
    public DateTime PaymentDate { get; set; }

    private readonly InvoiceCommandMediator _commandMediator;

    /// <summary>
    /// Starts true; nothing is emitted until the first assignment.
    /// </summary>
    private bool _isSelected = true;
    private readonly Subject<bool> _isSelectedSubject = new();

    public bool IsSelected
    {
        get => _isSelected;
        set
        {
            // No equality check: each assignment raises PropertyChanged and emits, even when the
            // value is unchanged.
            _isSelected = value;
            RaisePropertyChanged(nameof(IsSelected));
            _isSelectedSubject?.OnNext(value);
        }
    }

    public IObservable<bool> IsSelectedObservable =>
        _isSelectedSubject.AsObservable();

    private bool _isBeldavioInvoice;
    public bool IsBeldavioInvoice
    {
        get => _isBeldavioInvoice;
        set => SetProperty(ref _isBeldavioInvoice, value);
    }

    #region Commands

    private ICommand _doNotBillChargePaymentCommand;
    public ICommand DoNotBillChargePaymentCommand
    {
        get
        {
            // Built on first read and reused.
            return _doNotBillChargePaymentCommand ??= new DelegateCommand(() =>
                {
                    // Sends this row and the action name; the mediator's listener decides what
                    // happens.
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

    #endregion

    public Invoice_FarmChargeRow_ViewModel(InvoiceCommandMediator commandMediator, bool isBeldavioInvoice)
    {
        _commandMediator = commandMediator;
        IsBeldavioInvoice = isBeldavioInvoice;
    }

    public override void Dispose()
    {
        // Frees the selection subject before the base class cleanup.
        _isSelectedSubject.Dispose();

        base.Dispose();
    }
}
