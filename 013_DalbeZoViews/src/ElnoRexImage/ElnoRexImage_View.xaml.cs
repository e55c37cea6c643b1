/*
 * Lets the user zoom and pan an image. The slider's percentage sets a ScaleTransform, and wheel,
 * drag and commands change either the slider or a TranslateTransform, both found in the image's
 * TransformGroup. The wheel and zoom commands only change the slider value, and
 * Slider_ValueChanged turns that value into the scale. Dragging stores the start point and offset
 * in fields so MouseMove can offset from them.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Point = System.Windows.Point;

namespace DalbeZo.Views.ElnoRexImage;

public partial class ElnoRexImage_View : UserControl
{
    Point start;
    Point origin;
    
    public ElnoRexImage_View()
    {
        InitializeComponent();
        
        Wpf.Ui.Appearance.ApplicationThemeManager.Apply(this);
    }


    #region Handlers

    private void Image_MouseWheel(object sender, MouseWheelEventArgs e)
    {
        ScaleTransform scale = (ScaleTransform)((TransformGroup)image.RenderTransform)
            .Children.First(tr => tr is ScaleTransform);
        TranslateTransform tt = (TranslateTransform)((TransformGroup)image.RenderTransform)
            .Children.First(tr => tr is TranslateTransform);

        Point ptMouse = e.GetPosition(image);

        var stepPercentage = e.Delta > 0 ? 0.2 : -0.2;

        // Setting the slider raises ValueChanged, which rescales at once, so ptMouse2 is read
        // under the new scale, e.g. 100 becomes 120 percent, scale 1.2.
        sliderPercentage.Value += stepPercentage * 100;

        Point ptMouse2 = e.GetPosition(image);

        // Converting this image-space shift to screen units via the scale keeps the point under
        // the cursor fixed.
        var vector = ptMouse - ptMouse2;

        tt.X -= vector.X * scale.ScaleX;
        tt.Y -= vector.Y * scale.ScaleY;
    }

    private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        TranslateTransform tt = (TranslateTransform)((TransformGroup)image.RenderTransform)
            .Children.First(tr => tr is TranslateTransform);

        // Measured against border rather than image, so the reference point does not shift as the
        // image itself is translated.
        start = e.GetPosition(border);
        origin = new Point(tt.X, tt.Y);
        // Capture keeps MouseMove and button-up reaching the image after the cursor leaves it, and
        // MouseMove pans only while captured.
        image.CaptureMouse();
    }

    private void Image_MouseMove(object sender, MouseEventArgs e)
    {
        if (image.IsMouseCaptured)
        {
            TranslateTransform tt = (TranslateTransform)((TransformGroup)image.RenderTransform)
                .Children.First(tr => tr is TranslateTransform);

            var vector = start - e.GetPosition(border);

            tt.X = origin.X - vector.X;
            tt.Y = origin.Y - vector.Y;
        }
    }

    private void Image_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
        image.ReleaseMouseCapture();
    }

    #endregion

    #region Command Handlers

    private void ZoomIn_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        sliderPercentage.Value += 10;
    }

    private void ZoomOut_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        sliderPercentage.Value -= 10;
    }

    private void Reset_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        // Value 100 becomes scale 1 through ValueChanged, then the pan offset is cleared.
        sliderPercentage.Value = 100;

        TranslateTransform tt = (TranslateTransform)((TransformGroup)image.RenderTransform)
            .Children.First(tr => tr is TranslateTransform);

        tt.X = 0;
        tt.Y = 0;
    }

    #endregion

    private void Slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
    {
        // Guards against the event arriving before the image field is set.
        if (image != null)
        {
            ScaleTransform scale = (ScaleTransform)((TransformGroup)image.RenderTransform)
                .Children.First(tr => tr is ScaleTransform);

            scale.ScaleX = sliderPercentage.Value/100;
            scale.ScaleY = scale.ScaleX;
        }
    }
}
