/*
 * Upload-path lookup result: its own Success and Errors flags, whether the file already exists,
 * the upload path and the instance ID.
 */
using System;

namespace CropRecordsPCL.ServerConnection
{
    public class GetFileSyncFileUploadPathResultDTO
    {
        public bool Errors { get; set; }
        public bool Success { get; set; }

        public bool AlreadyExists { get; set; }

        public string FileUploadPath { get; set; } = "";

        public Guid FileSyncFileInstanceID { get; set; } = Guid.Empty;
    }
}
