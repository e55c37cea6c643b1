using System;
using System.Linq;
using System.Threading.Tasks;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Models;


namespace CropRecordsPCL.ServerConnection
{
    /// <summary>
    /// Request class to get Eula information and acceptance status associated with a company
    /// </summary>
    public class GetCompanyEulaInformationRequestDTO
    {
        /// <summary>
        /// CompanyID defaults to Guid.Empty if it is not set.
        /// </summary>
        public GetCompanyEulaInformationRequestDTO()
        {
        }

        /// <summary>
        /// The service company ID tableKey of the service company in question
        /// (not a new company)
        /// </summary>
        public Guid CompanyID { get; set; } = Guid.Empty;
    }

    /// <summary>
    /// Result class from the request
    /// </summary>
    public class GetCompanyEulaInformationResultDTO
    {
        /// <summary>
        /// May be null even on a successful request, so callers must check it separately from a
        /// null result.
        /// </summary>
        public CompanyEulaInformation? CompanyEulaInformation { get; set; } = null;
    }

    /// <summary>
    /// Extension class for the ServerConnection object
    /// Which handles the outgoing request and incoming response
    /// </summary>
    public static class GetCompanyEulaInformationRequest
    {
        /// <summary>
        /// GetCompanyEulaInformation
        /// </summary>
        /// <param name="serverConnection"></param>
        /// <param name="companyID"></param>
        /// <returns></returns>
        public async static Task<GetCompanyEulaInformationResultDTO> GetCompanyEulaInformationAsync(this MELLAREXServerConnection serverConnection, Guid companyID)
        {
            // Only the company ID is sent to the server.
            GetCompanyEulaInformationRequestDTO data = new GetCompanyEulaInformationRequestDTO
            {
                CompanyID = companyID
            };

            var response = await serverConnection.SimpleServerRequest<GetCompanyEulaInformationRequestDTO, GetCompanyEulaInformationResultDTO>(data).ConfigureAwait(false);

            // Null on request failure; otherwise the server's result, whose inner information may
            // itself be null.
            return !response.Success ? null : response.Result;
        }
    }
}
