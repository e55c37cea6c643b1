/*
 * Requests the admin list of ElnoRex records together with their companies, using a request DTO
 * with no fields, and returns null when SimpleServerRequest reports failure.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    public static class AdminGetElnoRexsRequest
    {
        public static async Task<AdminGetElnoRexsResultDTO?> AdminGetElnoRexs(this MELLAREXServerConnection serverConnection)
        {
            var dto = new AdminGetElnoRexsRequestDTO();
            var result = await serverConnection.SimpleServerRequest<AdminGetElnoRexsRequestDTO, AdminGetElnoRexsResultDTO>(dto).ConfigureAwait(false);
            if (!result.Success)
                return null;
            return result.Result;
        }
    }

    public class AdminGetElnoRexsRequestDTO
    {
    }

    public class AdminGetElnoRexsResultDTO
    {
        public bool Errors { get; set; }
        public bool Success { get; set; }
        /// <summary>
        /// Both lists are created empty, so a new result object holds no null lists unless a setter
        /// assigns one.
        /// </summary>
        public List<ServerSync_Admin_GetElnoRexs_ElnoRex_Result_V1> ElnoRexs { get; set; } = new List<ServerSync_Admin_GetElnoRexs_ElnoRex_Result_V1>();
        public List<ServerSync_Admin_GetElnoRexs_Company_Result_V1> Companies { get; set; } = new List<ServerSync_Admin_GetElnoRexs_Company_Result_V1>();
    }
}
