/*
 * Code-behind for the invoice editing view, whose constructor only loads the XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace DalbeZo.Views.Invoices.EditInvoice;

/// <summary>
/// Interaction logic for EditInvoice_View.xaml
/// </summary>
public partial class EditInvoice_View : UserControl
{
    public EditInvoice_View()
    {
        InitializeComponent();
    }
}
