/*
 * Adds calls to MELLAREXServerConnection that fetch ElnoRexAI models, either all of them or one by
 * path. Each method builds a request DTO and sends it through SimpleServerRequest with no way to
 * cancel. It returns the deserialized result when the request succeeds and null otherwise. The
 * returned DTO carries its own Success flag, which is separate from the request-level check made
 * here.
 */
using CropRecordsPCL.ServerConnection;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.Sync.CropRecordsServerSync.ElnoRexAIModel.Admin_GetElnoRexAIModels
{
    /// <summary>
    /// Has no fields; the request type itself is enough to tell the server which call this is.
    /// </summary>
    public class GetAllElnoRexAIModels_RequestDTO
    {
    }

    /// <summary>
    /// Starts with an empty model list, so a result without models is never null.
    /// </summary>
    public class GetAllElnoRexAIModels_ResultDTO
    {
        public bool Success { get; set; }
        public List<ElnoRexAIModel_DTO> ElnoRexAIModels { get; set; } = new List<ElnoRexAIModel_DTO>();
    }
}

namespace CropRecordsPCL.Sync.CropRecordsServerSync.ElnoRexAIModel.Admin_GetElnoRexAIModels
{
    public static class GetElnoRexAIModels1
    {
        /// <summary>
        /// Fetches every model; null means the request itself failed, while a non-null result can
        /// still report Success false.
        /// </summary>
        public static async Task<GetAllElnoRexAIModels_ResultDTO?> GetAllElnoRexAIModels(this MELLAREXServerConnection serverConnection)
        {
            var request = new GetAllElnoRexAIModels_RequestDTO();
            var serverResult = await serverConnection.SimpleServerRequest<GetAllElnoRexAIModels_RequestDTO, GetAllElnoRexAIModels_ResultDTO>(request, CancellationToken.None).ConfigureAwait(false);

            return serverResult.Success ? serverResult.Result : null;
        }

        /// <summary>
        /// Fetches one model by path, with the same null rule as GetAllElnoRexAIModels.
        /// </summary>
        public static async Task<GetElnoRexAIModel_ResultDTO?> GetElnoRexAIModel(this MELLAREXServerConnection serverConnection, string modelPath)
        {
            var request = new GetElnoRexAIModel_RequestDTO
            {
                ModelPath = modelPath
            };

            var serverResult = await serverConnection.SimpleServerRequest<GetElnoRexAIModel_RequestDTO, GetElnoRexAIModel_ResultDTO>(request, CancellationToken.None).ConfigureAwait(false);

            return serverResult.Success ? serverResult.Result : null;
        }
    }

}
