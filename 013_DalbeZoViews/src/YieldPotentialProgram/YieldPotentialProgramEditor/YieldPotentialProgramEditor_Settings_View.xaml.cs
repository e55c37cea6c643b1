/*
 * Code-behind for a WPF user control whose constructor only loads its XAML markup and holds no
 * state or logic.
 */
namespace DalbeZo.Views.YieldPotentialProgram.YieldPotentialProgramEditor;

/// <summary>
/// Interaction logic for YieldPotentialProgramEditor_Settings_View.xaml
/// </summary>
public partial class YieldPotentialProgramEditor_Settings_View : System.Windows.Controls.UserControl
{
    public YieldPotentialProgramEditor_Settings_View()
    {
        InitializeComponent();
    }
}
