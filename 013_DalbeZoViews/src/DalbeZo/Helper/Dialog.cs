using System.Windows;

namespace DalbeZo.Helper
{
    public class Dialog
    {
        /// <summary>
        /// Shows a message box. With no parent, DefaultDesktopOnly puts it on the default desktop
        /// instead of over an owner window.
        /// </summary>
        public static MessageBoxResult showMessageBox(
            Window ParentWindow,
            string message,
            string title,
            MessageBoxButton button,
            MessageBoxImage image,
            MessageBoxResult result = MessageBoxResult.None
        )
        {
            MessageBoxResult newResult = MessageBoxResult.None;

            // We prefer to always have a parent window for the messagebox.  
            // If one is not supplied, display the message without a parent window
            if (ParentWindow == null)
            {
                newResult = MessageBox.Show(message, title, button, image, result, MessageBoxOptions.DefaultDesktopOnly);
            }
            else
            {
                newResult = MessageBox.Show(ParentWindow, message, title, button, image, result);
            }

            return newResult;
        }
    }
}
