/*
 * Code-behind for the invoice detail view named by GrowerMapsAndSamplingInvoiceView_ViewModel; it
 * only loads the XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.Invoicing
{
    #region View
    /// <summary>
    /// Interaction logic for GrowerMapsAndSamplingInvoiceView.xaml
    /// </summary>
    public partial class GrowerMapsAndSamplingInvoiceView : UserControl
    {
        public GrowerMapsAndSamplingInvoiceView()
        {
            InitializeComponent();
        }
    }
    #endregion
}
