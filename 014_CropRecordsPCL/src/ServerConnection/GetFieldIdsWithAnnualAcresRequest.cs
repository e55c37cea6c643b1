/*
 * Asks the server for the IDs of a farm's fields that have annual acres and returns them, or null
 * when the request wrapper reports failure.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection;

public static class GetFieldIdsWithAnnualAcresRequest
{
    public static async Task<GetFieldIdsWithAnnualAcres_ResponseDto?> GetFieldIdsWithAnnualAcres(this MELLAREXServerConnection serverConnection, Guid farmId)
    {
        var request = new GetFieldIdsWithAnnualAcres_RequestDto
        {
            FarmId = farmId,
        };

        var result = await serverConnection.SimpleServerRequest<GetFieldIdsWithAnnualAcres_RequestDto, GetFieldIdsWithAnnualAcres_ResponseDto>(request).ConfigureAwait(false);

        if (!result.Success)
            return null;

        return result.Result;
    }
}

public class GetFieldIdsWithAnnualAcres_RequestDto
{
    public Guid FarmId { get; set; }
}

public class GetFieldIdsWithAnnualAcres_ResponseDto
{
    /// <summary>
    /// This DTO carries no error flags, so an empty list is how a successful call reports that no
    /// fields matched.
    /// </summary>
    public List<Guid> FieldIds { get; set; } = new List<Guid>();
}
