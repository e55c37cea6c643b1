/*
 * Holds the two mode flags and the shared FileSyncGlobal that the message processor passes on to
 * its handlers.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsClientDB;

namespace CropRecordsClientDB_Standard.FileSyncService
{
    public class FileSyncServiceMessageProcessorArgs
    {
        public bool InAppOnly { get; set; }
        public bool StartedFromWindowsService { get; set; }

        public FileSyncGlobal FileSyncGlobal { get; set; }
    }
}
