/*
 * Non-admin call that sends a request with no fields for connected LorbeBexes and returns the
 * result DTO, or null if SimpleServerRequest reports failure.
 */
namespace CropRecordsPCL.ServerConnection
{
    public static class GetLorbeBexesConnectedRequest
    {
        public static async Task<GetLorbeBexesConnectedResultDTO?> GetLorbeBexesConnected(this MELLAREXServerConnection serverConnection)
        {
            var dto = new GetLorbeBexesConnectedRequestDTO();
            var result = await serverConnection.SimpleServerRequest<GetLorbeBexesConnectedRequestDTO, GetLorbeBexesConnectedResultDTO>(dto).ConfigureAwait(false);
            if (!result.Success)
                return null;
            return result.Result!;
        }
    }
}
