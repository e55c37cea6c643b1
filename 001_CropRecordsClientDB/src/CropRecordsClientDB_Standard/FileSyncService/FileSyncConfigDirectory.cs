/*
 * Makes sure the FileSync folder exists under CropRecords in the current user's local application
 * data, creating it and any missing parent folders; if it already exists, nothing changes.
 */
using CropRecordsClientDB_Standard.FileSyncService.FileSyncServiceMessages;
using CropRecordsClientDB;
using System;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using System.IO;

namespace CropRecordsClientDB_Standard.FileSyncService
{
    public class FileSyncConfigDirectory
        {
        public static void Create()
        {        
            var directory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CropRecords", "FileSync");
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
        }
    }
}
