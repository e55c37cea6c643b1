/*
 * Looks up a job schedule for one entity by status and job type; unlike the entity-only query, its
 * result carries a single JobSchedule rather than a list. The arguments fill the request DTO,
 * which is sent through SimpleServerRequest, and the typed result is returned, or null if the
 * request failed.
 */
namespace CropRecordsPCL.ServerConnection;

public static class ForEntityWithStatusAsyncRequest
{
    public async static Task<ForEntityWithStatusAsyncResultDTO?> ForEntityWithStatusAsync(this MELLAREXServerConnection serverConnection, Guid entityId, string status, string jobType, CancellationToken? cancellationToken = null)
    {
        var requestDTO = new ForEntityWithStatusAsyncRequestDTO
        {
            EntityId = entityId,
            Status = status,
            JobType = jobType
        };
        var result = (await serverConnection.SimpleServerRequest<ForEntityWithStatusAsyncRequestDTO, ForEntityWithStatusAsyncResultDTO>(requestDTO, cancellationToken ?? CancellationToken.None).ConfigureAwait(false));
        if (!result.Success)
            return null;

        return result.Result;
    }
}

public class ForEntityWithStatusAsyncRequestDTO
{
    public Guid EntityId { get; set; }
    public string Status { get; set; }
    public string JobType { get; set; }
}

public class ForEntityWithStatusAsyncResultDTO
{
    public bool Errors { get; set; }
    public string ErrorMessage { get; set; } = "";
    /// <summary>
    /// Has no initializer, so a new instance holds null here.
    /// </summary>
    public JobScheduleDTO JobSchedule { get; set; }
    public bool Success { get; set; }
}
