/*
 * Checks a user's EULA state against the server and keeps a local copy of it. CheckEulaStatus asks
 * the server for the user's EULA information, saves a fresh UserEulaStatus through the repository,
 * and returns it with the current EULA; a failure or missing answer yields null. SaveAcceptedEula
 * posts the acceptance to the server and clears the pending flag locally only after the server
 * returns a result. GetLocalDbUserEulaStatus reads the stored copy without contacting the server.
 */
using System.Diagnostics;
using CropRecordsPCL.ServerConnection;
using Microsoft.Extensions.Logging;

namespace CropRecordsPCL.Models;

[SRDISingletonAsInterfaces]
public class EulaStatusService : IEulaStatusService
{
    private readonly IUserEulaStatusRepository _userEulaStatusRepository;
    private readonly MELLAREXServerConnection _serverConnection;
    private readonly IClientDeviceUser _clientDeviceUser;
    private readonly ILogger<EulaStatusService> _logger;

    public EulaStatusService(IClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection,
        IUserEulaStatusRepository userEulaStatusRepository, ILogger<EulaStatusService> logger)
    {
        _serverConnection = serverConnection;
        _clientDeviceUser = clientDeviceUser;
        _userEulaStatusRepository = userEulaStatusRepository;
        _logger = logger;
    }

    /// <summary>
    /// Every exception from the check is logged by its message only and turned into null, so
    /// callers see a failure the same way as no server answer.
    /// </summary>
    public async Task<EulaStatus?> CheckEulaStatus()
    {
        try
        {
            return await TryCheckEulaStatus();
        }
        catch (Exception e)
        {
            _logger.LogError(e.Message);
            return null;
        }
    }


    private async Task<EulaStatus?> TryCheckEulaStatus()
    {
        Stopwatch sw1 = Stopwatch.StartNew();

        var userEulaInfo = await GetUserEulaInformationAsync().ConfigureAwait(false);
        sw1.Stop();

        if (userEulaInfo == null)
        {
            return null;
        }

        Stopwatch sw2 = Stopwatch.StartNew();
        var userEulaStatus = UpdateUserEulaStatus(userEulaInfo);
        sw2.Stop();

        return new EulaStatus { CurrentEula = userEulaInfo.CurrentEula, UserEulaStatus = userEulaStatus };
    }


    private async Task<UserEulaInformation?> GetUserEulaInformationAsync()
    {
        var result = await GetUserEulaInformationRequest.GetUserEulaInformationAsync(
            _serverConnection, _clientDeviceUser.UserID, _clientDeviceUser.ContactID).ConfigureAwait(false);

        return result?.UserEulaInformation;
    }

    /// <summary>
    /// Pending is the inverse of the server's accepted flag; a missing CurrentEula throws here and
    /// surfaces from CheckEulaStatus as null. The status is saved before it is returned.
    /// </summary>
    private UserEulaStatus UpdateUserEulaStatus(UserEulaInformation userEulaInfo)
    {
        var newStatus = new UserEulaStatus
        {
            UserId = _clientDeviceUser.UserID,
            IsEulaPending = !userEulaInfo.HasAcceptedCurrentEula,
            PendingEulaVersion = userEulaInfo.CurrentEula.EulaVersion
        };

        _userEulaStatusRepository.Save(newStatus);
        return newStatus;
    }


    /// <summary>
    /// Not wrapped in a try, so request exceptions reach the caller; the acceptance time sent is
    /// the current UTC time in ticks.
    /// </summary>
    public async Task SaveAcceptedEula(EulaStatus eulaStatus)
    {
        var result = await AddNewUserEulaHistoryRequest.AddNewUserEulaHistory(
            _serverConnection, _clientDeviceUser.UserID, _clientDeviceUser.ClientDeviceID,
            _clientDeviceUser.ContactID, eulaStatus.CurrentEula.EulaVersion, DateTime.UtcNow.Ticks).ConfigureAwait(false);
        if (result == null)
        {
            return;
        }

        var userStatus = eulaStatus.UserEulaStatus;
        userStatus.IsEulaPending = false;
        _userEulaStatusRepository.Save(userStatus);
    }

    public UserEulaStatus? GetLocalDbUserEulaStatus()
    {
        return _userEulaStatusRepository.Get();
    }
}
