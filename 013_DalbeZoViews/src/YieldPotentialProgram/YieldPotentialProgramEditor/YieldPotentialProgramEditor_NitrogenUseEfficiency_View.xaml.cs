/*
 * Code-behind for the nitrogen use efficiency user control; its constructor only runs
 * InitializeComponent, which builds the control from its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.YieldPotentialProgram.YieldPotentialProgramEditor
{
    /// <summary>
    /// Interaction logic for YieldPotentialProgramEditor_NitrogenUseEfficiency_View.xaml
    /// </summary>
    public partial class YieldPotentialProgramEditor_NitrogenUseEfficiency_View : UserControl
    {
        public YieldPotentialProgramEditor_NitrogenUseEfficiency_View()
        {
            InitializeComponent();
        }
    }
}
