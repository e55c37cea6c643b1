/*
 * Code-behind for the annual yield maps view; it only loads the XAML-defined layout through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.YieldPotentialProgram.YieldPotentialProgramEditor
{
    /// <summary>
    /// Interaction logic for YieldPotentialProgramEditor_AnnualYieldMaps_View.xaml
    /// </summary>
    public partial class YieldPotentialProgramEditor_AnnualYieldMaps_View : UserControl
    {
        public YieldPotentialProgramEditor_AnnualYieldMaps_View()
        {
            InitializeComponent();
        }
    }
}
