using System.Windows.Controls;

namespace DalbeZo.Views.Invoices.DataRowViews;

/// <summary>
/// Interaction logic for InvoiceFarmRowView.xaml
/// </summary>
public partial class InvoiceFarmRowView : UserControl
{
    /// <summary>
    /// Builds the farm row from its XAML; all behaviour lives in the bound view model.
    /// </summary>
    public InvoiceFarmRowView()
    {
        InitializeComponent();
    }
}
