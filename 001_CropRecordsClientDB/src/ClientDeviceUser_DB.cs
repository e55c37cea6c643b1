/*
 * Holds the schema for the clientdeviceusers table in the login SQLite database, and the steps
 * that bring older copies of that table up to date. CreateTable and Update1 only append SQL text
 * to a caller's list and leave running it to the caller. Update1a, Update2 and Update3 open their
 * own connection from the given DBInfo and run their changes in one transaction each. Update1a and
 * Update2 probe each column with a SELECT, treat a failure as a missing column and add only those
 * columns, so repeated runs add nothing twice. Failures in probes, transactions and SQLite calls
 * are caught and dropped, so callers get no signal that a step failed.
 */
using CropRecordsPCL;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Timers;

namespace CropRecordsClientDB;

public static class ClientDeviceUser_DB
{
    /// <summary>
    /// Appends one CREATE TABLE statement for the full current schema, including every column the
    /// update methods add. On a fresh database the later probes therefore find all columns present
    /// and issue no ALTERs. The statement has no IF NOT EXISTS, so it fails on a database that
    /// already has the table.
    /// </summary>
    public static void CreateTable(List<string> ChangesToMake)
    {

        // The primary key is clientdeviceuserid alone. Flag and number columns such as
        // syncallfarms, initialized and defaultcropyear default to 0.
        ChangesToMake.Add("CREATE TABLE clientdeviceusers(" +
    "clientdeviceuserid GUID NOT NULL"
+ ",userid GUID NOT NULL"
+ ",clientdeviceid GUID NOT NULL"
+ ",username Text"
+ ",password blob"
+ ",userdescription Text"
+ ",syncallfarms INTEGER default 0"
+ ",farmstosync Text"
+ ",usertimezone Text"
+ ",initialized INTEGER default 0"
+ ",databasename Text"
+ ",queueseq Text"
+ ",servername Text"
+ ",vrlicense Text"
+ ",vrsignature Text"
+ ",defaultcropyear INTEGER default 0"
+ ",synctype Text"
+ ",accesstoken Text default ''"
+ ",accesstokenexpiry INTEGER default 0"
+ ",contactid GUID default '00000000-0000-0000-0000-000000000000'"
+ ",companynamecached Text default ''"
+ ",CONSTRAINT clientdeviceusers_pkey PRIMARY KEY (clientdeviceuserid));"
);
    }


    /// <summary>
    /// Adds both columns without checking first, so on a table that already has vrlicense or
    /// vrsignature the first ALTER fails. It must only be applied to tables created before those
    /// columns existed. Update1a handles the same columns with an existence check.
    /// </summary>
    public static void Update1(List<string> ChangesToMake)
    {
        ChangesToMake.Add("ALTER TABLE clientdeviceusers ADD COLUMN vrlicense Text");
        ChangesToMake.Add("ALTER TABLE clientdeviceusers ADD COLUMN vrsignature Text");
        ChangesToMake.Add("UPDATE clientdeviceusers SET vrsignature='',vrlicense=''");

    }

