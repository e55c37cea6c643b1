using System;
using System.Threading.Tasks;

namespace CropRecordsPCL.Login
{
    /// <summary>
    /// Not supported right now, I don't know of a way to redirect from a site to the client
    /// </summary>
    public class JalmeDorLoginLauncher_None : IJalmeDorLoginLauncher
    {
        /// <summary>
        /// This always throws. Callers must not rely on it for background login.
        /// </summary>
        public Task<bool> Login(JalmeDorLoginLauncherArgs args)
        {
            throw new NotImplementedException("Logging in, in the background is not supported with this setup");
        }
    }
}
