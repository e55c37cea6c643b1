using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.ServerConnection.PriceLists;
using DalbeZo.Views.Controls;

namespace DalbeZo.Views.Invoices.EditInvoicePriceLists;

/// <summary>
/// Asks for a price list charge: its type, cost type, description and cost, and optionally a
/// seasonal window (month and day from Months), a minimum charge, a first-time charge and, for
/// farm service charges, the farm service. Save is true only when the user pressed Save.
/// </summary>
public partial class AddInvoicePriceListChargeWindow : Window
{
    public AddInvoicePriceListChargeWindow(List<InvoicePriceListChargeTypeDTO> chargeTypes,
        List<InvoicePriceListChargeCostTypeDTO> chargeCostTypes, List<AdditionalFarmServiceDto> additionalFarmServices)
    {
        InitializeComponent();
        ChargeTypes = (chargeTypes ?? new()).Select(x => new MultiSelectComboBoxItem<InvoicePriceListChargeTypeDTO>(x.DisplayName, false, x)).ToList();
        ChargeCostTypes = chargeCostTypes ?? new();
        AdditionalFarmServices = additionalFarmServices ?? new();
        Loaded += (s, e) => DataContext = this;
    }

    public List<MultiSelectComboBoxItem<InvoicePriceListChargeTypeDTO>> ChargeTypes { get; }
    public List<InvoicePriceListChargeCostTypeDTO> ChargeCostTypes { get; }
    public List<AdditionalFarmServiceDto> AdditionalFarmServices { get; }
    public List<string> Months { get; } = CultureInfo.CurrentCulture.DateTimeFormat.MonthNames.Take(12).ToList();

    public MultiSelectComboBoxItem<InvoicePriceListChargeTypeDTO> SelectedChargeType { get; set; }
    public InvoicePriceListChargeCostTypeDTO SelectedChargeCostType { get; set; }
    public AdditionalFarmServiceDto SelectedFarmService { get; set; }
    public string Description { get; set; } = "";
    public double Cost { get; set; }
    public bool HasWindow { get; set; }
    public string WindowStartMonth { get; set; }
    public int WindowStartDay { get; set; } = 1;
    public string WindowEndMonth { get; set; }
    public int WindowEndDay { get; set; } = 1;
    public bool HasMinimumCharge { get; set; }
    public double MinimumCharge { get; set; }
    public bool HasFirstTimeCharge { get; set; }
    public double FirstTimeCharge { get; set; }
    public bool Save { get; private set; }

    /// <summary>
    /// A charge needs its type and cost type; without them the window stays open.
    /// </summary>
    private void SaveButton_Click(object sender, RoutedEventArgs e)
    {
        if (SelectedChargeType == null || SelectedChargeCostType == null)
        {
            MessageBox.Show(this, "Choose a charge type and a cost type.", "Charge");
            return;
        }
        Save = true;
        Close();
    }

    private void CancelButton_Click(object sender, RoutedEventArgs e)
    {
        Close();
    }
}
