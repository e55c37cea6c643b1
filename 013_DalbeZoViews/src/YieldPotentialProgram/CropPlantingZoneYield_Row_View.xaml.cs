/*
 * Code-behind for the WPF user control that CropPlantingZoneYield_Row_ViewModel names as its view;
 * the constructor only loads the XAML layout.
 */
using CropRecordsPCL.Models;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.YieldPotentialProgram
{
    /// <summary>
    /// Interaction logic for CropPlantingZoneYield_Row_View.xaml
    /// </summary>
    public partial class CropPlantingZoneYield_Row_View : UserControl
    {
        public CropPlantingZoneYield_Row_View()
        {
            InitializeComponent();
        }
    }
}
