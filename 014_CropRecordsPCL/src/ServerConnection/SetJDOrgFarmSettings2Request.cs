/*
 * Extension method that sends a company ID, two external string IDs and a new farm ID to the
 * server. It returns the response holding one farm record, or null when the wrapper's Success is
 * false.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using CropRecordsPCL;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    public static class SetJDOrgFarmSettings2Request
    {
        public static async Task<SetJDOrgFarmSettings2ResultDTO> SetJDOrgFarmSettings2(
            this MELLAREXServerConnection serverConnection,
            Guid companyID,
            string jdOrgID,
            string jdFarmID,
            Guid newFarmID
        )
        {
            var request = new SetJDOrgFarmSettings2RequestDTO()
            {
                CompanyID = companyID,
                JDOrgID = jdOrgID,
                JDFarmID = jdFarmID,
                NewFarmID = newFarmID
            };

            // No argument is checked here, so Guid.Empty or empty strings are sent as they are.
            var result = await serverConnection.SimpleServerRequest<SetJDOrgFarmSettings2RequestDTO, SetJDOrgFarmSettings2ResultDTO>(request, CancellationToken.None).ConfigureAwait(false);
            if (!result.Success) return null;
            return result.Result;
        }
    }
}
