/*
 * Code-behind for a WPF user control that shows one crop variety; its constructor only builds the
 * XAML-defined visual tree through InitializeComponent.
 */
using CropRecordsPCL.Models.Crops;
using System.CodeDom.Compiler;
using System.Windows.Controls;

namespace DalbeZo.Views.EditDropDowns.Crops
{

    /// <summary>
    /// Interaction logic for AdminCropsView_SelectedCropView_CropVariety.xaml
    /// </summary>
    public partial class AdminCropsView_SelectedCropView_CropVariety : UserControl
    {
        public AdminCropsView_SelectedCropView_CropVariety()
        {
            InitializeComponent();
        }
    }

}
