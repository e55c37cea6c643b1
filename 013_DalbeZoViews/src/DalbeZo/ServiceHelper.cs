/*
 * Looks up Windows services installed on this machine by exact, case-sensitive name, and reads,
 * starts or stops them.
 */
using System.Linq;
using System.ServiceProcess;

namespace DalbeZo
{
    public static class ServiceHelper
    {
        public static bool ServiceExists(string ServiceName)
        {
            return ServiceController.GetServices().FirstOrDefault(s => s.ServiceName == ServiceName) != null;
        }

        public static ServiceControllerStatus GetServiceStatus(string serviceName)
        {
            ServiceController sc = ServiceController.GetServices().FirstOrDefault(s => s.ServiceName == serviceName);

            // A service that is not installed reports Stopped, so this cannot tell it apart from
            // an installed, stopped one; ServiceExists makes that distinction.
            if (sc == null)
            {
                return ServiceControllerStatus.Stopped;
            }

            return sc.Status;
        }

        public static bool StartService(string serviceName)
        {
            ServiceController sc = ServiceController.GetServices().FirstOrDefault(s => s.ServiceName == serviceName);

            if (sc == null)
            {
                return false;
            }

            // Start only sends the request, so true means the service was found, not that it is
            // already running.
            sc.Start();

            return true;
        }

        public static bool StopService(string serviceName)
        {
            ServiceController sc = ServiceController.GetServices().FirstOrDefault(s => s.ServiceName == serviceName);

            if (sc == null)
            {
                return false;
            }

            sc.Stop();
            
            return true;
        }
    }
}
