/*
 * Code-behind for the hidden charge payment view; the constructor only loads its XAML layout via
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace DalbeZo.Views.Invoices.DataRowViews;

/// <summary>
/// Interaction logic for HiddenChargePaymentView.xaml
/// </summary>
public partial class HiddenChargePaymentView
{
    public HiddenChargePaymentView()
    {
        InitializeComponent();
    }
}
