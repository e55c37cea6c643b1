/*
 * Code-behind for one row of the fertilizer rate units list; it only initializes its XAML content.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.EditDropDowns.FertilizerRateUnits
{
    /// <summary>
    /// Interaction logic for FertilizerRateUnitsView_Row.xaml
    /// </summary>
    public partial class FertilizerRateUnitsView_Row : UserControl
    {
        public FertilizerRateUnitsView_Row()
        {
            this.InitializeComponent();
        }
    }
}
