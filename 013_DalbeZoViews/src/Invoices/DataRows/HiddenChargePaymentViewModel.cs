/*
 * Turns one hidden charge-payment DTO into display properties for a row and lets the user reopen
 * that payment for editing. The constructor copies and reshapes the DTO fields once, and nothing
 * here updates them afterwards. The restore command opens an edit window whose view model gets
 * this row, the server connection and the shared subject, so changes made there can be pushed to
 * anyone subscribed to ChargeUpdatedObservable.
 */
using System.Windows;
using System.Windows.Input;
using DalbeZo.Views.Invoices.ChargePayments;
using DalbeZo.Views.Invoices.DataRowViews;
using CropRecordsPCL.Helper;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using System.Reactive.Subjects;
using System.Reactive.Linq;

namespace DalbeZo.Views.Invoices.DataRows;

public class HiddenChargePaymentViewModel : ViewModelBase
{
    private readonly MELLAREXServerConnection _srServer;
    /// <summary>
    /// Shared with the edit view model; AsObservable below hands out a read-only view, so outside
    /// code can listen but not publish.
    /// </summary>
    private Subject<bool> _chargeUpdatedSubject = new();
    public IObservable<bool> ChargeUpdatedObservable => _chargeUpdatedSubject.AsObservable();

    public double? ChargeAcres { get; set; }
    public string? ChargeAcresUnit { get; set; }
    public string ChargeDescription { get; set; }
    public string ChargeTypeDisplayName { get; set; }
    public string PaymentDate { get; set; }
    public bool Billable { get; set; }
    public ChargeType ChargeType { get; set; }
    public string ParentName { get; set; }
    public string FarmName { get; set; }
    public HiddenChargePaymentDTO HiddenChargePaymentDto { get; set; }
    public Guid InvoiceId { get; }

    private bool _isBeldavioInvoice;
    public bool IsBeldavioInvoice
    {
        get => _isBeldavioInvoice;
        set => SetProperty(ref _isBeldavioInvoice, value);
    }

    private ICommand _restoreChargePaymentCommand;
    public ICommand RestoreChargePaymentCommand
    {
        get
        {
            // Built on first read and reused, so every read returns the same command instance.
            return _restoreChargePaymentCommand ??= new DelegateCommand(() =>
            {
                var viewModel = new EditDeferredAndDelayedChargeViewModel(this, _srServer, _chargeUpdatedSubject);

                App.DisplayWPFWindow(
                    TabbedView, "Edit Charge Payment", ResizeMode.NoResize,
                    new EditDeferredAndDelayedChargeView(), viewModel);
            });
        }
    }

    public HiddenChargePaymentViewModel(HiddenChargePaymentDTO hiddenChargePaymentDto, bool isBeldavioInvoice,
        MELLAREXServerConnection srServer, Guid invoiceId)
    {
        _srServer = srServer;

        // Zero or negative acres become null so the row shows no area; e.g. 0 gives null, while
        // 12.5 stays 12.5.
        ChargeAcres = hiddenChargePaymentDto.ChargeAcres > 0 ? hiddenChargePaymentDto.ChargeAcres : null;
        ChargeAcresUnit = hiddenChargePaymentDto.ChargeAcresUnit;
        ChargeDescription = hiddenChargePaymentDto.ChargeDescription;
        ChargeTypeDisplayName = hiddenChargePaymentDto.ChargeTypeDisplayName;
        // Stored ticks are UTC; they are shifted to local time before being formatted as a short
        // date string.
        PaymentDate = CRDateTimeHelper.UtcTicksToLocalDateTime(hiddenChargePaymentDto.PaymentDateTicks).ToShortDateString();
        Billable = hiddenChargePaymentDto.Billable;
        ChargeType = hiddenChargePaymentDto.ChargeParentType;
        ParentName = hiddenChargePaymentDto.ParentName;
        FarmName = hiddenChargePaymentDto.FarmName;
        HiddenChargePaymentDto = hiddenChargePaymentDto;

        IsBeldavioInvoice = isBeldavioInvoice;
        InvoiceId = invoiceId;
    }

    public override Type WPFViewType()
    {
        return typeof(HiddenChargePaymentView);
    }
}
