/*
 * Code-behind for the user control that shows one fertilizer price row. Its constructor only loads
 * the markup through InitializeComponent.
 */
using System.Windows.Controls;
using System.Windows.Controls;

namespace DalbeZo.Views.Pricing.FarmSingleFertilizerPrices;

/// <summary>
/// Interaction logic for FarmSingleFertilizerPrices_FertilizerPrice_View.xaml
/// </summary>
public partial class FarmSingleFertilizerPrices_FertilizerPrice_View : UserControl
{
    public FarmSingleFertilizerPrices_FertilizerPrice_View()
    {
        InitializeComponent();
    }
}
