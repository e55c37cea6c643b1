/*
 * Describes one upload: the source path and file identifier fixed at construction, a new unique
 * ID, mutable status and outcome fields, and an empty timing collector created for each request.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using Newtonsoft.Json;
using SkiaSharp;
using System;
namespace CropRecordsPCL.FileSync;

public class CRFileSyncUploadRequest(FilePathApp sourceFilePath, string fileIdentifier) {
	public CRFileSyncUploadRequestStatus Status { get; set; }
	public FilePathApp SourceFilePath { get; } = sourceFilePath;

    public string FileIdentifier { get; } = fileIdentifier;

    [JsonProperty]
	public Guid CRFileSyncUploadRequestID { get; } = Guid.NewGuid();
    /// <summary>
    /// This has no default and stays null until it is assigned.
    /// </summary>
    public IFileSyncCachedFile fileSyncCachedFile { get; set; }
    public bool Success { get; set; }
	public Exception? Exception { get; set; }
	public CRFileSyncRequestTiming RequestTiming { get; set; } = new CRFileSyncRequestTiming();
}
