/*
 * Code-behind for the window content that adds or edits one seed rate unit; the constructor only
 * loads its XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.EditDropDowns.SeedingRateUnits {
    /// <summary>
    /// Interaction logic for SeedingRateUnitsView_AddEditView.xaml
    /// </summary>
    public partial class SeedingRateUnitsView_AddEditView : UserControl {
        public SeedingRateUnitsView_AddEditView() {
            InitializeComponent();
        }
    }
}
