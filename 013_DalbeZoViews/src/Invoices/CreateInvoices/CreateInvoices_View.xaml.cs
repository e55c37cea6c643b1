/*
 * Code-behind for a WPF user control whose constructor only loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.Invoices.CreateInvoices
{
    /// <summary>
    /// Interaction logic for CreateInvoices_View.xaml
    /// </summary>
    public partial class CreateInvoices_View : UserControl
    {
        public CreateInvoices_View()
        {
            InitializeComponent();
        }
    }
}
