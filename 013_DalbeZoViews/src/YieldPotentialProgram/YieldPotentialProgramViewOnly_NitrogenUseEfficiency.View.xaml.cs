/*
 * Code-behind for a WPF user control; the constructor only calls InitializeComponent, which builds
 * the control's elements from its markup.
 */
using CropRecordsPCL.Models.YieldPotentialProgram;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.YieldPotentialProgram
{
    /// <summary>
    /// Interaction logic for YieldPotentialProgramViewOnly_NitrogenUseEfficiency_View.xaml
    /// </summary>
    public partial class YieldPotentialProgramViewOnly_NitrogenUseEfficiency_View : UserControl
    {
        public YieldPotentialProgramViewOnly_NitrogenUseEfficiency_View()
        {
            InitializeComponent();
        }
    }
}
