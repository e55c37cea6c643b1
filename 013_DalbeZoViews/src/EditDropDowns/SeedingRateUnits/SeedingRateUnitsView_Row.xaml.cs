/*
 * Code-behind for one row of the seeding rate units list; the constructor only loads its XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.EditDropDowns.SeedingRateUnits {
    /// <summary>
    /// Interaction logic for SeedingRateUnitsView_Row.xaml
    /// </summary>
    public partial class SeedingRateUnitsView_Row : UserControl {
        public SeedingRateUnitsView_Row() {
            InitializeComponent();
        }
    }
}
