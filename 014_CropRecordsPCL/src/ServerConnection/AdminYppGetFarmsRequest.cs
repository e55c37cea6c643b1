/*
 * Fetches the Ypp farm list by sending an empty request. It returns null if the request fails and
 * the server's result otherwise.
 */
using CropRecordsPCL.ServerConnection;

namespace CropRecordsPCL.ServerConnection
{
    public static class AdminYppGetFarmsRequest
    {
        public static async Task<AdminYppGetFarmsResultDTO?> AdminYppGetFarms(this MELLAREXServerConnection serverConnection)
        {
            AdminYppGetFarmsRequestDTO requestDTO = new AdminYppGetFarmsRequestDTO();

            var result = await serverConnection.SimpleServerRequest
                <AdminYppGetFarmsRequestDTO, AdminYppGetFarmsResultDTO>(requestDTO).ConfigureAwait(false);

            // Null, not an empty Farms list, signals that the request failed.
            if (!result.Success)
            {
                return null;
            }

            return result.Result;
        }
    }
}
