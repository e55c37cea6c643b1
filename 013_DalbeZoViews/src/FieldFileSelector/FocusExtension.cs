/*
 * Defines an attached boolean property IsFocused, false by default, that moves keyboard focus to
 * the element when it becomes true.
 */
using System.Windows;

namespace DalbeZo.Views.FieldFileSelector
{
    // https://stackoverflow.com/questions/370751/programmatically-setting-focus-on-textbox-in-wpf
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


        public static readonly DependencyProperty IsFocusedProperty =
            DependencyProperty.RegisterAttached(
                "IsFocused", typeof(bool), typeof(FocusExtension),
                new UIPropertyMetadata(false, OnIsFocusedPropertyChanged));

        /// <summary>
        /// Runs only when the value actually changes. Setting false does nothing, so refocusing
        /// needs a change back to true. The target must be a UIElement, or the cast throws.
        /// </summary>
        private static void OnIsFocusedPropertyChanged(
            DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var uie = (UIElement)d;

            if ((bool)e.NewValue)
            {
                uie.Focus();
            }
        }
    }
}
