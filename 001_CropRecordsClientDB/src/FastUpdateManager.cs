/*
 * Writes batches of row updates to SQLite inside one transaction per call. UpdateFast removes
 * duplicates and sorts the list, then passes every item through one shared command wrapper.
 * UpdateFast3 and UpdateFast3Async sort the list, then run UpdateFast3Query under
 * SqliteDatabaseLocker. That query builds a new command for each run of neighbouring items that
 * share a table name.
 */
using CropRecordsClientDB.Database;
using CropRecordsPCL.Models;
using NLog;
using System.Data.SQLite;


namespace CropRecordsClientDB;

using System;
using System.Collections.Generic;
using System.Threading.Tasks;

public class FastUpdateManager
{
    /// <summary>
    /// Returns false after logging any exception; because Commit is never reached in that case,
    /// disposing the transaction rolls back the whole batch.
    /// </summary>
    public static bool UpdateFast(DBInfo dbinfo, List<IBaseRow_FastUpdate> fastUpdates)
    {
        try
        {
            // An empty list opens no connection and returns true.
            if (fastUpdates.Count > 0)
            {
                //remove double ups here
                IBaseRowFastUpdateListDeDuplicator.DeDuplicate(fastUpdates);

                //sort the list here
                fastUpdates.Sort();

                using (SQLiteConnection con = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    con.Open();
                    using (SQLiteTransaction t = con.BeginTransaction())
                    {
                        string TableName = "";
                        SQLiteCommand command = null;
                        // One wrapper is shared by every item in the batch, whatever its table.
                        CommandWrapperSQLite cmd = new CommandWrapperSQLite(con, command);
                        foreach (var item in fastUpdates)
                        {
                            bool clear = false;
                            // The flag is true when this item's table matches the previous item's;
                            // the first item always gets false because TableName starts as an
                            // empty string.
                            if (TableName == item.TableName)
                            {
                                clear = true;
                            }

                            TableName = item.TableName;

                            ICommandWrapper cmd2 = cmd; //this makes the code below work as it expects an interface instance
                            item.FastInsert2(cmd2, clear);
                        }
                        // Commits only after every item has been written, so a failure partway
                        // through leaves nothing applied.
                        t.Commit();
                        //we need to dispose of the open command
                        cmd.DisposeCommand();
                        if (command != null)
                        {
                            command.Dispose();
                        }
                    }
                    con.Close();
                }
            }

            return true;
        }
        catch (Exception ex)
        {
            NLog.LogManager.GetCurrentClassLogger().Error($"ERROR23462332 {ex}");
            return false;
        }
    }

    /// <summary>
    /// Same flow as UpdateFast3, but waits for the database lock asynchronously and does not resume
    /// on the caller's context.
    /// </summary>
    public static async Task<bool> UpdateFast3Async(DBInfo dbinfo, List<IBaseRow_FastUpdate3> fastUpdates)
    {
        bool retval = false;
        try
        {
            if (fastUpdates.Count > 0)
            {
                //sort the list here
                fastUpdates.Sort();

                await SqliteDatabaseLocker.LockDatabaseAsync(() =>
                {
                    retval = UpdateFast3Query(dbinfo, fastUpdates);
                }).ConfigureAwait(false);
            }
            retval = true;
        }
        catch (Exception)
        {
            retval = false;
        }
        return retval;
    }

    /// <summary>
    /// Runs the query while SqliteDatabaseLocker holds the lock, so it is serialized against other
    /// users of that locker.
    /// </summary>
    public static bool UpdateFast3(DBInfo dbinfo, List<IBaseRow_FastUpdate3> fastUpdates)
    {
        bool retval = false;
        try
        {
            if (fastUpdates.Count > 0)
            {
                //sort the list here
                fastUpdates.Sort();

                SqliteDatabaseLocker.LockDatabase(() =>
                {
                    retval = UpdateFast3Query(dbinfo, fastUpdates);
                });
            }
            retval = true;
        }
        catch (Exception)
        {
            retval = false;
        }
        return retval;
    }

    /// <summary>
    /// Sends each run of neighbouring items with the same TableName through one command. For tables
    /// [A, A, B, A] it creates three commands: A for two items (clear true, then false), B for one,
    /// and A again for the last item.
    /// </summary>
    private static bool UpdateFast3Query(DBInfo dbinfo, List<IBaseRow_FastUpdate3> fastUpdates)
    {

        using (SQLiteConnection con = new SQLiteConnection(dbinfo.ConnectionString))
        {
            con.Open();
            using (SQLiteTransaction t = con.BeginTransaction())
            {
                if (fastUpdates.Count > 0)
                {
                    string TableName = "";
                    bool exit = false;
                    int i = 0;
                    while (!exit)
                    {
                        // Each run gets its own command, which is disposed before the next run
                        // starts.
                        using (SQLiteCommand command = con.CreateCommand())
                        {
                            TableName = fastUpdates[i].TableName;

                            //create a new command, prepare and clear it the first time
                            CommandWrapper3SQLite cmd = new CommandWrapper3SQLite(command);

                            bool localexit = false;
                            // Only the first item of a run is asked to clear the command.
                            bool localclear = true;
                            while (!localexit & !exit)
                            {
                                // A different table ends the run without advancing i, so that item
                                // opens the next run.
                                if (fastUpdates[i].TableName == TableName)
                                {
                                    //add the item
                                    fastUpdates[i].FastInsert3(cmd, localclear);
                                    localclear = false;
                                    i++; //advance the array index
                                }
                                else
                                {
                                    //drop out
                                    localexit = true;
                                }

                                // Reaching the end of the list stops both loops, so the index
                                // never goes past the last item.
                                if (i >= fastUpdates.Count)
                                {
                                    exit = true;
                                }
                            }
                        }
                    }

                }
                // One commit covers every run, so all the tables are updated together or not at
                // all.
                t.Commit();
            }
            con.Close();
        }

        return true;
    }
}
