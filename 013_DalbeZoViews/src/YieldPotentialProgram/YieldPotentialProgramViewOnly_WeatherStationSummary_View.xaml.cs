/*
 * Code-behind for a WPF user control; its constructor only loads the XAML-defined content.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.YieldPotentialProgram
{
    public partial class YieldPotentialProgramViewOnly_WeatherStationSummary_View: UserControl
    {
        public YieldPotentialProgramViewOnly_WeatherStationSummary_View()
        {
            InitializeComponent();

        }
    }
}
