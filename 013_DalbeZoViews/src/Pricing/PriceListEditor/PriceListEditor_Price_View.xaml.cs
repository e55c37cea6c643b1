/*
 * Code-behind for the row view of one product price in a price list; it only loads its XAML
 * layout.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.Pricing.PriceListEditor
{
    /// <summary>
    /// Interaction logic for PriceListEditor_Price_View.xaml
    /// </summary>
    public partial class PriceListEditor_Price_View : UserControl
    {
        public PriceListEditor_Price_View()
        {
            InitializeComponent();
        }
    }
}
