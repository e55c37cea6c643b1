/*
 * Attached property for a DataGrid that runs an async load-more command as the user nears the end
 * of the rows. Setting it hooks the grid's Loaded event. On load, the first ScrollViewer in the
 * grid's visual tree is found and its ScrollChanged is hooked. That handler reads the current
 * command and runs it near the bottom.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Xaml.Behaviors;

namespace CropRecordsWPF
{
	public static class InfiniteScrollBehavior
	{
		public static readonly DependencyProperty LoadMoreCommandProperty = DependencyProperty.RegisterAttached("LoadMoreCommand", typeof(IAsyncRelayCommand), typeof(InfiniteScrollBehavior), new PropertyMetadata(null, OnChanged));

		public static void SetLoadMoreCommand(DependencyObject element, IAsyncRelayCommand value)
		{
			element.SetValue(LoadMoreCommandProperty, value);
		}

		public static IAsyncRelayCommand GetLoadMoreCommand(DependencyObject element)
		{
			return (IAsyncRelayCommand)element.GetValue(LoadMoreCommandProperty);
		}

		private static void OnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			if (!(d is DataGrid dg))
				return;

			void Dg_Loaded(object s, RoutedEventArgs args)
			{
				var scrollViewer = GetVisualChild<ScrollViewer>(dg);

				if (scrollViewer == null)
					return;

				// Removing before adding stops a repeated Loaded from attaching the same handler
				// twice.
				scrollViewer.ScrollChanged -= ScrollViewer_ScrollChanged;
				scrollViewer.ScrollChanged += ScrollViewer_ScrollChanged;
			}

			async void ScrollViewer_ScrollChanged(object a, ScrollChangedEventArgs ev)
			{
				// This fires when the viewport's bottom edge is within one viewport height of the
				// end. For example, extent 1000, viewport 200 and offset 600 give 800 >= 800.
				if (ev.VerticalOffset + ev.ViewportHeight >= ev.ExtentHeight - ev.ViewportHeight)
				{
					var command = GetLoadMoreCommand(dg);

					if (command is not null)
					{
						if (command.CanExecute(null))
						{
							await command.ExecuteAsync(null);
						}
					}
				}
			}

			dg.Loaded -= Dg_Loaded;
			dg.Loaded += Dg_Loaded;
		}

		/// <summary>
		/// Depth-first search that tests each child before descending into it. It returns the first
		/// match, or null when the subtree holds none.
		/// </summary>
		internal static T GetVisualChild<T>(DependencyObject root) where T : DependencyObject
		{
			for (var i = 0; i < VisualTreeHelper.GetChildrenCount(root); i++)
			{
				var child = VisualTreeHelper.GetChild(root, i);

				if (child is T dependencyObject)
					return dependencyObject;

				var childOfChild = GetVisualChild<T>(child);

				if (childOfChild != null)
					return childOfChild;
			}

			return null;
		}
	}
}
