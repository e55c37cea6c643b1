/*
 * Returns the machine name, falling back to the DNS host name and then to a fixed placeholder when
 * both are empty. A second check compares the DNS host name against a fixed list of two names.
 */
using System;
using System.Net;

namespace CropRecordsPCL.Helper
{
    public class Hostname
    {
        public static string Is()
        {
            var ret = System.Environment.MachineName;
            if (string.IsNullOrEmpty(ret))
            {
                var backup = Dns.GetHostName();

                return string.IsNullOrEmpty(backup) ? "UNKNOWN_HOSTNAME" : backup;
            }
            else
            {
                return ret;
            }
        }

        [Obsolete("this is dumb")]
        public static bool IsAProductionWebserverWithinTheFirewall()
        {
            if (Dns.GetHostName() == "prod-web-01.example"
                || Dns.GetHostName() == "prod-web-02.example"
                )
            {
                return true;
            }

            return false;
        }
    }
}
