using System.Windows;
using System.Windows.Media;

namespace CropRecordsWPF.Helper
{
    /// <summary>
    /// Puts the system's accent colour into the application's resources once, before the views
    /// apply their theme, so the themed controls find it (SystemAccentColor and its brush).
    /// </summary>
    public static class InterfaceColourHelper
    {
        private static bool initialized;

        public static void EnsureAccentColorInitialized()
        {
            Application application = Application.Current;
            if (initialized || application == null)
            {
                return;
            }

            if (!application.Resources.Contains("SystemAccentColor"))
            {
                Color accent = SystemParameters.WindowGlassColor;
                application.Resources["SystemAccentColor"] = accent;
                application.Resources["SystemAccentColorBrush"] = new SolidColorBrush(accent);
            }
            initialized = true;
        }
    }
}
