/*
 * Appends the SQL for filesyncdirectorychangedtimes, which keeps one changedtime integer per
 * directorypath. The primary key allows a single row per path, and changedtime is 0 when not
 * given.
 */
using System.Collections.Generic;

namespace CropRecordsClientDB.Models.FileSync
{
    public static class FileSyncDirectoryChangedTime_DB
    {
        #region Create/Update

        public static void CreateTable(List<string> ChangesToMake, DBInfo dbinfo)
        {
            ChangesToMake.Add(@"CREATE TABLE filesyncdirectorychangedtimes(directorypath Text NOT NULL,changedtime INTEGER DEFAULT 0,CONSTRAINT filesyncdirectorychangedtimes_pkey PRIMARY KEY (directorypath));");
            ChangesToMake.Add(@"CREATE INDEX filesyncdirectorychangedtimes_directorypath_key ON filesyncdirectorychangedtimes(directorypath);");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }
        #endregion
    }
}
