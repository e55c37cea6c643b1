/*
 * Reports whether a folder rename succeeded, along with a move ID that defaults to Guid.Empty.
 */
using System;

namespace CropRecordsPCL.Models.FileSync
{
    public class FolderRenamedResult
    {
        public bool Success { get; set; }
        public Guid FolderMoveID { get; set; } = Guid.Empty;
    }
}
