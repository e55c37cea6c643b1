/*
 * Requests ElnoRex farm fields for a list of ElnoRex names and a single year number, and returns
 * the BaseResultDTO list or null when the call fails.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection;

public static class GetElnoRexFarmFieldsForYearRequest
{
    public static async Task<GetElnoRexFarmFieldsForYearResultDTO?> GetElnoRexFarmFieldsForYear(this MELLAREXServerConnection serverConnection, List<string> elnoRexNames, int year)
    {
        var request = new GetElnoRexFarmFieldsForYearRequestDTO() { ElnoRexNames = elnoRexNames, Year = year };

        var result = await serverConnection.SimpleServerRequest<GetElnoRexFarmFieldsForYearRequestDTO, GetElnoRexFarmFieldsForYearResultDTO>(request, cancellationToken: CancellationToken.None).ConfigureAwait(false);

        if (!result.Success)
            return null;

        return result.Result;
    }
}

public class GetElnoRexFarmFieldsForYearRequestDTO
{
    public List<string> ElnoRexNames { get; set; }
    /// <summary>
    /// Sent as a plain integer with no range check, so a value such as 0 goes out unchanged.
    /// </summary>
    public int Year { get; set; }
}

public class GetElnoRexFarmFieldsForYearResultDTO : BaseResultDTO<List<ServerSync_ElnoRex_FarmFields_Result_V1>>
{ }
