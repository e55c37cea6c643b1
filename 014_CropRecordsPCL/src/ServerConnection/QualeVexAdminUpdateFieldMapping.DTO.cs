/*
 * Sends an edited field mapping to the server for update. The extension method wraps the caller's
 * mapping in the request DTO, awaits SimpleServerRequest and returns the result, which has no
 * members of its own beyond its base type, or null when Success is false.
 */
using CropRecordsPCL.Models.QualeVex.QualeVexIOT.QualeVexIOTWeatherStation;
using System.Threading.Tasks;
using RenraTec.Models.QualeVex.QualeVexIOT.QualeVexIOTWeatherStation;

namespace CropRecordsPCL.ServerConnection;

public static class QualeVexAdminUpdateFieldMapping
{
    public static async Task<QualeVexAdminUpdateFieldMappingResultDto> UpdateFieldMappingAsync(
        this MELLAREXServerConnection serverConnection,
        QualeVexIOTFieldMappingDto fieldMapping)
    {
        var request = new QualeVexAdminUpdateFieldMappingRequestDto
        {
            FieldMapping = fieldMapping
        };

        var result = await serverConnection.SimpleServerRequest<QualeVexAdminUpdateFieldMappingRequestDto, QualeVexAdminUpdateFieldMappingResultDto>(request).ConfigureAwait(false);

        if (!result.Success)
        {
            return null;
        }

        return result.Result;
    }
}

public class QualeVexAdminUpdateFieldMappingRequestDto
{
    /// <summary>
    /// Not initialized, so a DTO built without it sends null.
    /// </summary>
    public QualeVexIOTFieldMappingDto FieldMapping { get; set; }
}

public class QualeVexAdminUpdateFieldMappingResultDto : BaseResultDTO<QualeVexAdminUpdateFieldMappingResultDto>
{
}
