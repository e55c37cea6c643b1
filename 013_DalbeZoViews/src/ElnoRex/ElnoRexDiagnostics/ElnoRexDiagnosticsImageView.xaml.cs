/*
 * Lets the user zoom and pan an image with the mouse wheel, left-button dragging, a slider, and
 * zoom in, zoom out and reset commands. The slider percentage is the single source of scale: every
 * zoom path changes it, and Slider_ValueChanged turns it into the ScaleTransform. Panning edits
 * the TranslateTransform in the image's RenderTransform group, using start and origin captured on
 * button down.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace DalbeZo.Views.ElnoRex.ElnoRexDiagnostics
{
    /// <summary>
    /// Interaction logic for ElnoRexDiagnosticsImageView.xaml
    /// </summary>
    public partial class ElnoRexDiagnosticsImageView : UserControl
    {

        /// <summary>
        /// Cursor position relative to the border when a drag begins, so the reading is not shifted
        /// by the image's own transforms.
        /// </summary>
        Point start;
        /// <summary>
        /// Translation at drag start, so each move sets an absolute offset instead of accumulating
        /// deltas.
        /// </summary>
        Point origin;
        public ElnoRexDiagnosticsImageView()
        {
            InitializeComponent();
        }

        private void Image_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Assigning the slider value raises Slider_ValueChanged, which rescales the image
            // before the second GetPosition call. The gap between the two readings therefore
            // measures how far the point under the cursor moved. For example, one wheel notch up
            // turns 100 into 120, which is a scale of 1.2.
            var transformGroup = (TransformGroup)image.RenderTransform;
            var scaleTransform = (ScaleTransform)transformGroup.Children.First(tr => tr is ScaleTransform);
            var translateTransform = (TranslateTransform)transformGroup.Children.First(tr => tr is TranslateTransform);

            // Get the location of the mouse cursor at the time of zooming
            var mousePos = e.GetPosition(image);

            // Determine zoom factor
            double zoom = e.Delta > 0 ? 0.2 : -0.2;

            // Update slider percentage
            sliderPercentage.Value += zoom * 100;

            // Get the location of the zoom point after the ScaleTransform has been updated
            var newMousePos = e.GetPosition(image);

            // Determine the offset after zooming
            var offset = mousePos - newMousePos;

            // Update translation to ensure zoom is centered on the cursor
            translateTransform.X -= offset.X * scaleTransform.ScaleX;
            translateTransform.Y -= offset.Y * scaleTransform.ScaleY;
        }

        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            TransformGroup transformGroup = (TransformGroup)image.RenderTransform;
            TranslateTransform transform = (TranslateTransform)transformGroup.Children.First(tr => tr is TranslateTransform);
            start = e.GetPosition(border);
            origin = new Point(transform.X, transform.Y);
            // Capturing the mouse keeps move and release events coming to the image even if the
            // cursor leaves it mid-drag.
            image.CaptureMouse();
        }

        private void Image_MouseMove(object sender, MouseEventArgs e)
        {
            if (image.IsMouseCaptured)
            {
                TransformGroup transformGroup = (TransformGroup)image.RenderTransform;
                TranslateTransform transform = (TranslateTransform)transformGroup.Children.First(tr => tr is TranslateTransform);
                // The cursor's movement since the drag start is subtracted from the stored origin,
                // so the image moves exactly as far as the cursor.
                Vector v = start - e.GetPosition(border);
                transform.X = origin.X - v.X;
                transform.Y = origin.Y - v.Y;
            }
        }

        private void Image_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            image.ReleaseMouseCapture();
        }

        private void ZoomIn_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The buttons step by 10 points, half the wheel step.
            sliderPercentage.Value += 10;
        }

        private void ZoomOut_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            sliderPercentage.Value -= 10;
        }

        private void Reset_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Setting 100 restores a scale of 1 through Slider_ValueChanged, and the translation
            // is cleared separately.
            sliderPercentage.Value = 100;
            var transformGroup = (TransformGroup)image.RenderTransform;
            var transform = (TranslateTransform)transformGroup.Children.First(tr => tr is TranslateTransform);
            transform.X = 0;
            transform.Y = 0;
        }

        private void Slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The scale is the slider value divided by 100, so 150 gives 1.5 on both axes. Nothing
            // happens while image is null.
            if (image is not null)
            {
                var transformGroup = (TransformGroup)image.RenderTransform;
                var transform = (ScaleTransform)transformGroup.Children.First(tr => tr is ScaleTransform);
                transform.ScaleX = sliderPercentage.Value/100;
                transform.ScaleY = sliderPercentage.Value / 100;
            }
        }
    }
}
