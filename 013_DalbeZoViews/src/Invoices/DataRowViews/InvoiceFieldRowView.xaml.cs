using System.Windows.Controls;

namespace DalbeZo.Views.Invoices.DataRowViews;

/// <summary>
/// Interaction logic for InvoiceFieldRowView.xaml
/// </summary>
public partial class InvoiceFieldRowView : UserControl
{
    /// <summary>
    /// Builds the field row from its XAML; all behaviour lives in the bound view model.
    /// </summary>
    public InvoiceFieldRowView()
    {
        InitializeComponent();
    }
}
