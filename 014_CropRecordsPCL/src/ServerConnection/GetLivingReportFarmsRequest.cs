/*
 * Extension method that sends a company ID and a start and end date to the server. It returns the
 * farms the server reports, or null when the wrapper's Success is false.
 */
namespace CropRecordsPCL.ServerConnection
{
    public static class GetLivingReportFarmsRequest
    {
        public static async Task<GetLivingReportFarmsResultDTO> GetLivingReportFarms(
            this MELLAREXServerConnection serverConnection,
            Guid companyID,
            DateTime startDate,
            DateTime endDate
        )
        {
            // The dates are passed as given, and nothing here checks that startDate comes before
            // endDate.
            var request = new GetLivingReportFarmsRequestDTO()
            {
                CompanyID = companyID,
                StartDate = startDate,
                EndDate = endDate
            };

            var result = await serverConnection.SimpleServerRequest<GetLivingReportFarmsRequestDTO, GetLivingReportFarmsResultDTO>(request, CancellationToken.None).ConfigureAwait(false);
            if (!result.Success) return null;
            return result.Result;
        }
    }
}
