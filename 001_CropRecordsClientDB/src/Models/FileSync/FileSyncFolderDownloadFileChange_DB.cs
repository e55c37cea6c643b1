/*
 * Appends the SQL for filesyncfolderdownloadfilechanges, whose rows hold a file entry with
 * conflict and resolution choices and sync progress flags. The table declares no primary key, so
 * duplicate rows are not rejected. Its filesyncfolderdownloadid column shares its name with the
 * key of filesyncfolderdownloads, and filepath compares case-insensitively.
 */
using System.Collections.Generic;

namespace CropRecordsClientDB.Models.FileSync
{
    public static class FileSyncFolderDownloadFileChange_DB
    {
        #region Create/Update

        public static void CreateTable(List<string> ChangesToMake, DBInfo dbinfo)
        {
            ChangesToMake.Add(@"CREATE TABLE filesyncfolderdownloadfilechanges(filesyncfolderdownloadfilechangeid GUID NOT NULL,filepath Text collate nocase,filename Text,deleted INTEGER DEFAULT 0,isdirectory INTEGER DEFAULT 0,conflicted INTEGER DEFAULT 0,conflictresolution INTEGER DEFAULT 0,ignoreresolution INTEGER DEFAULT 0,ignoreall INTEGER DEFAULT 0,conflictradioid INTEGER DEFAULT 0,manualresolvepath Text,manualresolvefilename Text,synccurrently INTEGER DEFAULT 0,synccomplete INTEGER DEFAULT 0,autoresolvedsynccomplete INTEGER DEFAULT 0,filesyncfolderdownloadid GUID NOT NULL);");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }
        #endregion
    }
}
