/*
 * Holds the request data shared by the check and delete requests: the topic being scanned and its
 * file filters.
 */
using CropRecordsPCL.Models.FileSync;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace CropRecordsPCL.FileSync;

public class FileSync_GetLocalChanges_CheckRequest {
    public IFileSyncTopic FileSyncTopic { get; set; }
    public List<IFileSyncFileFilter> TopicFileFilters { get; set; }
}
