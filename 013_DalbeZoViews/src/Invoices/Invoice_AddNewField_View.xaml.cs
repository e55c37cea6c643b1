/*
 * Code-behind for the add-field view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.Invoices;
public partial class Invoice_AddNewField_View : UserControl {
   public Invoice_AddNewField_View() {
      InitializeComponent();
   }
}
