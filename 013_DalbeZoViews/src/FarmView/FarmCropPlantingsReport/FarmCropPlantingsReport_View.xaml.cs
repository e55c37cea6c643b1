/*
 * Code-behind for the farm crop plantings report view; it only loads the XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.FarmView.FarmCropPlantingsReport
{
    /// <summary>
    /// Interaction logic for FarmCropPlantingsReport_View.xaml
    /// </summary>
    public partial class FarmCropPlantingsReport_View : UserControl
    {
        public FarmCropPlantingsReport_View()
        {
            InitializeComponent();
        }
    }
}
