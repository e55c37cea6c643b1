/*
 * Fetches a company's export settings, an API key and an Active flag, by sending its ID through
 * SimpleServerRequest; the result comes back as is, or null when the call's Success is false.
 */
using System;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection;

public static class GetCompanyEldafenSettingsRequest
{
    public static async Task<GetCompanyEldafenSettingsResultDTO> GetCompanyEldafenSettings(this MELLAREXServerConnection serverConnection, Guid companyID)
    {
        var request = new GetCompanyEldafenSettingsRequestDTO
        {
            CompanyID = companyID
        };

        var result = await serverConnection
            .SimpleServerRequest<GetCompanyEldafenSettingsRequestDTO, GetCompanyEldafenSettingsResultDTO>(request)
            .ConfigureAwait(false);

        if (!result.Success)
        {
            return null;
        }

        return result.Result;
    }
}

public class GetCompanyEldafenSettingsRequestDTO
{
    public Guid CompanyID { get; set; } = Guid.Empty;
}

public class GetCompanyEldafenSettingsResultDTO
{
    public bool Errors { get; set; }
    public bool Success { get; set; }
    /// <summary>
    /// Defaults to an empty string, so a result whose key is never assigned has "" rather than
    /// null.
    /// </summary>
    public string APIKey { get; set; } = "";
    public bool Active { get; set; }
}
