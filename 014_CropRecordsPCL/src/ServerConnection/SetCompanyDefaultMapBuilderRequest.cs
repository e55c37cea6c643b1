/*
 * Sets a company's default map builder to a given contact. The extension method sends both ids
 * through SimpleServerRequest and returns the server's result, or null when the request wrapper
 * reports failure. ErrorMessage on a returned result is not read here.
 */
using System;

using System.Threading.Tasks;
using Newtonsoft.Json;


namespace CropRecordsPCL.ServerConnection
{
    public class SetCompanyDefaultMapBuilderRequestDTO
    {
        public Guid CompanyID { get; set; } = Guid.Empty;
        /// <summary>
        /// Both ids default to Guid.Empty but are always overwritten by the extension method's
        /// arguments.
        /// </summary>
        public Guid ContactID { get; set; } = Guid.Empty;

    }

    public class SetCompanyDefaultMapBuilderResultDTO
    {
        public bool Success { get; set; }
        public bool Errors { get; set; }

        public string ErrorMessage { get; set; } = "";

    }

    public static class SetCompanyDefaultMapBuilderRequest
    {
        public static async Task<SetCompanyDefaultMapBuilderResultDTO> SetCompanyDefaultMapBuilder(this MELLAREXServerConnection serverConnection, Guid companyID, Guid contactID)
        {

            var requestDTO = new SetCompanyDefaultMapBuilderRequestDTO()
            {
                CompanyID = companyID,
                ContactID = contactID
            };

            var requestResult = await serverConnection.SimpleServerRequest<SetCompanyDefaultMapBuilderRequestDTO, SetCompanyDefaultMapBuilderResultDTO>(requestDTO, System.Threading.CancellationToken.None).ConfigureAwait(false);

            // Null means the request failed; a non-null result may still report Errors.
            if (requestResult.Success == false) { return null; }


            return requestResult.Result;
        }
    }
}
