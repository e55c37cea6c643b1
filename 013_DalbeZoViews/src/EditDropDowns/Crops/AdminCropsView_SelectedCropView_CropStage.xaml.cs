/*
 * Code-behind for a WPF user control that shows one crop development stage; its constructor only
 * builds the XAML-defined layout through InitializeComponent.
 */
using CropRecordsPCL.Models.Crops;
using System.CodeDom.Compiler;
using System.Windows.Controls;

namespace DalbeZo.Views.EditDropDowns.Crops
{
    /// <summary>
    /// Interaction logic for AdminCropsView_SelectedCropView_CropStage.xaml
    /// </summary>
    public partial class AdminCropsView_SelectedCropView_CropStage : UserControl
    {

        public AdminCropsView_SelectedCropView_CropStage()
        {
            InitializeComponent();

        }

    }



}
