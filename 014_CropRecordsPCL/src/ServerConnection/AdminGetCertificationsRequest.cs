/*
 * Fetches certifications by sending an empty request through the generic request helper. It
 * returns the wrapped result, or null when the request is not successful. A non-null return can
 * still hold a null Result, so both levels need checking.
 */
using CropRecordsPCL.ServerConnection;

namespace CropRecordsPCL.ServerConnection
{
    public class AdminGetCertificationsResultDTO
    {
        public CropRecordsPCL.Sync.ServerSync_Admin_GetCertifications_Result_V1? Result { get; set; }
    }

    public static class AdminGetCertificationsRequest
    {
        public static async Task<AdminGetCertificationsResultDTO?> AdminGetCertifications(this MELLAREXServerConnection serverConnection)
        {
            AdminGetCertificationsRequestDTO requestDTO = new();

            var result = await serverConnection.SimpleServerRequest<AdminGetCertificationsRequestDTO, AdminGetCertificationsResultDTO>(requestDTO).ConfigureAwait(false);
            return result.Success ? result.Result : null;
        }
    }

    public class AdminGetCertificationsRequestDTO { }
}
