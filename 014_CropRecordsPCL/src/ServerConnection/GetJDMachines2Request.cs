/*
 * Asks the server for the machines of one organization. The method packs a company Guid and an org
 * ID string into a request DTO, sends it through SimpleServerRequest, and returns the result DTO,
 * or null when the call wrapper's Success is false. The result echoes both IDs and carries a
 * machine list.
 */
using System.Threading.Tasks;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection;

public static class GetJDMachines2Request
{
    public static async Task<GetJDMachines2ResultDTO?> GetJDMachines2(
        this MELLAREXServerConnection serverConnection,
        Guid companyID,
        string orgID)
    {
        var request = new GetJDMachines2RequestDTO
        {
            CompanyID = companyID,
            JDOrgID = orgID
        };

        var result = await serverConnection.SimpleServerRequest<GetJDMachines2RequestDTO, GetJDMachines2ResultDTO>(request)
            .ConfigureAwait(false);

        if (!result.Success)
            return null;

        return result.Result;
    }
}

public class GetJDMachines2RequestDTO
{
    public Guid CompanyID { get; set; } = Guid.Empty;
    public string JDOrgID { get; set; } = "";
}

public class GetJDMachines2ResultDTO
{
    public Guid CompanyID { get; set; } = Guid.Empty;
    public string JDOrgID { get; set; } = "";
    public string ErrorMessage { get; set; } = "";
    public bool Errors { get; set; }
    public List<ServerSync_JohnDeere_GetMachines_Machine_Result_V1> Machines { get; set; } = [ ];
    /// <summary>
    /// This Success belongs to the returned DTO and is never checked by GetJDMachines2, which tests
    /// only the call wrapper's flag.
    /// </summary>
    public bool Success { get; set; }
}
