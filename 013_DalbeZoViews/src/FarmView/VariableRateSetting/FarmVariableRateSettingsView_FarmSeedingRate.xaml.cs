/*
 * Code-behind for the seeding rate user control; its constructor only loads the XAML layout and
 * adds no behaviour of its own.
 */
using System.Windows;
using System.Windows.Controls;
using CropRecordsClientDB;

namespace DalbeZo.Views.FarmView.VariableRateSetting {
    /// <summary>
    /// Interaction logic for FarmVariableRateSettingsView_FarmSeedingRate.xaml
    /// </summary>
    public partial class FarmVariableRateSettingsView_FarmSeedingRate : UserControl {
        public FarmVariableRateSettingsView_FarmSeedingRate() {
            InitializeComponent();
        }
    }
}
