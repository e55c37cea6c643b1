/*
 * Code-behind for the soil test summary control; its constructor loads the XAML-defined layout.
 */
using CropRecordsPCL.Models;
using System.Windows.Controls;

namespace DalbeZo.Views.YieldPotentialProgram
{
    public partial class YieldPotentialProgramViewOnly_SoilTestSummary_View : UserControl
    {
        public YieldPotentialProgramViewOnly_SoilTestSummary_View()
        {
            InitializeComponent();
        }
    }
}
