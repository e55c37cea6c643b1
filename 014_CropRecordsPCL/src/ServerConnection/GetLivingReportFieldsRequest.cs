/*
 * Extension method that sends a company ID, a farm ID and a date range to the server. It returns
 * the fields the server reports, or null when the wrapper's Success is false.
 */
namespace CropRecordsPCL.ServerConnection
{
    public static class GetLivingReportFieldsRequest
    {
        public static async Task<GetLivingReportFieldsResultDTO> GetLivingReportFields(
            this MELLAREXServerConnection serverConnection,
            Guid companyID,
            Guid farmID,
            DateTime startDate,
            DateTime endDate
        )
        {
            // Same shape as the farm request with FarmID added, and no argument is validated
            // before sending.
            var request = new GetLivingReportFieldsRequestDTO()
            {
                CompanyID = companyID,
                FarmID = farmID,
                StartDate = startDate,
                EndDate = endDate
            };

            var result = await serverConnection.SimpleServerRequest<GetLivingReportFieldsRequestDTO, GetLivingReportFieldsResultDTO>(request, CancellationToken.None).ConfigureAwait(false);
            if (!result.Success) return null;
            return result.Result;
        }
    }
}
