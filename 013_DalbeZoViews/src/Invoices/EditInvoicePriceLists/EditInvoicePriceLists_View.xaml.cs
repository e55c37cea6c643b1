/*
 * Copies one price-list charge into a row object for the charge grid and adds the display text
 * shown there, such as "Always" for a charge with no seasonal window and "None" for absent
 * optional costs. It also opens the price-list editor tab through a navigator and holds the editor
 * view's code-behind. The navigator keeps one tab per client device: it focuses the existing tab
 * when the key matches, or builds a new view model, opens it in Beldavio mode with no company id,
 * and adds it as a document.
 */
using DalbeZo.Views.MainWPF;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection.PriceLists;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.Invoices.EditInvoicePriceLists;

/// <summary>
/// Each value is read from the source once, in the constructor, so later changes to the source
/// object do not appear in this row.
/// </summary>
public class EditInvoicePriceListChargeViewModel : IInvoicePriceListChargeDTO
{
    public Guid InvoicePriceListChargeId { get; set; }
    public string Description { get; set; }
    public Guid InvoicePriceListChargeTypeId { get; set; }
    public string ChargeTypeName { get; set; }
    public string ChargeTypeDisplayName { get; set; }
    public Guid AdditionalFarmServiceID { get; set; }
    public Guid InvoicePriceListChargeCostTypeId { get; set; }
    public string CostTypeName { get; set; }
    public string CostTypeDisplayName { get; set; }
    public Guid InvoicePriceListChargeScheduleId { get; set; }
    public string ScheduleName { get; set; }
    public string ScheduleDisplayName { get; set; }
    /// <summary>
    /// Null means the charge applies all year; the month and day fields only mean something when
    /// this is set.
    /// </summary>
    public Guid? InvoicePriceListChargeWindowId { get; set; }
    /// <summary>
    /// Months run from 1 to 12. The editor stores the dialog's list index plus one and reads it
    /// back with Months[StartMonth - 1].
    /// </summary>
    public int StartMonth { get; set; }
    public int StartDay { get; set; }
    public int EndMonth { get; set; }
    public int EndDay { get; set; }
    public double Cost { get; set; }
    public double MinimumCharge { get; set; }
    public double? FirstTimeCost { get; set; }
    /// <summary>
    /// Ticks are read as UTC: DisplayActiveFrom converts them to local time, and the editor
    /// compares ActiveUntilTicks with DateTime.UtcNow.Ticks. A null ActiveUntilTicks means the
    /// charge has no end.
    /// </summary>
    public long ActiveFromTicks { get; set; }
    public long? ActiveUntilTicks { get; set; }

    // Maps from PriceListChargeDTO
    public EditInvoicePriceListChargeViewModel(IInvoicePriceListChargeDTO invoicePriceListChargeDTO)
    {
        InvoicePriceListChargeId = invoicePriceListChargeDTO.InvoicePriceListChargeId;
        Description = invoicePriceListChargeDTO.Description;
        InvoicePriceListChargeTypeId = invoicePriceListChargeDTO.InvoicePriceListChargeTypeId;
        ChargeTypeName = invoicePriceListChargeDTO.ChargeTypeName;
        ChargeTypeDisplayName = invoicePriceListChargeDTO.ChargeTypeDisplayName;
        AdditionalFarmServiceID = invoicePriceListChargeDTO.AdditionalFarmServiceID;
        InvoicePriceListChargeCostTypeId = invoicePriceListChargeDTO.InvoicePriceListChargeCostTypeId;
        CostTypeName = invoicePriceListChargeDTO.CostTypeName;
        CostTypeDisplayName = invoicePriceListChargeDTO.CostTypeDisplayName;
        InvoicePriceListChargeScheduleId = invoicePriceListChargeDTO.InvoicePriceListChargeScheduleId;
        ScheduleName = invoicePriceListChargeDTO.ScheduleName;
        ScheduleDisplayName = invoicePriceListChargeDTO.ScheduleDisplayName;
        InvoicePriceListChargeWindowId = invoicePriceListChargeDTO.InvoicePriceListChargeWindowId;
        StartMonth = invoicePriceListChargeDTO.StartMonth;
        StartDay = invoicePriceListChargeDTO.StartDay;
        EndMonth = invoicePriceListChargeDTO.EndMonth;
        EndDay = invoicePriceListChargeDTO.EndDay;
        Cost = invoicePriceListChargeDTO.Cost;
        MinimumCharge = invoicePriceListChargeDTO.MinimumCharge;
        FirstTimeCost = invoicePriceListChargeDTO.FirstTimeCost;
        ActiveFromTicks = invoicePriceListChargeDTO.ActiveFromTicks;
        ActiveUntilTicks = invoicePriceListChargeDTO.ActiveUntilTicks;
    }

