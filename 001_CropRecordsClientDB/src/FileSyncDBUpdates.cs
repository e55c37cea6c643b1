/*
 * Applies a numbered series of schema and data migrations to the file-sync SQLite database of the
 * FileSyncDB given to the constructor. Most steps start an empty list, let a FileSync model helper
 * fill it with SQL statements, and pass it to RunChangesToMake. RunChangesToMake runs those
 * statements in order on one connection inside one transaction. A few steps instead call a helper
 * that works on the database through dbinfo, blocking on its Task where one is returned. Most
 * steps wrap their work in a SQLiteException filter so the caller can go on to later steps, and
 * dbinfo is the only state the steps share.
 */
using CropRecordsClientDB.Models.FileSync;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace CropRecordsClientDB
{

    public class FileSyncDBUpdates
    {

        /// <summary>
        /// Holds the database being migrated, and every step reads its dbinfo. A null FileSyncDB
        /// makes the first step throw NullReferenceException, which the SQLiteException filters do
        /// not catch.
        /// </summary>
        FileSyncDB _fileSyncDb = null;

        public FileSyncDBUpdates(FileSyncDB fileSyncDb)
        {
            _fileSyncDb = fileSyncDb;
        }

        /// <summary>
        /// Executes the statements in list order on one new connection and one transaction, so a
        /// later statement can depend on an earlier one, such as a CREATE TABLE followed by an
        /// index on that table. If any statement throws, Commit is skipped and disposing the
        /// transaction rolls the whole batch back. The exception is then logged here instead of
        /// rethrown, so the calling step carries on as if the batch had run. An empty list just
        /// opens and commits an empty transaction.
        /// </summary>
        public void RunChangesToMake(List<string> ChangesToMake)
        {

            try
            {
                // Each batch gets its own connection from dbinfo's connection string, so no
                // connection or transaction is held open between steps.
                using (System.Data.SQLite.SQLiteConnection conn = new System.Data.SQLite.SQLiteConnection(_fileSyncDb.dbinfo.ConnectionString))
                {
                    conn.Open();

                    using (var t = conn.BeginTransaction())
                    {

                        foreach (string execCmd in ChangesToMake)
                        {
                            using (System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand(execCmd, conn))
                            {
                                cmd.ExecuteNonQuery();
                            }//end of using             
                        }//end of tran

                        // Reached only after every statement succeeded, which keeps a batch
                        // all-or-nothing: with three statements and a failure on the second, none
                        // of the three remain.
                        t.Commit();
                    }//end of tran

                    conn.Close();
                }//end of conn using

            }
            catch (Exception Ex)
            {
                // The full exception text, stack included, is the only record of a failed batch,
                // since nothing is passed back to the step that called.
                NLog.LogManager.GetCurrentClassLogger().Error(Ex.ToString());
            }

        }

        /// <summary>
        /// Step 1 fills the list from FileSyncSetting_DB.Update1 and runs it as one batch.
        /// Statement errors are logged inside RunChangesToMake, so the SQLiteException filter here
        /// only catches what is thrown outside it, such as by the helper.
        /// </summary>
        public bool Update1_AddColumnToSettingsTable_Table()
        {
            bool success = false;

            try
            {
                List<string> ChangesToMake = new List<string>();

                // The helper receives only the list, and whatever it appends is executed in the
                // order appended.
                CropRecordsClientDB.Models.FileSync.FileSyncSetting_DB.Update1(ChangesToMake);


                RunChangesToMake(ChangesToMake);

            }
            catch (Exception Ex)
                when (
                    Ex is System.Data.SQLite.SQLiteException
                )
            {
                // just eat the error cuz usually it's because the field exists already
            }


            return success;
        }

        /// <summary>
        /// Step 2 creates the saved-status table through one helper call and then seeds it through
        /// a second.
        /// </summary>
        public bool Update2_AddFileSyncSavedStatus_Table()
        {
            bool success = false;

            try
            {
                List<string> ChangesToMake = new List<string>();

                // CreateTable is given dbinfo as well as the list, and its statements have to
                // commit before InitializeData writes rows into the table.
                CropRecordsClientDB.Models.FileSync.FileSyncSavedStatus_DB.CreateTable(ChangesToMake, _fileSyncDb.dbinfo);

                RunChangesToMake(ChangesToMake);

                // Runs on its own, outside the batch. Because RunChangesToMake swallows failures,
                // this call still runs when the CREATE statements were rolled back.
                CropRecordsClientDB.Models.FileSync.FileSyncSavedStatus_DB.InitializeData(_fileSyncDb.dbinfo);

            }
            catch (Exception Ex)
                when (
                    Ex is System.Data.SQLite.SQLiteException
                )
            {
                // just eat the error, cuz usually the table has already been created
            }


            return success;
        }

        /// <summary>
        /// Step 4 runs FileSyncSavedStatus_DB.Update2 as one batch against the table that step 2
        /// sets up.
        /// </summary>
        public bool Update4_UpdateFileSyncSavedStatus_Table()
        {
            bool success = false;

            try
            {
                List<string> ChangesToMake = new List<string>();

                CropRecordsClientDB.Models.FileSync.FileSyncSavedStatus_DB.Update2(ChangesToMake);

                RunChangesToMake(ChangesToMake);

            }
            catch (Exception Ex)
                when (
                    Ex is System.Data.SQLite.SQLiteException
                )
            {
                // just eat the error, cuz usually the field has already been dropped
            }


            return success;
        }

        /// <summary>
        /// Step 5 rebuilds the whole schema rather than altering individual tables.
        /// </summary>
        public bool Update5_DropAllTablesAndRegenerate()
        {
            bool success = false;

            try
            {

                // Dropping comes first so that FileSyncDBCreator.Create builds every table fresh
                // against the same dbinfo. A SQLiteException from either call is swallowed below,
                // and if Create is the one that throws, the tables dropped here are not rebuilt by
                // this step.
                _fileSyncDb.DropAllTables();

                FileSyncDBCreator.Create(_fileSyncDb.dbinfo);
            }
            catch (Exception Ex)
                when (
                    Ex is System.Data.SQLite.SQLiteException
                )
            {
                // just eat the error
            }


            return success;
        }

        public bool Update6_AddFileSyncOldFiles()
        {
            bool success = false;

            return success;
        }

        /// <summary>
        /// Step 7 runs FileSyncSetting_DB.Update4. Helper numbers follow each model class's own
        /// sequence, not the step numbers in this class, so FileSyncSetting_DB.Update4 belongs to
        /// step 7 and Update5 to step 8.
        /// </summary>
        public bool Update7_AddActivatedToFileSyncSettings()
        {
            bool success = false;

            try
            {
                List<string> ChangesToMake = new List<string>();

                CropRecordsClientDB.Models.FileSync.FileSyncSetting_DB.Update4(ChangesToMake);

                RunChangesToMake(ChangesToMake);

            }
            catch (Exception Ex)
                when (
                    Ex is System.Data.SQLite.SQLiteException
                )
            {
                // just eat the error
            }


            return success;
        }

        /// <summary>
        /// Step 8 takes the next FileSyncSetting_DB change in that class's sequence, Update5, and
        /// commits it as a single batch.
        /// </summary>
        public bool Update8_AddToFileSyncSettings5()
        {
            bool success = false;

            try
            {
                List<string> ChangesToMake = new List<string>();

                CropRecordsClientDB.Models.FileSync.FileSyncSetting_DB.Update5(ChangesToMake);

                RunChangesToMake(ChangesToMake);

            }
            catch (Exception Ex)
                when (
                    Ex is System.Data.SQLite.SQLiteException
                )
            {
                // just eat the error
            }


            return success;
        }

        /// <summary>
        /// Step 9 runs FileSyncFile_DB.Update1, the first helper in FileSyncFile_DB's own sequence.
        /// </summary>
        public bool Update9_ChangeFileSyncFilesCollation()
        {
            bool success = false;

            try
            {
                List<string> ChangesToMake = new List<string>();

                // Unlike the settings helpers, this one is handed dbinfo alongside the list.
                CropRecordsClientDB.Models.FileSync.FileSyncFile_DB.Update1(ChangesToMake, _fileSyncDb.dbinfo);

                RunChangesToMake(ChangesToMake);

            }
            catch (Exception Ex)
                when (
                    Ex is System.Data.SQLite.SQLiteException
                )
            {
                // just eat the error
            }


            return success;
        }

        /// <summary>
        /// Step 10 runs FileSyncTopicHistory_DB.Update1, whose statements take effect only if all
        /// of them succeed.
        /// </summary>
        public bool Update10_AddIndexToFileSyncTopicHistory()
        {
            bool success = false;

            try
            {
                List<string> ChangesToMake = new List<string>();

                CropRecordsClientDB.Models.FileSync.FileSyncTopicHistory_DB.Update1(ChangesToMake);

                RunChangesToMake(ChangesToMake);

            }
            catch (Exception Ex)
                when (
                    Ex is System.Data.SQLite.SQLiteException
                )
            {
                // just eat the error
            }


            return success;
        }

        /// <summary>
        /// Step 11 builds the directory-exclusion table from
        /// FileSyncTopicDirectoryExclusion_DB.CreateTable.
        /// </summary>
        public bool Update11_AddFileSyncTopicDirectoryExclusions()
        {
            bool success = false;

            try
            {
                List<string> ChangesToMake = new List<string>();

                // A SQLiteException thrown by this helper is swallowed by the filter below, so a
                // rerun does not stop the caller.
                CropRecordsClientDB.Models.FileSync.FileSyncTopicDirectoryExclusion_DB.CreateTable(ChangesToMake, _fileSyncDb.dbinfo);

                RunChangesToMake(ChangesToMake);

            }
            catch (Exception Ex)
                when (
                    Ex is System.Data.SQLite.SQLiteException
                )
            {
                // just eat the error
            }


            return success;
        }

        /// <summary>
        /// Step 12 runs FileSyncTopic_DB.Update1 as one batch.
        /// </summary>
        public bool Update12_SetFileSyncTopicActiveToTrue()
        {
            bool success = false;

            try
            {
                List<string> ChangesToMake = new List<string>();

                CropRecordsClientDB.Models.FileSync.FileSyncTopic_DB.Update1(ChangesToMake);

                RunChangesToMake(ChangesToMake);

            }
            catch (Exception Ex)
                when (
                    Ex is System.Data.SQLite.SQLiteException
                )
            {
                // just eat the error
            }


            return success;
        }

        /// <summary>
        /// Step 13 runs FileSyncCachedFile_DB.Update1, passing dbinfo together with the list.
        /// </summary>
        public bool Update13_AddColumnsToFileSyncCachedFileTable()
        {
            bool success = false;

            try
            {
                List<string> ChangesToMake = new List<string>();

                CropRecordsClientDB.Models.FileSync.FileSyncCachedFile_DB.Update1(ChangesToMake, _fileSyncDb.dbinfo);

                RunChangesToMake(ChangesToMake);

            }
            catch (Exception Ex)
                when (
                    Ex is System.Data.SQLite.SQLiteException
                )
            {
                // just eat the error
            }


            return success;
        }

        /// <summary>
        /// Step 14 puts two helpers' statements into one batch.
        /// </summary>
        public bool Update14_AddFileSyncMaintenanceFlagsTable()
        {
            bool success = false;

            try
            {
                List<string> ChangesToMake = new List<string>();

                // The table definition is appended before Update1's statements, so within the
                // single transaction the table exists when Update1's changes reach it, and a
                // failure in either rolls back both.
                CropRecordsClientDB.Models.FileSync.FileSyncMaintenance_DB.CreateTable(ChangesToMake, _fileSyncDb.dbinfo);

                CropRecordsClientDB.Models.FileSync.FileSyncMaintenance_DB.Update1(ChangesToMake, _fileSyncDb.dbinfo);

                RunChangesToMake(ChangesToMake);

            }
            catch (Exception Ex)
                when (
                    Ex is System.Data.SQLite.SQLiteException
                )
            {
                // just eat the error
            }


            return success;
        }

        /// <summary>
        /// Step 15 appends FileSyncMaintenance_DB.Update2's statements, which run against the table
        /// from step 14.
        /// </summary>
        public bool Update15_AddFileSyncMaintenanceFlag2()
        {
            bool success = false;

            try
            {
                List<string> ChangesToMake = new List<string>();

                CropRecordsClientDB.Models.FileSync.FileSyncMaintenance_DB.Update2(ChangesToMake, _fileSyncDb.dbinfo);

                RunChangesToMake(ChangesToMake);

            }
            catch (Exception Ex)
                when (
                    Ex is System.Data.SQLite.SQLiteException
                )
            {
                // just eat the error
            }


            return success;
        }


        /// <summary>
        /// Step 16 hands dbinfo straight to FileSyncFolderConstant_DB.Update1 instead of building a
        /// batch, so RunChangesToMake is not involved.
        /// </summary>
        public bool Update16_ModifyCompanyFilesDirectory()
        {
            bool success = false;

            try
            {

                List<string> ChangesToMake = new List<string>();

                // Wait() blocks until the returned Task finishes. A failure inside the task
                // surfaces as AggregateException, which the SQLiteException filter does not match,
                // so such a failure propagates to the caller.
                CropRecordsClientDB.Models.FileSync.FileSyncFolderConstant_DB.Update1(_fileSyncDb.dbinfo).Wait();

            }
            catch (Exception Ex)
                when (
                    Ex is System.Data.SQLite.SQLiteException
                )
            {
                // just eat the error
            }


            return success;
        }

        /// <summary>
        /// Step 17 runs FileSyncFile_DB.Update2 with dbinfo.
        /// </summary>
        public bool Update17_AddColumnToFileSyncFiles()
        {
            bool success = false;

            try
            {

                List<string> ChangesToMake = new List<string>();

                CropRecordsClientDB.Models.FileSync.FileSyncFile_DB.Update2(ChangesToMake, _fileSyncDb.dbinfo);

                RunChangesToMake(ChangesToMake);

            }
            catch (Exception Ex)
                when (
                    Ex is System.Data.SQLite.SQLiteException
                )
            {
                // just eat the error
            }


            return success;
        }

        /// <summary>
        /// Step 18 runs FileSyncFile_DB.Update3 with dbinfo, after step 17's change to the same
        /// table.
        /// </summary>
        public bool Update18_AddColumnToFileSyncFiles2()
        {
            bool success = false;

            try
            {

                List<string> ChangesToMake = new List<string>();

                CropRecordsClientDB.Models.FileSync.FileSyncFile_DB.Update3(ChangesToMake, _fileSyncDb.dbinfo);

                RunChangesToMake(ChangesToMake);

            }
            catch (Exception Ex)
                when (
                    Ex is System.Data.SQLite.SQLiteException
                )
            {
                // just eat the error
            }


            return success;
        }

        /// <summary>
        /// Step 19 runs FileSyncSetting_DB.Update6 as one batch.
        /// </summary>
        public bool Update19_AddColumnToFileSyncSettings()
        {
            bool success = false;

            try
            {
                List<string> ChangesToMake = new List<string>();

                CropRecordsClientDB.Models.FileSync.FileSyncSetting_DB.Update6(ChangesToMake);

                RunChangesToMake(ChangesToMake);

            }
            catch (Exception Ex)
                when (
                    Ex is System.Data.SQLite.SQLiteException
                )
            {
                // just eat the error
            }


            return success;
        }

        /// <summary>
        /// Step 20 creates the table defined by FileSyncDirectoryChangedTime_DB.
        /// </summary>
        public bool Update20_AddFileSyncDirectoryLastChangeDates()
        {
            bool success = false;

            try
            {
                List<string> ChangesToMake = new List<string>();

                CropRecordsClientDB.Models.FileSync.FileSyncDirectoryChangedTime_DB.CreateTable(ChangesToMake, _fileSyncDb.dbinfo);

                RunChangesToMake(ChangesToMake);

            }
            catch (Exception Ex)
                when (
                    Ex is System.Data.SQLite.SQLiteException
                )
            {
                // just eat the error
            }


            return success;
        }


        /// <summary>
        /// Step 21 works on the database directly through a FileSyncTopic_DB helper and blocks on
        /// its Task.
        /// </summary>
        public bool Update21_FixRenronexAgScrewup()
        {
            bool success = false;

            try
            {

                // As in step 16, a failure inside the Task arrives wrapped in AggregateException
                // and passes the SQLiteException filter by.
                CropRecordsClientDB.Models.FileSync.FileSyncTopic_DB.FixRenronexScrewup(_fileSyncDb.dbinfo).Wait();

            }
            catch (Exception Ex)
                when (
                    Ex is System.Data.SQLite.SQLiteException
                )
            {
                // just eat the error
            }


            return success;
        }

        /// <summary>
        /// Step 22 runs FileSyncFile_DB.Update4, which, unlike that class's other helpers here,
        /// takes only the list.
        /// </summary>
        public bool Update22_AddIndexToFileSyncFileDBTable()
        {
            bool success = false;

            try
            {
                List<string> ChangesToMake = new List<string>();

                CropRecordsClientDB.Models.FileSync.FileSyncFile_DB.Update4(ChangesToMake);

                RunChangesToMake(ChangesToMake);

            }
            catch (Exception Ex)
                when (
                    Ex is System.Data.SQLite.SQLiteException
                )
            {
                // just eat the error
            }


            return success;
        }

        /// <summary>
        /// Step 23 runs FileSyncMaintenance_DB.Update3 with dbinfo as one batch.
        /// </summary>
        public bool Update23_PurgeEnsFiles()
        {
            bool success = false;

            try
            {

                List<string> ChangesToMake = new List<string>();

                CropRecordsClientDB.Models.FileSync.FileSyncMaintenance_DB.Update3(ChangesToMake, _fileSyncDb.dbinfo);


                RunChangesToMake(ChangesToMake);

            }
            catch (Exception Ex)
                when (
                    Ex is System.Data.SQLite.SQLiteException
                )
            {
                // just eat the error
            }


            return success;
        }

        /// <summary>
        /// Step 24 runs FileSyncSetting_DB.Update7 as one batch.
        /// </summary>
        public bool Update24_AddColumnToFileSyncSettings()
        {
            bool success = false;

            try
            {
                List<string> ChangesToMake = new List<string>();

                CropRecordsClientDB.Models.FileSync.FileSyncSetting_DB.Update7(ChangesToMake);

                RunChangesToMake(ChangesToMake);

            }
            catch (Exception Ex)
                when (
                    Ex is System.Data.SQLite.SQLiteException
                )
            {
                // just eat the error
            }


            return success;
        }

        /// <summary>
        /// Step 25 combines two helpers in one transaction.
        /// </summary>
        public bool Update25_CleanUpCRTempFiles()
        {
            bool success = false;

            try
            {

                List<string> ChangesToMake = new List<string>();

                CropRecordsClientDB.Models.FileSync.FileSyncFile_DB.Update5(ChangesToMake);

                // Both helpers append to the same list, so the FileSyncFile_DB and
                // FileSyncTopicHistory_DB changes commit or roll back together.
                CropRecordsClientDB.Models.FileSync.FileSyncTopicHistory_DB.Update2(ChangesToMake);

                RunChangesToMake(ChangesToMake);

            }
            catch (Exception Ex)
                when (
                    Ex is System.Data.SQLite.SQLiteException
                )
            {
                // just eat the error
            }


            return success;
        }

        /// <summary>
        /// Step 26 calls the helper named Update6a, passing dbinfo alongside the list.
        /// </summary>
        public bool Update26_FileSyncFile_Update6()
        {
            bool success = false;

            try
            {

                List<string> ChangesToMake = new List<string>();

                CropRecordsClientDB.Models.FileSync.FileSyncFile_DB.Update6a(ChangesToMake, _fileSyncDb.dbinfo);

                RunChangesToMake(ChangesToMake);

            }
            catch (Exception Ex)
                when (
                    Ex is System.Data.SQLite.SQLiteException
                )
            {
                // just eat the error
            }


            return success;
        }


        /// <summary>
        /// Step 27 runs a history batch and then a rule helper.
        /// </summary>
        public bool Update27_CleanUpCRLockFiles()
        {
            bool success = false;

            try
            {

                List<string> ChangesToMake = new List<string>();

                // Only FileSyncTopicHistory_DB.Update3 feeds the batch, and the FileSyncRule_DB
                // call below is outside it.
                CropRecordsClientDB.Models.FileSync.FileSyncTopicHistory_DB.Update3(ChangesToMake);


                RunChangesToMake(ChangesToMake);

                // Runs after the batch and outside its transaction. Because the batch swallows its
                // own errors, this call still runs when the history statements were rolled back.
                CropRecordsClientDB.Models.FileSync.FileSyncRule_DB.FixStandardRules(_fileSyncDb.dbinfo);


            }
            catch (Exception Ex)
                when (
                    Ex is System.Data.SQLite.SQLiteException
                )
            {
                // just eat the error
            }


            return success;
        }

        /// <summary>
        /// Step 28 runs FileSyncTopic_DB.Update2 as one batch.
        /// </summary>
        public bool Update28_FileSyncTopics()
        {
            bool success = false;

            try
            {

                List<string> ChangesToMake = new List<string>();

                CropRecordsClientDB.Models.FileSync.FileSyncTopic_DB.Update2(ChangesToMake);


                RunChangesToMake(ChangesToMake);

            }
            catch (Exception Ex)
                when (
                    Ex is System.Data.SQLite.SQLiteException
                )
            {
                // just eat the error
            }


            return success;
        }


        /// <summary>
        /// Step 29 runs FileSyncFile_DB.Update7 with only the list.
        /// </summary>
        public bool Update29_FileSyncFile()
        {
            bool success = false;

            try
            {

                List<string> ChangesToMake = new List<string>();

                CropRecordsClientDB.Models.FileSync.FileSyncFile_DB.Update7(ChangesToMake);

                RunChangesToMake(ChangesToMake);

            }
            catch (Exception Ex)
                when (
                    Ex is System.Data.SQLite.SQLiteException
                )
            {
                // just eat the error
            }


            return success;
        }

        /// <summary>
        /// Step 30 runs FileSyncFile_DB.Update8 right after step 29's Update7 on the same model
        /// class.
        /// </summary>
        public bool Update30_FileSyncFile()
        {
            bool success = false;

            try
            {

                List<string> ChangesToMake = new List<string>();

                CropRecordsClientDB.Models.FileSync.FileSyncFile_DB.Update8(ChangesToMake);

                RunChangesToMake(ChangesToMake);

            }
            catch (Exception Ex)
                when (
                    Ex is System.Data.SQLite.SQLiteException
                )
            {
                // just eat the error
            }


            return success;
        }

        /// <summary>
        /// Step 31 builds the archive-history table from FileSyncArchiveHistory_DB.CreateTable.
        /// </summary>
        public bool Update31_FileSyncArchiveHistory()
        {
            bool success = false;

            try
            {
                List<string> ChangesToMake = new List<string>();

                CropRecordsClientDB.Models.FileSync.FileSyncArchiveHistory_DB.CreateTable(ChangesToMake, _fileSyncDb.dbinfo);

                RunChangesToMake(ChangesToMake);

            }
            catch (Exception Ex)
                when (
                    Ex is System.Data.SQLite.SQLiteException
                )
            {
                // just eat the error, cuz usually the table has already been created
            }


            return success;
        }

        /// <summary>
        /// Step 32 runs FileSyncFile_DB.Update9 as one batch.
        /// </summary>
        public bool Update32_FileSyncFileIndex()
        {
            bool success = false;

            try
            {

                List<string> ChangesToMake = new List<string>();

                CropRecordsClientDB.Models.FileSync.FileSyncFile_DB.Update9(ChangesToMake);


                RunChangesToMake(ChangesToMake);

            }
            catch (Exception Ex)
                when (
                    Ex is System.Data.SQLite.SQLiteException
                )
            {
                // just eat the error
            }


            return success;
        }

        /// <summary>
        /// Step 33 runs FileSyncTopic_DB.Update3 as one batch.
        /// </summary>
        public bool Update33_FileSyncTopic_FolderPathOwner()
        {
            bool success = false;

            try
            {

                List<string> ChangesToMake = new List<string>();

                CropRecordsClientDB.Models.FileSync.FileSyncTopic_DB.Update3(ChangesToMake);

                RunChangesToMake(ChangesToMake);

            }
            catch (Exception Ex)
                when (
                    Ex is System.Data.SQLite.SQLiteException
                )
            {
                // just eat the error
            }


            return success;
        }

        /// <summary>
        /// Step 34 takes its statements from FileSyncMaintenance_DB.Update4, not from
        /// FileSyncTopic_DB, even though it follows the topic change in step 33.
        /// </summary>
        public bool Update34_UpdatedFileSyncTopicFolderPathOwner()
        {
            bool success = false;

            try
            {
                List<string> ChangesToMake = new List<string>();

                CropRecordsClientDB.Models.FileSync.FileSyncMaintenance_DB.Update4(ChangesToMake, _fileSyncDb.dbinfo);

                RunChangesToMake(ChangesToMake);

            }
            catch (Exception Ex)
                when (
                    Ex is System.Data.SQLite.SQLiteException
                )
            {
                // just eat the error, cuz usually the table has already been created
            }


            return success;
        }


        /// <summary>
        /// Step 35 runs FileSyncFile_DB.Update10 as one batch.
        /// </summary>
        public bool Update35_FileSyncFileIndex()
        {
            bool success = false;

            try
            {

                List<string> ChangesToMake = new List<string>();

                CropRecordsClientDB.Models.FileSync.FileSyncFile_DB.Update10(ChangesToMake);


                RunChangesToMake(ChangesToMake);

            }
            catch (Exception Ex)
                when (
                    Ex is System.Data.SQLite.SQLiteException
                )
            {
                // just eat the error
            }


            return success;
        }


        /// <summary>
        /// Step 36 draws its statements from FileSyncFile_DB.Update11, not from
        /// FileSyncMaintenance_DB.
        /// </summary>
        public bool Update36_AddRemoveDeletedFileSyncFilesFix1MaintenanceFlag()
        {
            bool success = false;

            try
            {

                List<string> ChangesToMake = new List<string>();

                CropRecordsClientDB.Models.FileSync.FileSyncFile_DB.Update11(ChangesToMake);


                RunChangesToMake(ChangesToMake);

            }
            catch (Exception Ex)
                when (
                    Ex is System.Data.SQLite.SQLiteException
                )
            {
                // just eat the error
            }


            return success;
        }

    }

}
