/*
 * Request and result for asking which files need uploading. The request sends rows of file ID and
 * size, and the result returns result rows plus an Errors flag; both lists start empty.
 */
using System.Collections.Generic;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    public class GetFileSyncFileUploadsRequiredRequestDTO
    {
        public List<FileSyncServerFileUploadsRequiredRequestRow_V1> FileList { get; set; } = new List<FileSyncServerFileUploadsRequiredRequestRow_V1>();
    }

    public class GetFileSyncFileUploadsRequiredResultDTO
    {
        public bool Errors { get; set; }

        public List<FileSyncServerFileUploadsRequiredRequestResultRow_V1> FileList { get; set; } = new List<FileSyncServerFileUploadsRequiredRequestResultRow_V1>();
    }
}
