/*
 * Requests the farms linked to a list of ElnoRex names; each item in the reply pairs a farm ID and
 * name with a company ID and name.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection;

public static class GetElnoRexFarmsRequest
{
    public static async Task<GetElnoRexFarmsResultDTO?> GetElnoRexFarms(this MELLAREXServerConnection serverConnection, List<string> elnoRexNames)
    {
        var request = new GetElnoRexFarmsRequestDTO() { ElnoRexNames = elnoRexNames };

        var result = await serverConnection.SimpleServerRequest<GetElnoRexFarmsRequestDTO, GetElnoRexFarmsResultDTO>(request, cancellationToken: CancellationToken.None).ConfigureAwait(false);

        if (!result.Success)
            return null;

        return result.Result;
    }
}

public class GetElnoRexFarmsRequestDTO
{
    public List<string> ElnoRexNames { get; set; }
}

public class GetElnoRexFarmsResultDTO
{
    public bool Errors { get; set; }
    public bool Success { get; set; }

    /// <summary>
    /// Unlike the list properties on the other replies, Farms has no initializer and stays null
    /// unless it is set.
    /// </summary>
    public IEnumerable<GetElnoRexFarms_Farm_DTO> Farms { get; set; }
}

public class GetElnoRexFarms_Farm_DTO
{
    public Guid FarmId { get; set; }
    /// <summary>
    /// The names may be null, while the IDs are Guids that default to Guid.Empty.
    /// </summary>
    public string? FarmName { get; set; }

    public Guid CompanyId { get; set; }
    public string? CompanyName { get; set; }
}
