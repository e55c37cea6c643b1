/*
 * Code-behind for the WPF user control for a crop disease; it only loads its XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.EditDropDowns.Crops
{
    public partial class AdminCropsView_SelectedCropView_CropDisease : UserControl
    {
        public AdminCropsView_SelectedCropView_CropDisease()
        {
            InitializeComponent();
        }
    }
}
