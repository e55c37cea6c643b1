/*
 * Extension method that asks the server for the company list by sending an empty request DTO. It
 * returns the response, or null when the wrapper reports failure.
 */
namespace CropRecordsPCL.ServerConnection
{
    public static class GetLivingReportCompaniesRequest
    {
        public static async Task<GetLivingReportCompaniesResultDTO> GetLivingReportCompanies(
            this MELLAREXServerConnection serverConnection
        )
        {
            // The request has no fields, but the generic call still needs a request object to
            // send.
            var request = new GetLivingReportCompaniesRequestDTO()
            {
        
            };

            var result = await serverConnection.SimpleServerRequest<GetLivingReportCompaniesRequestDTO, GetLivingReportCompaniesResultDTO>(request, CancellationToken.None).ConfigureAwait(false);
            if (!result.Success) return null;
            return result.Result;
        }
    }
}
