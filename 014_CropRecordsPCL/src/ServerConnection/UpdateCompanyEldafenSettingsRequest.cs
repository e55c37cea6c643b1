/*
 * Updates a company's export integration settings, an API key and an active flag, on the server.
 * The extension method sends them with the company id through SimpleServerRequest. It returns the
 * result, or null when the request wrapper reports failure.
 */
using System;

using System.Threading.Tasks;
using Newtonsoft.Json;


namespace CropRecordsPCL.ServerConnection
{
    public class UpdateCompanyEldafenSettingsRequestDTO
    {
        public Guid CompanyID { get; set; } = Guid.Empty;

        /// <summary>
        /// The key goes into the request exactly as passed; this code does no validation or
        /// trimming.
        /// </summary>
        public string APIKey { get; set; } = "";

        public bool Active { get; set; }


    }


    /// <summary>
    /// Only Success and Errors come back, with no message or echoed settings.
    /// </summary>
    public class UpdateCompanyEldafenSettingsResultDTO
    {
        public bool Success { get; set; }
        public bool Errors { get; set; }
    }

    public static class UpdateCompanyEldafenSettingsRequest
    {
        public static async Task<UpdateCompanyEldafenSettingsResultDTO> UpdateCompanyEldafenSettings(this MELLAREXServerConnection serverConnection, Guid companyID, string apiKey, bool active)
        {

            var requestDTO = new UpdateCompanyEldafenSettingsRequestDTO()
            {
                CompanyID = companyID,
                APIKey = apiKey,
                Active = active
            };

            var requestResult = await serverConnection.SimpleServerRequest<UpdateCompanyEldafenSettingsRequestDTO, UpdateCompanyEldafenSettingsResultDTO>(requestDTO, System.Threading.CancellationToken.None).ConfigureAwait(false);

            // Null signals a failed request; a returned result with Errors true is left for the
            // caller to handle.
            if (requestResult.Success == false) { return null; }

            return requestResult.Result;
        }
    }
}
