using System.Windows.Controls;

namespace DalbeZo.Views.Invoices.ChargePayments
{
    /// <summary>
    /// Interaction logic for EditCharge_View.xaml
    /// </summary>
    public partial class EditCharge_View : UserControl
    {
        /// <summary>
        /// Code-behind only loads the XAML; the view model sets all of the behaviour.
        /// </summary>
        public EditCharge_View()
        {
            InitializeComponent();
        }
    }
}
