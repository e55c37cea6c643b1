/*
 * Code-behind for a charge-payment row view; the constructor only loads the XAML-defined layout
 * through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace DalbeZo.Views.Invoices.DataRowViews;

/// <summary>
/// Interaction logic for ChargePaymentsRowView.xaml
/// </summary>
public partial class ChargePaymentsRowView
{
    public ChargePaymentsRowView()
    {
        InitializeComponent();
    }
}
