/*
 * Sends an empty request DTO through SimpleServerRequest and returns the result, or null when the
 * call wrapper reports no success.
 */
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection;

public static class GetJDOrgSettings2Request
{
    public static async Task<GetJDOrgSettings2ResultDTO?> GetJDOrgSettings2(
        this MELLAREXServerConnection serverConnection)
    {
        var result = await serverConnection.SimpleServerRequest<GetJDOrgSettings2RequestDTO,GetJDOrgSettings2ResultDTO>(new GetJDOrgSettings2RequestDTO()).ConfigureAwait(false);
        // A result with Errors set is not turned into null here.
        if(!result.Success)
            return null;
        return result.Result;
    }
}

public class GetJDOrgSettings2RequestDTO
{
}

public class GetJDOrgSettings2ResultDTO
{
    public bool Errors { get; set; }
}
