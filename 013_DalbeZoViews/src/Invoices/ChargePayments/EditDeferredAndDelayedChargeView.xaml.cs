/*
 * Code-behind for the deferred and delayed charge edit control; it only loads its XAML markup
 * through InitializeComponent.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.Invoices.ChargePayments
{
    /// <summary>
    /// Interaction logic for EditDeferredAndDelayedChargeView.xaml
    /// </summary>
    public partial class EditDeferredAndDelayedChargeView : UserControl
    {
        public EditDeferredAndDelayedChargeView()
        {
            InitializeComponent();
        }
    }
}
