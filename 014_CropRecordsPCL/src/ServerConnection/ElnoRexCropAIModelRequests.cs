/*
 * Defines the data shapes for managing crop AI model records and the extension methods that ask
 * the server for them. Each method wraps its arguments in a request DTO and passes it, with the
 * expected reply type, to the connection's SimpleServerRequest. It then unwraps the reply: on a
 * failed call the reads return null and the writes return false. ElnoRexCropAIModel_DO travels
 * both ways, inside AddModel requests and inside single and list replies. The methods keep no
 * state of their own.
 */
using CropRecordsPCL.Models;

namespace CropRecordsPCL.ServerConnection 
{
    /// <summary>
    /// Every property starts as Guid.Empty, an empty string or false, so a record built with the
    /// parameterless constructor has no null strings until a caller sets one.
    /// </summary>
    public class ElnoRexCropAIModel_DO : IElnoRexCropAIModel
    {
        public Guid CropAIModelID { get; set; } = Guid.Empty;
        public string AIModelPath { get; set; } = "";
        public Guid CropID { get; set; } = Guid.Empty;
        public string DetectionType { get; set; } = "";

        public string ShapeKey { get; set; } = "";

        public bool IsCropType { get; set; }

        /// <summary>
        /// Used by the property initializers of the AddModel request and the single-result reply
        /// below, which each start with a blank record.
        /// </summary>
        public ElnoRexCropAIModel_DO()
        {

        }

        /// <summary>
        /// Copies each argument into its property, one to one, without checking any of them.
        /// </summary>
        public ElnoRexCropAIModel_DO(Guid cropAiModelId, string aiModelPath, Guid cropId, string detectionType, string shapeKey, bool isCropType)
        {
            CropAIModelID = cropAiModelId;
            AIModelPath = aiModelPath;
            CropID = cropId;
            DetectionType = detectionType;
            ShapeKey = shapeKey;
            IsCropType = isCropType;
        }
    }

    /// <summary>
    /// Has no fields; the request carries nothing beyond its type.
    /// </summary>
    public class ElnoRexCropAIModel_GetAll_RequestDTO
    {

    }

    public class ElnoRexCropAIModel_GetByID_RequestDTO
    {
        public Guid CropAIModelID { get; set; } = Guid.Empty;
    }

    public class ElnoRexCropAIModel_GetByAIModelPath_RequestDTO
    {
        public string AIModelPath { get; set; } = String.Empty;
    }

    public class ElnoRexCropAIModel_GetByCropID_RequestDTO
    {
        public Guid CropID { get; set; } = Guid.Empty;
    }

    public class ElnoRexCropAIModel_AddModel_RequestDTO
    {
        public ElnoRexCropAIModel_DO ElnoRexCropAIModel_DO { get; set; } = new ElnoRexCropAIModel_DO();
    }

    public class ElnoRexCropAIModel_DeleteModel_RequestDTO
    {
        public Guid CropAIModelID { get; set; } = Guid.Empty;
    }

    public class ElnoRexCropAIModel_UpdateAllAIModelPaths_RequestDTO
    {
        public string OldPath { get; set; } = String.Empty;
        public string NewPath { get; set; } = String.Empty;
    }

    /// <summary>
    /// This Success flag is separate from the call's Success. GetElnoRexCropAIModel_ByID returns
    /// this object without reading it, so a caller must test it.
    /// </summary>
    public class ElnoRexCropAIModel_Single_ResultDTO
    {
        public bool Success { get; set; }
        public ElnoRexCropAIModel_DO cropAIModel { get; set; } = new ElnoRexCropAIModel_DO();
    }

    public class ElnoRexCropAIModel_List_ResultDTO
    {
        public List<ElnoRexCropAIModel_DO> ElnoRexCropAIModels { get; set; } = new List<ElnoRexCropAIModel_DO>();
    }

    public class ElnoRexCropAIModel_UpdateModel_ResultDTO
    {
        /// <summary>
        /// Success here is a public field, unlike the property on the single-result reply. The Add,
        /// Delete and group update methods return its value when the call itself succeeds.
        /// </summary>
        public bool Success;
    }

    public class ElnoRexCropAIModel_AddModel_ResultDTO
    {
        public bool Success;
    }

    public class ElnoRexCropAIModel_DeleteModel_ResultDTO
    {
        public bool Success;
    }

