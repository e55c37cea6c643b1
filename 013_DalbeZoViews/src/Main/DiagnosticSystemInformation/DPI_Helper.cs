using System;
using System.Runtime.InteropServices;

namespace DalbeZo.Views.Main.DiagnosticSystemInformation
{
    internal static class DPI_Helper
    {
        // this constant will be used as nIndex param in GetDeviceCaps(...) call
        private const Int32 LOGPIXELSX = 88;
        private const Int32 LOGPIXELSY = 90;

        [DllImport("gdi32.dll")]
        private static extern Int32 GetDeviceCaps(IntPtr hDc, Int32 nIndex);

        // The desktop window (we need its DC)
        [DllImport("user32.dll")]
        private static extern IntPtr GetDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern Int32 ReleaseDC(IntPtr hWnd, IntPtr hDc);

        public static void GetDPI(out Int32 dpiX, out Int32 dpiY)
        {
            // get screen DC
            IntPtr hDc = GetDC(IntPtr.Zero);

            if (hDc != IntPtr.Zero)
            {
                // get X DPI:
                dpiX = GetDeviceCaps(hDc, LOGPIXELSX);

                // get Y DPI:
                dpiY = GetDeviceCaps(hDc, LOGPIXELSY);

                // release DC
                ReleaseDC(IntPtr.Zero, hDc);
            }
            else
            {
                // A null DC is reported as an exception, so the out values are never left unset.
                throw new ArgumentNullException("Failed to get DC.");
            }
        }
    }
}
