/*
 * Code-behind for the past invoices view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.Invoices.EditInvoices;
public partial class PastInvoices_View : UserControl {
   public PastInvoices_View() {
      InitializeComponent();
   }
}
