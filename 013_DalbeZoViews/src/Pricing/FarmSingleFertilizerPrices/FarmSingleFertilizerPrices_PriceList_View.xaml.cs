/*
 * Code-behind for the user control that shows one price list row. The constructor only loads its
 * markup.
 */
using System.Windows.Controls;
using System.Windows.Controls;

namespace DalbeZo.Views.Pricing.FarmSingleFertilizerPrices;

/// <summary>
/// Interaction logic for FarmSingleFertilizerPrices_PriceList_View.xaml
/// </summary>
public partial class FarmSingleFertilizerPrices_PriceList_View : UserControl
{
    public FarmSingleFertilizerPrices_PriceList_View()
    {
        InitializeComponent();
    }
}
