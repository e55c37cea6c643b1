/*
 * Builds one login object per server name and reuses it on later calls. Each new login gets its
 * own config, server connection and token provider, all sharing the caller's token cache.
 */
using CropRecordsPCL;
using JaldaRen.JalmeDorLogins;
using System.Collections.Concurrent;
using JalmeDor.Core.Login;


namespace JaldaRen.Login 
{
    public class JalmeDorLoginFactory : IJalmeDorLoginFactory
    {
        ConcurrentDictionary<string, JalmeDorLogin> _logins = new ConcurrentDictionary<string, JalmeDorLogin>();

        public ILoginTokenProvider CreateJalmeDorLogin(JalmeDorLoginArgs loginArgs, MELLAREXTokenCache tokenCache)
        {
            var serverName = loginArgs.ServerName;
            // A hit returns the existing login and ignores the tokenCache and args passed this
            // time.
            if (_logins.TryGetValue(serverName, out var jalmeDorLogin))
                return jalmeDorLogin;

            var jalmeDorLoginConfig = JalmeDorLoginConfig_Factory.GetJalmeDorLoginConfig(serverName);
            var jalmeDorLoginServerConnection = new JalmeDorLoginServerConnection(jalmeDorLoginConfig);
            var jalmeDorTokenProvider = new JalmeDorTokenProvider(jalmeDorLoginServerConnection, jalmeDorLoginConfig, tokenCache);

            jalmeDorLogin  = new JalmeDorLogin(loginArgs, jalmeDorTokenProvider, null);
            // If two threads build for the same server at once, the last write is stored, but each
            // caller still gets the instance it built.
            _logins.AddOrUpdate(serverName, jalmeDorLogin, (x, y) => { return jalmeDorLogin; });
            return jalmeDorLogin;
        }
    }

}
