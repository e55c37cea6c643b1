using System;
using System.Data.SQLite;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Simple wrapper around SQLite commands and db connection. When the type is disposed this includes releasing the encapulated SQLite Command and SQLite DBConnection object,
    /// greatly simplifying the use of commands on data-base.
    /// </summary>
    public class CommandWrapperSQLite: IDisposable, ICommandWrapper
    {
        /// <summary>
        /// Set once the first Dispose has released the commands and connection.
        /// </summary>
        private bool disposedValue;

        /// <summary>
        /// Creates, and encapsulates a DB connection for SQLite using the given DBInfo setting object.
        /// </summary>
        /// <param name="dbInfo">settings including file path as well as password for access database</param>
        public CommandWrapperSQLite(DBInfo dbInfo)
        {
            // The connection is opened here and stays open until Dispose, so the Cmd properties
            // can be created on it without opening it again.
            Connection = new SQLiteConnection(dbInfo.ConnectionString);
            Connection.Open();
        }

        /// <summary>
        /// Wraps a connection (and command) the caller already holds; the caller owns both.
        /// </summary>
        public CommandWrapperSQLite(SQLiteConnection connection, SQLiteCommand command)
        {
            Connection = connection;
            Cmd1 = command;
        }

        /// <summary>
        /// Disposes only the command, never the connection.
        /// </summary>
        public void DisposeCommand()
        {
            if (Cmd1 == null) { return; }
            Cmd1.Dispose();
        }

        /// <summary>
        /// Disposes of the wrapped SQLite command objects and connection object.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // The flag makes a second Dispose call a no-op; each member is also set to null after
            // disposal so it is never released twice.
            if (!disposedValue)
            {
                // Commands are released before the connection they were created on.
                if (!(Cmd1 is null))
                {
                    Cmd1.Dispose();
                    Cmd1 = null;
                }
                if (!(Cmd2 is null))
                {
                    Cmd2.Dispose();
                    Cmd2= null;
                }
                if (!(Cmd3 is null))
                {
                    Cmd3.Dispose();
                    Cmd3 = null;
                }
                if (!(Connection is null))
                {
                    Connection.Dispose();
                    Connection = null;
                }
                disposedValue = true;
            }
        }


        /// <summary>
        /// Releases the SQLite command objects and connection object when disposing of this type.
        /// </summary>
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
            Dispose(disposing: true);
            // Cleanup has already run, so there is no need for the finalizer to run again for this
            // instance.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// General purpose SQLite command, mainly for time consuming database operations (bulk data up/download) among other selected uses.
        /// </summary>
        public SQLiteCommand Cmd1 { get; set; }

        /// <summary>
        /// General purpose SQLite command #2, mainly for time consuming database operations (bulk data up/download) among other selected uses.
        /// </summary>

        public SQLiteCommand Cmd2 { get; set; }
        /// <summary>
        /// The single underlying shared database connection
        /// </summary>
        public SQLiteConnection Connection { get; set; }
        /// <summary>
        /// General purpose SQLite command #3, mainly for time consuming database operations (bulk data up/download) among other selected uses.
        /// </summary>

        public SQLiteCommand Cmd3 { get; set; }

    }


}
