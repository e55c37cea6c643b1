/*
 * Saves a company's lab-integration settings on the server: username, password, error email
 * address and an active flag. The extension method builds the request from its arguments and sends
 * it through SimpleServerRequest. It returns the result, which echoes the company id and name, or
 * null when the request wrapper reports failure.
 */
using System;

using System.Threading.Tasks;
using Newtonsoft.Json;


namespace CropRecordsPCL.ServerConnection
{
    public class UpdateCompanyAandLSettingsRequestDTO
    {
        public Guid CompanyID { get; set; } = Guid.Empty;
        public string Username { get; set; } = "";
        public string Password { get; set; } = "";
        public string ErrorEmail { get; set; } = "";
        public bool Active { get; set; }


    }


    public class UpdateCompanyAandLSettingsResultDTO
    {
        public bool Success { get; set; }
        public bool Errors { get; set; }

        /// <summary>
        /// The company id and name come back in the result, letting the caller confirm which
        /// company was updated.
        /// </summary>
        public Guid CompanyID { get; set; } = Guid.Empty;
        public string CompanyName { get; set; } = "";

        public string ErrorMessage { get; set; } = "";
    }

    public static class UpdateCompanyAandLSettingsRequest
    {
        /// <summary>
        /// The parameter order puts active before errorEmail, while the DTO lists ErrorEmail first.
        /// Positional callers must follow the method's order, because swapped strings would still
        /// compile.
        /// </summary>
        public static async Task<UpdateCompanyAandLSettingsResultDTO> UpdateCompanyAandLSettings(this MELLAREXServerConnection serverConnection, Guid companyID, string aandLUsername, string aandLPassword, bool active, string errorEmail)
        {

            var requestDTO = new UpdateCompanyAandLSettingsRequestDTO()
            {
                CompanyID = companyID,
                Username = aandLUsername,
                Password = aandLPassword,
                ErrorEmail = errorEmail,
                Active = active
            };

            var requestResult = await serverConnection.SimpleServerRequest<UpdateCompanyAandLSettingsRequestDTO, UpdateCompanyAandLSettingsResultDTO>(requestDTO, System.Threading.CancellationToken.None).ConfigureAwait(false);

            // Only the wrapper is checked; the Errors and ErrorMessage fields of a returned result
            // are passed on unexamined.
            if (requestResult.Success == false) { return null; }


            return requestResult.Result;
        }
    }
}
