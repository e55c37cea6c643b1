
/*
 * Code-behind for a WPF user control whose constructor only loads the layout declared in its XAML
 * through InitializeComponent.
 */
using CropRecordsCore;

using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.Invoicing
{
    /// <summary>
    /// Interaction logic for GrowerMapsAndSamplingInvoice_Farm_View.xaml
    /// </summary>
    public partial class GrowerMapsAndSamplingInvoice_Farm_View : UserControl
    {
        public GrowerMapsAndSamplingInvoice_Farm_View()
        {
            InitializeComponent();
        }
    }
}
