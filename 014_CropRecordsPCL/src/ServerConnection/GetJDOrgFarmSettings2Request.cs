/*
 * Sends an empty request DTO through SimpleServerRequest and returns the result, whose only member
 * is an Errors flag, or null when the call fails.
 */
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection;

public static class GetJDOrgFarmSettings2Request
{
    public static async Task<GetJDOrgFarmSettings2ResultDTO?> GetJDOrgFarmSettings2(
        this MELLAREXServerConnection serverConnection)
    {
        var result = await serverConnection.SimpleServerRequest<GetJDOrgFarmSettings2RequestDTO,GetJDOrgFarmSettings2ResultDTO>(new GetJDOrgFarmSettings2RequestDTO()).ConfigureAwait(false);
        if(!result.Success)
            return null;
        return result.Result;
    }
}

/// <summary>
/// Has no members, so every call sends the same request.
/// </summary>
public class GetJDOrgFarmSettings2RequestDTO
{

}

public class GetJDOrgFarmSettings2ResultDTO
{
    public bool Errors { get; set; }
}
