/*
 * Puts a scale and a translate transform on the child and changes them from mouse events. Each
 * wheel event changes the scale by 0.2, and the offset moves so the point under the pointer stays
 * still. Dragging with the left button shifts the offset, and a right click restores scale 1 and
 * no offset.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace CropRecordsWPF
{
	/// <summary>
	/// A border whose child can be zoomed with the mouse wheel (about the pointer), panned by
	/// dragging with the left button, and reset with a right click.
	/// </summary>
	public class ZoomBorder : Border
	{
		private Point origin;
		private Point start;

		public override UIElement Child
		{
			get { return base.Child; }
			set
			{
				if (value != null && value != Child)
				{
					// The Scale and Translate properties below cast to this group, so they rely on
					// it being in place.
					value.RenderTransform = new TransformGroup { Children = { new ScaleTransform(), new TranslateTransform() } };
					value.RenderTransformOrigin = new Point(0, 0);
				}
				base.Child = value;
			}
		}

		private ScaleTransform Scale => ((TransformGroup)Child.RenderTransform).Children.OfType<ScaleTransform>().First();
		private TranslateTransform Translate => ((TransformGroup)Child.RenderTransform).Children.OfType<TranslateTransform>().First();

		public ZoomBorder()
		{
			ClipToBounds = true;
			Background = Brushes.Transparent;
			MouseWheel += (s, e) =>
			{
				if (Child == null) return;
				double zoom = e.Delta > 0 ? 0.2 : -0.2;
				// Zooming out stops once the scale is below 0.4, so from 1.0 the scale steps down
				// 0.8, 0.6, 0.4, about 0.2, and then stops.
				if (zoom < 0 && Scale.ScaleX < 0.4) return;
				Point relative = e.GetPosition(Child);
				double absoluteX = relative.X * Scale.ScaleX + Translate.X;
				double absoluteY = relative.Y * Scale.ScaleY + Translate.Y;
				Scale.ScaleX += zoom;
				Scale.ScaleY += zoom;
				// For example, at scale 1 with no offset and the pointer at 100, zooming to 1.2
				// sets the offset to 100 − 120 = −20, so that point still lands at 100.
				Translate.X = absoluteX - relative.X * Scale.ScaleX;
				Translate.Y = absoluteY - relative.Y * Scale.ScaleY;
			};
			MouseLeftButtonDown += (s, e) =>
			{
				if (Child == null) return;
				start = e.GetPosition(this);
				// The drag applies the pointer's movement to the offset saved here. Capturing the
				// mouse keeps MouseMove events arriving after the pointer leaves the border.
				origin = new Point(Translate.X, Translate.Y);
				Cursor = Cursors.Hand;
				CaptureMouse();
			};
			MouseLeftButtonUp += (s, e) =>
			{
				ReleaseMouseCapture();
				Cursor = Cursors.Arrow;
			};
			MouseMove += (s, e) =>
			{
				if (Child == null || !IsMouseCaptured) return;
				Vector v = start - e.GetPosition(this);
				Translate.X = origin.X - v.X;
				Translate.Y = origin.Y - v.Y;
			};
			MouseRightButtonDown += (s, e) =>
			{
				if (Child == null) return;
				Scale.ScaleX = Scale.ScaleY = 1.0;
				Translate.X = Translate.Y = 0.0;
			};
		}
	}
}
