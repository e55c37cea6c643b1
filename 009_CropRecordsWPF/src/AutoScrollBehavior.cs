/*
 * Keeps an attached ScrollViewer at its bottom: on each layout pass it compares the content's
 * extent height with the last one seen, and when that height has changed it scrolls to it and
 * records it.
 */
using System;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;

namespace CropRecordsWPF
{	
	public class AutoScrollBehavior : Behavior<ScrollViewer>
	{
		ScrollViewer _scrollViewer;
		double _height;

		protected override void OnAttached()
		{
			base.OnAttached();

			_scrollViewer = this.AssociatedObject;
			_scrollViewer.LayoutUpdated += new EventHandler(_scrollViewer_LayoutUpdated);
		}

		private void _scrollViewer_LayoutUpdated(object sender, EventArgs e)
		{
			if (_scrollViewer.ExtentHeight != _height)
			{
				_scrollViewer.ScrollToVerticalOffset(_scrollViewer.ExtentHeight);
				_height = _scrollViewer.ExtentHeight;
			}
		}

		protected override void OnDetaching()
		{
			base.OnDetaching();

			if (_scrollViewer != null)
			{
				// Delegates compare equal by target and method, so this new instance removes the
				// handler that OnAttached added.
				_scrollViewer.LayoutUpdated -= new EventHandler(_scrollViewer_LayoutUpdated);
			}
		}
	}
}
