/*
 * Code-behind for a user control that only loads its XAML and adds no behaviour of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.Invoicing
{
    #region View
    /// <summary>
    /// Interaction logic for GrowerMapsAndSamplingInvoice_Farm_Field_View.xaml
    /// </summary>
    public partial class GrowerMapsAndSamplingInvoice_Farm_Field_View : UserControl
    {
        public GrowerMapsAndSamplingInvoice_Farm_Field_View()
        {
            InitializeComponent();
        }
    }
    #endregion
}
