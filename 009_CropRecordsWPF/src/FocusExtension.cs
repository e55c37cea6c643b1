/*
 * Adds an attached IsFocused flag that moves keyboard focus to an element when set to true and
 * then follows the element's actual focus. Each change gives the element focus handlers that write
 * true or false back into the same property, so a binding with Mode=TwoWay tracks focus.
 */
using System.Windows;
using System.Windows.Controls;

namespace CropRecordsWPF
{
    public static class FocusExtension
    {
        public static bool GetIsFocused(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsFocusedProperty);
        }

        public static void SetIsFocused(DependencyObject obj, bool value)
        {
            obj.SetValue(IsFocusedProperty, value);
        }

        // Using a DependencyProperty as the backing store for IsFocused.  This enables animation, styling, binding, etc...
        public static DependencyProperty IsFocusedProperty =
            DependencyProperty.RegisterAttached("IsFocused", typeof(bool), typeof(FocusExtension), new UIPropertyMetadata(false, OnIsFocusedChanged));


        /// <summary>
        /// The target must be a FrameworkElement or the cast throws. Removing both handlers before
        /// adding them keeps exactly one subscription per element however often the value changes,
        /// and removing a handler never added does nothing.
        /// </summary>
        public static void OnIsFocusedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement target = (FrameworkElement)d;

            target.GotFocus -= FrameworkElement_GotFocus;
            target.LostFocus -= FrameworkElement_LostFocus;
            target.GotFocus += FrameworkElement_GotFocus;
            target.LostFocus += FrameworkElement_LostFocus;

            // Setting false only records the value; focus is not taken away.
            if (e.NewValue is bool b && b)
            {
                target.Focus(); // Don't care about false values.
            }
        }

        /// <summary>
        /// GotFocus and LostFocus bubble, so focus entering or leaving a descendant also sets this
        /// element's flag.
        /// </summary>
        private static void FrameworkElement_GotFocus(object sender, RoutedEventArgs e)
        {
            ((FrameworkElement)sender).SetValue(IsFocusedProperty, true);
        }

        private static void FrameworkElement_LostFocus(object sender, RoutedEventArgs e)
        {
            ((FrameworkElement)sender).SetValue(IsFocusedProperty, false);
        }
    }
}
