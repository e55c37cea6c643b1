/*
 * Code-behind for the seeding rate units list view; the constructor only builds the control tree
 * defined in its XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.EditDropDowns.SeedingRateUnits {
    /// <summary>
    /// Interaction logic for SeedingRateUnitsView.xaml
    /// </summary>
    public partial class SeedingRateUnitsView : UserControl {
        public SeedingRateUnitsView() {
            InitializeComponent();
        }
    }
}
