/*
 * Code-behind for a view-only user control that only loads its markup.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.YieldPotentialProgram
{
    public partial class YieldPotentialProgramViewOnly_QualeVex_View : UserControl
    {
        public YieldPotentialProgramViewOnly_QualeVex_View()
        {
            InitializeComponent();
        }
    }
}
