using System;
using System.Diagnostics;

namespace CropRecordsPCL.Helper
{
    public static class TimeStamped
    {
        /// <summary>
        ///  Write a line that shows a timestamp of the local time
        /// </summary>
        /// <param name="s"></param>
        public static void WriteLine(string s)
        {
            DateTime dateTime = DateTime.Now;
            // Writes nothing while a debugger is attached.
            if (Debugger.IsAttached == false)
            {
                // DateTime.Now is already local, so ToLocalTime doesn't change it; the format
                // follows the current culture.
                Console.WriteLine(dateTime.ToLocalTime().ToString() + ": " + s);
            }
        }

        public static string StringMessage(string s)
        {
            DateTime dateTime = DateTime.Now;
            return dateTime.ToLocalTime().ToString() + ": " + s;
        }
    }
}
