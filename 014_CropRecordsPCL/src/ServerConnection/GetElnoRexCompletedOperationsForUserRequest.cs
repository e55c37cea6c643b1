/*
 * Requests completed ElnoRex operations for one date and returns the server's list wrapper, or
 * null when the request fails.
 */
namespace CropRecordsPCL.ServerConnection;

public static class GetElnoRexCompletedOperationsForUserRequest
{
    public static async Task<GetElnoRexCompletedOperationsForUserResultDTO> GetElnoRexCompletedOperationsForUser(this MELLAREXServerConnection serverConnection, DateTime requestDate, string elnoRexName)
    {
        // Only the date goes into the request; elnoRexName is accepted but never sent, so it has
        // no effect on the result.
        var request = new GetElnoRexCompletedOperationsForUserRequestDTO() { RequestDate = requestDate };

        // No cancellation token is passed through, so a caller has no way to stop the call once it
        // has started.
        var result = await serverConnection.SimpleServerRequest<GetElnoRexCompletedOperationsForUserRequestDTO, GetElnoRexCompletedOperationsForUserResultDTO>(request, cancellationToken: CancellationToken.None).ConfigureAwait(false);

        if (!result.Success)
            return null;

        return result.Result;
    }
}

public class GetElnoRexCompletedOperationsForUserRequestDTO
{
    /// <summary>
    /// Defaults to DateTime.MinValue, which is the value sent if RequestDate is never assigned.
    /// </summary>
    public DateTime RequestDate { get; set; } = DateTime.MinValue;

    public GetElnoRexCompletedOperationsForUserRequestDTO() { }
}

/// <summary>
/// Carries a list of ServerSync_Admin_ElnoRex_ElnoRexOperation through BaseResultDTO and declares
/// nothing of its own.
/// </summary>
public class GetElnoRexCompletedOperationsForUserResultDTO : BaseResultDTO<List<ServerSync_Admin_ElnoRex_ElnoRexOperation>>
{ }
