/*
 * Code-behind for the WPF user control used to add an AI model; it only loads its XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.EditDropDowns.Crops
{
    public partial class AdminCropsView_SelectedCropView_AddAIModel : UserControl
    {
        public AdminCropsView_SelectedCropView_AddAIModel()
        {
            InitializeComponent();
        }
    }
}
