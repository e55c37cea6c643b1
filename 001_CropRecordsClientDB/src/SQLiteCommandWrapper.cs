/*
 * Holds one SQLite command behind the ICommandWrapper interface; DisposeCommand disposes it when
 * present but keeps the reference.
 */
using CropRecordsPCL.Models;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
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
