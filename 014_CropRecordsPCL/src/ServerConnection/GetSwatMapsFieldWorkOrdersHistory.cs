/*
 * Fetches the SWAT map field work order history from the server, either with explicit paging and
 * filters or through a no-argument shortcut. Both paths end in the second overload, which builds
 * the request and returns null when the call fails.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    public static class GetSwatMapsFieldWorkOrdersHistory
    {
        public static async Task<ServerSync_GetSwatMapFieldWorkOrdersResult_V1> GetSwatMapsHistory(this MELLAREXServerConnection serverConnection)
        {
            // Sends a zero offset, a zero limit, empty ids for company, farm and field, and no
            // dates. This class gives those values no meaning of its own.
            return await GetSwatMapsHistory(serverConnection, 0, 0, Guid.Empty, Guid.Empty, Guid.Empty, null, null).ConfigureAwait(false);
        }

        public static async Task<ServerSync_GetSwatMapFieldWorkOrdersResult_V1> GetSwatMapsHistory(this MELLAREXServerConnection serverConnection, 
            int startingOffset, int limit, Guid companyId, Guid farmId, Guid fieldId, DateTime? startDate, DateTime? endDate)
        {
            var request = new ServerSync_GetSwatMapFieldWorkOrdersHistoryRequest_V1() { StartingOffset = startingOffset, Limit = limit,
                CompanyId = companyId, FarmID = farmId, FieldId = fieldId,
                    StartDate = startDate, EndDate = endDate };
            var result = await serverConnection.SimpleServerRequest<ServerSync_GetSwatMapFieldWorkOrdersHistoryRequest_V1, ServerSync_GetSwatMapFieldWorkOrdersResult_V1>(request).ConfigureAwait(false);

            if (!result.Success)
            {
                return null;
            }

            return result.Result;
        }
    }
}
