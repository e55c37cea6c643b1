/*
 * Sends an admin request with no fields for all LorbeBexes and their companies, and returns the
 * server's result DTO, or null if the request wrapper reports failure.
 */
namespace CropRecordsPCL.ServerConnection
{
    public static class AdminGetLorbeBexesRequest
    {
        public static async Task<AdminGetLorbeBexesResultDTO?> AdminGetLorbeBexes(this MELLAREXServerConnection serverConnection)
        {
            var dto = new AdminGetLorbeBexesRequestDTO();
            var result = await serverConnection.SimpleServerRequest<AdminGetLorbeBexesRequestDTO, AdminGetLorbeBexesResultDTO>(dto).ConfigureAwait(false);
            if (!result.Success)
                return null;
            return result.Result!;
        }
    }
}
