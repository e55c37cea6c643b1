/*
 * Sends a field mapping to the server for creation and defines the request and result DTOs it
 * travels in. CreateFieldMappingAsync wraps the caller's mapping in a request, awaits
 * SimpleServerRequest, and returns the typed Result, or null when Success is false.
 */
using CropRecordsPCL.Models.QualeVex.QualeVexIOT.QualeVexIOTWeatherStation;
using System.Threading.Tasks;
using RenraTec.Models.QualeVex.QualeVexIOT.QualeVexIOTWeatherStation;

namespace CropRecordsPCL.ServerConnection;

public static class QualeVexAdminCreateFieldMapping
{
    public static async Task<QualeVexAdminCreateFieldMappingResultDto> CreateFieldMappingAsync(
        this MELLAREXServerConnection serverConnection,
        QualeVexIOTFieldMappingDto fieldMapping)
    {
        var request = new QualeVexAdminCreateFieldMappingRequestDto
        {
            FieldMapping = fieldMapping
        };

        var result = await serverConnection.SimpleServerRequest<QualeVexAdminCreateFieldMappingRequestDto, QualeVexAdminCreateFieldMappingResultDto>(request).ConfigureAwait(false);

        if (!result.Success)
        {
            return null;
        }

        return result.Result;
    }
}

public class QualeVexAdminCreateFieldMappingRequestDto
{
    public QualeVexIOTFieldMappingDto FieldMapping { get; set; }
}

public class QualeVexAdminCreateFieldMappingResultDto : BaseResultDTO<QualeVexAdminCreateFieldMappingResultDto>
{
    /// <summary>
    /// Holds the mapping carried in the reply; the request's mapping is not copied into it by this
    /// code.
    /// </summary>
    public QualeVexIOTFieldMappingDto FieldMapping { get; set; }
}
