/*
 * Looks up ElnoRex farm field records from a list of field IDs and returns the reply with its
 * ElnoRexFarmFields list, or null when the wrapper reports failure.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection;

public static class GetElnoRexFarmFieldsByFieldRequest
{
    public static async Task<GetElnoRexFarmFieldsByFieldResultDTO?> GetElnoRexFarmFieldsByField(this MELLAREXServerConnection serverConnection, List<Guid> fieldIDs)
    {
        var request = new GetElnoRexFarmFieldsByFieldRequestDTO() { FieldIDs = fieldIDs };

        var result = await serverConnection.SimpleServerRequest<GetElnoRexFarmFieldsByFieldRequestDTO, GetElnoRexFarmFieldsByFieldResultDTO>(request, cancellationToken: CancellationToken.None).ConfigureAwait(false);

        if (!result.Success)
            return null;

        return result.Result;
    }
}

public class GetElnoRexFarmFieldsByFieldRequestDTO
{
    /// <summary>
    /// Has no initializer, so it stays null unless the caller supplies a list.
    /// </summary>
    public List<Guid> FieldIDs { get; set; }
}

public class GetElnoRexFarmFieldsByFieldResultDTO
{
    public bool Errors { get; set; }
    public bool Success { get; set; }

    /// <summary>
    /// Starts empty, so code that reads it on a newly created reply gets zero elements instead of
    /// null.
    /// </summary>
    public List<ServerSync_ElnoRex_FarmFields_Result_V1> ElnoRexFarmFields { get; set; } = [];
}
