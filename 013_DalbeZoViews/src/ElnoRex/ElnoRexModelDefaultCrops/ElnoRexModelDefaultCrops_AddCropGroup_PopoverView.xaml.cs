using System.Windows.Controls;
using Wpf.Ui.Appearance;

namespace DalbeZo.Views.ElnoRex.ElnoRexModelDefaultCrops
{
    /// <summary>
    /// Interaction logic for ElnoRexModelDefaultCrops_AddCropGroup_Popover.xaml
    /// </summary>
    public partial class ElnoRexModelDefaultCrops_AddCropGroup_PopoverView : UserControl
    {
        public ElnoRexModelDefaultCrops_AddCropGroup_PopoverView()
        {
            InitializeComponent();

            // Apply the current theme
            ApplicationThemeManager.Apply(this);
        }
    }
}
