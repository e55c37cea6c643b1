/*
 * Resets linking for one company. The method wraps the company Guid in a request DTO, sends it
 * through SimpleServerRequest, and returns the result DTO, or null when the call wrapper reports
 * no success.
 */
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection;

public static class JDResetLinking2Request
{
    public static async Task<JDResetLinking2ResultDTO?> JDResetLinking2(
        this MELLAREXServerConnection serverConnection,
        Guid companyID
    )
    {
        var request = new JDResetLinking2RequestDTO()
        {
            CompanyID = companyID
        };

        var result = await serverConnection.SimpleServerRequest<JDResetLinking2RequestDTO, JDResetLinking2ResultDTO>(request)
            .ConfigureAwait(false);

        if (!result.Success)
            return null;

        return result.Result;
    }
}

public class JDResetLinking2RequestDTO
{
    public Guid CompanyID { get; set; } = Guid.Empty;
}

public class JDResetLinking2ResultDTO
{
    /// <summary>
    /// The result echoes the company ID with an error flag and message, but has no Success or
    /// status of its own.
    /// </summary>
    public Guid CompanyID { get; set; } = Guid.Empty;
    public string ErrorMessage { get; set; } = "";
    public bool Errors { get; set; }
}
