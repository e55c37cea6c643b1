using System.Windows.Controls;
using Wpf.Ui.Appearance;

namespace DalbeZo.Views.ElnoRex.ElnoRexModelDefaultCrops
{
    /// <summary>
    /// Interaction logic for ElnoRexModelDefaultCrops_AddCrop_Popover.xaml
    /// </summary>
    public partial class ElnoRexModelDefaultCrops_AddCrop_PopoverView : UserControl
    {
        public ElnoRexModelDefaultCrops_AddCrop_PopoverView()
        {
            InitializeComponent();

            // Apply the current theme
            ApplicationThemeManager.Apply(this);
        }
    }
}
