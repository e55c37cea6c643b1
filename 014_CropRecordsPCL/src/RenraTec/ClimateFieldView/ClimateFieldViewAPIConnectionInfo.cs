using NodaTime;

namespace RenraTec.ClimateFieldView
{
    public class ClimateFieldViewAPIConnectionInfo
    {
        #region Public Constructors

        public string CFVServer { get; } = "";
        public string ApplicationKey { get; } = "";
        public string ApplicationSecret { get; } = "";
        public string ContributionDefinitionForUploads { get; } = "";
        public string WelteToAPIServer { get; } = "";
        public string CFVServerBasePath
        {
            get
            {
                return cfvProtocol + CFVServer;
            }
        }
        public string CFVServerBasePathSandbox
        {
            get
            {
                // The sandbox host is fixed here and does not depend on CFVServer.
                return cfvProtocol + "sandboxapi.deere.com";
            }
        }
        public string WelteToAPIServerPath
        {
            get
            {
                return welteToProtocol + WelteToAPIServer;
            }
        }
        public readonly string cfvProtocol = "https://";
        public readonly string welteToProtocol = "https://";

        public ClimateFieldViewAPIConnectionInfo(string welteToAPIServer, string cfvServer, string applicationSecret)
        {
            WelteToAPIServer = welteToAPIServer;
            CFVServer = cfvServer;
            // ApplicationKey and ContributionDefinitionForUploads get fixed values and are not
            // taken from the constructor's arguments.
            ApplicationKey = "<api-key>";
            ApplicationSecret = applicationSecret;
            ContributionDefinitionForUploads = "<contribution-definition-id>";
        }

        #endregion Public Constructors

        #region Public Properties

        public string CallbackUrlBase
        {
            get
            {
                var apiString = WelteToAPIServer.ToLower().Contains("localhost") ? "api" : "api1";
                return welteToProtocol + WelteToAPIServer + "/" + apiString + "/ClimateFieldView/cfvpost/?cof=";
            }
        }

        #endregion Public Properties
    }
}