    /// <summary>
    /// Checks for the vrlicense, vrsignature, defaultcropyear and synctype columns and adds any
    /// that are missing. If the table itself is missing, every probe fails, every ALTER then fails
    /// inside the transaction, and nothing is committed.
    /// </summary>
    public static void Update1a(DBInfo logindbinfo)
    {
        try
        {

            // Each flag becomes true only when its probe SELECT fills without throwing. False
            // means the column has to be added.
            bool vrlicenseexist = false;
            bool vrsignatureexist = false;
            bool defaultcropyearexist = false;
            bool synctypeExist = false;

            using (var conn = new System.Data.SQLite.SQLiteConnection(logindbinfo.ConnectionString))
            {
                conn.Open();

                // The probe reads the whole column but uses only whether the query succeeds. The
                // rows read are thrown away.
                string sqlStmtvrlicense = "Select vrlicense from clientdeviceusers";
                try
                {
                    using (var comm = new System.Data.SQLite.SQLiteCommand(sqlStmtvrlicense, conn))
                    {
                        using (var dataTable = new DataTable())
                        {
                            var adapter = new System.Data.SQLite.SQLiteDataAdapter(comm);
                            adapter.Fill(dataTable);
                            vrlicenseexist = true;
                        }
                    }
                }
                catch (Exception err)
                {
                    // A failed probe is the expected sign of a missing column, so the exception is
                    // dropped and the flag stays false.
                    err.ToString();
                }


                string sqlStmtvrsignature = "Select vrsignature from clientdeviceusers";
                try
                {
                    using (var comm = new System.Data.SQLite.SQLiteCommand(sqlStmtvrsignature, conn))
                    {
                        using (var dataTable = new DataTable())
                        {
                            var adapter = new System.Data.SQLite.SQLiteDataAdapter(comm);
                            adapter.Fill(dataTable);
                            vrsignatureexist = true;
                        }
                    }
                }
                catch (Exception err)
                {
                    err.ToString();
                }

                string sqlStmtcropyear = "Select defaultcropyear from clientdeviceusers";
                try
                {
                    using (var comm = new System.Data.SQLite.SQLiteCommand(sqlStmtcropyear, conn))
                    {
                        using (var dataTable = new DataTable())
                        {
                            var adapter = new System.Data.SQLite.SQLiteDataAdapter(comm);
                            adapter.Fill(dataTable);
                            defaultcropyearexist = true;
                        }
                    }
                }
                catch (Exception err)
                {
                    err.ToString();
                }

                string sqlStmtSynctype = "Select synctype from clientdeviceusers";
                try
                {
                    using (var comm = new System.Data.SQLite.SQLiteCommand(sqlStmtSynctype, conn))
                    {
                        using (var dataTable = new DataTable())
                        {
                            var adapter = new System.Data.SQLite.SQLiteDataAdapter(comm);
                            adapter.Fill(dataTable);
                            synctypeExist = true;
                        }
                    }
                }
                catch (Exception err)
                {
                    err.ToString();
                }

                // Each missing column gets an ALTER followed by an UPDATE that sets a value on the
                // rows already in the table.
                var sqlCmdList = new List<string>();

                if (!vrlicenseexist)
                {
                    sqlCmdList.Add("ALTER TABLE clientdeviceusers ADD COLUMN vrlicense Text");
                    sqlCmdList.Add("UPDATE clientdeviceusers SET vrlicense=''");
                }
                if (!vrsignatureexist)
                {
                    sqlCmdList.Add("ALTER TABLE clientdeviceusers ADD COLUMN vrsignature Text");
                    sqlCmdList.Add("UPDATE clientdeviceusers SET vrsignature=''");
                }
                if (!defaultcropyearexist)
                {
                    sqlCmdList.Add("ALTER TABLE clientdeviceusers ADD COLUMN defaultcropyear INTEGER default 0");
                    // Existing rows get the device's current local year instead of the column
                    // default 0. Rows inserted later without a value still get 0.
                    sqlCmdList.Add("UPDATE clientdeviceusers SET defaultcropyear=" + DateTime.Now.Year);
                }

                if (!synctypeExist)
                {
                    sqlCmdList.Add("ALTER TABLE clientdeviceusers ADD COLUMN synctype Text");
                    // Existing users get synctype 'All'. The column has no default, so later rows
                    // stay null unless the insert sets a value.
                    sqlCmdList.Add("UPDATE clientdeviceusers SET synctype='All'");
                }

                // When every column already exists the list is empty and no transaction is opened,
                // so a repeated call changes nothing.
                if (sqlCmdList.Count > 0)
                {

                    try
                    {
                        // All statements run in one transaction. If any statement throws, the
                        // using block disposes the transaction without Commit, which rolls it
                        // back. The table is left as it was and the next run tries again.
                        using (var transaction = conn.BeginTransaction())
                        {
                            foreach (var sqlCmd in sqlCmdList)
                            {
                                using (var cmd = new SQLiteCommand(sqlCmd, conn))
                                {
                                    cmd.ExecuteNonQuery();
                                }
                            }

                            transaction.Commit();
                        }

                    }
                    catch (Exception err)
                    {
                        err.ToString();
                    }


                }

                conn.Close();
            }
        }
        catch (SQLiteException err)
        {
            err.ToString();
        }
    }

