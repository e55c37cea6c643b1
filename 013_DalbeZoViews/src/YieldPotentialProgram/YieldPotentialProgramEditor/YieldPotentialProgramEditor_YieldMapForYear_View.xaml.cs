/*
 * Code-behind whose only work is building this WPF user control's XAML-defined content through
 * InitializeComponent.
 */
namespace DalbeZo.Views.YieldPotentialProgram.YieldPotentialProgramEditor
{
    /// <summary>
    /// Interaction logic for YieldPotentialProgramEditor_YieldMapForYear_View.xaml
    /// </summary>
    public partial class YieldPotentialProgramEditor_YieldMapForYear_View : System.Windows.Controls.UserControl
    {
        public YieldPotentialProgramEditor_YieldMapForYear_View()
        {
            InitializeComponent();
        }

    }
}
