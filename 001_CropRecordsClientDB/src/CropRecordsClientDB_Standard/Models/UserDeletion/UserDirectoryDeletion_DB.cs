/*
 * Keeps a queue of file paths to delete in a userdirectorydeletion table of the login database.
 * CreateTable adds the table's definition to a caller's list of schema changes, and the manager
 * then adds, lists and removes paths, each call opening its own SQLite connection. The manager
 * methods swallow every exception: add and delete report failure as false, and the listing returns
 * whatever it had gathered, possibly an empty list. These calls do not take the DatabaseLocker
 * lock that the repositories use.
 */
using System;
using System.Collections.Generic;
using CropRecordsClientDB;
using CropRecordsClientDB_Standard.Database;

namespace CropRecordsClientDB_Standard.Models.UserDeletion
{
    public static class UserDirectoryDeletion_DB
    {
        /// <summary>
        /// This only appends the statement; the caller runs it. The primary key on filepath lets
        /// each path be stored at most once.
        /// </summary>
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add(@"CREATE TABLE userdirectorydeletion(filepath text default '',CONSTRAINT userdirectorydeletionprimarykey PRIMARY KEY (filepath));");
        }
    }

    public class UserDirectoryDeletion_Manager
    {
        public static bool AddFilePathToDelete(DBInfo loginDBInfo, string filePath)
        {
            try
            {
                // Because of insert or ignore, adding a path that is already queued changes
                // nothing and still returns true.
                var sql = @"insert or ignore into userdirectorydeletion (filepath) values (@filepath)";

                using (System.Data.SQLite.SQLiteConnection con = new System.Data.SQLite.SQLiteConnection(loginDBInfo.ConnectionString))
                {
                    con.Open();
                    using (System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand(sql, con))
                    {
                        command.Parameters.AddWithValue("@filepath", filePath);
                        command.ExecuteNonQuery();
                    }

                    con.Close();
                }

                // True means the statement ran without throwing, not that a row was added.
                return true;
            }
            catch (Exception ex)
            {

            }
            return false;
        }

        public static List<string> GetFilePathsToDelete(DBInfo loginDBInfo)
        {
            var retval = new List<string>();
            try
            {
                // filepath has no declared collation, so SQLite sorts with its binary default:
                // ordering is case-sensitive and uppercase sorts before lowercase.
                string sql = "SELECT filepath FROM userdirectorydeletion order by filepath";
                using (System.Data.SQLite.SQLiteConnection con = new System.Data.SQLite.SQLiteConnection(loginDBInfo.ConnectionString))
                {
                    con.Open();


                    using (System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand(sql, con))
                    {
                        using (var dt = new System.Data.DataTable())
                        {
                            using (var adapter = new Database.SQLiteWrapper.SRSQLiteDataAdapter(command))
                            {
                                adapter.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    foreach (System.Data.DataRow dr in dt.Rows)
                                    {
                                        // The column defaults to an empty string, so a row
                                        // inserted without a path yields "" here.
                                        var filePath = dr["filepath"].ToString();
                                        retval.Add(filePath);
                                    }
                                }
                            }
                        }

                    }
                    con.Close();
                }
            }
            catch (Exception ex)
            {

            }
            return retval;
        }



        public static bool DeleteFilePathToDelete(DBInfo loginDBInfo, string filePath)
        {
            try
            {
                // Deleting a path that is not queued affects no rows and still returns true.
                var sql = @"delete from userdirectorydeletion where filepath=@filepath";

                using (System.Data.SQLite.SQLiteConnection con = new System.Data.SQLite.SQLiteConnection(loginDBInfo.ConnectionString))
                {
                    con.Open();
                    using (System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand(sql, con))
                    {
                        command.Parameters.AddWithValue("@filepath", filePath);
                        command.ExecuteNonQuery();
                    }

                    con.Close();
                }

                return true;
            }
            catch (Exception ex)
            {

            }

            return false;
        }
    }
}