    /// <summary>
    /// Uses the same probe-then-alter steps as Update1a for the access token, token expiry, contact
    /// id and cached company name columns.
    /// </summary>
    public static void Update2(DBInfo logindbinfo)
    {
        try
        {

            bool accesstokenexist = false;
            bool accesstokenexpiryExist = false;
            bool contactidExist = false;
            bool companynamecachedExist = false;

            using (var conn = new System.Data.SQLite.SQLiteConnection(logindbinfo.ConnectionString))
            {
                conn.Open();

                string sqlStmt_accesstoken = "Select accesstoken from clientdeviceusers";
                try
                {
                    using (var comm = new System.Data.SQLite.SQLiteCommand(sqlStmt_accesstoken, conn))
                    {
                        using (var dataTable = new DataTable())
                        {
                            var adapter = new System.Data.SQLite.SQLiteDataAdapter(comm);
                            adapter.Fill(dataTable);
                            accesstokenexist = true;
                        }
                    }
                }
                catch (Exception err)
                {
                    err.ToString();
                }


                string sqlStmt_accesstokenexpiry = "Select accesstokenexpiry from clientdeviceusers";
                try
                {
                    using (var comm = new System.Data.SQLite.SQLiteCommand(sqlStmt_accesstokenexpiry, conn))
                    {
                        using (var dataTable = new DataTable())
                        {
                            var adapter = new System.Data.SQLite.SQLiteDataAdapter(comm);
                            adapter.Fill(dataTable);
                            accesstokenexpiryExist = true;
                        }
                    }
                }
                catch (Exception err)
                {
                    err.ToString();
                }

                string sqlStmt_contactid = "Select contactid from clientdeviceusers";
                try
                {
                    using (var comm = new System.Data.SQLite.SQLiteCommand(sqlStmt_contactid, conn))
                    {
                        using (var dataTable = new DataTable())
                        {
                            var adapter = new System.Data.SQLite.SQLiteDataAdapter(comm);
                            adapter.Fill(dataTable);
                            contactidExist = true;
                        }
                    }
                }
                catch (Exception err)
                {
                    err.ToString();
                }

                string sqlStmt_companynamecached = "Select companynamecached from clientdeviceusers";
                try
                {
                    using (var comm = new System.Data.SQLite.SQLiteCommand(sqlStmt_companynamecached, conn))
                    {
                        using (var dataTable = new DataTable())
                        {
                            var adapter = new System.Data.SQLite.SQLiteDataAdapter(comm);
                            adapter.Fill(dataTable);
                            companynamecachedExist = true;
                        }
                    }
                }
                catch (Exception err)
                {
                    err.ToString();
                }

                var sqlCmdList = new List<string>();

                if (!accesstokenexist)
                {
                    // ADD COLUMN with a DEFAULT fills existing rows with that default, so none of
                    // the first three columns needs a follow-up UPDATE.
                    sqlCmdList.Add("ALTER TABLE clientdeviceusers ADD COLUMN accesstoken TEXT default ''");
                }
                if (!accesstokenexpiryExist)
                {
                    sqlCmdList.Add("ALTER TABLE clientdeviceusers ADD COLUMN accesstokenexpiry INTEGER DEFAULT 0");
                }
                if (!contactidExist)
                {
                    sqlCmdList.Add("ALTER TABLE clientdeviceusers ADD COLUMN contactid GUID default '00000000-0000-0000-0000-000000000000'");
                }

                if (!companynamecachedExist)
                {
                    // Here companynamecached is added without a default and then blanked. In
                    // CreateTable the same column defaults to '', so on an updated table later
                    // inserts that omit it get null.
                    sqlCmdList.Add("ALTER TABLE clientdeviceusers ADD COLUMN companynamecached Text");
                    sqlCmdList.Add("UPDATE clientdeviceusers SET companynamecached=''");
                }

                if (sqlCmdList.Count > 0)
                {

                    try
                    {
                        // Any failing statement rolls back every column added in this call.
                        using (var transaction = conn.BeginTransaction())
                        {
                            foreach (var sqlCmd in sqlCmdList)
                            {
                                using (var cmd = new SQLiteCommand(sqlCmd, conn))
                                {
                                    cmd.ExecuteNonQuery();
                                }
                            }

                            transaction.Commit();
                        }
                    }
                    catch (Exception err)
                    {
                        err.ToString();
                    }
                }


                conn.Close();
            }
        }
        catch (SQLiteException err)
        {
            err.ToString();
        }
    }

    /// <summary>
    /// Rewrites two exact server values to their replacements in existing rows. The WHERE clauses
    /// match whole strings, so a value with different case, a trailing slash or a path is left
    /// unchanged. After the first run no rows match, so later runs change nothing.
    /// </summary>
    public static void Update3(DBInfo logindbinfo)
    {
        try
        {
            using (var conn = new System.Data.SQLite.SQLiteConnection(logindbinfo.ConnectionString))
            {
                conn.Open();

                var sqlCmdList = new List<string>
                {
                    "UPDATE clientdeviceusers SET servername='https://test7.fieldmaps.example' where servername='https://test7.legacyrecords.example'",
                    "UPDATE clientdeviceusers SET servername='https://new.fieldmaps.example' where servername='https://new.legacyrecords.example'",
                };

                if (sqlCmdList.Count > 0)
                {

                    try
                    {
                        // Both rewrites commit together or not at all.
                        using (var transaction = conn.BeginTransaction())
                        {
                            foreach (var sqlCmd in sqlCmdList)
                            {
                                using (var cmd = new SQLiteCommand(sqlCmd, conn))
                                {
                                    cmd.ExecuteNonQuery();
                                }
                            }

                            transaction.Commit();
                        }
                    }
                    catch (Exception err)
                    {
                        err.ToString();
                    }
                }


                conn.Close();
            }
        }
        catch (SQLiteException err)
        {
            err.ToString();
        }
    }
    
}
