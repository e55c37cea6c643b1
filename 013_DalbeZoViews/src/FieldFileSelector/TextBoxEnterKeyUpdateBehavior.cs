/*
 * A XAML behavior that, when Enter is pressed in the attached TextBox, moves keyboard focus to the
 * next element in tab order. Because TextBox.Text updates its binding on LostFocus by default,
 * leaving the box is what pushes the typed text to its binding source.
 */
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace DalbeZo.Views.FieldFileSelector
{
    public class TextBoxEnterKeyUpdateBehavior : Behavior<TextBox>
    {
        protected override void OnAttached()
        {
            if (AssociatedObject != null)
            {
                base.OnAttached();

                AssociatedObject.KeyDown += AssociatedObject_KeyDown;
            }
        }

        /// <summary>
        /// Unhooks the handler added in OnAttached, so the detached TextBox no longer moves focus.
        /// </summary>
        protected override void OnDetaching()
        {
            if (AssociatedObject != null)
            {
                AssociatedObject.KeyDown -= AssociatedObject_KeyDown;
                base.OnDetaching();
            }
        }

        private void AssociatedObject_KeyDown(object sender, KeyEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox != null)
            {
                if (e.Key == Key.Enter)
                {
                    if (e.Key == Key.Enter)
                    {
                        textBox.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                    }
                }
            }
        }
    }
}
