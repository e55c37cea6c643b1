/*
 * Code-behind for the target yield achieved user control; its constructor only runs
 * InitializeComponent, which builds the control from its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.YieldPotentialProgram.YieldPotentialProgramEditor
{
    /// <summary>
    /// Interaction logic for YieldPotentialProgramEditor_TargetYieldAchieved_View.xaml
    /// </summary>
    public partial class YieldPotentialProgramEditor_TargetYieldAchieved_View : UserControl
    {
        public YieldPotentialProgramEditor_TargetYieldAchieved_View()
        {
            InitializeComponent();
        }
    }
}
