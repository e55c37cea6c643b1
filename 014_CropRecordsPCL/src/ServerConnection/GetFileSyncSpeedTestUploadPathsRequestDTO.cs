/*
 * Number of upload paths, 1 when left unset.
 */
namespace CropRecordsPCL.ServerConnection
{
    public class GetFileSyncSpeedTestUploadPathsRequestDTO
    {
        public int NumPaths { get; set; } = 1;
    }
}
