/*
 * Code-behind for the planting row control: loads its XAML, ensures the accent colour is
 * initialized, then applies the application theme.
 */
using System.Windows.Controls;
using Wpf.Ui.Appearance;
using CropRecordsWPF.Helper;

namespace DalbeZo.Views.CropsWPF.FarmCropPlantings
{
    public partial class FarmCropPlantingRowView : UserControl
    {
        public FarmCropPlantingRowView()
        {
            InitializeComponent();
            InterfaceColourHelper.EnsureAccentColorInitialized();
            ApplicationThemeManager.Apply(this);
        }
    }
}
