/*
 * Fits the plantings scroll area to the control and keeps its data context informed. The inner
 * scroll viewer's height is capped at the space left by the header and today rows, and the today
 * and year marker lines are stretched over that height. The overlay canvas width is passed to a
 * FarmCropPlantingScrollViewModel data context, and wheel input on the outer area scrolls the
 * inner viewer.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using DalbeZo.Views.CropsWPF.CropPlantingControl;
using CropRecordsWPF.Helper;

namespace DalbeZo.Views.CropsWPF.FarmCropPlantings
{
    public partial class FarmCropPlantingScrollView : UserControl
    {
        public FarmCropPlantingScrollView()
        {
            InitializeComponent();
            InterfaceColourHelper.EnsureAccentColorInitialized();
            Wpf.Ui.Appearance.ApplicationThemeManager.Apply(this);
        }

        /// <summary>
        /// Pushes every canvas resize into the view model; with any other data context the width is
        /// simply dropped.
        /// </summary>
        private void OverlayCanvas_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (DataContext is FarmCropPlantingScrollViewModel viewModel)
            {
                viewModel.CanvasWidth = e.NewSize.Width;
            }
        }

        private void OverlayCanvas_Loaded(object sender, RoutedEventArgs e)
        {
            // Run async to ensure layout is measured
            Dispatcher.BeginInvoke(() =>
            {
                if (DataContext is FarmCropPlantingScrollViewModel viewModel)
                {
                    viewModel.CanvasWidth = OverlayCanvas.ActualWidth;
                }
            }, System.Windows.Threading.DispatcherPriority.Loaded);
        }

        private void Outer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (!e.Handled)
            {
                // Delta is positive when the wheel turns up, so subtracting it scrolls up: offset
                // 300 with Delta 120 gives 180. Marking the event handled stops the outer area
                // from scrolling as well.
                InnerScrollView.ScrollToVerticalOffset(InnerScrollView.VerticalOffset - e.Delta);
                e.Handled = true;
            }
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Deferred to Loaded priority so the row heights have been measured before they are
            // read.
            Dispatcher.BeginInvoke(UpdateScrollViewMaxHeight, DispatcherPriority.Loaded);
        }

        private void Page_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdateScrollViewMaxHeight();
        }

        private void UpdateScrollViewMaxHeight()
        {
            // For example, a control 800 high with a 60 header and a 40 today row leaves MaxHeight
            // 700.
            double availableHeight = ActualHeight - HeaderRow.ActualHeight - TodayRow.ActualHeight;
            InnerScrollView.MaxHeight = availableHeight;
            // The lines are drawn upward from 5 above their origin. They use the viewer's current
            // ActualHeight, not the MaxHeight just assigned.
            TodayLine.Y1 = -(InnerScrollView.ActualHeight + 5);
            TodayLine.Y2 = -5;
            YearLine.Y1 = -(InnerScrollView.ActualHeight + 5);
            YearLine.Y2 = -5;
        }
    }
}
