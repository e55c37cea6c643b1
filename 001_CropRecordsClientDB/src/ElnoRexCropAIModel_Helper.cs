/*
 * Turns server results about crop-to-model links into client ElnoRexCropAIModel objects, and
 * forwards a bulk path rename to the server. Both methods are thin wrappers over
 * ElnoRexCropAIModel_ServerRequests using the caller's server connection, and neither keeps state
 * between calls.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.ElnoRexAIModels;
using CropRecordsPCL.ServerConnection;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsClientDB
{
    public class ElnoRexCropAIModel_Helper
    {
        /// <summary>
        /// Copies the server's records into client model objects. It assumes ElnoRexCropAIModels is
        /// never null; a null list would throw here.
        /// </summary>
        public static async Task<List<IElnoRexCropAIModel>> GetAllCropAIModels_byAIModelPath(MELLAREXServerConnection SRServer, string aiModelPath)
        {
            // The list keeps the server's order, and an empty result gives an empty list rather
            // than null.
            var retval = new List<IElnoRexCropAIModel>();
            ElnoRexCropAIModel_List_ResultDTO result = await ElnoRexCropAIModel_ServerRequests.GetElnoRexCropAIModel_ByAIModelPath(SRServer, aiModelPath);
            foreach (var row in result.ElnoRexCropAIModels)
            {
                retval.Add(new ElnoRexCropAIModel()
                {
                    CropAIModelID = row.CropAIModelID,
                    AIModelPath = row.AIModelPath,
                    CropID = row.CropID,
                    DetectionType = row.DetectionType,
                    ShapeKey = row.ShapeKey,
                    IsCropType = row.IsCropType
                }
                );
            }
            return retval;
        }

        public static async Task<bool> GroupUpdateAIModelsforCropAIModels_byModelPath(MELLAREXServerConnection SRServer, string oldPath, string newPath)
        {
            // ConfigureAwait(false) lets the continuation resume off the caller's synchronization
            // context; the bool is the server request's own result, passed through unchanged.
            return await ElnoRexCropAIModel_ServerRequests.GroupUpdateAIModelPathsForCropAIModels(SRServer, oldPath, newPath).ConfigureAwait(false);
        }
    }
}
