/*
 * Code-behind for the soil test summary section control; its constructor only loads its XAML
 * layout.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.YieldPotentialProgram.YieldPotentialProgramEditor;

public partial class YieldPotentialProgramEditor_SoilTestSummary_View : UserControl
{
    public YieldPotentialProgramEditor_SoilTestSummary_View()
    {
        this.InitializeComponent();
    }
}
