/*
 * Code-behind for a WPF user control whose only logic is a constructor calling
 * InitializeComponent, which builds the control's content from its markup.
 */
using CropRecordsPCL.Models.YieldPotentialProgram;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.YieldPotentialProgram
{
    /// <summary>
    /// Interaction logic for YieldPotentialProgramViewOnly_NitrogenUseEfficiencyCanola_View.xaml
    /// </summary>
    public partial class YieldPotentialProgramViewOnly_NitrogenUseEfficiencyCanola_View : UserControl
    {
        public YieldPotentialProgramViewOnly_NitrogenUseEfficiencyCanola_View()
        {
            InitializeComponent();
        }
    }
}
