/*
 * Names a top-level sync directory and its path; both default to empty.
 */
using System;

namespace CropRecordsPCL.Models.FileSync
{
    public class FileSyncTopLevelDirectory
    {
        public String DirectoryName { get; set; } = "";
        public FilePathApp DirectoryPath { get; set; } = new FilePathApp("");
    }
}
