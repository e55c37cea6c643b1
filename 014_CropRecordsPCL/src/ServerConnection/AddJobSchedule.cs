/*
 * Sends a request to create a job schedule for an entity and returns the server's reply, or null
 * when the request itself fails. The extension method copies its arguments into
 * AddJobScheduleRequestDTO, passes it to SimpleServerRequest, and unwraps the typed result.
 */
namespace CropRecordsPCL.ServerConnection;

public static class AddJobScheduleRequest
{
    public async static Task<AddJobScheduleResultDTO?> AddJobScheduleAsync(this MELLAREXServerConnection serverConnection, Guid entityId, Guid entityOwnerId, Guid userId, string jobType, string origin, string? parameters = null, CancellationToken? cancellationToken = null)
    {
        var requestDTO = new AddJobScheduleRequestDTO
        {
            EntityID = entityId,
            EntityOwnerID = entityOwnerId,
            UserID = userId,
            JobType = jobType,
            Origin = origin,
            Parameters = parameters
        };
        var result = (await serverConnection.SimpleServerRequest<AddJobScheduleRequestDTO, AddJobScheduleResultDTO>(requestDTO, cancellationToken ?? CancellationToken.None).ConfigureAwait(false));
        // Only the transport wrapper's Success is tested here, so the caller still has to check
        // the returned DTO's own Success and Errors flags.
        if (!result.Success)
            return null;

        return result.Result;
    }
}

public class AddJobScheduleRequestDTO
{
    public Guid EntityID { get; set; }
    public Guid EntityOwnerID { get; set; }
    public Guid UserID { get; set; }
    public string JobType { get; set; }
    public string Origin { get; set; }
    public string? Parameters { get; set; }
}

public class AddJobScheduleResultDTO
{
    public bool Errors { get; set; }
    public string ErrorMessage { get; set; } = "";
    public JobScheduleDTO JobSchedule { get; set; }
    public bool Success { get; set; }
}
