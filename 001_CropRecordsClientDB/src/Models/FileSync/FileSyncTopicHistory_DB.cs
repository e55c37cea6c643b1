/*
 * Supplies SQL text for the topic history table. The caller's list collects statements for
 * creating the table and for each numbered update; nothing is executed here.
 */
using System.Collections.Generic;

namespace CropRecordsClientDB.Models.FileSync
{
    public static class FileSyncTopicHistory_DB
    {
        public static void CreateTable(List<string> ChangesToMake, DBInfo dbinfo)
        {
            // Rows are keyed by filesynctopichistoryid. Flags and timestamps are INTEGER columns
            // that default to 0.
            ChangesToMake.Add("CREATE TABLE filesynctopichistories(filesynctopichistoryid GUID NOT NULL,filesynctopicid GUID NOT NULL,operation Text,optimestamp INTEGER default 0,opgroup GUID NOT NULL,contactname Text,contactid GUID NOT NULL,filename Text,filepath Text,sha1checksum Text,active INTEGER DEFAULT 0,datechanged INTEGER default 0,datecreated INTEGER default 0,previousfilesynctopichistoryid GUID NOT NULL,filesize INTEGER DEFAULT 0,newhistory INTEGER DEFAULT 0,isdirectory INTEGER DEFAULT 0,CONSTRAINT filesynctopichistories_pkey PRIMARY KEY (filesynctopichistoryid));");
            // The index columns are in the order newhistory, operation, filesynctopicid, so
            // lookups that filter on newhistory first can use it.
            ChangesToMake.Add("CREATE INDEX filesynctopichistories_unprocessed_key ON filesynctopichistories(newhistory,operation,filesynctopicid);");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
            return;
        }

        public static void Update1(List<string> ChangesToMake)
        {
            // Adds the same index, under the same name, that CreateTable builds.
            ChangesToMake.Add("CREATE INDEX filesynctopichistories_unprocessed_key ON filesynctopichistories(newhistory,operation,filesynctopicid);");
        }

        public static void Update2(List<string> ChangesToMake)
        {
            // LIKE '%.crtemp' matches file names ending in .crtemp, and Update3 does the same for
            // .crlock, so those history rows are removed.
            ChangesToMake.Add("DELETE from filesynctopichistories where filename like '%.crtemp'");
        }

        public static void Update3(List<string> ChangesToMake)
        {
            ChangesToMake.Add("DELETE from filesynctopichistories where filename like '%.crlock'");
        }
    }
}
