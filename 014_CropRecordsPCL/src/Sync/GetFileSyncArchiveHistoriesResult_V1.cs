/*
 * Reply that carries archive history entries and an error message; the list starts empty.
 */
using System.Collections.Generic;

namespace CropRecordsPCL.Sync
{
    public class GetFileSyncArchiveHistoriesResult_V1
    {
        public List<FileSyncArchiveHistoryEntry_V1> ArchiveHistories { get; set; } = new List<FileSyncArchiveHistoryEntry_V1>();

        public string ErrorMessage { get; set; } = "";
    }
}
