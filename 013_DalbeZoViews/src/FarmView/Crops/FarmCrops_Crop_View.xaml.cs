/*
 * Code-behind for a user control whose constructor only builds its XAML-defined content through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.FarmView.Crops
{
    /// <summary>
    /// Interaction logic for FarmCrops_Crop_View.xaml
    /// </summary>
    public partial class FarmCrops_Crop_View : UserControl
    {
        public FarmCrops_Crop_View()
        {
            InitializeComponent();
        }
    }
}
