/*
 * Lifecycle states of the download transferer; Finished is zero, the default value.
 */
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using System.Collections.Concurrent;


namespace CropRecordsPCL.FileSync
{
    public enum DownloadFilesTransfererState
    {
        Finished = 0,
        Running = 1,
        Finishing = 2
    }
}
