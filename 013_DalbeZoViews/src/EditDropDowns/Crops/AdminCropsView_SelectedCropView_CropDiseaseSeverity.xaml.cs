/*
 * Code-behind for the WPF user control for one crop disease severity; it only loads its XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.EditDropDowns.Crops
{
    public partial class AdminCropsView_SelectedCropView_CropDiseaseSeverity : UserControl
    {
        public AdminCropsView_SelectedCropView_CropDiseaseSeverity()
        {
            InitializeComponent();
        }
    }
}
