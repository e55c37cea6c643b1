/*
 * Appends the SQL for filesyncfolderdownloads, keyed by filesyncfolderdownloadid. Each row carries
 * a topic id, a folder text and toggle, conflict-resolution and listing-state integers that
 * default to 0.
 */
using System.Collections.Generic;

namespace CropRecordsClientDB.Models.FileSync
{
    public static class FileSyncFolderDownload_DB
    {
        #region Create/Update

        public static void CreateTable(List<string> ChangesToMake, DBInfo dbinfo)
        {
            ChangesToMake.Add(@"CREATE TABLE filesyncfolderdownloads(filesyncfolderdownloadid GUID NOT NULL,filesynctopicid GUID NOT NULL,folder Text,settingstogglethisfolderorfile INTEGER default 0,userthisfolderorfile INTEGER default 0,conflictresolutionall INTEGER default 0,checkremotesync INTEGER DEFAULT 0,listinguptodate INTEGER DEFAULT 0,CONSTRAINT filesyncfolderdownloads_pkey PRIMARY KEY (filesyncfolderdownloadid));");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }
        #endregion
    }
}
