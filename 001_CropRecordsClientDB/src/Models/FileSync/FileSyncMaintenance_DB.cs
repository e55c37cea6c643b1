/*
 * Queues the SQL for the maintenance-flag table and for each flag that later updates insert. Each
 * UpdateN adds one INSERT of a fixed flag name. The flag column is the primary key, so the same
 * update applied twice makes its INSERT fail.
 */
using System.Collections.Generic;
using CropRecordsPCL.Models.FileSync;

namespace CropRecordsClientDB.Models.FileSync
{
    public static class FileSyncMaintenance_DB
    {
        public static void CreateTable(List<string> ChangesToMake, DBInfo dbinfo)
        {
            // One text column is the whole row and also the primary key, so each flag name can be
            // stored only once.
            ChangesToMake.Add(
                "CREATE TABLE filesyncmaintenanceflags(filesyncmaintenanceflag Text" +
                ",CONSTRAINT filesyncmaintenanceflags_pkey PRIMARY KEY (filesyncmaintenanceflag)" +
                ");");
        }

        public static void InitializeData(DBInfo dbinfo)
        {

        }

        /// <summary>
        /// Only queues the INSERT; the flag is written when the caller runs ChangesToMake.
        /// </summary>
        public static void Update1(List<string> ChangesToMake, DBInfo dbinfo)
        {
            ChangesToMake.Add("INSERT INTO filesyncmaintenanceflags (filesyncmaintenanceflag) VALUES('PurgeFileSyncTopics');");
        }

        public static void Update2(List<string> ChangesToMake, DBInfo dbinfo)
        {
            ChangesToMake.Add("INSERT INTO filesyncmaintenanceflags (filesyncmaintenanceflag) VALUES('PurgeFileSyncFilesFix1');");
        }

        public static void Update3(List<string> ChangesToMake, DBInfo dbinfo)
        {
            ChangesToMake.Add("INSERT INTO filesyncmaintenanceflags (filesyncmaintenanceflag) VALUES('PurgeFileSyncTopicsObrifen');");
        }

        public static void Update4(List<string> ChangesToMake, DBInfo dbinfo)
        {
            ChangesToMake.Add("INSERT INTO filesyncmaintenanceflags (filesyncmaintenanceflag) VALUES('CatchupFileSyncTopicFolderPathOwner');");
        }
    }
}
