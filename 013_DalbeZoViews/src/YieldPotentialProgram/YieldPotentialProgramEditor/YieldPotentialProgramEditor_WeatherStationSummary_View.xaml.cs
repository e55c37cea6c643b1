/*
 * Code-behind for the weather station summary user control; its constructor only loads the layout
 * defined in the matching XAML.
 */
using System.Windows.Controls;
using DalbeZo.Views.YieldPotentialProgram.YieldPotentialProgramEditor;

namespace DalbeZo.Views.YieldPotentialProgram.YieldPotentialProgramEditor
{
    /// <summary>
    /// Interaction logic for YieldPotentialProgramEditor_WeatherStationSummary_View.xaml
    /// </summary>
    public partial class YieldPotentialProgramEditor_WeatherStationSummary_View : UserControl
    {
        public YieldPotentialProgramEditor_WeatherStationSummary_View()
        {
            InitializeComponent();
        }
    }
}
