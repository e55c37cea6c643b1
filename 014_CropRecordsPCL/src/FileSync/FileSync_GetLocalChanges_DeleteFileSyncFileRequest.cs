/*
 * Carries an existing sync record to delete, plus the topic and filters from the base request.
 */
using CropRecordsPCL.Models.FileSync;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace CropRecordsPCL.FileSync;

public class FileSync_GetLocalChanges_DeleteFileSyncFileRequest :FileSync_GetLocalChanges_CheckRequest{
    public IFileSyncFile FileSyncFile { get; set; }
}
