/*
 * Builds token providers for the client login settings. Each call wraps the given login arguments
 * in a new proxy that shares the factory's broadcaster, logger, request coordinator and token
 * provider, all taken from dependency injection. As a result, every proxy posts its pending logins
 * to the same coordinator and the same SignalR broadcaster. Program registers this class as the
 * IJalmeDorLoginFactory that ClientDeviceUserLoginSettings receives.
 */
using CropRecordsClientDB_Standard.FileSyncService;
using CropRecordsPCL;
using NLog;
using JalmeDor.Core.Login;

namespace JalmeDorWindowsService;

public class JalmeDorLoginProxyFactory : IJalmeDorLoginFactory
{
    private readonly IFileSyncServiceBroadcaster _fileSyncServiceBroadcaster;
    private readonly Logger _logger;
    private readonly JalmeDorLoginRequestCoordinator _jalmeDorLoginRequestCoordinator;
    private readonly IJalmeDorTokenProvider _jalmeDorTokenProvider;

    public JalmeDorLoginProxyFactory(IFileSyncServiceBroadcaster fileSyncServiceBroadcaster, Logger logger, JalmeDorLoginRequestCoordinator jalmeDorLoginRequestCoordinator, IJalmeDorTokenProvider jalmeDorTokenProvider)
    {
        _fileSyncServiceBroadcaster = fileSyncServiceBroadcaster;
        _logger = logger;
        _jalmeDorLoginRequestCoordinator = jalmeDorLoginRequestCoordinator;
        _jalmeDorTokenProvider = jalmeDorTokenProvider;
    }

    public ILoginTokenProvider CreateJalmeDorLogin(JalmeDorLoginArgs jalmeDorLoginArgs, MELLAREXTokenCache tokenCache)
    {
        return new JalmeDorLoginProxy(jalmeDorLoginArgs, _fileSyncServiceBroadcaster, _logger, _jalmeDorLoginRequestCoordinator,
            _jalmeDorTokenProvider);
    }
}
