/*
 * Queues the schema for filesynccachedfiles, keyed by sha1checksum, so at most one row exists per
 * checksum. Every state column is an INTEGER flag or size defaulting to 0, covering download,
 * upload, directory-copy progress and errors.
 */
using CropRecordsClientDB.Database;
using CropRecordsPCL.Enums;
using System.Collections.Generic;

namespace CropRecordsClientDB.Models.FileSync
{
    public static class FileSyncCachedFile_DB
    {
        #region Create/Update

        public static void CreateTable(List<string> ChangesToMake, DBInfo dbinfo)
        {
            // The six directory copy flags are already part of this definition, the same columns
            // that Update1 adds by ALTER TABLE.
            ChangesToMake.Add(@"CREATE TABLE filesynccachedfiles(sha1checksum Text NOT NULL,downloading INTEGER DEFAULT 0,downloaded INTEGER DEFAULT 0,needsuploaded INTEGER DEFAULT 0,uploading INTEGER DEFAULT 0,uploaded INTEGER DEFAULT 0,uploaderror INTEGER DEFAULT 0,downloaderror INTEGER DEFAULT 0,needscopiedtodirectories INTEGER DEFAULT 0,needscopiedfromdirectories INTEGER DEFAULT 0,copyingtodirectories INTEGER DEFAULT 0,copyingfromdirectories INTEGER DEFAULT 0,copytodirectorieserror INTEGER DEFAULT 0,copyfromdirectorieserror INTEGER DEFAULT 0,filesize INTEGER default 0,CONSTRAINT filesynccachedfiles_pkey PRIMARY KEY (sha1checksum));");
            ChangesToMake.Add(@"CREATE INDEX filesynccachedfiles_sha1checksum_key ON filesynccachedfiles(sha1checksum);");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }

        /// <summary>
        /// Each ALTER TABLE adds one flag with DEFAULT 0, which SQLite also writes into every row
        /// already present, so existing cached files start with no copy pending or failed.
        /// </summary>
        public static void Update1(List<string> ChangesToMake, DBInfo dbinfo)
        {
            ChangesToMake.Add(@"ALTER TABLE filesynccachedfiles ADD COLUMN needscopiedtodirectories INTEGER DEFAULT 0");
            ChangesToMake.Add(@"ALTER TABLE filesynccachedfiles ADD COLUMN needscopiedfromdirectories INTEGER DEFAULT 0");
            ChangesToMake.Add(@"ALTER TABLE filesynccachedfiles ADD COLUMN copyingtodirectories INTEGER DEFAULT 0");
            ChangesToMake.Add(@"ALTER TABLE filesynccachedfiles ADD COLUMN copyingfromdirectories INTEGER DEFAULT 0");
            ChangesToMake.Add(@"ALTER TABLE filesynccachedfiles ADD COLUMN copytodirectorieserror INTEGER DEFAULT 0");
            ChangesToMake.Add(@"ALTER TABLE filesynccachedfiles ADD COLUMN copyfromdirectorieserror INTEGER DEFAULT 0");
        }

        #endregion
    }
}
