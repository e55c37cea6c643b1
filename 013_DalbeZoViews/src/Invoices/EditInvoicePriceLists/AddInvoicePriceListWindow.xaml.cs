using System.Collections.Generic;
using System.Windows;

namespace DalbeZo.Views.Invoices.EditInvoicePriceLists;

/// <summary>
/// Asks for a price list's name and acres unit. Save is true only when the user pressed the
/// add/edit button; the caller reads the values after ShowDialog.
/// </summary>
public partial class AddInvoicePriceListWindow : Window
{
    public AddInvoicePriceListWindow()
    {
        InitializeComponent();
        // The values the caller sets before ShowDialog are shown once the window loads.
        Loaded += (s, e) => DataContext = this;
    }

    public string AddEditText { get; set; } = "Add";
    public string PriceListName { get; set; } = "";
    public List<string> AcresUnits { get; } = new() { "Acres", "Hectares" };
    public string SelectedAcresUnit { get; set; } = "Acres";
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
