/*
 * Queries the server status for one company. The method wraps the company Guid in a request DTO,
 * sends it through SimpleServerRequest, and returns the result DTO, or null when the call
 * wrapper's Success is false. The result reports whether the token is valid and when it expires.
 */
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection;

public static class GetJDStatus2Request
{
    public static async Task<GetJDStatus2ResultDTO?> GetJDStatus2(
        this MELLAREXServerConnection serverConnection,
        Guid companyID
    )
    {
        var request = new GetJDStatus2RequestDTO()
        {
            CompanyID = companyID
        };

        var result = await serverConnection.SimpleServerRequest<GetJDStatus2RequestDTO, GetJDStatus2ResultDTO>(request)
            .ConfigureAwait(false);

        if (!result.Success)
            return null;

        return result.Result;
    }
}

public class GetJDStatus2RequestDTO
{
    public Guid CompanyID { get; set; } = Guid.Empty;
}

public class GetJDStatus2ResultDTO
{
    public bool Errors { get; set; }
    public string ErrorMessage { get; set; } = "";
    public bool Success { get; set; } = false;
    public Guid CompanyID { get; set; } = Guid.Empty;

    /// <summary>
    /// A new instance starts with ValidToken true and an empty TokenExpiry string. TokenExpiry
    /// stays a string that nothing here parses.
    /// </summary>
    public bool ValidToken { get; set; } = true;
    public string TokenExpiry { get; set; } = "";
}
