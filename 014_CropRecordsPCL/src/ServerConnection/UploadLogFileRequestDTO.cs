/*
 * Request payload for the log upload: log text and a description, both empty by default.
 */
namespace CropRecordsPCL.ServerConnection
{
    public class UploadLogFileRequestDTO
    {
        public string LogFileText { get; set; } = "";
        public string Description { get; set; } = "";
    }
}
