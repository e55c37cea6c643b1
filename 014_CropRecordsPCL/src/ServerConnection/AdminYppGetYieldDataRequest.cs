/*
 * Requests Ypp yield data for the given crop years and farm IDs, passing both lists through
 * unchanged.
 */
using CropRecordsPCL.ServerConnection;

namespace CropRecordsPCL.ServerConnection
{
    public static class AdminYppGetYieldDataRequest
    {
        public static async Task<AdminYppGetYieldDataResultDTO?> AdminYPPGetYieldData(
            this MELLAREXServerConnection serverConnection, 
            List<int> cropYears, 
            List<Guid> farmIDs)
        {
            var requestDTO = new AdminYppGetYieldDataRequestDTO
            {
                CropYears = cropYears,
                FarmIDs = farmIDs
            };

            var result = await serverConnection.SimpleServerRequest
                <AdminYppGetYieldDataRequestDTO, AdminYppGetYieldDataResultDTO>(requestDTO).ConfigureAwait(false);

            // Null signals a failed request, so callers must check for it before reading Farms.
            // Each farm in a successful result nests its fields and their plantings.
            if (!result.Success)
            {
                return null;
            }

            return result.Result;
        }
    }
}
