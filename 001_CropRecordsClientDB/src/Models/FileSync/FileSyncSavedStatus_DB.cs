/*
 * Defines the single-row table that holds file-sync progress: three timestamps and details about
 * an old sync directory. InitializeData writes the one row under the fixed GUID that the status
 * repository reads. Update2 adds the two directory columns to tables created before they existed
 * and backfills existing rows.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL.Models.FileSync;

namespace CropRecordsClientDB.Models.FileSync
{
    public static class FileSyncSavedStatus_DB
    {
        public static void CreateTable(List<string> ChangesToMake, DBInfo dbinfo)
        {
            ChangesToMake.Add(
                "CREATE TABLE filesyncsavedstatus(filesyncsavedstatusid GUID NOT NULL,lastclientdevicechangedtimestamp INTEGER default 0" +
                ",lastsynccompletedtimestamp INTEGER default 0,lastsyncstartedtimestamp INTEGER default 0" +
                ",oldfilesyncdirectoryname Text,deletefilesfromoldfilesyncdirectory INTEGER DEFAULT 0" +
                ",CONSTRAINT filesyncsavedstatus_pkey PRIMARY KEY (filesyncsavedstatusid)" +
                ");");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
            var fileSyncStatus = new FileSyncSavedStatus_Desktop(dbinfo);
            fileSyncStatus.FileSyncSavedStatusID = new Guid("9DB96528-FDA4-4206-AC50-71C252F951AD"); ;
            // All three timestamps start at -1 rather than the column default of 0.
            fileSyncStatus.LastClientDeviceChangedTimeStamp = -1;
            fileSyncStatus.LastSyncCompletedTimeStamp = -1;
            fileSyncStatus.LastSyncStartedTimeStamp = -1;
            fileSyncStatus.OldFileSyncDirectoryName = "";
            fileSyncStatus.DeleteFilesFromOldFileSyncDirectory = false;
            fileSyncStatus.Save().Wait();
        }

        /// <summary>
        /// ALTER TABLE ADD COLUMN leaves existing rows with no value in the text column, so the
        /// UPDATE sets both new columns to explicit values.
        /// </summary>
        public static void Update2(List<string> ChangesToMake)
        {
            ChangesToMake.Add("ALTER TABLE filesyncsavedstatus ADD COLUMN oldfilesyncdirectoryname Text");
            ChangesToMake.Add("ALTER TABLE filesyncsavedstatus ADD COLUMN deletefilesfromoldfilesyncdirectory INTEGER DEFAULT 0");
            ChangesToMake.Add("UPDATE filesyncsavedstatus set oldfilesyncdirectoryname='', deletefilesfromoldfilesyncdirectory=0");
        }
    }

}
