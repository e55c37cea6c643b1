/*
 * Extension method that sends a company ID, a farm ID, three external string IDs and a new field
 * ID to the server. It returns the response with the field ID and name the server reports, or null
 * when the wrapper's Success is false.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using CropRecordsPCL;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    public static class SetJDOrgFarmFieldSettings2Request
    {
        public static async Task<SetJDOrgFarmFieldSettings2ResultDTO> SetJDOrgFarmFieldSettings2(
            this MELLAREXServerConnection serverConnection,
            System.Guid companyID,
            System.Guid farmID,
            string jdOrgID,
            string jdFarmID,
            string jdFieldID,
            System.Guid newFieldID
        )
        {
            // The initializer order differs from the parameter order, but each value lands in its
            // matching property. For example, farmID is the second argument yet is assigned last.
            var request = new SetJDOrgFarmFieldSettings2RequestDTO()
            {
                CompanyID = companyID,
                JDOrgID = jdOrgID,
                JDFarmID = jdFarmID,
                JDFieldID = jdFieldID,
                NewFieldID = newFieldID,
                FarmID = farmID
            };

            var result = await serverConnection.SimpleServerRequest<SetJDOrgFarmFieldSettings2RequestDTO, SetJDOrgFarmFieldSettings2ResultDTO>(request, CancellationToken.None).ConfigureAwait(false);
            if (!result.Success) return null;
            return result.Result;
        }
    }
}
