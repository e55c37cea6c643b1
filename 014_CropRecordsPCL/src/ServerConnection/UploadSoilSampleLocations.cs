/*
 * Uploads a zipped shapefile of soil sample locations for an entity, and returns the server's
 * result or null when the request fails. The whole zip is held in memory as a byte array on the
 * request DTO and sent with the entity, owner, user, sampling type and origin through
 * SimpleServerRequest.
 */
namespace CropRecordsPCL.ServerConnection;

public static class UploadSoilSampleLocationsRequest
{
    public async static Task<UploadSoilSampleLocationsResultDTO?> UploadSoilSampleLocationsAsync(
        this MELLAREXServerConnection serverConnection,
        Guid entityId,
        Guid entityOwnerId,
        Guid userId,
        string samplingType,
        byte[] shapefileZipData,
        string shapefileName,
        string origin,
        CancellationToken? cancellationToken = null)
    {
        var requestDTO = new UploadSoilSampleLocationsRequestDTO
        {
            EntityID = entityId,
            EntityOwnerID = entityOwnerId,
            UserID = userId,
            SamplingType = samplingType,
            ShapefileZipData = shapefileZipData,
            ShapefileName = shapefileName,
            Origin = origin
        };
        var result = (await serverConnection.SimpleServerRequest<UploadSoilSampleLocationsRequestDTO, UploadSoilSampleLocationsResultDTO>(requestDTO, cancellationToken ?? CancellationToken.None).ConfigureAwait(false));
        // A returned DTO can still have Success set to false with an ErrorMessage; unlike the job
        // schedule results, this DTO has no Errors flag.
        if (!result.Success)
            return null;

        return result.Result;
    }
}

public class UploadSoilSampleLocationsRequestDTO
{
    public Guid EntityID { get; set; }
    public Guid EntityOwnerID { get; set; }
    public Guid UserID { get; set; }
    public string SamplingType { get; set; }
    public byte[] ShapefileZipData { get; set; }
    public string ShapefileName { get; set; }
    public string Origin { get; set; }
}

public class UploadSoilSampleLocationsResultDTO
{
    /// <summary>
    /// Nullable with no initializer, so it stays null unless the reply provides it.
    /// </summary>
    public string? SampleNamePrefix { get; set; }
    public bool Success { get; set; }
    public string? ErrorMessage { get; set; }
}
