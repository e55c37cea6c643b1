/*
 * Lets the user act on all of an invoice's charges at once, grouped by description and charge
 * type. The view model builds one ChargeGroup_ViewModel per pair and hands each group its own
 * DoNotBillAllForGroup and DeferAllForGroup methods, which the group's commands call with the
 * group itself. Each action asks for confirmation and sends one batch server request for every
 * charge payment ID in the group. On success it passes those IDs to the owner's callback, removes
 * the group, and closes the window once no groups are left. The last chosen defer date is static,
 * so it is shared by every instance.
 */
namespace DalbeZo.Views.Invoices.ChargePayments;

using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using DalbeZo.Views.Invoices.DataRows;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

public partial class BatchEditCharges_View : UserControl
{
    public BatchEditCharges_View()
    {
        InitializeComponent();
    }
}

public class BatchEditCharges_ViewModel : ViewModelBase
{
    private readonly MELLAREXServerConnection _srServer;
    private readonly Guid _invoiceId;
    /// <summary>
    /// Optional; it is invoked with the IDs of charges that were successfully marked or deferred.
    /// </summary>
    private readonly Action<List<Guid>> _onChargesRemoved;
    public ObservableCollection<ChargeGroup_ViewModel> ChargeGroups { get; set; }
    private ICommand _closeCommand;

    public BatchEditCharges_ViewModel(TabbedView_ViewModel tabbedView, MELLAREXServerConnection srServer, Guid invoiceId, IEnumerable<IInvoice_Charge_ViewModel> allCharges, Action<List<Guid>> onChargesRemoved)
    {
        TabbedView = tabbedView;
        _srServer = srServer;
        _invoiceId = invoiceId;
        _onChargesRemoved = onChargesRemoved;

        // Group charges by description and type
        var groups = allCharges
            .GroupBy(c => (Description: GetChargeDescription(c), TypeName: GetChargeTypeName(c)))
            .Select(g => new ChargeGroup_ViewModel(
                g.Key.Description,
                g.Key.TypeName,
                g.ToList(),
                DoNotBillAllForGroup,
                DeferAllForGroup))
            .OrderBy(g => g.ChargeTypeName)
            .ThenBy(g => g.ChargeDescription)
            .ToList();

        ChargeGroups = new ObservableCollection<ChargeGroup_ViewModel>(groups);
    }

    /// <summary>
    /// A null description and any charge row of another type both become "Unknown", so they can
    /// merge with a charge literally described as "Unknown".
    /// </summary>
    private string GetChargeDescription(IInvoice_Charge_ViewModel charge) =>
        charge switch
        {
            Invoice_ChargeRow_ViewModel row => row.ChargeDescription ?? "Unknown",
            Invoice_FarmChargeRow_ViewModel farmRow => farmRow.ChargeDescription ?? "Unknown",
            _ => "Unknown"
        };

    private string GetChargeTypeName(IInvoice_Charge_ViewModel charge) =>
        charge switch
        {
            Invoice_ChargeRow_ViewModel row => row.ChargeTypeName ?? "Unknown",
            Invoice_FarmChargeRow_ViewModel farmRow => farmRow.ChargeTypeName ?? "Unknown",
            _ => "Unknown"
        };

    private async Task DoNotBillAllForGroup(ChargeGroup_ViewModel group)
    {
        // Show confirmation dialog
        var confirmResult = MessageBox.Show(
            $"Are you sure you want to mark {group.ChargeCount} charge(s) as Do Not Bill?\n\n" +
            $"Charge Name: {group.ChargeDescription}\n" +
            $"Charge Type: {group.ChargeTypeName}",
            "Confirm Do Not Bill",
            MessageBoxButton.YesNo,
            MessageBoxImage.Question);

        // Any answer other than Yes leaves the group and the server untouched.
        if (confirmResult != MessageBoxResult.Yes)
            return;

        var chargeIds = group.Charges.Select(c => c.InvoiceChargePaymentID).ToList();
        var success = await ChargePayment_ServerRequests.BatchSetChargePaymentsToDoNotBill(_srServer, _invoiceId, chargeIds);

        // On failure the group stays listed, so the user can try again.
        if (success)
        {
            _onChargesRemoved?.Invoke(chargeIds);
            ChargeGroups.Remove(group);
            // Handling the last remaining group closes the window.
            if (ChargeGroups.Count == 0)
                CloseParentWindow();
        }
    }

