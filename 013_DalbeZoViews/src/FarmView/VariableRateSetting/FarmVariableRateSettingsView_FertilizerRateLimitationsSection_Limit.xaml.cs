/*
 * Code-behind for a single limit entry inside that section; it only loads the XAML layout in its
 * constructor, with no extra logic.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.FarmView.VariableRateSetting {
    /// <summary>
    /// Interaction logic for FarmVariableRateSettingsView_FertilizerRateLimitationsSection_Limit.xaml
    /// </summary>
    public partial class FarmVariableRateSettingsView_FertilizerRateLimitationsSection_Limit : UserControl {
        public FarmVariableRateSettingsView_FertilizerRateLimitationsSection_Limit() {
            InitializeComponent();
        }
    }
}
