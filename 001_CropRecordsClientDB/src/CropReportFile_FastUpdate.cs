/*
 * Holds one cropreportfiles row as plain fields and writes it with INSERT OR REPLACE through a
 * SQLite command stored on a CommandWrapperSQLite. ReuseCommand false builds the command with four
 * parameters. Later calls with true only set new values and execute again. CompareTo orders rows
 * by table name.
 */
using System;
using System.Data.SQLite;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public class CropReportFile_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        public string TableName { get; set; } = "cropreportfiles";
        public Guid CropReportFileID = Guid.Empty;
        public Guid UniqueRowID => CropReportFileID;
        public Guid CropReportID = Guid.Empty;
        public Guid FileReferenceID = Guid.Empty;
        public bool Deleted;

        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // Throws InvalidCastException for any other ICommandWrapper implementation.
            var cw1 = (CommandWrapperSQLite)commandWrapper;
            var Cmd1 = cw1.Cmd1;
            // Building disposes and replaces any earlier command on the wrapper, so a command set
            // up for another table does not carry over.
            if (!ReuseCommand)
            {
                if (cw1.Cmd1 == null)
                {
                    cw1.Cmd1 = cw1.Connection.CreateCommand();
                }
                else
                {
                    cw1.Cmd1.Dispose();
                    cw1.Cmd1 = cw1.Connection.CreateCommand();
                }
                Cmd1 = cw1.Cmd1;
                Cmd1.Parameters.Clear();
                // SQLite replaces any existing row with the same primary key, so this writes the
                // row whether or not it already exists.
                const String SQLStatement = "INSERT OR REPLACE INTO cropreportfiles (cropreportfileid,deleted,filereferenceid,cropreportid) VALUES (@cropreportfileid,@deleted,@filereferenceid,@cropreportid);";
                Cmd1.CommandText = SQLStatement;
                var param1 = Cmd1.CreateParameter();
                var param2 = Cmd1.CreateParameter();
                var param3 = Cmd1.CreateParameter();
                var param4 = Cmd1.CreateParameter();
                param1.ParameterName = "@cropreportfileid";
                param2.ParameterName = "@deleted";
                param3.ParameterName = "@filereferenceid";
                param4.ParameterName = "@cropreportid";
                Cmd1.Parameters.Add(param1);
                Cmd1.Parameters.Add(param2);
                Cmd1.Parameters.Add(param3);
                Cmd1.Parameters.Add(param4);
            }
            // Values are set by position, so indexes 0 to 3 must match the order the parameters
            // were added. With ReuseCommand true and no command built yet, Cmd1 is null and this
            // throws.
            Cmd1.Parameters[0].Value = CropReportFileID;
            Cmd1.Parameters[1].Value = Deleted ? 1L : 0L;
            Cmd1.Parameters[2].Value = FileReferenceID;
            Cmd1.Parameters[3].Value = CropReportID;
            Cmd1.ExecuteNonQuery();
        }

        /// <summary>
        /// Compares table names only, so rows of the same table compare equal and sorting just
        /// groups them by table.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }
}
