/*
 * Attached property that names a routed event to swallow on an element. Setting it adds a handler
 * that marks that event handled, and changing it moves the handler from the old event to the new
 * one.
 */
using System.Windows;
using Microsoft.Xaml.Behaviors;

namespace CropRecordsWPF
{
	public static class EventSuppressor
	{
		public static readonly DependencyProperty EventProperty =
				DependencyProperty.RegisterAttached("Event",
				typeof(RoutedEvent), typeof(EventSuppressor),
				new PropertyMetadata(null, new PropertyChangedCallback(OnEventChanged)));

		public static RoutedEvent GetEvent(DependencyObject element)
		{
			return (RoutedEvent)element.GetValue(EventProperty);
		}

		public static void SetEvent(DependencyObject element, RoutedEvent value)
		{
			element.SetValue(EventProperty, value);
		}

		private static void OnEventChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var ui = d as UIElement;
			// Only UIElements can carry routed-event handlers, so on other objects the value is
			// stored and nothing else happens.
			if (ui == null) return;
			var oldValue = e.OldValue as RoutedEvent;
			if (oldValue != null)
			{
				ui.RemoveHandler(oldValue, new RoutedEventHandler(OnSuppressed));
			}
			var newValue = e.NewValue as RoutedEvent;
			if (newValue != null)
			{
				// The true argument makes this handler run even when the event arrives already
				// handled. Once Handled is set, later handlers on the route that did not ask for
				// handled events are skipped.
				ui.AddHandler(newValue, new RoutedEventHandler(OnSuppressed), true);
			}
		}

		private static void OnSuppressed(object sender, RoutedEventArgs e)
		{
			e.Handled = true;
		}
	}
}
