/*
 * A request naming a field and a file name, and a reply carrying the file's checksum, size,
 * storage bucket and key, download URI, and separate Success and Errors flags.
 */
using System;

namespace CropRecordsPCL.ServerConnection.FileSync.FileSync_GetCheckSumFromFieldAndFilename;


public class GetCheckSumFromFieldAndFilenameRequestDTO
{
    public Guid Fieldid { get; set; }

    public string FileName { get; set; } = null!;
}


public class GetCheckSumFromFieldAndFilenameResultDTO
{
    public bool Success { get; set; }

    public string Checksum { get; set; } = null!;

    public long FileSize { get; set; }

    public bool Errors { get; set; }

    public string Bucket { get; set; } = null!;

    public string S3Key { get; set; } = null!;

    public string DownloadUri { get; set; } = null!;
}
