/*
 * Code-behind for one planting row that applies the accent colour and theme when it is built. It
 * copies the width of CropCanvas into the view model's CanvasWidth, both whenever the canvas is
 * resized and once after the canvas has loaded.
 */
using System.Windows;
using System.Windows.Controls;
using Wpf.Ui.Appearance;
using CropRecordsWPF.Helper;

namespace DalbeZo.Views.CropsWPF.FarmCropPlantings
{
    /// <summary>
    /// Interaction logic for FarmCropPlantingRowItemView.xaml
    /// </summary>
    public partial class FarmCropPlantingRowItemView : UserControl
    {
        public FarmCropPlantingRowItemView()
        {
            InitializeComponent();
            InterfaceColourHelper.EnsureAccentColorInitialized();
            ApplicationThemeManager.Apply(this);
        }

        private void CropCanvas_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Nothing is written while the DataContext is not a FarmCropPlantingRowItemViewModel,
            // for example before binding.
            if (DataContext is FarmCropPlantingRowItemViewModel viewModel)
            {
                viewModel.CanvasWidth = e.NewSize.Width;
            }
        }

        private void CropCanvas_Loaded(object sender, RoutedEventArgs e)
        {
            // The width is read at Loaded dispatcher priority, so the read runs after layout work
            // already queued ahead of it, rather than inside the Loaded event itself.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                if (DataContext is FarmCropPlantingRowItemViewModel viewModel)
                {
                    viewModel.CanvasWidth = CropCanvas.ActualWidth;
                }
            }), System.Windows.Threading.DispatcherPriority.Loaded);
        }
    }
}
