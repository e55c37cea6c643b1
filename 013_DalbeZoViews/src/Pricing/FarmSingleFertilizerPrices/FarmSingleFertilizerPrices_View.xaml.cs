/*
 * Code-behind for the user control of a farm's single-fertilizer price screen. The constructor
 * only loads the markup.
 */
using System.Windows.Controls;
using System.Windows.Controls;

namespace DalbeZo.Views.Pricing.FarmSingleFertilizerPrices
{
    /// <summary>
    /// Interaction logic for FarmSingleFertilizerPrices_View.xaml
    /// </summary>
    public partial class FarmSingleFertilizerPrices_View : UserControl
    {
        public FarmSingleFertilizerPrices_View()
        {
            InitializeComponent();
        }
    }
}
