/*
 * Retrieves the job schedules of one user for a given job type by sending the request through
 * SimpleServerRequest, and returns its typed result, or null when that request does not succeed.
 */
namespace CropRecordsPCL.ServerConnection;

public static class ForUserAsyncRequest
{
    public async static Task<ForUserAsyncResultDTO?> ForUserAsync(this MELLAREXServerConnection serverConnection, Guid userId, string jobType, CancellationToken? cancellationToken = null)
    {
        var requestDTO = new ForUserAsyncRequestDTO
        {
            UserId = userId,
            JobType = jobType
        };
        // When no token is passed, CancellationToken.None is used, so the server call can't be
        // cancelled.
        var result = (await serverConnection.SimpleServerRequest<ForUserAsyncRequestDTO, ForUserAsyncResultDTO>(requestDTO, cancellationToken ?? CancellationToken.None).ConfigureAwait(false));
        if (!result.Success)
            return null;

        return result.Result;
    }
}

public class ForUserAsyncRequestDTO
{
    public Guid UserId { get; set; }
    public string JobType { get; set; }
}

public class ForUserAsyncResultDTO
{
    public bool Errors { get; set; }
    public string ErrorMessage { get; set; } = "";
    public List<JobScheduleDTO> JobSchedules { get; set; } = new List<JobScheduleDTO>();
    public bool Success { get; set; }
}