    /// <summary>
    /// Initialized once to 30 days after the class is first used. Afterwards it holds the last
    /// confirmed date, which later dialogs in any instance start from.
    /// </summary>
    private static DateTime _lastDeferDate = DateTime.Now.AddDays(30);

    private async Task DeferAllForGroup(ChargeGroup_ViewModel group)
    {
        // Show date picker window
        var deferWindow = new DeferDateWindow(_lastDeferDate, group.ChargeCount, group.ChargeDescription, group.ChargeTypeName)
        {
            Owner = TabbedView.ParentWindow
        };
        // ShowDialog blocks until DeferDateWindow closes. Confirmed is true only if the user
        // accepted its own confirmation prompt.
        deferWindow.ShowDialog();

        if (!deferWindow.Confirmed)
            return;

        // The date is remembered as soon as it is confirmed, so it is kept even if the server
        // request below fails.
        _lastDeferDate = deferWindow.DeferDate;
        var chargeIds = group.Charges.Select(c => c.InvoiceChargePaymentID).ToList();
        // The date is sent as DateTime.Ticks, which counts 100-nanosecond intervals since 1
        // January 0001.
        var success = await ChargePayment_ServerRequests.BatchDeferChargePayments(_srServer, _invoiceId, chargeIds, deferWindow.DeferDate.Ticks);

        if (success)
        {
            _onChargesRemoved?.Invoke(chargeIds);
            ChargeGroups.Remove(group);
            if (ChargeGroups.Count == 0)
                CloseParentWindow();
        }
    }

    public ICommand CloseCommand => _closeCommand ??= new DelegateCommand(CloseParentWindow);
}

public class ChargeGroup_ViewModel : ViewModelBase
{
    private readonly Func<ChargeGroup_ViewModel, Task> _doNotBillAllAction;
    private readonly Func<ChargeGroup_ViewModel, Task> _deferAllAction;
    private ICommand _doNotBillAllCommand;
    private ICommand _deferAllCommand;

    public string ChargeDescription { get; }
    public string ChargeTypeName { get; }
    public List<IInvoice_Charge_ViewModel> Charges { get; }

    public int ChargeCount => Charges.Count;
    /// <summary>
    /// Recomputed on every read. Rows that are neither charge row type count as 0.
    /// </summary>
    public double TotalAmount => Charges.Sum(c => GetChargeAmount(c));

    public ChargeGroup_ViewModel(
        string chargeDescription,
        string chargeTypeName,
        List<IInvoice_Charge_ViewModel> charges,
        Func<ChargeGroup_ViewModel, Task> doNotBillAllAction,
        Func<ChargeGroup_ViewModel, Task> deferAllAction)
    {
        ChargeDescription = chargeDescription;
        ChargeTypeName = chargeTypeName;
        Charges = charges;
        _doNotBillAllAction = doNotBillAllAction;
        _deferAllAction = deferAllAction;
    }

    private double GetChargeAmount(IInvoice_Charge_ViewModel charge) =>
        charge switch
        {
            Invoice_ChargeRow_ViewModel row => row.Amount,
            Invoice_FarmChargeRow_ViewModel farmRow => farmRow.Amount,
            _ => 0.0
        };

    /// <summary>
    /// Created on first access and then reused. It passes this group, so the parent knows which
    /// charges to act on.
    /// </summary>
    public ICommand DoNotBillAllCommand => _doNotBillAllCommand ??= new DelegateCommand(async () => await _doNotBillAllAction(this));
    public ICommand DeferAllCommand => _deferAllCommand ??= new DelegateCommand(async () => await _deferAllAction(this));
}
