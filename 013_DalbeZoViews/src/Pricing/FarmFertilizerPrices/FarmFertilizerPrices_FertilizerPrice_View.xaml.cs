/*
 * Code-behind for the WPF control that FarmFertilizerPrices_FertilizerPrice_ViewModel returns as
 * its view type; its constructor only loads the XAML through InitializeComponent.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.Pricing.FarmFertilizerPrices
{
    /// <summary>
    /// Interaction logic for FarmFertilizerPrices_FertilizerPrice_View.xaml
    /// </summary>
    public partial class FarmFertilizerPrices_FertilizerPrice_View : UserControl
    {
        public FarmFertilizerPrices_FertilizerPrice_View()
        {
            InitializeComponent();
        }
    }

}
