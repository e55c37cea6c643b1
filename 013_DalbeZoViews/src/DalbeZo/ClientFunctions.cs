/*
 * Returns the executing assembly's version as text, such as 1.0.0.0.
 */
using System.Reflection;

namespace DalbeZo
{
    public static class ClientFunctions
    {
        public static string ProgramVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }
    }
}
