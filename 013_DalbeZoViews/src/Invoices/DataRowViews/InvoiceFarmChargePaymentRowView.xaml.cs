using System.Windows.Controls;

namespace DalbeZo.Views.Invoices.DataRowViews;

/// <summary>
/// Interaction logic for InvoiceFarmChargePaymentRowView.xaml
/// </summary>
public partial class InvoiceFarmChargePaymentRowView : UserControl
{
    /// <summary>
    /// Builds the farm charge payment row from its XAML; commands come from the bound view model.
    /// </summary>
    public InvoiceFarmChargePaymentRowView()
    {
        InitializeComponent();
    }
}
