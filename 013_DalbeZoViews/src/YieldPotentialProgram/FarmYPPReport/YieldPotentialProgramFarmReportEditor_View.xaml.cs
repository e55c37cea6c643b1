/*
 * Code-behind for a WPF user control that builds its XAML-defined content and then applies the
 * Wpf.Ui application theme to the control itself.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.YieldPotentialProgram.FarmYPPReport
{
    /// <summary>
    /// Interaction logic for YieldPotentialProgramFarmReportEditor_View.xaml
    /// </summary>
    public partial class YieldPotentialProgramFarmReportEditor_View : System.Windows.Controls.UserControl
    {
        public YieldPotentialProgramFarmReportEditor_View()
        {
            InitializeComponent();
            Wpf.Ui.Appearance.ApplicationThemeManager.Apply(this);
        }
    }
}
