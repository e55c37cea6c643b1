/*
 * Code-behind for a WPF user control whose constructor only calls InitializeComponent to build its
 * XAML layout; everything it shows is defined in that XAML.
 */
using CropRecordsPCL.Models;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace DalbeZo.Views.YieldPotentialProgram
{
    /// <summary>
    /// Interaction logic for YieldPotentialProgramViewOnly_IdealVolumetricWaterContent_View.xaml
    /// </summary>
    public partial class YieldPotentialProgramViewOnly_IdealVolumetricWaterContent_View : UserControl
    {
        public YieldPotentialProgramViewOnly_IdealVolumetricWaterContent_View()
        {
            InitializeComponent();
        }
    }
}
