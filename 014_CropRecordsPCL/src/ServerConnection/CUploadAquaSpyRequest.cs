/*
 * Uploads one details model to the server, wrapped in a request DTO. It returns the server's
 * result, or null when the request fails.
 */
using CropRecordsPCL.ServerConnection;

namespace CropRecordsPCL.ServerConnection
{
    public static class CUploadAquaSpyRequest
    {
        public static async Task<UploadAquaSpyResultDTO?> UploadAquaSpy(this MELLAREXServerConnection serverConnection, CropRecordsPCL.Models.AquaSpy_V01 details)
        {
            UploadAquaSpyRequestDTO requestDTO = new UploadAquaSpyRequestDTO
            {
                Details = details,
            };

            SRServerRequestResult <UploadAquaSpyResultDTO> result = await serverConnection.SimpleServerRequest
                <UploadAquaSpyRequestDTO, UploadAquaSpyResultDTO>(requestDTO).ConfigureAwait(false);

            // Null means the request itself failed. A non-null result can still report Errors, or
            // Success false, together with a message and a count of rows imported.
            if (!result.Success)
            {
                return null;
            }

            return result.Result;
        }
    }
}
