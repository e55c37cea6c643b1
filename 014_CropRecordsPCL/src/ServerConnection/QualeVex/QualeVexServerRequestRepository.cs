using CropRecordsPCL.Enums;

namespace CropRecordsPCL.ServerConnection.QualeVex;

/// <summary>
/// Methods to communicate with QualeVex Server
/// </summary>
[SRDISingleton]
public class QualeVexServerRequestRepository : ServerRequestBaseRepository
{
    /// <summary>
    /// Registered as a singleton, so this repository must hold no per-request state.
    /// </summary>
    public QualeVexServerRequestRepository(
        MELLAREXServerConnection serverConnection) : base(serverConnection)
    {
    }

    /// <summary>
    /// Sends a request to the server to process a qualevex record for the given servcie
    /// </summary>
    /// <param name="qualeVexProcessingRequest">The qualevex request</param>
    /// <returns>The result</returns>
    public async Task<QualeVexProcessingRequestResultDTO?> CreateQualeVexProcessingRequest(
        QualeVexProcessingRequestRequestDTO? qualeVexProcessingRequest)
    {
        // Null is rejected here even though the parameter is nullable, so the Action assignment
        // below cannot fail.
        if (qualeVexProcessingRequest is null)
        {
            throw new ArgumentNullException(nameof(qualeVexProcessingRequest), "QualeVexRequest cannot be null");
        }

        // Overwrites any Action the caller set, so this method always sends a create.
        qualeVexProcessingRequest.Action = SqlOperation.Create;

        var serverRequestResult =
            await SendRequestToServer<QualeVexProcessingRequestRequestDTO, QualeVexProcessingRequestResultDTO>(
                qualeVexProcessingRequest).ConfigureAwait(false);

        // Only an explicit false Success returns null; otherwise Result is returned as is.
        return serverRequestResult is { Success: false }
            ? null
            : serverRequestResult.Result;
    }

    /// <summary>
    /// Gets all the records for a crop planting
    /// </summary>
    /// <param name="cropPlantingId">The crop planting id</param>
    /// <returns>The records</returns>
    public async Task<QualeVexProcessingRequestResultDTO?> GetQualeVexProcessingRequestsForCropPlanting(
        Guid cropPlantingId)
    {
        // Only the crop planting id and the select-many action are set; the other fields keep
        // their defaults.
        QualeVexProcessingRequestRequestDTO findRequestRequestDTO = new QualeVexProcessingRequestRequestDTO()
        {
            CropPlantingID = cropPlantingId,
            Action = SqlOperation.SelectMany
        };

        var serverRequestResult = await SendRequestToServer<QualeVexProcessingRequestRequestDTO,
            QualeVexProcessingRequestResultDTO>(findRequestRequestDTO).ConfigureAwait(false);

        return serverRequestResult is { Success: false }
            ? null
            : serverRequestResult.Result;
    }
}
