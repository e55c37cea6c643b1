using System.Windows;

namespace DalbeZo.Views.Invoices.EditInvoicePriceLists;

/// <summary>
/// Asks for a price list tier's name and the minimum area it needs. Save is true only when the
/// user pressed Add.
/// </summary>
public partial class AddInvoicePriceListTierWindow : Window
{
    public AddInvoicePriceListTierWindow()
    {
        InitializeComponent();
        Loaded += (s, e) => DataContext = this;
    }

    public string PriceListTierName { get; set; } = "";
    public double MinimumAreaRequired { get; set; }
    public bool Save { get; private set; }

    private void SaveButton_Click(object sender, RoutedEventArgs e)
    {
        Save = true;
        Close();
    }

    private void CancelButton_Click(object sender, RoutedEventArgs e)
    {
        Close();
    }
}
