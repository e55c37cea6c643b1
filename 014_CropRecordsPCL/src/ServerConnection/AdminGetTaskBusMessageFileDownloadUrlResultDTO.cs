/*
 * Defines the request that selects one task file by key and direction, and the result with a
 * success flag, an error message and the URL.
 */
namespace CropRecordsPCL.ServerConnection
{
    public class AdminGetTaskBusMessageFileDownloadUrlRequestDTO
    {
        public Guid TaskId { get; set; }
        /// <summary>
        /// True selects output files; false selects input files.
        /// </summary>
        public bool IsOutput { get; set; }
        public string FileKey { get; set; } = "";
    }

    public class AdminGetTaskBusMessageFileDownloadUrlResultDTO
    {
        public bool Success { get; set; }
        public string ErrorMessage { get; set; } = "";
        public string DownloadUrl { get; set; } = "";
    }
}
