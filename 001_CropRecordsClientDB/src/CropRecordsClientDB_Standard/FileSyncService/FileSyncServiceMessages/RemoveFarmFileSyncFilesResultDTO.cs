/*
 * Holds the pollable request ID, or Guid.Empty when nothing started.
 */
using System;

namespace CropRecordsClientDB_Standard.FileSyncService.FileSyncServiceMessages
{
    public class RemoveFarmFileSyncFilesResultDTO
    {
        public Guid Result { get; set; } = Guid.Empty;
    }
}
