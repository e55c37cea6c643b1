/*
 * Opens the client's user database. The constructor turns the file path into a connection string
 * and, when no file exists at that path, builds the schema through UserDBCreator. It then
 * constructs UserDBUpdates with this instance. RunChangesToMake lets other classes in this
 * assembly run a batch of statements atomically against the same connection string.
 */
using CropRecordsClientDB.Models;
using CropRecordsClientDB.Models.Login;
using CropRecordsClientDB.Models.Messaging;
using CropRecordsClientDB.Models.VariableRate;
using CropRecordsClientDB.YieldPotentialProgram.FarmSummaryImages;
using CropRecordsCore;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;

namespace CropRecordsClientDB
{
    public class UserDB
    {
        private readonly UserDBUpdates _userDbUpdates;

        public DBInfo dbinfo { get; set; }

        public UserDBUpdates UserDbUpdates
        {
            get { return _userDbUpdates; }
        }

        public UserDB(string userDBPath, CREventSource crEventSource)
        {
            string connectionString = SQLiteHelper.CreateSQLiteConnectionString(userDBPath);
            dbinfo = new DBInfo(connectionString, crEventSource);

            // Only the file's existence is checked, so an existing file skips UserDBCreator
            // entirely, even one with no tables.
            if (!File.Exists(userDBPath))
            {
                UserDBCreator.Create(dbinfo);
            }
            // Built last, so it receives this instance with dbinfo already set and, for a new
            // file, only after the schema step has run.
            _userDbUpdates = new UserDBUpdates(this);
        }

        /// <summary>
        /// Runs every statement in one transaction: either all changes land or, on any failure,
        /// none are committed. Failures are logged and rethrown, so callers can tell success from
        /// failure.
        /// </summary>
        internal void RunChangesToMake(List<string> ChangesToMake)
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteTransaction tran = conn.BeginTransaction())
                    {
                        foreach (string query in ChangesToMake)
                        {
                            // Statements run in list order, one command each; an empty list opens
                            // and commits an empty transaction.
                            using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                            {
                                cmd.ExecuteNonQuery();
                            }
                        }

                        tran.Commit();
                    }
                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                var logger = NLog.LogManager.GetCurrentClassLogger();
                logger.Error(ex.ToString());
                throw;
            }
        }
    }
}
