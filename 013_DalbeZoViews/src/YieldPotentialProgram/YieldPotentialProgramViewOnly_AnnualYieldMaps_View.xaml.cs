/*
 * Code-behind for a WPF user control whose constructor only loads its XAML layout through
 * InitializeComponent; everything it shows is defined in that XAML.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.YieldPotentialProgram;
using System.Windows;
using System.Windows.Controls;
using DalbeZo.Views.YieldPotentialProgram;

namespace DalbeZo.Views.YieldPotentialProgram
{
    /// <summary>
    /// Interaction logic for YieldPotentialProgramViewOnly_AnnualYieldMaps_View.xaml
    /// </summary>
    public partial class YieldPotentialProgramViewOnly_AnnualYieldMaps_View : UserControl
    {
        public YieldPotentialProgramViewOnly_AnnualYieldMaps_View()
        {
            InitializeComponent();
        }
    }
}
