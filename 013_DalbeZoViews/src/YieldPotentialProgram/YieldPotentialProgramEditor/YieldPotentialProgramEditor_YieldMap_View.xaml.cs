/*
 * Code-behind that only builds this WPF user control's XAML-defined content via
 * InitializeComponent.
 */
namespace DalbeZo.Views.YieldPotentialProgram.YieldPotentialProgramEditor
{
    public partial class YieldPotentialProgramEditor_YieldMap_View : System.Windows.Controls.UserControl
    {
        public YieldPotentialProgramEditor_YieldMap_View()
        {
            InitializeComponent();
        }
    }
}
