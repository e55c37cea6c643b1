/*
 * Asks the server for certification types by sending an empty request object through the
 * connection's generic request helper and unwrapping the typed result. A failed request returns
 * null. Callers must therefore handle null apart from a result whose inner Result is null.
 */
using CropRecordsPCL.ServerConnection;

namespace CropRecordsPCL.ServerConnection
{
    public class AdminGetCertificationTypesResultDTO
    {
        public CropRecordsPCL.Sync.ServerSync_Admin_GetCertificationTypes_Result_V1? Result { get; set; }
    }

    public static class AdminGetCertificationTypesRequest
    {
        public static async Task<AdminGetCertificationTypesResultDTO?> AdminGetCertificationTypes(this MELLAREXServerConnection serverConnection)
        {
            AdminGetCertificationTypesRequestDTO requestDTO = new();

            var result = await serverConnection.SimpleServerRequest<AdminGetCertificationTypesRequestDTO, AdminGetCertificationTypesResultDTO>(requestDTO).ConfigureAwait(false);
            return result.Success ? result.Result : null;
        }
    }

    public class AdminGetCertificationTypesRequestDTO { }
}
