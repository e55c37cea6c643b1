/*
 * Asks for the latest ElnoRex image date for one farm, field and crop name, and returns it as a
 * tick count or returns null when the call fails.
 */
namespace CropRecordsPCL.ServerConnection;

public static class GetElnoRexMaximumImageDateRequest
{
    public static async Task<GetElnoRexMaximumImageDateResultDTO?> GetElnoRexMaximumImageDate(this MELLAREXServerConnection serverConnection, Guid farmID, Guid fieldID, string cropName)
    {
        var request = new GetElnoRexMaximumImageDateRequestDTO() { FarmID = farmID, FieldID = fieldID, CropName = cropName };

        var result = await serverConnection.SimpleServerRequest<GetElnoRexMaximumImageDateRequestDTO, GetElnoRexMaximumImageDateResultDTO>(request, cancellationToken: CancellationToken.None).ConfigureAwait(false);

        if (!result.Success)
            return null;

        return result.Result;
    }
}

public class GetElnoRexMaximumImageDateRequestDTO
{
    /// <summary>
    /// The IDs default to Guid.Empty and the crop name defaults to an empty string, so any part
    /// left unset is sent as those values.
    /// </summary>
    public Guid FarmID { get; set; } = Guid.Empty;
    public Guid FieldID { get; set; } = Guid.Empty;
    public string CropName { get; set; } = string.Empty;
}

public class GetElnoRexMaximumImageDateResultDTO
{
    public bool Errors { get; set; }
    public bool Success { get; set; }

    /// <summary>
    /// A tick count held as a long, which is 0 when unset.
    /// </summary>
    public long LocalTimeTicks { get; set; }
}
