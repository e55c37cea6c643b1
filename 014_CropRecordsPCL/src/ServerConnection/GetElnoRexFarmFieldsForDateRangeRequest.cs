/*
 * Requests ElnoRex farm fields for a list of ElnoRex names between a start and an end time, and
 * returns the server's BaseResultDTO list or null on failure.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection;

public static class GetElnoRexFarmFieldsForDateRangeRequest
{
    public static async Task<GetElnoRexFarmFieldsForDateRangeResultDTO?> GetElnoRexFarmFieldsForDateRange(this MELLAREXServerConnection serverConnection, List<string> elnoRexNames, DateTime start, DateTime end)
    {
        // Both dates go out unchanged, so the caller decides their order and their DateTimeKind.
        var request = new GetElnoRexFarmFieldsForDateRangeRequestDTO() { ElnoRexNames = elnoRexNames, Start = start, End = end };

        var result = await serverConnection.SimpleServerRequest<GetElnoRexFarmFieldsForDateRangeRequestDTO, GetElnoRexFarmFieldsForDateRangeResultDTO>(request, cancellationToken: CancellationToken.None).ConfigureAwait(false);

        if (!result.Success)
            return null;

        return result.Result;
    }
}

public class GetElnoRexFarmFieldsForDateRangeRequestDTO
{
    /// <summary>
    /// Null unless assigned.
    /// </summary>
    public List<string> ElnoRexNames { get; set; }
    public DateTime Start { get; set; }
    public DateTime End { get; set; }
}

public class GetElnoRexFarmFieldsForDateRangeResultDTO : BaseResultDTO<List<ServerSync_ElnoRex_FarmFields_Result_V1>>
{ }
