/*
 * Opens a SQLite file-sync database at a given path and builds its schema when the database isn't
 * there yet. The FileSyncDB constructor wraps the path in a DBInfo and asks whether the database
 * exists. If it doesn't, FileSyncDBCreator builds the tables, and only then is the
 * FileSyncDBUpdates helper created over this object. FileSyncDBCreator gathers every table's
 * statements into one list, runs them in a single transaction and then seeds initial rows.
 * DropAllTables sends DROP statements through the helper; it, Create and RunChangesToMake catch
 * their exceptions rather than rethrow them.
 */
using CropRecordsClientDB.Models;
using System;
using System.Data.SQLite;
using System.IO;
using System.Collections.Generic;
using CropRecordsClientDB.Models.FileSync;
using Microsoft.Extensions.Logging;

namespace CropRecordsClientDB
{
    public class FileSyncDB
    {
        public DBInfo dbinfo { get; set; }
        /// <summary>
        /// Built last in the constructor, so it is set whenever construction returns.
        /// </summary>
        private readonly FileSyncDBUpdates _fileSyncDbUpdates;

        public FileSyncDBUpdates FileSyncDbUpdates
        {
            get
            {
                return _fileSyncDbUpdates;
            }
        }

        /// <summary>
        /// Order matters: dbinfo is set before the existence check and schema build read it, and
        /// FileSyncDBUpdates receives this only after the schema step.
        /// </summary>
        public FileSyncDB(string FileSyncDBPath,CREventSource crEventSource)
        {
            string ConnectionString = SQLiteHelper.CreateSQLiteConnectionString(FileSyncDBPath);
            dbinfo = new DBInfo(ConnectionString, crEventSource);
            dbinfo.FileSyncDBPath = FileSyncDBPath;
            CreateDatabaseIfItDoesntExist();
            _fileSyncDbUpdates = new FileSyncDBUpdates(this);
        }

        /// <summary>
        /// creates the file sync DB.
        /// file sync DB stores how files are used in the solution folder.
        /// </summary>
        private void CreateDatabaseIfItDoesntExist()
        {
            // Only a database that DatabaseExists reports missing is created; an existing one is
            // not altered here.
            if (dbinfo.DatabaseExists() == false)
            {
                FileSyncDBCreator.Create(dbinfo);
            }
        }

        /// <summary>
        /// IF EXISTS lets each DROP succeed when its table is missing. Any exception is caught and
        /// discarded, so callers get no signal that dropping failed.
        /// </summary>
        public void DropAllTables()
        {
            try
            {
                List<string> ChangesToMake = new List<string>();

                ChangesToMake.Add("" +
                            " DROP TABLE IF EXISTS filesynctopics;");
                ChangesToMake.Add("" +
                            " DROP TABLE IF EXISTS filesynctopichistories;" +
                            "");
                ChangesToMake.Add("" +
                            " DROP TABLE IF EXISTS filesyncfolderconstants;" +
                            "");
                ChangesToMake.Add("" +
                            " DROP TABLE IF EXISTS filesynccachedirectories;" +
                            "");
                ChangesToMake.Add("" +
                            " DROP TABLE IF EXISTS filesyncsettings;" +
                            "");
                ChangesToMake.Add("" +
                            " DROP TABLE IF EXISTS filesyncsavedstatus;" +
                            "");
                ChangesToMake.Add("" +
                    " DROP TABLE IF EXISTS filesyncfiles;" +
                    "");
                ChangesToMake.Add("" +
                    " DROP TABLE IF EXISTS filesynccachedfiles;" +
                    "");
                ChangesToMake.Add("" +
                    " DROP TABLE IF EXISTS filesyncdetectedchanges;" +
                    "");
                ChangesToMake.Add("" +
                    " DROP TABLE IF EXISTS filesyncrules;" +
                    "");
                ChangesToMake.Add("" +
                    " DROP TABLE IF EXISTS filesyncfilefilters;" +
                    "");
                ChangesToMake.Add("" +
                    " DROP TABLE IF EXISTS filesyncoldfiles;" +
                    "");
                ChangesToMake.Add("" +
                    " DROP TABLE IF EXISTS filesynctopicdirectoryexclusions;" +
                    "");
                ChangesToMake.Add("" +
                    " DROP TABLE IF EXISTS filesyncmaintenanceflags;" +
                    "");
                ChangesToMake.Add("" +
                    " DROP TABLE IF EXISTS filesyncarchivehistories;");


                FileSyncDbUpdates.RunChangesToMake(ChangesToMake);

            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }
    }

    public class FileSyncDBCreator
    {
        /// <summary>
        /// Statements are added in the order of the CreateTable calls and run together.
        /// InitializeData for rules and saved status comes afterwards, so those rows go into tables
        /// that already exist. RunChangesToMake logs and swallows its own failure, so seeding is
        /// still attempted after a failed schema run. The result is always false.
        /// </summary>
        public static bool Create(DBInfo dbinfo)
        {
            bool ret = false;

            try
            {
                List<string> ChangesToMake = new List<string>();

                FileSyncTopic_DB.CreateTable(ChangesToMake, dbinfo);
                FileSyncTopicHistory_DB.CreateTable(ChangesToMake, dbinfo);
                FileSyncFolderConstant_DB.CreateTable(ChangesToMake, dbinfo);
                FileSyncCacheDirectory_DB.CreateTable(ChangesToMake, dbinfo);
                FileSyncSetting_DB.CreateTable(ChangesToMake, dbinfo);
                FileSyncSavedStatus_DB.CreateTable(ChangesToMake, dbinfo);
                FileSyncFile_DB.CreateTable(ChangesToMake, dbinfo);
                FileSyncCachedFile_DB.CreateTable(ChangesToMake, dbinfo);
                FileSyncDetectedChanges_DB.CreateTable(ChangesToMake, dbinfo);
                FileSyncRule_DB.CreateTable(ChangesToMake, dbinfo);
                FileSyncFileFilter_DB.CreateTable(ChangesToMake, dbinfo);
                FileSyncTopicDirectoryExclusion_DB.CreateTable(ChangesToMake, dbinfo);
                FileSyncMaintenance_DB.CreateTable(ChangesToMake, dbinfo);
                FileSyncDirectoryChangedTime_DB.CreateTable(ChangesToMake, dbinfo);
                FileSyncArchiveHistory_DB.CreateTable(ChangesToMake, dbinfo);

                RunChangesToMake(ChangesToMake, dbinfo);

                FileSyncRule_DB.InitializeData(dbinfo);
                FileSyncSavedStatus_DB.InitializeData(dbinfo);
            }
            catch (Exception ex)
            {
                ex.ToString();
            }

            return ret;
        }

        /// <summary>
        /// All statements share one transaction. If one throws, Commit is skipped and the
        /// transaction rolls back when disposed, so no partial schema is committed. The exception
        /// is logged through NLog and not rethrown.
        /// </summary>
        private static void RunChangesToMake(List<string> ChangesToMake, DBInfo dbinfo)
        {
            try
            {
                using (SQLiteConnection cn = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteTransaction t = cn.BeginTransaction())
                    {
                        // Statements run in list order, so a statement can rely on tables created
                        // by earlier ones.
                        for (int i = 0; i < ChangesToMake.Count; i++)
                        {
                            string change = ChangesToMake[i];
                            using (SQLiteCommand command = new SQLiteCommand(change, cn))
                            {
                                command.ExecuteNonQuery();
                            }
                        }
                        t.Commit();
                    }
                    cn.Close();
                }
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(ex.ToString());
            }
        }
    }
}
