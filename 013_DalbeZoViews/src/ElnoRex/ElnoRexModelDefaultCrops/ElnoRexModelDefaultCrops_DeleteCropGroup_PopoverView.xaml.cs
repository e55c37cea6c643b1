/*
 * Code-behind for the delete-crop-group popover: the constructor loads the XAML-defined content,
 * then applies the Wpf.Ui application theme to it.
 */
using System.Windows.Controls;
using Wpf.Ui.Appearance;

namespace DalbeZo.Views.ElnoRex.ElnoRexModelDefaultCrops
{
    /// <summary>
    /// Interaction logic for ElnoRexModelDefaultCrops_DeleteCropGroup_PopoverView.xaml
    /// </summary>
    public partial class ElnoRexModelDefaultCrops_DeleteCropGroup_PopoverView : UserControl
    {
        public ElnoRexModelDefaultCrops_DeleteCropGroup_PopoverView()
        {
            InitializeComponent();
            ApplicationThemeManager.Apply(this);
        }
    }
}
