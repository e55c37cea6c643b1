/*
 * Code-behind for the invoice selection view; it only loads the component tree defined in XAML.
 */
using System.Net.Http.Headers;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.Invoices.CreateInvoices
{
  public partial class CreateInvoicesSelection_View : UserControl
  {
    public CreateInvoicesSelection_View()
    {
      InitializeComponent();
    }
  }
}
