/*
 * Code-behind for the target-yield section view; it only builds the XAML-defined control tree.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.YieldPotentialProgram.YieldPotentialProgramEditor
{
    public partial class YieldPotentialProgramEditor_TargetYield_View : UserControl
    {
        public YieldPotentialProgramEditor_TargetYield_View()
        {
            InitializeComponent();
        }
    }
}
