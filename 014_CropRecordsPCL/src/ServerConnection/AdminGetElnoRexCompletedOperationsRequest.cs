/*
 * Fetches completed ElnoRex operations for one request date. It wraps the date in a request DTO
 * and returns null when SimpleServerRequest reports failure.
 */
using CropRecordsPCL.Models.ElnoRex;

namespace CropRecordsPCL.ServerConnection
{
    public static class AdminGetElnoRexCompletedOperationsRequest
    {
        public static async Task<AdminGetElnoRexCompletedOperationsResultDTO?> AdminGetElnoRexCompletedOperations(this MELLAREXServerConnection serverConnection, DateTime requestDate)
        {
            var dto = new AdminGetElnoRexCompletedOperationsRequestDTO() { RequestDate = requestDate };
            var result = await serverConnection.SimpleServerRequest<AdminGetElnoRexCompletedOperationsRequestDTO, AdminGetElnoRexCompletedOperationsResultDTO>(dto).ConfigureAwait(false);
            if (!result.Success)
                return null;
            // The operations list is carried by the BaseResultDTO base type of the returned
            // object.
            return result.Result;
        }
    }
}
