/*
 * Copies a SecureString into an ordinary managed string, and the finally block zeroes and frees
 * the temporary unmanaged copy even when reading it fails.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace DalbeZo.Helper;

internal static class SecureStringHelper
{
    internal static string SecureStringToString(SecureString value)
    {
        IntPtr ptr = IntPtr.Zero;
        try
        {
            ptr = Marshal.SecureStringToGlobalAllocUnicode(value);
            return Marshal.PtrToStringUni(ptr);
        }
        finally
        {
            Marshal.ZeroFreeGlobalAllocUnicode(ptr);
        }
    }
}
