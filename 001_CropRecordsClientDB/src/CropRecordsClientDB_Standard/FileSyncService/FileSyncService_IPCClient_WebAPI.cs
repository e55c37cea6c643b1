/*
 * Connects this client to a local file sync service over HTTP and SignalR. Connect starts a
 * background loop that builds a hub connection to BaseFileSyncServiceURL plus "/filesyncsignalr"
 * and retries every five seconds until the first start succeeds. After that,
 * WithAutomaticReconnect handles dropped connections. Hub messages of the form
 * "JalmeDorLoginRequired <guid>" trigger a chain: claim the request, get a token silently through
 * the login factory, then complete the request. SimpleIPCRequest does not use the hub; it posts to
 * the service through a shared HttpClient.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using CropRecordsClientDB.Sync;
using CropRecordsClientDB_Standard.FileSyncService.FileSyncServiceMessages;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using CropRecordsClientDB;

namespace CropRecordsClientDB_Standard.FileSyncService
{
    public class FileSyncService_IPCClient_WebAPI : IFileSyncService_IPCClient, IDisposable
    {
        /// <summary>
        /// Read twice: once in the constructor to fix the HttpClient base address, and again on
        /// every hub connect attempt. A change made after construction therefore moves the SignalR
        /// hub but not the HTTP requests.
        /// </summary>
        public static string BaseFileSyncServiceURL { get; set; } = "http://localhost:5000";

        private HubConnection _hubConnection;
        /// <summary>
        /// Set only after StartAsync succeeds, and nothing here resets it, so the retry loop runs
        /// until the first success and never again.
        /// </summary>
        private bool _connectedOnce;
        private readonly IClientDeviceUserLoginSettings _clientDeviceUserLoginSettings;
        private HttpClient _httpClient;

        public FileSyncService_IPCClient_WebAPI(IClientDeviceUserLoginSettings clientDeviceUserLoginSettings)
        {
            _clientDeviceUserLoginSettings = clientDeviceUserLoginSettings;

            _httpClient = new HttpClient
            {
                BaseAddress = new Uri(BaseFileSyncServiceURL)
            };
        }

        public override async Task Start()
        {
            Task.Run(() => { KeepConnected(); });
        }

        public override async Task KeepConnected()
        {
        }

        public void Dispose()
        {
            _httpClient?.Dispose();
            CloseConnection();
        }

        public override async Task<bool> Connect()
        {
            // Fire and forget: true is returned before any connection attempt finishes, so the
            // result does not mean the hub is connected.
            Task.Run(async () => await ConnectWhenPossible());

            return true;
        }

        private async Task ConnectWhenPossible()
        {
            while (!_connectedOnce)
            {
                try
                {
                    var hubUrl = BaseFileSyncServiceURL + "/filesyncsignalr";
                    // Each attempt builds a fresh HubConnection and assigns it to the field, so
                    // CloseConnection and TestSignalR act on the most recent one.
                    _hubConnection = new HubConnectionBuilder()
                        .WithUrl(hubUrl)
                        .ConfigureLogging(logging =>
                        {
                            logging.AddDebug();
                            logging.SetMinimumLevel(LogLevel.Trace);
                        })
                        .WithAutomaticReconnect()
                        .WithKeepAliveInterval(TimeSpan.FromSeconds(5))
                        .Build();

                    // Registered before StartAsync, so no message that arrives right after the
                    // connection opens is missed.
                    _hubConnection.On<string>("ReceiveMessage", HandleReceivedMessage);
                    await _hubConnection.StartAsync();

                    _connectedOnce = true;
                }
                catch (Exception ex)
                {
                    // A failed build or start waits five seconds and loops to try again.
                    await Task.Delay(5000);
                }
            }
        }

        private void HandleReceivedMessage(string message)
        {
            var jalmeDorLoginRequiredPrefix = "JalmeDorLoginRequired ";
            // Only messages of the form "JalmeDorLoginRequired <guid>" are acted on; any other
            // text or a prefix followed by an invalid guid is ignored.
            if (message.StartsWith(jalmeDorLoginRequiredPrefix))
            {
                // With the 22-character prefix, "JalmeDorLoginRequired  abc " becomes "abc" once
                // the prefix is cut and whitespace is trimmed; that text then fails TryParse and
                // is dropped.
                var filteredMessage = message.Substring(jalmeDorLoginRequiredPrefix.Length).Trim();

                var validGuid = Guid.TryParse(filteredMessage, out var jalmeDorLoginRequiredID);
                if (validGuid)
                {
                    // Runs off the SignalR callback so the receive handler returns at once, and
                    // several requests can be processed at the same time.
                    Task.Run(async () => await ProcessJalmeDorLoginRequiredRequest(jalmeDorLoginRequiredID));
                }
            }
        }

        /// <summary>
        /// Steps run in order: claim, build a login provider for the returned server, get a token
        /// silently, complete. A null or unsuccessful claim stops before any login. Any exception
        /// is swallowed, so a failure just leaves the request uncompleted.
        /// </summary>
        private async Task ProcessJalmeDorLoginRequiredRequest(Guid jalmeDorLoginRequestID)
        {
            try
            {
                var response = await ClaimJalmeDorLoginRequest(jalmeDorLoginRequestID);

                if (response == null) return;

                if (!response.Success) return;

                var jalmeDorLoginArgs = new JalmeDorLoginArgs { ServerName = response.ServerName };
                // One shared token cache instance, so a token cached by another login can satisfy
                // this silent request.
                var jalmeDorTokenCache = SingletonSRTokenCacheHelper.Instance;

                var loginTokenProvider = _clientDeviceUserLoginSettings.JalmeDorLoginFactory
                    .CreateJalmeDorLogin(jalmeDorLoginArgs, jalmeDorTokenCache);

                // Silent mode, with no parent window and no forced relogin, so no login UI is
                // requested from this background path.
                var args = new GetTokenArgs()
                {
                    UserName = response.UserName,
                    UserID = response.UserID,
                    ParentWindowLocator = null,
                    CancellationToken = CancellationToken.None,
                    ClientDeviceUser = null,
                    ForceRelogin = false,
                    Mode = GetTokenArgsMode.Silent
                };
                var responseToken = await loginTokenProvider.GetToken(args);

                await CompleteJalmeDorLoginRequest(jalmeDorLoginRequestID, responseToken);
            }
            catch (Exception ex)
            {
                //ignore
            }
        }

        public override async Task CloseConnection()
        {
            // Guards the case where Connect never built a hub.
            if (_hubConnection == null) return;
            // Stopped before it is disposed.
            await _hubConnection.StopAsync();
            await _hubConnection.DisposeAsync();
        }

        public override async Task<string> SimpleIPCRequest(string requestType, string request, int timeout = 100)
        {
            try
            {
                var url = "simpleipc/SimpleIPCRequest?requesttype=" + requestType;

                // The request string is serialized as JSON, so the body is a quoted JSON string:
                // abc is sent as "abc" with the quotes.
                var json = JsonConvert.SerializeObject(request);
                var stringContent = new StringContent(json, Encoding.UTF8, "application/json");

                using var response = await _httpClient.PostAsync(url, stringContent);

                // Any status other than 200, including other success codes, is turned into an
                // UnauthorizedAccessException.
                if (response.StatusCode != System.Net.HttpStatusCode.OK)
                {
                    throw new UnauthorizedAccessException("SimpleIPCRequest");
                }

                var responseText = await response.Content.ReadAsStringAsync();
                return responseText;
            }
            catch (Exception ex)
            {
                // Logged to the console and rethrown, so callers see the failure. The in-app
                // client instead returns an empty string.
                Console.WriteLine(ex);
                throw;
            }
        }

        public override async Task TestSignalR()
        {
            try
            {
                // Nothing is sent until a hub connection has been built.
                if (_hubConnection == null) return;
                // Send a message to the server
                await _hubConnection.InvokeAsync("SendMessage", "UserName1", "Hello from .NET client!");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }
    }
}
