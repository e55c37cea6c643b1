/*
 * Holds one AI model file's details on the client: its path, a description, active and uploaded
 * flags, and a model type string. The constructors only assign properties, and Save does no work,
 * so nothing here reaches storage or the server.
 */
using CropRecordsPCL.Models.ElnoRexAIModels;

namespace CropRecordsClientDB
{
    public class ElnoRexAIModel : IElnoRexAIModel
    {
        public string ModelPath { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;

        public bool Active { get; set; }
        public bool Uploaded { get; set; }
        public string AiModelType { get; set; } = string.Empty;

        public ElnoRexAIModel()
        {

        }
        public ElnoRexAIModel(string modelPath, string description, bool active, bool uploaded, string aiModelType)
        {
            ModelPath = modelPath;
            Description = description;
            Active = active;
            Uploaded = uploaded;
            AiModelType = aiModelType;
        }

        public void Save()
        {
            // i don't see any reason to have this in client, so nothing
        }
    }
}
