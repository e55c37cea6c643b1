/*
 * Appends the SQL for filesynccachedirectories, where each row holds a directory id, a
 * directorypath and a sortorder that defaults to 0; nothing runs here.
 */
using System.Collections.Generic;

namespace CropRecordsClientDB.Models.FileSync
{
    public static class FileSyncCacheDirectory_DB
    {
        #region Create/Update

        public static void CreateTable(List<string> ChangesToMake, DBInfo dbinfo)
        {
            ChangesToMake.Add(@"CREATE TABLE filesynccachedirectories(filesynccachedirectoryid GUID NOT NULL,directorypath Text,sortorder INTEGER DEFAULT 0,CONSTRAINT filesynccachedirectories_pkey PRIMARY KEY (filesynccachedirectoryid));");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }
        #endregion
    }
}
