/*
 * Fetches the job schedules of one job type from the server and returns the result DTO holding the
 * list, or null if the request fails.
 */
namespace CropRecordsPCL.ServerConnection;

public static class ByJobTypeAsyncRequest
{
    public async static Task<ByJobTypeAsyncResultDTO?> ByJobTypeAsync(this MELLAREXServerConnection serverConnection, string jobType, CancellationToken? cancellationToken = null)
    {
        var requestDTO = new ByJobTypeAsyncRequestDTO
        {
            JobType = jobType
        };
        // A null token becomes CancellationToken.None, so the call can't be cancelled unless the
        // caller supplies one.
        var result = (await serverConnection.SimpleServerRequest<ByJobTypeAsyncRequestDTO, ByJobTypeAsyncResultDTO>(requestDTO, cancellationToken ?? CancellationToken.None).ConfigureAwait(false));
        if (!result.Success)
            return null;

        return result.Result;
    }
}

public class ByJobTypeAsyncRequestDTO
{
    public string JobType { get; set; }
}

public class ByJobTypeAsyncResultDTO
{
    public bool Errors { get; set; }
    public string ErrorMessage { get; set; } = "";
    public List<JobScheduleDTO> JobSchedules { get; set; } = new List<JobScheduleDTO>();
    public bool Success { get; set; }
}
