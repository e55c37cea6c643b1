/*
 * Holds the status list, which starts as an empty list, plus a Success flag that the handler does
 * not set.
 */
using CropRecordsPCL.FileSync;
using System.Collections.Generic;

namespace CropRecordsClientDB_Standard.FileSyncService.FileSyncServiceMessages
{
    public class GetStatusResultDTO
    {
        public bool Success { get; set; }

        public List<FileSyncStatusStructIPC> Statuses { get; set; } = new List<FileSyncStatusStructIPC>();
    }
}
