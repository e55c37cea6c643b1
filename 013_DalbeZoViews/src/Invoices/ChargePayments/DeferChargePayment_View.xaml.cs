/*
 * Lets the user pick a new payment date for one charge. The view model starts from the current
 * date, or from now if that date has passed, and the defer command awaits the caller-supplied
 * server delegate with the chosen date before closing.
 */
namespace DalbeZo.Views.Invoices.ChargePayments;

using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsWPF;
using System;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Input;

public partial class DeferChargePayment_View : UserControl
{
    public DeferChargePayment_View()
    {
        InitializeComponent();
    }
}

public class DeferChargePayment_ViewModel : ViewModelBase
{
    private readonly Func<DateTime, Task> _sendDeferPaymentRequestToServer;
    private DateTime _updatedPaymentDate;

    public DateTime UpdatedPaymentDate { get => _updatedPaymentDate; set => SetProperty(ref _updatedPaymentDate, value); }
    public DateTime TodayDate => DateTime.Now;

    public DeferChargePayment_ViewModel(
        DateTime currentPaymentDate,
        TabbedView_ViewModel tabbedView,
        Func<DateTime, Task> sendDeferPaymentRequestToServer)
    {
        TabbedView = tabbedView;
        // A past payment date is raised to the present moment, so the picker never starts in the
        // past.
        _updatedPaymentDate = currentPaymentDate < DateTime.Now ? DateTime.Now : currentPaymentDate;
        _sendDeferPaymentRequestToServer = sendDeferPaymentRequestToServer;
    }

    private ICommand _deferChargeCommand;
    public ICommand DeferChargeCommand => _deferChargeCommand ??= new DelegateCommand(async () =>
    {
        // The window closes only after the request completes. If the delegate throws,
        // CloseParentWindow is never reached.
        await _sendDeferPaymentRequestToServer(_updatedPaymentDate);
        CloseParentWindow();
    });

    private ICommand _cancelCommand;
    public ICommand CancelCommand => _cancelCommand ??= new DelegateCommand(CloseParentWindow);
}
