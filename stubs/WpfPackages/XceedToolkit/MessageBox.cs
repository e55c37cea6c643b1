// Stand-in for Extended.Wpf.Toolkit's Xceed.Wpf.Toolkit.MessageBox: shows nothing and answers the default button
// (OK, or Yes where the box asks yes or no).
using System.Windows;

namespace Xceed.Wpf.Toolkit
{
    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageText, string caption, MessageBoxButton button)
        {
            return button == MessageBoxButton.YesNo || button == MessageBoxButton.YesNoCancel ? MessageBoxResult.Yes : MessageBoxResult.OK;
        }
    }
}
