/*
 * Asks the server for the SWAT map builder overview of one crop year across a list of companies,
 * returning the reply or null when the call fails.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    public static class GetAdminSwatMapsBuilderOverviewRequest
    {
        public static async Task<GetAdminSwatMapsBuilderOverviewResultDTO> GetAdminSwatMapsBuilderOverview(this MELLAREXServerConnection serverConnection, List<Guid> companyIDs, int cropYear)
        {
            // The caller's list replaces the DTO's empty default, so a null argument is sent as
            // null.
            var request = new GetAdminSwatMapsBuilderOverviewRequestDTO() { CompanyIDs = companyIDs, CropYear = cropYear };
            var result = await serverConnection.SimpleServerRequest<GetAdminSwatMapsBuilderOverviewRequestDTO, GetAdminSwatMapsBuilderOverviewResultDTO>(request).ConfigureAwait(false);

            if (!result.Success)
            {
                return null;
            }

            return result.Result;
        }
    }

    public class GetAdminSwatMapsBuilderOverviewRequestDTO
    {
        public List<Guid> CompanyIDs { get; set; } = new List<Guid>();
        public int CropYear { get; set; }
    }

    /// <summary>
    /// The method above does not read Errors or Success, so callers must check them before using
    /// FieldWorkOrders.
    /// </summary>
    public class GetAdminSwatMapsBuilderOverviewResultDTO
    {
        public List<ServerSync_GetAdminSwatMapsBuilderOverview_FieldWorkOrder_V1> FieldWorkOrders { get; set; } = new List<ServerSync_GetAdminSwatMapsBuilderOverview_FieldWorkOrder_V1>();
        public bool Errors { get; set; }

        public bool Success { get; set; }
    }
}
