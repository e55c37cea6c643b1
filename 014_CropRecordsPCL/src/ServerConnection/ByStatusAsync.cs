/*
 * Queries the server for job schedules that match both a status and a job type, and returns the
 * unwrapped result DTO or null when the request fails.
 */
namespace CropRecordsPCL.ServerConnection;

public static class ByStatusAsyncRequest
{
    public async static Task<ByStatusAsyncResultDTO?> ByStatusAsync(this MELLAREXServerConnection serverConnection, string status, string jobType, CancellationToken? cancellationToken = null)
    {
        var requestDTO = new ByStatusAsyncRequestDTO
        {
            Status = status,
            JobType = jobType
        };
        // ConfigureAwait(false) lets the rest of the method continue without returning to the
        // caller's synchronization context.
        var result = (await serverConnection.SimpleServerRequest<ByStatusAsyncRequestDTO, ByStatusAsyncResultDTO>(requestDTO, cancellationToken ?? CancellationToken.None).ConfigureAwait(false));
        if (!result.Success)
            return null;

        return result.Result;
    }
}

public class ByStatusAsyncRequestDTO
{
    public string Status { get; set; }
    public string JobType { get; set; }
}

public class ByStatusAsyncResultDTO
{
    public bool Errors { get; set; }
    public string ErrorMessage { get; set; } = "";
    /// <summary>
    /// Initialized empty, so a freshly constructed result never holds a null list.
    /// </summary>
    public List<JobScheduleDTO> JobSchedules { get; set; } = new List<JobScheduleDTO>();
    public bool Success { get; set; }
}
