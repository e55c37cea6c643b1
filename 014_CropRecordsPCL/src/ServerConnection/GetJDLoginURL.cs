/*
 * Asks the server for a JD login URL for a company and returns the result DTO, or null when the
 * request fails.
 */
namespace CropRecordsPCL.ServerConnection;

public static class GetJDLoginURL2Request
{
    public async static Task<GetJDLoginURL2ResultDTO?> GetJDLoginURL2(this MELLAREXServerConnection serverConnection, Guid companyID)
    {
        var requestDTO = new GetJDLoginURL2RequestDTO()
        {
            CompanyID = companyID
        };
        var result = (await serverConnection.SimpleServerRequest<GetJDLoginURL2RequestDTO, GetJDLoginURL2ResultDTO>(requestDTO, cancellationToken: CancellationToken.None).ConfigureAwait(false));
        if (!result.Success)
            return null;
        return result.Result;
    }
}

public class GetJDLoginURL2RequestDTO
{
    public Guid CompanyID { get; set; } = Guid.Empty;
}

/// <summary>
/// Unlike the other result DTOs here, this one has no Success flag, so callers check Errors and
/// LoginURL, which defaults to an empty string.
/// </summary>
public class GetJDLoginURL2ResultDTO
{
    public bool Errors { get; set; }
    public Guid CompanyID { get; set; } = Guid.Empty;
    public string LoginURL { get; set; } = "";
    public string ErrorMessage { get; set; } = "";
}
