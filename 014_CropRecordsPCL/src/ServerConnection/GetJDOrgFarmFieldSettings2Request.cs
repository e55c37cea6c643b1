/*
 * Sends an empty request DTO through SimpleServerRequest and returns the result, or null when the
 * call wrapper's Success is false. The result exposes only an Errors flag.
 */
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection;

public static class GetJDOrgFarmFieldSettings2Request
{
    public static async Task<GetJDOrgFarmFieldSettings2ResultDTO?> GetJDOrgFarmFieldSettings2(
        this MELLAREXServerConnection serverConnection)
    {
        var result = await serverConnection.SimpleServerRequest<GetJDOrgFarmFieldSettings2RequestDTO,GetJDOrgFarmFieldSettings2ResultDTO>(new GetJDOrgFarmFieldSettings2RequestDTO()).ConfigureAwait(false);
        // Success here belongs to the call wrapper, since the result DTO has no Success of its
        // own.
        if(!result.Success)
            return null;
        return result.Result;
    }
}

public class GetJDOrgFarmFieldSettings2RequestDTO
{
}

public class GetJDOrgFarmFieldSettings2ResultDTO
{
    public bool Errors { get; set; }
}
