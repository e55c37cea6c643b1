// Stand-in for WPF-UI's Wpf.Ui.Appearance.ApplicationThemeManager: the program calls Apply(element) on each window and
// view it opens so the element takes the library's theme; the stand-in has no theme of its own, so the element keeps
// the program's own styles.
using System.Windows;

namespace Wpf.Ui.Appearance
{
    public static class ApplicationThemeManager
    {
        public static void Apply(FrameworkElement frameworkElement)
        {
        }
    }
}
