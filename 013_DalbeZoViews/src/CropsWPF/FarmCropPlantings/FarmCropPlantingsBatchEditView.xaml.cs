/*
 * Code-behind for the batch-edit plantings control, set up and themed like the row view.
 */
using System.Windows.Controls;
using Wpf.Ui.Appearance;
using CropRecordsWPF.Helper;

namespace DalbeZo.Views.CropsWPF.FarmCropPlantings
{
    /// <summary>
    /// Interaction logic for FarmCropPlantingsBatchEditView.xaml
    /// </summary>
    public partial class FarmCropPlantingsBatchEditView : UserControl
    {
        public FarmCropPlantingsBatchEditView()
        {
            // The accent colour is ensured after the XAML loads and before the theme is applied to
            // this control.
            InitializeComponent();
            InterfaceColourHelper.EnsureAccentColorInitialized();
            ApplicationThemeManager.Apply(this);
        }

    }
}
