using CropRecordsPCL.Models;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Holds a connection and one reusable command for bulk inserts. The caller owns both objects'
    /// lifetimes.
    /// </summary>
    public class CommandWrapperSQLite : ICommandWrapper
    {
        private SQLiteConnection connection;
        private SQLiteCommand cmd1;
        public SQLiteConnection Connection { get { return this.connection; } set { this.connection = value; } }
        public SQLiteCommand Cmd1 { get { return this.cmd1; } set { this.cmd1 = value; } }
        public CommandWrapperSQLite(SQLiteConnection connection, SQLiteCommand command)
        {
            this.connection = connection;
            this.cmd1 = command;
        }

        /// <summary>
        /// Disposes only the command, never the connection. Cmd1 still refers to the disposed
        /// command afterwards.
        /// </summary>
        public void DisposeCommand()
        {
            if (this.cmd1 == null) { return; }
            this.cmd1.Dispose();
        }
    }
    /// <summary>
    /// Wraps a command without a connection. Anything that needs to create commands must use
    /// CommandWrapperSQLite.
    /// </summary>
    public class CommandWrapper3SQLite : ICommandWrapper
    {
        private SQLiteCommand cmd1;
        public SQLiteCommand Cmd1 { get { return this.cmd1; } set { this.cmd1 = value; } }
        public CommandWrapper3SQLite(SQLiteCommand command)
        {
            this.cmd1 = command;
        }

        public void DisposeCommand()
        {
            if (this.cmd1 == null) { return; }
            this.cmd1.Dispose();
        }
    }
}
