/*
 * Asks the server to generate normals for one field, identified by its Guid, and returns the reply
 * DTO. The method wraps the id, awaits SimpleServerRequest and returns null when the transport
 * result's Success is false.
 */
using System;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection;

public static class QualeVexAdminGenerateDaymetNormals
{
    public static async Task<QualeVexAdminGenerateDaymetNormalsResultDto> GenerateDaymetNormalsAsync(this MELLAREXServerConnection serverConnection, Guid fieldId)
    {
        var executingRequest = new QualeVexAdminGenerateDaymetNormalsRequestDto()
        {
            FieldId = fieldId
        };

        var executingResult = await serverConnection.SimpleServerRequest<QualeVexAdminGenerateDaymetNormalsRequestDto, QualeVexAdminGenerateDaymetNormalsResultDto>(executingRequest).ConfigureAwait(false);

        if (executingResult.Success == false)
        {
            return null;
        }

        var executingReturnResult = executingResult.Result;

        return executingReturnResult;
    }
}

public class QualeVexAdminGenerateDaymetNormalsRequestDto
{
    public QualeVexAdminGenerateDaymetNormalsRequestDto()
    {
    }

    public Guid FieldId { get; set; }
}

public class QualeVexAdminGenerateDaymetNormalsResultDto
{
    /// <summary>
    /// This Success belongs to the reply itself and is separate from the wrapper Success checked
    /// above, so a non-null return can still hold false here.
    /// </summary>
    public bool Success { get; set; }
    public string ErrorMessage { get; set; } = string.Empty;
}
