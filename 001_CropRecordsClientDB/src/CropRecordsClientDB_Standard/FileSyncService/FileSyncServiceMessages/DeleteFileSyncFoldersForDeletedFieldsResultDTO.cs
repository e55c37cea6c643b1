/*
 * Holds the launched request's Guid, or Guid.Empty when nothing was started.
 */
using System;

namespace CropRecordsClientDB_Standard.FileSyncService.FileSyncServiceMessages
{
    public class DeleteFileSyncFoldersForDeletedFieldsResultDTO
    {
        public Guid Result { get; set; } = Guid.Empty;
    }
}
