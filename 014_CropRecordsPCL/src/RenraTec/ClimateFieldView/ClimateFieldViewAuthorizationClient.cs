/*
 * Runs the OAuth authorization-code flow against the field platform. GetListenerContextAsync
 * starts an HttpListener on the redirect URI, opens the login page in a browser and waits for the
 * redirect. GetAuthorizationCode then answers the browser, which stops the listener, and takes the
 * code or error from the query string. Authorize trades that code, and ReAuthorize a refresh
 * token, for new tokens. Both build a POST to the token endpoint with Basic client credentials,
 * and ProcessAuthorizationRequest parses the JSON reply.
 */
using System.Dynamic;
using System.Net;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Text;
using Microsoft.AspNetCore.WebUtilities;
using Newtonsoft.Json;
using NLog;
using CropRecordsPCL.ClimateFieldView;

namespace RenraTec.ClimateFieldView
{
    public static class ClimateFieldViewAuthorizationClient
    {
        #region Private Fields

        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
        private static readonly HttpClient client = new HttpClient();

        #endregion Private Fields

        #region Public Fields

        public const string ClientId = "<client-id>";

        /// <summary>
        /// Space-separated permissions requested on the login page built by
        /// GetListenerContextAsync.
        /// </summary>
        public const string Scope = "imagery:write asPlanted:read fields:write soil:write rx:write fields:read asHarvested:read farmOrganizations:read resourceOwners:read asApplied:read";

        #endregion Public Fields

        #region Private Fields

        private const string AuthorizationUri = "https://api.climate.com/api/oauth/token";

        #endregion Private Fields

        #region Public Methods

        public static async Task<(string accessToken, string refreshToken, dynamic? user)> Authorize(string clientID, string clientSecret, string authorizationCode, string redirectURI, Guid companyOrFarmID)
        {
            // The grant parameters go into the token URL's query string; the POST itself carries
            // no body.
            var builder = new UriBuilder(AuthorizationUri);
            var query = QueryHelpers.ParseQuery(builder.Query);
            query["grant_type"] = "authorization_code";
            // OAuth requires redirect_uri to be the same URI the code was issued for.
            query["redirect_uri"] = redirectURI;
            query["code"] = authorizationCode;
            builder.Query = query.BuildQuery();

            return await ProcessAuthorizationRequest(CreateAuthorizationRequest(builder.ToString(), clientID, clientSecret), companyOrFarmID);
        }

        public static async Task<(string accessToken, string refreshToken, dynamic? user)> ReAuthorize(string clientID, string clientSecret, string refreshToken, Guid companyOrFarmID)
        {
            var builder = new UriBuilder(AuthorizationUri);
            var query = QueryHelpers.ParseQuery(builder.Query);
            // A refresh grant sends only the refresh token, with no redirect URI.
            query["grant_type"] = "refresh_token";
            query["refresh_token"] = refreshToken;
            builder.Query = query.BuildQuery();

            return await ProcessAuthorizationRequest(CreateAuthorizationRequest(builder.ToString(), clientID, clientSecret), companyOrFarmID);
        }

        public static HttpRequestMessage CreateAuthorizationRequest(string uri, string clientID, string clientSecret)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, uri);

            request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

            // HTTP Basic credentials: the id and secret joined by a colon, encoded as ISO-8859-1
            // bytes, then base64.
            var authorization = Convert.ToBase64String(Encoding.GetEncoding("ISO-8859-1").GetBytes(clientID + ":" + clientSecret)); //we need to b64 the ID and secret

