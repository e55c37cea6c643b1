/*
 * Asks the server to process a set of ElnoRex images with a set of AI models, and returns the
 * reply or null when the call fails.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    public static class ProcessElnoRexImagesRequest
    {
        public static async Task<ProcessElnoRexImagesResultDTO> ProcessElnoRexImages(this MELLAREXServerConnection serverConnection, List<Guid> images, List<ServerSync_ElnoRex_AIModel_Request_V1> aiModels)
        {
            // The passed lists replace the DTO's empty defaults, so a null argument is sent as
            // null, not as an empty list.
            var request = new ProcessElnoRexImagesRequestDTO() { Images = images, AIModels = aiModels };
            var result = await serverConnection.SimpleServerRequest<ProcessElnoRexImagesRequestDTO, ProcessElnoRexImagesResultDTO>(request).ConfigureAwait(false);

            if (!result.Success)
            {
                return null;
            }

            return result.Result;
        }
    }

    public class ProcessElnoRexImagesRequestDTO
    {
        public List<Guid> Images { get; set; } = new List<Guid>();
        public List<ServerSync_ElnoRex_AIModel_Request_V1> AIModels { get; set; } = new List<ServerSync_ElnoRex_AIModel_Request_V1>();
    }

    /// <summary>
    /// The method above reads neither Errors nor Success, so callers must check both.
    /// </summary>
    public class ProcessElnoRexImagesResultDTO
    {
        public bool Errors { get; set; }

        public bool Success { get; set; }
    }

}
