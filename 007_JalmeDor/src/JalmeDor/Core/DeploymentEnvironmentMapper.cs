using JalmeDor.Core;

namespace JalmeDor.Core
{
    public class DeploymentEnvironmentMapper
    {
        /// <summary>
        /// Order of arms matters: specific localhost ports are matched before the bare localhost
        /// fallback, and comparisons on known domains are exact and case sensitive.
        /// </summary>
        public static DeploymentEnvironment FromServerName(string serverName)
        {
            if (string.IsNullOrEmpty(serverName))
            {
                throw new ArgumentException("Server name cannot be null or empty.", nameof(serverName));
            }

            return serverName switch
            {
                "https://unittesting" => DeploymentEnvironment.UnitTesting,
                _ when serverName.ToLower().Contains("localhost:44318") => DeploymentEnvironment.Test, // use when running cropapi and jalmedorlogin services locally and running testapp in either android, iphone, ios or desktop emulator
                "https://test7.oldfieldapp.example" => DeploymentEnvironment.Test,
                "https://test7.fieldapp.example" => DeploymentEnvironment.Test,
                _ when serverName.ToLower().Contains("localhost:44319") => DeploymentEnvironment.Production, // use when running cropapi and jalmedorlogin services locally and running testapp in either android, iphone, ios or desktop emulator
                "https://new.oldfieldapp.example" => DeploymentEnvironment.Production,
                "https://new.fieldapp.example" => DeploymentEnvironment.Production,
                _ when serverName.ToLower().Contains("localhost") => DeploymentEnvironment.Test, // this must be last
                _ => throw new ArgumentException("Server name cannot be null or empty.", nameof(serverName))
            };
        }

        /// <summary>
        /// Inverse of FromServerName for the listed domains; useOldDomain picks the older domain
        /// for Test and Production and is ignored for UnitTesting.
        /// </summary>
        public static string ToDomain(DeploymentEnvironment env, bool useOldDomain = false)
        {
            return env switch
            {
                DeploymentEnvironment.UnitTesting => "https://unittesting",
                _ when env == DeploymentEnvironment.Test && useOldDomain => "https://test7.oldfieldapp.example",
                DeploymentEnvironment.Test => "https://test7.fieldapp.example",
                _ when env == DeploymentEnvironment.Production && useOldDomain => "https://new.oldfieldapp.example",
                DeploymentEnvironment.Production => "https://new.fieldapp.example",
                _ => throw new ArgumentOutOfRangeException(nameof(env), env, "Environment unknown")
            };
        }
    }
}
