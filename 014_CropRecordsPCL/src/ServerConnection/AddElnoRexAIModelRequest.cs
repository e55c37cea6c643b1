using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    public static class AddElnoRexAIModelRequest
    {
        /// <summary>
        /// Registers an AI model record for the cameras. Returns null if the request fails, or if
        /// the result cannot be cast to AddElnoRexAIModel_ResultDTO.
        /// </summary>
        public static async Task<AddElnoRexAIModel_ResultDTO?> AddElnoRexAIModel(this MELLAREXServerConnection serverConnection, string ModelPath, string Description, bool Active, bool Uploaded, string AiModelType)
        {
            var dto = new AddElnoRexAIModel_RequestDTO
            {
                ModelPath = ModelPath,
                Description = Description,
                Active = Active,
                Uploaded = Uploaded,
                AiModelType = AiModelType
            };
            var result = await serverConnection.SimpleServerRequest<AddElnoRexAIModel_RequestDTO, AddElnoRexAIModel_ResultDTO>(dto).ConfigureAwait(false);
            if (!result.Success)
                return null;
            // The as cast gives null rather than throwing when the type does not match.
            return result.Result;
        }
    }
}
