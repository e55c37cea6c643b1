/*
 * Carries a file to check, together with the topic and filters inherited from the base request.
 */
using CropRecordsPCL.Models;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace CropRecordsPCL.FileSync;

public class FileSync_GetLocalChanges_CheckFileRequest:FileSync_GetLocalChanges_CheckRequest {
    public ICRFileInfo FileInfo { get; set; }
}
