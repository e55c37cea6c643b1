/*
 * Sends a quantity of ElnoRex records to add through an extension on MELLAREXServerConnection, and
 * returns the server's result DTO, or null when the request wrapper reports failure.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    public static class AdminAddElnoRexsRequest
    {
        public static async Task<AdminAddElnoRexsResultDTO?> AdminAddElnoRexs(this MELLAREXServerConnection serverConnection, int quantityToAdd)
        {
            var dto = new AdminAddElnoRexsRequestDTO { QuantityToAdd = quantityToAdd };
            var result = await serverConnection.SimpleServerRequest<AdminAddElnoRexsRequestDTO, AdminAddElnoRexsResultDTO>(dto).ConfigureAwait(false);
            if (!result.Success)
                return null;
            return result.Result!;
        }
    }
}
