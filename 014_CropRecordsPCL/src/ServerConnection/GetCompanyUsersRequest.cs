/*
 * Lists the users of one company. The extension method sends the company id through
 * SimpleServerRequest and returns the result, which holds a list of sync-layer user records, or
 * null when the request wrapper reports failure.
 */
using System;
using System.Collections.Generic;

using System.Threading.Tasks;
using Newtonsoft.Json;
using CropRecordsPCL.Sync;


namespace CropRecordsPCL.ServerConnection
{
    public class GetCompanyUsersRequestDTO
    {
        public Guid CompanyID { get; set; } = Guid.Empty;


    }


    public class GetCompanyUsersResultDTO
    {
        public bool Success { get; set; }
        public bool Errors { get; set; }

        /// <summary>
        /// Starts empty, so a company with no users gives an empty list rather than null.
        /// </summary>
        public List<ServerSync_GetCompanyUsers_User_V1> Users { get; set; } = new List<ServerSync_GetCompanyUsers_User_V1>();


    }

    public static class GetCompanyUsersRequest
    {
        public static async Task<GetCompanyUsersResultDTO> GetCompanyUsers(this MELLAREXServerConnection serverConnection, Guid companyID)
        {

            var requestDTO = new GetCompanyUsersRequestDTO()
            {
                CompanyID = companyID
            };

            var requestResult = await serverConnection.SimpleServerRequest<GetCompanyUsersRequestDTO, GetCompanyUsersResultDTO>(requestDTO, System.Threading.CancellationToken.None).ConfigureAwait(false);

            // Null means the request failed; the result's own Success and Errors are not examined
            // here.
            if (requestResult.Success == false) { return null; }


            return requestResult.Result;
        }
    }
}
