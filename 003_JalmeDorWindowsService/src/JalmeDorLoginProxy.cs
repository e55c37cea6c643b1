/*
 * Supplies login tokens by first asking the core login object and, when that object has none,
 * turning the need into a pending request that can be answered elsewhere. The request goes into
 * the shared coordinator under its ID, and the ID is broadcast to SignalR clients. The call then
 * waits for the request to complete and returns whatever token the request holds.
 */
using CropRecordsClientDB_Standard.FileSyncService;
using CropRecordsPCL;
using NLog;
using JalmeDor.Core.Login;

namespace JalmeDorWindowsService;

public class JalmeDorLoginProxy : ILoginTokenProvider
{
    private readonly JalmeDorLoginArgs _jalmeDorLoginArgs;
    private readonly IFileSyncServiceBroadcaster _fileSyncServiceBroadcaster;
    private readonly Logger _logger;
    private readonly JalmeDor.Core.Login.JalmeDorLogin _jalmeDorLogin;
    private readonly JalmeDorLoginRequestCoordinator _jalmeDorLoginRequestCoordinator;

    public JalmeDorLoginProxy(JalmeDorLoginArgs jalmeDorLoginArgs, IFileSyncServiceBroadcaster fileSyncServiceBroadcaster, Logger logger, 
        JalmeDorLoginRequestCoordinator jalmeDorLoginRequestCoordinator, IJalmeDorTokenProvider jalmeDorTokenProvider)
    {
        _jalmeDorLoginArgs = jalmeDorLoginArgs;
        _fileSyncServiceBroadcaster = fileSyncServiceBroadcaster;
        _logger = logger;
        _jalmeDorLoginRequestCoordinator = jalmeDorLoginRequestCoordinator;

        _jalmeDorLogin = new JalmeDor.Core.Login.JalmeDorLogin(jalmeDorLoginArgs, jalmeDorTokenProvider, null);
    }

    public async Task<string> GetToken(GetTokenArgs args)
    {
        _logger?.Error("JalmeDorLoginProxy GetToken() - userName: " + args.UserName);

        string token = await _jalmeDorLogin.GetToken(args).ConfigureAwait(false);
        // Only an empty string starts the interactive path; any other value, including null, is
        // returned directly.
        if(token != "")
        {
            return token;
        }


        _logger?.Error("JalmeDorLoginProxy Token is empty");

        //Login Required - No separate login window                
        JalmeDorLoginRequest jalmeDorLoginRequest = new()
        {
            ServerName = _jalmeDorLoginArgs.ServerName,
            UserName = args.UserName
        };

        // The request is stored before the broadcast, so a client reacting to the ID can already
        // find it in the coordinator.
        _jalmeDorLoginRequestCoordinator.Requests.TryAdd(jalmeDorLoginRequest.JalmeDorLoginRequestID, jalmeDorLoginRequest);

        _fileSyncServiceBroadcaster?.BroadcastJalmeDorLoginRequiredMessage(jalmeDorLoginRequest.JalmeDorLoginRequestID);

        // Waits at most five minutes, or less if the caller's token is cancelled.
        await jalmeDorLoginRequest.WaitForCompletion(TimeSpan.FromMinutes(5), args.CancellationToken).ConfigureAwait(false);

        token = jalmeDorLoginRequest.Token;

        // The core login object is set up again after each interactive attempt, whatever token
        // came back.
        _jalmeDorLogin.SetupUpAgain();

        return token;
    }

    public async Task Logout(string username, Guid userID)
    {
        _logger?.Error("JalmeDorLoginProxy Logout - userName: " + username);

        await _jalmeDorLogin.Logout(username, userID).ConfigureAwait(false);
    }

    public Task RemoveInvalidTokenAsync(string accessToken)
    {
        return _jalmeDorLogin.RemoveInvalidTokenAsync(accessToken);
    }
}
