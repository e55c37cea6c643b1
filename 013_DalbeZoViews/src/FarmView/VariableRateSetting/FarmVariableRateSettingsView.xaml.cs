/*
 * Code-behind for a user control that adds no logic beyond loading its XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.FarmView.VariableRateSetting {
    /// <summary>
    /// Interaction logic for FarmVariableRateSettingsView.xaml
    /// </summary>
    public partial class FarmVariableRateSettingsView : UserControl {
        public FarmVariableRateSettingsView() {
            InitializeComponent();
        }
    }
}