    public string DisplayChargeWindow
    {
        get
        {
            // With no window id, the month and day values are ignored, so zeros in them do no harm
            // here.
            if (InvoicePriceListChargeWindowId == null)
                return "Always";

            // GetMonthName takes 1 to 13 and throws for any other value. For example, StartMonth
            // 3, StartDay 15, EndMonth 10, EndDay 31 shows "March 15 - October 31" in an English
            // culture.
            var startMonthNameWindow = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(StartMonth);
            var endMonthNameWindow = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(EndMonth);
            return $"{startMonthNameWindow} {StartDay} - {endMonthNameWindow} {EndDay}";
        }
    }

    /// <summary>
    /// Zero or negative means no minimum, matching the editor, which treats 0 as unset. For
    /// example, 12.5 shows "12.50".
    /// </summary>
    public string DisplayMinimumCharge => MinimumCharge > 0 ? MinimumCharge.ToString("0.00") : "None";
    public string DisplayFirstTimeCost => FirstTimeCost != null ? FirstTimeCost.Value.ToString("0.00") : "None";

    public string DisplayActiveFrom
    {
        get
        {
            // Zero ticks is treated as unset, so no year-one date is shown.
            if(ActiveFromTicks == 0)
                return "--";

            // new DateTime(ticks) has an Unspecified kind, which ToLocalTime treats as UTC before
            // converting.
            var time = new DateTime(ActiveFromTicks);
            return time.ToLocalTime().ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}

[SRDISingleton]
public class EditInvoicePriceLists_TabNavigator
{
    private readonly IServiceProvider _serviceProvider;
    private readonly ClientDeviceUser _clientDeviceUser;

    public EditInvoicePriceLists_TabNavigator(
        IServiceProvider serviceProvider,
        ClientDeviceUser clientDeviceUser)
    {
        _serviceProvider = serviceProvider;
        _clientDeviceUser = clientDeviceUser;
    }

    public async Task DisplayEditInvoicePriceLists(TabbedView_ViewModel tabbedView)
    {
        // The key includes the client device id, so a second request from the same device focuses
        // the open tab instead of adding another.
        var screenKey = $"EditInvoicePriceLists {_clientDeviceUser.ClientDeviceID}";
        if (tabbedView.ScreenAlreadyExists(screenKey))
        {
            tabbedView.FocusTab(screenKey);
        }
        else
        {
            // A new view model is resolved only when the tab does not exist yet.
            var vm = _serviceProvider.GetRequiredService<EditInvoicePriceLists_ViewModel>();
            vm.TabbedView = tabbedView;
            // A null company id with true selects Beldavio mode, which loads the firm-wide lists
            // and leaves the tier controls hidden.
            vm.SetApp(null, true);
            tabbedView.AddDocument(vm, screenKey);
        }
    }
}

/// <summary>
/// Interaction logic for EditInvoicePriceLists_View.xaml
/// </summary>
public partial class EditInvoicePriceLists_View
{
    public EditInvoicePriceLists_View()
    {
        InitializeComponent();
    }
}