    public static class ElnoRexCropAIModel_ServerRequests
    {
        public static async Task<List<ElnoRexCropAIModel_DO>> GetAllElnoRexCropAIModels(this MELLAREXServerConnection serverConnection)
        {
            var request = new ElnoRexCropAIModel_GetAll_RequestDTO();
            // ConfigureAwait(false) lets the rest of the method run without returning to the
            // caller's context, and nothing after the await depends on that context.
            var result = await serverConnection.SimpleServerRequest<ElnoRexCropAIModel_GetAll_RequestDTO, ElnoRexCropAIModel_List_ResultDTO>(request).ConfigureAwait(false);

            if (!result.Success)
            {
                // A failed call gives null, not an empty list, so callers can tell a failure from
                // a server that holds no models.
                return null;
            }

            return result.Result.ElnoRexCropAIModels;
        }

        public static async Task<ElnoRexCropAIModel_Single_ResultDTO> GetElnoRexCropAIModel_ByID(this MELLAREXServerConnection serverConnection, Guid cropAIModelID)
        {
            var request = new ElnoRexCropAIModel_GetByID_RequestDTO { CropAIModelID = cropAIModelID };
            var result = await serverConnection.SimpleServerRequest<ElnoRexCropAIModel_GetByID_RequestDTO, ElnoRexCropAIModel_Single_ResultDTO>(request).ConfigureAwait(false);

            if (!result.Success)
            {

                return null;
            }

            return result.Result;
        }

        /// <summary>
        /// Unlike the GetAll and ByCropID methods, this returns the whole list DTO rather than its
        /// inner list.
        /// </summary>
        public static async Task<ElnoRexCropAIModel_List_ResultDTO> GetElnoRexCropAIModel_ByAIModelPath(this MELLAREXServerConnection serverConnection, string aiModelPath)
        {
            var request = new ElnoRexCropAIModel_GetByAIModelPath_RequestDTO { AIModelPath = aiModelPath };
            var result = await serverConnection.SimpleServerRequest<ElnoRexCropAIModel_GetByAIModelPath_RequestDTO, ElnoRexCropAIModel_List_ResultDTO>(request).ConfigureAwait(false);

            if (!result.Success)
            {
                return null;
            }

            return result.Result;
        }

        public static async Task<List<ElnoRexCropAIModel_DO>> GetElnoRexCropAIModel_ByCropID(this MELLAREXServerConnection serverConnection, Guid cropID)
        {
            var request = new ElnoRexCropAIModel_GetByCropID_RequestDTO { CropID = cropID };
            var result = await serverConnection.SimpleServerRequest<ElnoRexCropAIModel_GetByCropID_RequestDTO, ElnoRexCropAIModel_List_ResultDTO>(request).ConfigureAwait(false);

            if (!result.Success)
            {
                return null;
            }

            return result.Result.ElnoRexCropAIModels;
        }

        public static async Task<bool> AddElnoRexCropAIModel(this MELLAREXServerConnection serverConnection, ElnoRexCropAIModel_DO model)
        {
            var request = new ElnoRexCropAIModel_AddModel_RequestDTO() { ElnoRexCropAIModel_DO = model };
            var result = await serverConnection.SimpleServerRequest<ElnoRexCropAIModel_AddModel_RequestDTO, ElnoRexCropAIModel_AddModel_ResultDTO>(request).ConfigureAwait(false);

            if (!result.Success)
            {
                // False here covers a failed call. A call that succeeds still yields false when
                // the server's reply sets its own Success to false.
                return false;
            }

            return result.Result.Success;
        }

        public static async Task<bool> DeleteElnoRexCropAIModel(this MELLAREXServerConnection serverConnection, Guid elnoRexCropAIModelID)
        {
            var request = new ElnoRexCropAIModel_DeleteModel_RequestDTO() { CropAIModelID = elnoRexCropAIModelID };
            var result = await serverConnection.SimpleServerRequest<ElnoRexCropAIModel_DeleteModel_RequestDTO, ElnoRexCropAIModel_DeleteModel_ResultDTO>(request).ConfigureAwait(false);

            if (!result.Success)
            {
                return false;
            }

            return result.Result.Success;
        }
        /// <summary>
        /// Sends both paths in one request and gets one Success flag back for the whole group,
        /// reusing the UpdateModel reply type, so there is no per-model result.
        /// </summary>
        public static async Task<bool> GroupUpdateAIModelPathsForCropAIModels(this MELLAREXServerConnection serverConnection, string oldPath, string newPath)
        {
            var request = new ElnoRexCropAIModel_UpdateAllAIModelPaths_RequestDTO() { OldPath = oldPath, NewPath = newPath };
            var result = await serverConnection.SimpleServerRequest<ElnoRexCropAIModel_UpdateAllAIModelPaths_RequestDTO, ElnoRexCropAIModel_UpdateModel_ResultDTO>(request).ConfigureAwait(false);

            if (!result.Success)
            {
                return false;
            }

            return result.Result.Success;
        }
    }
}
