using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    public static class GetElnoRexsRequest
    {
        /// <summary>
        /// Takes no filter and asks for every camera the server returns. Returns null on a failed
        /// request.
        /// </summary>
        public static async Task<GetElnoRexsResultDTO> GetElnoRexs(this MELLAREXServerConnection serverConnection)
        {
            var request = new GetElnoRexsRequestDTO() { };
            var result = await serverConnection.SimpleServerRequest<GetElnoRexsRequestDTO, GetElnoRexsResultDTO>(request).ConfigureAwait(false);

            if (!result.Success)
            {
                return null;
            }

            return result.Result;
        }
    }

    public class GetElnoRexsRequestDTO
    {
    }

    /// <summary>
    /// ElnoRexs starts as an empty list, so a successful reply that omits it still gives a list,
    /// not null.
    /// </summary>
    public class GetElnoRexsResultDTO
    {
        public List<ServerSync_GetElnoRexs_ElnoRex_Result_V1> ElnoRexs { get; set; } = new List<ServerSync_GetElnoRexs_ElnoRex_Result_V1>();
        public bool Errors { get; set; }

        public bool Success { get; set; }
    }
}
