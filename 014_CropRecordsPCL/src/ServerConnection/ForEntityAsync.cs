/*
 * Asks the server for the job schedules of one entity and job type, and returns the result DTO
 * with its list or null when SimpleServerRequest reports failure.
 */
namespace CropRecordsPCL.ServerConnection;

public static class ForEntityAsyncRequest
{
    public async static Task<ForEntityAsyncResultDTO?> ForEntityAsync(this MELLAREXServerConnection serverConnection, Guid entityId, string jobType, CancellationToken? cancellationToken = null)
    {
        var requestDTO = new ForEntityAsyncRequestDTO
        {
            EntityId = entityId,
            JobType = jobType,
        };
        var result = (await serverConnection.SimpleServerRequest<ForEntityAsyncRequestDTO, ForEntityAsyncResultDTO>(requestDTO, cancellationToken ?? CancellationToken.None).ConfigureAwait(false));
        // A null return only means the request failed; an empty JobSchedules list in a returned
        // DTO is a separate outcome.
        if (!result.Success)
            return null;

        return result.Result;
    }
}

public class ForEntityAsyncRequestDTO
{
    public Guid EntityId { get; set; }
    public string JobType { get; set; }
}

public class ForEntityAsyncResultDTO
{
    public bool Errors { get; set; }
    public string ErrorMessage { get; set; } = "";
    public List<JobScheduleDTO> JobSchedules { get; set; } = new List<JobScheduleDTO>();
    public bool Success { get; set; }
}
