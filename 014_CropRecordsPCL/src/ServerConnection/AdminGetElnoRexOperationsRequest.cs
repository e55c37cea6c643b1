/*
 * Fetches admin ElnoRex operations by sending a request DTO with no fields, and returns null when
 * the request fails. The result reuses BaseResultDTO over a list of operation rows. Each row
 * extends ElnoRexOperationRecord with the company id and the company, farm and field names, so
 * every row names where it belongs.
 */
using CropRecordsPCL.Models.ElnoRex;

namespace CropRecordsPCL.ServerConnection
{
    public static class AdminGetElnoRexOperationsRequest
    {
        public static async Task<AdminGetElnoRexOperationsResultDTO?> AdminGetElnoRexOperations(this MELLAREXServerConnection serverConnection)
        {
            var dto = new AdminGetElnoRexOperationsRequestDTO();
            var result = await serverConnection.SimpleServerRequest<AdminGetElnoRexOperationsRequestDTO, AdminGetElnoRexOperationsResultDTO>(dto).ConfigureAwait(false);
            if (!result.Success)
                return null;
            return result.Result;
        }
    }

    public class AdminGetElnoRexOperationsRequestDTO
    {
        public AdminGetElnoRexOperationsRequestDTO()
        {
        }
    }

    public class AdminGetElnoRexOperationsResultDTO : BaseResultDTO<List<ServerSync_Admin_ElnoRex_ElnoRexOperation>>
    {
    }

    public class ServerSync_Admin_ElnoRex_ElnoRexOperation : ElnoRexOperationRecord
    {
        /// <summary>
        /// Defaults to Guid.Empty and empty strings, so a row without company data still holds
        /// non-null values.
        /// </summary>
        public Guid CompanyId { get; set; } = Guid.Empty;
        public string CompanyName { get; set; } = string.Empty;
        public string FarmName { get; set; } = string.Empty;
        public string FieldName { get; set; } = string.Empty;
    }
}
