using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CropRecordsWPF.Views.Helpers
{
    /// <summary>
    /// What a right click does to a text box's text.
    /// </summary>
    public enum TextBoxRightClickMode
    {
        None,
        All
    }

    /// <summary>
    /// With RightClickMode All, a right click on the text box focuses it and selects all its text,
    /// so the context menu's copy or paste acts on the whole value.
    /// </summary>
    public static class TextBoxRightClickBehavior
    {
        public static readonly DependencyProperty RightClickModeProperty = DependencyProperty.RegisterAttached(
            "RightClickMode", typeof(TextBoxRightClickMode), typeof(TextBoxRightClickBehavior),
            new PropertyMetadata(TextBoxRightClickMode.None, OnRightClickModeChanged));

        public static TextBoxRightClickMode GetRightClickMode(DependencyObject element)
        {
            return (TextBoxRightClickMode)element.GetValue(RightClickModeProperty);
        }

        public static void SetRightClickMode(DependencyObject element, TextBoxRightClickMode value)
        {
            element.SetValue(RightClickModeProperty, value);
        }

        private static void OnRightClickModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is TextBox textBox)
            {
                textBox.PreviewMouseRightButtonDown -= TextBox_PreviewMouseRightButtonDown;
                if ((TextBoxRightClickMode)e.NewValue == TextBoxRightClickMode.All)
                {
                    textBox.PreviewMouseRightButtonDown += TextBox_PreviewMouseRightButtonDown;
                }
            }
        }

        private static void TextBox_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            textBox.Focus();
            textBox.SelectAll();
        }
    }
}
