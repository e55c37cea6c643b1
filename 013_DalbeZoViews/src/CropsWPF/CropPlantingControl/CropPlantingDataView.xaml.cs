/*
 * Code-behind for the crop planting editor: builds the XAML content, makes sure the accent colour
 * is set up, then applies the current application theme.
 */
using Wpf.Ui.Appearance;
using CropRecordsWPF.Helper;

namespace DalbeZo.Views.CropsWPF.CropPlantingControl;

/// <summary>
/// Interaction logic for CropPlantingDataView.xaml
/// </summary>
public partial class CropPlantingDataView
{
    public CropPlantingDataView()
    {
        InitializeComponent();
        InterfaceColourHelper.EnsureAccentColorInitialized();
        ApplicationThemeManager.Apply(this);
    }
}
