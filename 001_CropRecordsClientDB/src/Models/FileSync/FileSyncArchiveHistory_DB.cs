/*
 * Appends the SQL that creates filesyncarchivehistories and its index to the caller's
 * ChangesToMake list; nothing runs here. Each row links a topic id and file path to an optimestamp
 * and integer flags that default to 0.
 */
using System.Collections.Generic;

namespace CropRecordsClientDB.Models.FileSync
{
    public static class FileSyncArchiveHistory_DB
    {
        #region Create/Update

        public static void CreateTable(List<string> ChangesToMake, DBInfo dbinfo)
        {
            ChangesToMake.Add(@"CREATE TABLE filesyncarchivehistories(filesyncarchivehistoryid GUID NOT NULL,filesynctopicid GUID NOT NULL,archived INTEGER DEFAULT 0,autodownload INTEGER DEFAULT 0,optimestamp INTEGER default 0,opgroup GUID NOT NULL,contactname Text,contactid GUID NOT NULL,filepath Text,active INTEGER DEFAULT 0,previousfilesyncarchivehistoryid GUID NOT NULL,newhistory INTEGER DEFAULT 0,CONSTRAINT filesyncarchivehistories_pkey PRIMARY KEY (filesyncarchivehistoryid));");
            // The index leads with newhistory and archived, then filesynctopicid, so filters on
            // those columns in that order can use it.
            ChangesToMake.Add(@"CREATE INDEX filesyncarchivehistories_unprocessed_key ON filesyncarchivehistories(newhistory,archived,filesynctopicid);");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }

        public static void Update1(List<string> ChangesToMake)
        {
            ChangesToMake.Add(@"CREATE INDEX filesyncarchivehistories_unprocessed_key ON filesyncarchivehistories(newhistory,archived,filesynctopicid);");
        }

        #endregion
    }
}