            request.Headers.Authorization = new AuthenticationHeaderValue("Basic", authorization);
            return request;
        }

        /// <summary>
        /// On 200 the reply's access_token, refresh_token and user are read dynamically. A 400 or
        /// 401 raises AuthenticationException naming the company or farm id, a 429 raises
        /// TooManyRequestsException, and any other status raises a general Exception. If
        /// HandleWebExceptionAsync swallows a WebException, the tuple comes back with empty strings
        /// and a null user.
        /// </summary>
        public static async Task<(string accessToken, string refreshToken, dynamic? user)> ProcessAuthorizationRequest(HttpRequestMessage request, Guid companyOrFarmID)
        {
            string accessToken = string.Empty;
            string refreshToken = string.Empty;
            dynamic? user = null;

            try
            {
                var response = await client.SendAsync(request);                 //We Send the HTTPRequest and wait until we get a response
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    var responseString = await ReadResponseAsync(await response.Content.ReadAsStreamAsync());   //First we read the Async stream from the request, and wait for it to compile the response
                    dynamic? responseData = JsonConvert.DeserializeObject<ExpandoObject>(responseString);       //Now we deserialize it, and put it into the dynamic object

                    // Interpolation turns the dynamic token values into strings, with a null value
                    // becoming an empty string. A member missing from the ExpandoObject makes the
                    // dynamic access throw instead.
                    accessToken = $"{responseData.access_token}";
                    refreshToken = $"{responseData.refresh_token}";
                    user = responseData.user;
                }
                else if (response.StatusCode == HttpStatusCode.BadRequest) // 400
                {
                    throw new AuthenticationException($"Bad Request (Company={companyOrFarmID})");
                }
                else if (response.StatusCode == HttpStatusCode.Unauthorized) // 401
                {
                    throw new AuthenticationException($"Unauthorized (Company={companyOrFarmID})");
                }
                else if (response.StatusCode == HttpStatusCode.TooManyRequests) //429
                {
                    throw new TooManyRequestsException();
                }
                else
                {
                    throw new Exception($"Unexpected HttpClient response status code: {response.StatusCode} (Company={companyOrFarmID})");
                }
            }
            catch (WebException ex)
            {
                await HandleWebExceptionAsync(ex);                      //If there was an error, we wait for the handler to take care of it.
            }

            return (accessToken, refreshToken, user);
        }

        #endregion Public Methods

        #region Private Methods

        private static async Task<string> ReadResponseAsync(Stream responseStream)
        {
            using (var userinfoResponseReader = new StreamReader(responseStream))
            {
                return await userinfoResponseReader.ReadToEndAsync();
            }
        }

        private static async Task HandleWebExceptionAsync(WebException ex)
        {
            // Only protocol errors with an HttpWebResponse are read and logged at Info; the body
            // is parsed, the result is discarded and the error is swallowed. Protocol errors
            // without a response pass silently, and other statuses are rethrown.
            if (ex.Status == WebExceptionStatus.ProtocolError)
            {
                HttpWebResponse? response = ex.Response as HttpWebResponse;

                if (response != null)
                {
                    using (var reader = new StreamReader(response.GetResponseStream()))
                    {
                        var serializationResult = await reader.ReadToEndAsync();
                        JsonConvert.DeserializeObject<ExpandoObject>(serializationResult);
                        logger.Info(ex, "Recovering from expected ProtocolError | " + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + System.Reflection.MethodBase.GetCurrentMethod().Name);
                    }
                }
            }
            else
            {
                throw ex;
            }
        }

        #endregion Private Methods

        #region Public Methods

        /// <summary>
        /// The browser is answered first, then the query string is checked in order. An error
        /// parameter wins, a missing code gives a malformed-response message with the whole query,
        /// and otherwise the code is taken. The tuple is (code, error), and whichever one is not
        /// used stays empty.
        /// </summary>
        public static (string, string) GetAuthorizationCode((HttpListenerContext, HttpListener) contextHTTPPair)
        {
            var error = String.Empty;
            var authorizationCode = String.Empty;
            // Starts the write that, once finished, closes the output and stops the listener.
            SendResponseToBrowser(contextHTTPPair.Item1, contextHTTPPair.Item2);

            if (contextHTTPPair.Item1.Request.QueryString.Get("error") != null)
            {
                error = "OAuth authorization error: " + contextHTTPPair.Item1.Request.QueryString.Get("error") + ".";
            }
            else if (contextHTTPPair.Item1.Request.QueryString.Get("code") == null)
            {
                error = "Malformed authorization response. " + contextHTTPPair.Item1.Request.QueryString?.ToString();
            }
            else
            {
                authorizationCode = contextHTTPPair.Item1.Request.QueryString.Get("code");
            }
            return (authorizationCode, error);
        }

        private static void SendResponseToBrowser(HttpListenerContext context, HttpListener http)
        {
            var response = context.Response;
            // The page asks the user to return to the app and refreshes to a web site after 10
            // seconds.
            string responseString = "<html><head><meta http-equiv='refresh' content='10;url=https://www.fieldledger.example/'></head><body>Please return to the app.</body></html>";
            var buffer = Encoding.UTF8.GetBytes(responseString);
            response.ContentLength64 = buffer.Length;
            var responseOutput = response.OutputStream;
            // The write is not awaited, so the method returns at once. The continuation closes the
            // output stream and stops the listener whether or not the write succeeded.
            Task responseTask = responseOutput.WriteAsync(buffer, 0, buffer.Length).ContinueWith((task) =>
            {
                responseOutput.Close();
                http.Stop();
                Console.WriteLine("HTTP server stopped.");
            });
        }

        public static async Task<(HttpListenerContext, HttpListener)> GetListenerContextAsync(string redirectURI)
        {
            // Creates an HTTP server and starts listening for incoming requests.
            Output("redirect URI: " + redirectURI);
            var http = new HttpListener();
            // HttpListener prefixes must end in "/", so redirectURI needs a trailing slash or Add
            // throws.
            http.Prefixes.Add(redirectURI);
            Output("Listening..");
            http.Start();

            // Port -1 keeps an explicit port out of the built login URL.
            var builder = new UriBuilder("https://climate.com/static/app-login/index.html")
            {
                Port = -1
            };
            var query = QueryHelpers.ParseQuery(builder.Query);
            query["scope"] = Scope;
            query["page"] = "oidcauthn";
            query["response_type"] = "code";
            query["redirect_uri"] = redirectURI;
            query["client_id"] = ClientId;
            builder.Query = query.BuildQuery();

            // The browser is opened only after the listener has started, so the redirect cannot
            // arrive while nothing is listening.
            OpenURLInBrower(builder.ToString());

            // Only the first incoming request is taken; the listener keeps running until
            // SendResponseToBrowser stops it.
            var context = await http.GetContextAsync();
            return (context, http);
        }

        private static void OpenURLInBrower(string url)
        {
            // Linux opens the URL with xdg-open and macOS with open. Elsewhere the shell opens it
            // with its default handler, which needs UseShellExecute = true on .NET Core.
            if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Linux))
            {
                System.Diagnostics.Process.Start("xdg-open", url);
                return;
            }
            if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.OSX))
            {
                System.Diagnostics.Process.Start("open", url);
                return;
            }
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(url)
            { UseShellExecute = true });
        }

        private static void Output(string output)
        {
        }

        public static int GetRandomUnusedPort()
        {
            // Binding to port 0 makes the OS pick a free loopback port, which is read back before
            // the listener stops and releases it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        #endregion Public Methods
    }
}
