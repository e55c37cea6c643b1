/*
 * Code-behind for a WPF user control that holds no logic beyond a constructor calling
 * InitializeComponent to load its markup-defined content.
 */
using CropRecordsPCL.Models.YieldPotentialProgram;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.YieldPotentialProgram
{
    /// <summary>
    /// Interaction logic for YieldPotentialProgramViewOnly_TargetYieldAchieved_View.xaml
    /// </summary>
    public partial class YieldPotentialProgramViewOnly_TargetYieldAchieved_View : UserControl
    {
        public YieldPotentialProgramViewOnly_TargetYieldAchieved_View()
        {
            InitializeComponent();
        }
    }
}
