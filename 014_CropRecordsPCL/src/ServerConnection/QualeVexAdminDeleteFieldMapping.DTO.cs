/*
 * Asks the server to delete one field mapping identified by its Guid. The request DTO carries only
 * that id, and the result DTO has no members of its own beyond its base type. A reply with Success
 * false yields null instead of a result.
 */
using System;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection;

public static class QualeVexAdminDeleteFieldMapping
{
    public static async Task<QualeVexAdminDeleteFieldMappingResultDto> DeleteFieldMappingAsync(
        this MELLAREXServerConnection serverConnection,
        Guid fieldMappingId)
    {
        var request = new QualeVexAdminDeleteFieldMappingRequestDto
        {
            FieldMappingId = fieldMappingId
        };

        var result = await serverConnection.SimpleServerRequest<QualeVexAdminDeleteFieldMappingRequestDto, QualeVexAdminDeleteFieldMappingResultDto>(request).ConfigureAwait(false);

        if (!result.Success)
        {
            return null;
        }

        return result.Result;
    }
}

public class QualeVexAdminDeleteFieldMappingRequestDto
{
    public Guid FieldMappingId { get; set; }
}

public class QualeVexAdminDeleteFieldMappingResultDto : BaseResultDTO<QualeVexAdminDeleteFieldMappingResultDto>
{
}
