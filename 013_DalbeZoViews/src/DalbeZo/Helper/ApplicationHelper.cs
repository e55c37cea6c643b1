/*
 * Reports whether the process's current Windows identity is in the built-in Administrator role by
 * wrapping it in a WindowsPrincipal and asking IsInRole.
 */
using System.Security.Principal;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace DalbeZo.Helper
{
    public class ApplicationHelper
    {
        public static bool ApplicationHasAdminPermissions()
        {
            var principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }
    }
}
