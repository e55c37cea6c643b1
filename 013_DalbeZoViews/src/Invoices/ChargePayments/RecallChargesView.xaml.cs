using System.Windows.Controls;

namespace DalbeZo.Views.Invoices.ChargePayments
{
    /// <summary>
    /// Interaction logic for RecallChargesView.xaml
    /// </summary>
    public partial class RecallChargesView : UserControl
    {
        /// <summary>
        /// Code-behind only loads the XAML; the view model sets all of the behaviour.
        /// </summary>
        public RecallChargesView()
        {
            InitializeComponent();
        }
    }
}
