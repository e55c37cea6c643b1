/*
 * Code-behind for the WPF user control that shows the selected crop; it only loads its XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.EditDropDowns.Crops
{
    public partial class AdminCropsView_SelectedCropView : UserControl
    {
        public AdminCropsView_SelectedCropView()
        {
            InitializeComponent();
        }
    }
}
