/*
 * Extension method that sends a company ID, an external org ID and a new company ID to the server.
 * It returns the response with the company details and farm lists, or null when the wrapper's
 * Success is false.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using CropRecordsPCL;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    public static class SetJDOrgSettings2Request
    {
        public static async Task<SetJDOrgSettings2ResultDTO> SetJDOrgSettings2(
            this MELLAREXServerConnection serverConnection,
            Guid companyID,
            string jdOrgID,
            Guid newCompanyID
        )
        {
            var request = new SetJDOrgSettings2RequestDTO()
            {
                CompanyID = companyID,
                JDOrgID = jdOrgID,
                NewCompanyID = newCompanyID
            };

            var result = await serverConnection.SimpleServerRequest<SetJDOrgSettings2RequestDTO, SetJDOrgSettings2ResultDTO>(request, CancellationToken.None).ConfigureAwait(false);
            // Only the wrapper's Success is tested here, not the DTO's own Success or Errors.
            if (!result.Success) return null;
            return result.Result;
        }
    }
}
