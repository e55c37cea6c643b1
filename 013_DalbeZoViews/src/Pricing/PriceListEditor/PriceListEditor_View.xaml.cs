/*
 * Code-behind for the price list editor view; the constructor only loads the XAML-defined layout.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.Pricing.PriceListEditor
{
    /// <summary>
    /// Interaction logic for PriceListEditor_View.xaml
    /// </summary>
    public partial class PriceListEditor_View : UserControl
    {
        public PriceListEditor_View()
        {
            InitializeComponent();
        }
    }
}
