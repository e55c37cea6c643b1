/*
 * Clears every table that UserDBTableCollections.NonGeneralInformationTables returns, together
 * with each table's rows in revisions. All deletes run in one transaction, and the file is
 * compacted afterwards.
 */
using CropRecordsClientDB.Models;
using System;
using System.Collections.Generic;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class UserDBDataDeleter
    {
        public bool DeleteNonGeneralData(DBInfo dbinfo)
        {
            var success = false;
            var ChangesToMake = new List<string>();

            var tables = UserDBTableCollections.NonGeneralInformationTables();
            foreach (var table in tables)
            {
                ChangesToMake.Add("DELETE FROM " + table.TableName);
                // Quotes in the name are doubled for the string literal, so a name a'b becomes
                // 'a''b'.
                ChangesToMake.Add("DELETE FROM revisions WHERE tablename='" + table.TableName.Replace("'", "''") + "'");
            }

            using (SQLiteConnection conn = new SQLiteConnection(dbinfo.ConnectionString))
            {
                conn.Open();
                // A failing statement leaves the transaction uncommitted, so no table is cleared,
                // the VACUUM is skipped and the exception propagates.
                using (SQLiteTransaction tran = conn.BeginTransaction())
                {
                    foreach (string query in ChangesToMake)
                    {
                        using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                        {
                            cmd.ExecuteNonQuery();
                        }
                    }

                    tran.Commit();
                }

                // Runs after the commit because SQLite refuses VACUUM inside a transaction; it
                // rebuilds the file to release the space the deletes freed.
                using (SQLiteCommand cmd = new SQLiteCommand("VACUUM", conn))
                {
                    cmd.ExecuteNonQuery();
                }
            }
            success = true;
            // The returned flag is set to true only once every step has run; errors surface as
            // exceptions instead.
            return success;
        }
    }
}
