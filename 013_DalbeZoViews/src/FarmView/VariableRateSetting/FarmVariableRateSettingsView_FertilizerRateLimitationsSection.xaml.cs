/*
 * Code-behind for the fertilizer rate limitations section; the constructor loads the XAML layout
 * and nothing more happens here.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.FarmView.VariableRateSetting {
    /// <summary>
    /// Interaction logic for FarmVariableRateSettingsView_FertilizerRateLimitationsSection.xaml
    /// </summary>
    public partial class FarmVariableRateSettingsView_FertilizerRateLimitationsSection : UserControl {
        public FarmVariableRateSettingsView_FertilizerRateLimitationsSection() {
            InitializeComponent();
        }
    }
}
