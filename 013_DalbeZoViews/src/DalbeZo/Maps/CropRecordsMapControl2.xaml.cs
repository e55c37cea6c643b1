/*
 * Turns mouse input on a canvas into pan and zoom requests for a CropRecordsMapControl2_ViewModel.
 * While the left button is held, drag moves shift only the canvas's TranslateTransform as a visual
 * preview. On release, that offset is negated, the transform is reset to zero and the result is
 * passed to Pan. Wheel input drops any preview offset and forwards the delta and pointer position
 * to ZoomChanged, while canvas size and layout events report the canvas's actual size.
 */
using ReactiveUI;
using System;
using System.Collections.Concurrent;
using System.Collections.Immutable;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Wpf.Ui.Controls;
using static System.Net.Mime.MediaTypeNames;

namespace DalbeZo.Maps
{
    /// <summary>
    /// Interaction logic for CropRecordsMapControl2.xaml
    /// </summary>
    public partial class CropRecordsMapControl2 : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Captured from the thread that constructs the control.
        /// </summary>
        private readonly SynchronizationContext _syncContext;

        /// <summary>
        /// Set on each DataContext change; null when the DataContext is not this view model type.
        /// Only MouseMove reads it, and the other handlers check DataContext directly.
        /// </summary>
        private CropRecordsMapControl2_ViewModel viewModel;

        #region pan/zoom categories

        /// <summary>
        /// Pointer position relative to this control, taken on button down and refreshed on every
        /// drag move, so each move applies only the change since the previous event.
        /// </summary>
        Point lastPosition;
        /// <summary>
        /// Set on left button down and cleared on release; dragging also requires mouse capture and
        /// a pressed left button.
        /// </summary>
        bool mouseIsDown;
        #endregion

        public CropRecordsMapControl2()
        {
            _syncContext = SynchronizationContext.Current;
            InitializeComponent();

            // Keeps viewModel in step with later DataContext assignments.
            DataContextChanged += CropRecordsMapControl_DataContextChanged;

        }

        private void CropRecordsMapControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            viewModel = this.DataContext as CropRecordsMapControl2_ViewModel;
        }

        public void Reload()
        {


        }

        #region map manipulation events
        private void Canvas_LayoutUpdated(object sender, EventArgs e)
        {
            canvasChangedOrLayoutUpdated(sender);
        }
        private void canvas1_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            canvasChangedOrLayoutUpdated(sender);
        }
        /// <summary>
        /// Passes the canvas size to the view model
        /// </summary>
        /// <param name="sender"></param>
        private void canvasChangedOrLayoutUpdated(object sender)
        {
            // Events whose sender is not a Canvas are ignored, so no size is reported for them.
            if (sender is Canvas)
            {
                Canvas canvasThis = sender as Canvas;
                
                if (this.DataContext is CropRecordsMapControl2_ViewModel)
                {
                    (this.DataContext as CropRecordsMapControl2_ViewModel).CanvasSizeChanged(canvasThis.ActualWidth, canvasThis.ActualHeight);
                }
            }
        }

        private void canvas1_MouseWheel(object sender, MouseWheelEventArgs e)
        {

            if (this.DataContext is CropRecordsMapControl2_ViewModel)
            {
                CropRecordsMapControl2_ViewModel vm = this.DataContext as CropRecordsMapControl2_ViewModel;
                
                // Measured relative to this control, not the canvas, matching the positions used
                // for dragging.
                Point position = e.GetPosition(this);

                Canvas canvasThis = sender as Canvas;

                // Any translation left from a drag is zeroed here and is not passed to Pan.
                if (canvasThis.RenderTransform is TranslateTransform)
                {
                    TranslateTransform pt = (TranslateTransform)canvasThis.RenderTransform;
                    pt.X = 0;
                    pt.Y = 0;
                }
                vm.ZoomChanged(e.Delta, position.X, position.Y);
                
            }
        }


        private void canvas1_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {

            if (sender is Canvas)
            {

                Canvas canvasThis = sender as Canvas;

                // Ends the capture taken on button down, so the canvas stops receiving mouse
                // events from outside its bounds.
                canvasThis.ReleaseMouseCapture();

                mouseIsDown = false;

                if (canvasThis.RenderTransform is TranslateTransform)
                {
                    TranslateTransform pt = (TranslateTransform)canvasThis.RenderTransform;

                    // Dragging 30 right and 20 down leaves X=30, Y=20, so Pan receives (-30, -20);
                    // the transform is then zeroed so the offset is not applied again on top of
                    // the view model's new view.
                    double x = -1 * pt.X;
                    double y = -1 * pt.Y;

                    pt.X = 0;
                    pt.Y = 0;

                    //update the xmin,ymin for the view model.

                    if (this.DataContext is CropRecordsMapControl2_ViewModel)
                    {
                        (this.DataContext as CropRecordsMapControl2_ViewModel).Pan(x, y);

                    }
                }
            }


        }

        private void canvas1_MouseMove(object sender, MouseEventArgs e)
        {
                var p = e.GetPosition(this);

                if (sender is Canvas)


                {

                    Canvas canvasThis = sender as Canvas;

                    // check that the left mouse button is the button that has been pressed (e.g., not right, middle, scroll left, etc.).
                    if (e.LeftButton == MouseButtonState.Pressed && canvasThis.IsMouseCaptured && mouseIsDown)
                    {
                        var p2 = e.GetPosition(canvasThis);

                        // Moving from (100,100) to (110,95) gives v = (-10, 5), so X grows by 10
                        // and Y shrinks by 5 and the content follows the pointer.
                        var v = lastPosition - e.GetPosition(this);

                        if (canvasThis.RenderTransform is TranslateTransform)
                        {
                            TranslateTransform pt = (TranslateTransform)canvasThis.RenderTransform;

                            pt.X -= v.X;
                            pt.Y -= v.Y;
                        }
                        lastPosition = e.GetPosition(this);
                    }


                    // The pointer position is reported on every move over the canvas, whether or
                    // not a drag is in progress.
                    if (viewModel != null)
                    {
                        viewModel.SetMousePosition(p);

                    }
                }
            }

        

        private void canvas1_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is Canvas)
            {
                Canvas canvasThis = sender as Canvas;
                // Capture keeps MouseMove and MouseLeftButtonUp arriving at the canvas even after
                // the pointer leaves it during a drag.
                canvasThis.CaptureMouse();
                lastPosition = e.GetPosition(this);

                mouseIsDown = true;

            }
        }
        #endregion
    }
}
