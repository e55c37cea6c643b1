/*
 * Non-admin request for LorbeBexes and their companies that returns null when the request wrapper
 * reports failure.
 */
namespace CropRecordsPCL.ServerConnection
{
    public static class GetLorbeBexesRequest
    {
        public static async Task<GetLorbeBexesResultDTO?> GetLorbeBexes(this MELLAREXServerConnection serverConnection)
        {
            var dto = new GetLorbeBexesRequestDTO();
            var result = await serverConnection.SimpleServerRequest<GetLorbeBexesRequestDTO, GetLorbeBexesResultDTO>(dto).ConfigureAwait(false);
            if (!result.Success)
                return null;
            // The result's own Errors and Success flags are not inspected here.
            return result.Result!;
        }
    }
}
