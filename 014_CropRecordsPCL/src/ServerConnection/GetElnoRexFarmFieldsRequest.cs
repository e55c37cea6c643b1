/*
 * Requests ElnoRex farm fields for a list of ElnoRex names with no other filter, and returns the
 * reply or null on failure.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection;

public static class GetElnoRexFarmFieldsRequest
{
    public static async Task<GetElnoRexFarmFieldsResultDTO?> GetElnoRexFarmFields(this MELLAREXServerConnection serverConnection, List<string> elnoRexNames)
    {
        var request = new GetElnoRexFarmFieldsRequestDTO() { ElnoRexNames = elnoRexNames };

        var result = await serverConnection.SimpleServerRequest<GetElnoRexFarmFieldsRequestDTO, GetElnoRexFarmFieldsResultDTO>(request, cancellationToken: CancellationToken.None).ConfigureAwait(false);

        // Only the wrapper's Success is tested here, and the reply's own Errors and Success flags
        // are left for the caller to read.
        if (!result.Success)
            return null;

        return result.Result;
    }
}

public class GetElnoRexFarmFieldsRequestDTO
{
    /// <summary>
    /// Stays null unless the caller passes a list, because the method assigns whatever it receives.
    /// </summary>
    public List<string> ElnoRexNames { get; set; }
}

public class GetElnoRexFarmFieldsResultDTO
{
    public bool Errors { get; set; }
    public bool Success { get; set; }

    public List<ServerSync_ElnoRex_FarmFields_Result_V1> ElnoRexFarmFields { get; set; } = [];
}
