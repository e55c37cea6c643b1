/*
 * Links an AI model path to a crop, together with the detection type, shape key and crop-type flag
 * the server returns for that pairing. Load fetches one record by ID over the given server
 * connection and copies it into this object. When the server reports no crop, Clear resets every
 * property instead. After a load, the object is either a full copy of a server record or fully
 * empty, and no local storage is read or written.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.ElnoRexAIModels;
using CropRecordsPCL.ServerConnection;
using System;
using System.Threading.Tasks;

namespace CropRecordsClientDB
{
    public class ElnoRexCropAIModel : IElnoRexCropAIModel
    {
        public Guid CropAIModelID { get; set; } = Guid.Empty;
        public string AIModelPath { get; set; } = "";
        public Guid CropID { get; set; } = Guid.Empty;
        public string DetectionType { get; set; } = "";
        public string ShapeKey { get; set; } = "";

        public ElnoRexCropAIModel()
        {

        }
        public ElnoRexCropAIModel(Guid cropAiModelId, string aiModelPath, Guid cropId, string detectionType, string shapeKey, bool isCropType)
        {
            CropAIModelID = cropAiModelId;
            AIModelPath = aiModelPath;
            CropID = cropId;
            DetectionType = detectionType;
            ShapeKey = shapeKey;
            IsCropType = isCropType;
        }

        // backend only
        public bool IsCropType { get; set; }
        public void Load(MELLAREXServerConnection SRServer, Guid cropAIModelID)
        {
            // Reading Result waits synchronously for the request, so the calling thread blocks
            // until the server answers.
            Task<ElnoRexCropAIModel_Single_ResultDTO> t1 = ElnoRexCropAIModel_ServerRequests.GetElnoRexCropAIModel_ByID(SRServer, cropAIModelID);
            // An empty CropID discards the record: every property, including IsCropType, goes back
            // to its default rather than keeping values from an earlier load.
            if (t1.Result.cropAIModel.CropID == Guid.Empty)
            {
                Clear();
                return;
            }
            CropAIModelID = t1.Result.cropAIModel.CropAIModelID;
            AIModelPath = t1.Result.cropAIModel.AIModelPath;
            DetectionType = t1.Result.cropAIModel.DetectionType;
            CropID = t1.Result.cropAIModel.CropID;
            ShapeKey = t1.Result.cropAIModel.ShapeKey;
            IsCropType = t1.Result.cropAIModel.IsCropType;
        }

        protected void Clear()
        {
            CropAIModelID = Guid.Empty;
            AIModelPath = "";
            CropID = Guid.Empty;
            DetectionType = "";
            ShapeKey = "";
            IsCropType = false;
        }

        public void Delete()
        {

        }
    }
}
