/*
 * Fetches one farm's fields from the server as FieldDto entries. It returns the result DTO, or
 * null when the request wrapper reports failure.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection;

public static class GetFieldsForFarmRequest
{
    public static async Task<GetFieldsForFarmResultDTO?> GetFieldsForFarm(this MELLAREXServerConnection serverConnection, Guid farmID)
    {
        var request = new GetFieldsForFarmRequestDTO()
        {
            FarmID = farmID,
        };

        var result = await serverConnection.SimpleServerRequest<GetFieldsForFarmRequestDTO, GetFieldsForFarmResultDTO>(request).ConfigureAwait(false);

        // A non-null result can still have Errors set and an empty Fields list, so check Errors
        // before trusting the list.
        if (!result.Success)
            return null;

        return result.Result;
    }
}

public class GetFieldsForFarmRequestDTO
{
    public Guid FarmID { get; set; } = Guid.Empty;
}

public class GetFieldsForFarmResultDTO
{
    public bool Errors { get; set; } = false;

    public List<FieldDto> Fields { get; set; } = new List<FieldDto>();
}
