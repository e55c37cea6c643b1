namespace DalbeZo.Views.Invoices.ChargePayments;

using System.Windows.Controls;

/// <summary>
/// Interaction logic for EditChargePaymentView.xaml
/// </summary>
public partial class EditChargePaymentView : UserControl
{
    public EditChargePaymentView()
    {
        InitializeComponent();
    }
}
