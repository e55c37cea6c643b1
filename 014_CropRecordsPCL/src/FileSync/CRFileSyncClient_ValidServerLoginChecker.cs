/*
 * Checks that the client can log in to the server and that the two clocks roughly agree.
 * LoginToServer wraps the attempt so that any exception is logged and becomes false.
 * TryLoggingInToServer calls Login2 on the injected connection and then compares the returned
 * server ticks with local UTC time. Each failure adds a readable message to the shared status's
 * ErrorMessages queue.
 */
using CropRecordsPCL.ServerConnection;
using Microsoft.Extensions.Logging;

namespace CropRecordsPCL.FileSync;
[SRDISingleton]
public class CRFileSyncClient_ValidServerLoginChecker {
    private readonly ILogger<CRFileSyncClient_ValidServerLoginChecker>? _logger;
    private readonly MELLAREXServerConnection _serverConnection;
    private readonly FileSyncStatusStruct _fileSyncStatus;

    public CRFileSyncClient_ValidServerLoginChecker(ILogger<CRFileSyncClient_ValidServerLoginChecker>? logger, MELLAREXServerConnection serverConnection, FileSyncStatusStruct fileSyncStatus) {
        _logger = logger;
        _serverConnection = serverConnection;
        _fileSyncStatus = fileSyncStatus;
    }

    public async Task<bool> LoginToServer() {
        try {
            return await TryLoggingInToServer(_fileSyncStatus).ConfigureAwait(false);
        } catch (Exception ex) {
            _logger?.LogError($"CRFileSyncClient_ValidServerLoginChecker-->LoginToServer Error:{ex}");
            return false;
        }
    }

    private async Task<bool> TryLoggingInToServer(FileSyncStatusStruct fileSyncStatus) {
        var result = await Login2Request.Login2(_serverConnection).ConfigureAwait(false);

        if (result == null || !result.Success) {
            fileSyncStatus.ErrorMessages.Enqueue("Could Not Login to Server!");
            return false;
        }

        return ClientAndServerTimesAreWithinTenMinutes(fileSyncStatus, result.Ticks);
    }

    /// <summary>
    /// Empty or unparseable server ticks count as a pass, so a server that sends no time never
    /// blocks the check. For example, a server time of 12:00 UTC accepts client clocks from 11:50
    /// to 12:10 inclusive, while 12:11 fails.
    /// </summary>
    private static bool ClientAndServerTimesAreWithinTenMinutes(FileSyncStatusStruct fileSyncStatus, string serverTicksString) {
        if (serverTicksString == "") {
            return true;
        }

        if (!long.TryParse(serverTicksString, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out long serverTicksLong)) {
            return true;
        }

        // The ticks are read as UTC, so the comparison with DateTime.UtcNow involves no time-zone
        // offset.
        var serverDate = new DateTime(serverTicksLong, DateTimeKind.Utc);
        var clientDate = DateTime.UtcNow;
        if (clientDate <= serverDate.AddMinutes(10) && clientDate >= serverDate.AddMinutes(-10))//ten minutes is a lot of leeway
        {
            return true;
        }

        fileSyncStatus.ErrorMessages.Enqueue("Check computer date, time, and time zone!");
        return false;
    }
}
