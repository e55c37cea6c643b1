/*
 * Code-behind for the in-season imagery user control; its constructor only runs
 * InitializeComponent, which builds the control from its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.YieldPotentialProgram.YieldPotentialProgramEditor
{
    /// <summary>
    /// Interaction logic for YieldPotentialProgramEditor_InSeasonImagery_View.xaml
    /// </summary>
    public partial class YieldPotentialProgramEditor_InSeasonImagery_View : UserControl
    {
        public YieldPotentialProgramEditor_InSeasonImagery_View()
        {
            InitializeComponent();
        }
    }
}
