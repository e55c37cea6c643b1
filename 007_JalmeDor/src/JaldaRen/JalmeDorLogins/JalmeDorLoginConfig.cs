/*
 * Selects the login client settings for a server. The server name is mapped to a deployment
 * environment, and each environment yields a fresh config with a client id and an authority URL;
 * that URL becomes the base address of the login server connection.
 */
using Microsoft.Extensions.DependencyInjection;
using JalmeDor.Core;
using JalmeDor.Core.Login;

namespace JaldaRen.JalmeDorLogins
{
    public class JalmeDorLoginConfig
    {
        /// <summary>
        /// Sent with every token request to identify the app, and used with email or user id to key
        /// cached tokens.
        /// </summary>
        public string ClientId { get; set; } = "";
        /// <summary>
        /// Must be an absolute URI, because the server connection uses it as the HttpClient
        /// BaseAddress.
        /// </summary>
        public string Authority { get; set; } = "";

    }

    public class JalmeDorLoginConfig_Factory
    {
        public static JalmeDorLoginConfig GetJalmeDorLoginConfig(string serverName)
        {
            var deploymentEnvironment = DeploymentEnvironmentMapper.FromServerName(serverName);

            return deploymentEnvironment switch
            {
                DeploymentEnvironment.UnitTesting => JalmeDorLoginConfigForUnitTesting(),
                DeploymentEnvironment.Test => JalmeDorLoginConfigForTest7(),
                DeploymentEnvironment.Production => JalmeDorLoginConfigForProduction(),
                _ => null,
            };

        }

        private static JalmeDorLoginConfig JalmeDorLoginConfigForProduction()
        {
            return new JalmeDorLoginConfig()
            {
                ClientId = "YOUR_PRODUCTION_CLIENT_ID",
                Authority = "https://login.fieldapp.example/"
            };
        }

        private static JalmeDorLoginConfig JalmeDorLoginConfigForUnitTesting()
        {
            return new JalmeDorLoginConfig()
            {
                ClientId = "unit-testing",
                Authority = "https://unittesting",
            };
        }

        private static JalmeDorLoginConfig JalmeDorLoginConfigForTest7()
        {
            return new JalmeDorLoginConfig()
            {
                ClientId = "YOUR_TEST_CLIENT_ID",
                Authority = "https://testlogin.fieldapp.example",
            };
        }
    }
}
