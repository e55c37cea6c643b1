/*
 * Queues the SQL that creates the folder-constant table and holds a one-time migration that moves
 * file locations from a {CompanyFilesDirectory} constant to a {RootDirectory} constant one folder
 * higher. CreateTable only adds a statement to the caller's ChangesToMake list, and nothing runs
 * until the caller executes that list. Update1 saves the new constant, deletes the old one and
 * then rewrites the sync-topic folder paths inside the database lock, so the paths and the
 * constants match once all three steps finish.
 */
using System;
using System.Collections.Generic;
using CropRecordsClientDB.Database;
using CropRecordsPCL;
using CropRecordsPCL.Models.FileSync;

namespace CropRecordsClientDB.Models.FileSync
{
    public static class FileSyncFolderConstant_DB
    {
        public static void CreateTable(List<string> ChangesToMake, DBInfo dbinfo)
        {
            ChangesToMake.Add("CREATE TABLE filesyncfolderconstants(filesyncfolderconstantid GUID NOT NULL,folderconstantname Text,folderconstantvalue Text,CONSTRAINT filesyncfolderconstants_pkey PRIMARY KEY (filesyncfolderconstantid)" +
                              ");");
        }

        public static void InitializeData(DBInfo dbinfo)
        {

        }

        public static async System.Threading.Tasks.Task Update1(DBInfo dbinfo)
        {
            // Builds a repository over a new data context for this dbinfo, with the two null
            // arguments passed as they are.
            var folderConstantRepository = new FileSyncFolderConstantRepository_Desktop(new CRDataContext(CropRecordsPCL.NLogILoggerFactory.GetILogger<CRDataContext>(), dbinfo, null, null));
            var CompanyFilesDirectoryConstant = folderConstantRepository.GetFolderConstantByName("{CompanyFilesDirectory}").GetAwaiter().GetResult();
            // The migration runs only when the old constant exists and its value contains the
            // consultancy folder. After one successful run the old constant has been deleted, so a
            // second call finds nothing and changes nothing.
            if (CompanyFilesDirectoryConstant != null && CompanyFilesDirectoryConstant.FolderConstantValue.ToString().Contains("ObvaTra Consulting"))
            {
                var newRootConstant = folderConstantRepository.CreateNew();
                newRootConstant.FolderConstantName = "{RootDirectory}";
                // The root is the old value with its final consultancy segment cut off, so
                // "C:\Data\ObvaTra Consulting" becomes "C:\Data".
                newRootConstant.FolderConstantValue = CompanyFilesDirectoryConstant.FolderConstantValue.Replace("\\ObvaTra Consulting", "");
                // The new constant is saved before the old one is deleted. A failure between the
                // two steps leaves both constants rather than neither.
                await newRootConstant.Save().ConfigureAwait(false);
                await CompanyFilesDirectoryConstant.Delete().ConfigureAwait(false);
                // The raw UPDATE runs under SqliteDatabaseLocker so it does not overlap other work
                // that takes the same lock.
                await SqliteDatabaseLocker.LockDatabaseAsync(() =>
                {
                    Update1Query(dbinfo);
                }).ConfigureAwait(false);
            }
        }
        /// <summary>
        /// Opens its own connection from dbinfo.ConnectionString and does not use the repository's
        /// context, so callers must hold the database lock.
        /// </summary>
        private static void Update1Query(DBInfo dbinfo)
        {
            // Only paths that begin with the old placeholder match the LIKE filter;
            // "{CompanyFilesDirectory}/Maps" becomes "{RootDirectory}/ObvaTra Consulting/Maps".
            var SQLCommand = "UPDATE filesynctopics set folderlocation=replace(folderlocation,'{CompanyFilesDirectory}','{RootDirectory}/ObvaTra Consulting')" +
                             "  where folderlocation like '{CompanyFilesDirectory}%'";
            using (var con = new System.Data.SQLite.SQLiteConnection(dbinfo.ConnectionString))
            {
                con.Open();
                using (var command = new System.Data.SQLite.SQLiteCommand(SQLCommand, con))
                {
                    command.ExecuteNonQuery();
                }
                con.Close();
            }
        }

    }

}
