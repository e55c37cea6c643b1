/*
 * Code-behind for a WPF user control whose constructor does nothing beyond loading its XAML layout
 * through InitializeComponent.
 */
using CropRecordsPCL.Models;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace DalbeZo.Views.YieldPotentialProgram
{
    /// <summary>
    /// Interaction logic for YieldPotentialProgramViewOnly_InSeasonImagery_View.xaml
    /// </summary>
    public partial class YieldPotentialProgramViewOnly_InSeasonImagery_View : UserControl
    {
        public YieldPotentialProgramViewOnly_InSeasonImagery_View()
        {
            InitializeComponent();
        }
    }
}
