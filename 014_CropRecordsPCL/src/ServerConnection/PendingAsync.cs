/*
 * Fetches the pending job schedules of a given job type from the server, and returns the result
 * DTO with its list or null when the request fails.
 */
namespace CropRecordsPCL.ServerConnection;

public static class PendingAsyncRequest
{
    public async static Task<PendingAsyncResultDTO?> PendingAsync(this MELLAREXServerConnection serverConnection, string jobType, CancellationToken? cancellationToken = null)
    {
        var requestDTO = new PendingAsyncRequestDTO
        {
            JobType = jobType
        };
        // A null cancellationToken falls back to CancellationToken.None, and ConfigureAwait(false)
        // skips resuming on the caller's context.
        var result = (await serverConnection.SimpleServerRequest<PendingAsyncRequestDTO, PendingAsyncResultDTO>(requestDTO, cancellationToken ?? CancellationToken.None).ConfigureAwait(false));
        if (!result.Success)
            return null;

        return result.Result;
    }
}

public class PendingAsyncRequestDTO
{
    public string JobType { get; set; }
}

public class PendingAsyncResultDTO
{
    public bool Errors { get; set; }
    public string ErrorMessage { get; set; } = "";
    public List<JobScheduleDTO> JobSchedules { get; set; } = new List<JobScheduleDTO>();
    public bool Success { get; set; }
}
