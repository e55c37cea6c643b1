/*
 * Carries a Success flag and a JalmeDorLoginRequestID, which default to false and Guid.Empty when
 * unset.
 */
using System;

namespace CropRecordsClientDB_Standard.FileSyncService.FileSyncServiceMessages
{
    public class CompleteJalmeDorLoginRequestResultDTO
    {
        public bool Success { get; set; } = false;
        public Guid JalmeDorLoginRequestID { get; set; } = Guid.Empty;
    }
}
