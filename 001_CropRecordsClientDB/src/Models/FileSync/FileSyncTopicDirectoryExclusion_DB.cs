/*
 * Defines the exclusion table with a composite primary key of topic ID and path. That key is what
 * makes the repository's INSERT OR IGNORE skip duplicate exclusions.
 */
using System.Collections.Generic;
using CropRecordsPCL.Models.FileSync;

namespace CropRecordsClientDB.Models.FileSync
{
    public static class FileSyncTopicDirectoryExclusion_DB
    {
        public static void CreateTable(List<string> ChangesToMake, DBInfo dbinfo)
        {
            ChangesToMake.Add(
                "CREATE TABLE filesynctopicdirectoryexclusions(filesynctopicid GUID NOT NULL,filepath Text" +
                ",CONSTRAINT filesynctopicdirectoryexclusions_pkey PRIMARY KEY (filesynctopicid,filepath)" +
                ");");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }

    }

}
