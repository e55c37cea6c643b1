/*
 * Holds settable options for a file-sync client, with defaults of ten parallel uploads, fifty
 * parallel downloads, topic selection "OnlySynched" and file-date setting enabled.
 */
using CropRecordsPCL.Services;

namespace CropRecordsPCL.FileSync;
public class CRFileSyncClientOptions {
    public CRFileSyncClientType ClientType { get; set; }
    public int NumParallelUploads { get; set; } = 10;
    public int NumParallelDownloads { get; set; } = 50;
    public string TopicSelection { get; set; } = "OnlySynched";
    public bool EnableDirectoryShortcutting { get; set; }
    public bool Trace { get; set; }
    public bool TraceProcessLocalChanges { get; set; }
    public bool TraceProcessLocalChanges2 { get; set; }
    public bool CanSetFileDates { get; set; } = true;
}
