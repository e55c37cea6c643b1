/*
 * Code-behind for a WPF user control; its constructor only loads the XAML-defined layout through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.YieldPotentialProgram.YieldPotentialProgramEditor {
    public partial class YieldPotentialProgramEditor_SoilTestSummary_View : UserControl {
        public YieldPotentialProgramEditor_SoilTestSummary_View() {
            InitializeComponent();
        }
    }
}
