/*
 * Builds the view from XAML, makes sure the accent colour is initialized, and then applies the
 * current application theme to this control.
 */
using System.Windows.Controls;
using Wpf.Ui.Appearance;
using CropRecordsWPF.Helper;

namespace DalbeZo.Views.CropsWPF.FieldCropPlantings
{
    /// <summary>
    /// Interaction logic for FieldCropPlantingsView.xaml
    /// </summary>
    public partial class FieldCropPlantingsView : UserControl
    {
        public FieldCropPlantingsView()
        {
            InitializeComponent();
            InterfaceColourHelper.EnsureAccentColorInitialized();
            ApplicationThemeManager.Apply(this);
        }
    }
}
