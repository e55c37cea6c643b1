/*
 * Writes one soiltestreportfields row through a command shared on a CommandWrapperSQLite, so many
 * rows can pass through one prepared statement. Each call either builds the INSERT OR REPLACE
 * command with four positional parameters, or reuses the command already on the wrapper. It then
 * binds this object's values by index and executes.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using System;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class SoilTestReportField_FastUpdate : IBaseRow_FastUpdate
    {
        public bool Deleted;
        public Guid SoilTestReportFieldID = Guid.Empty;
        public Guid SoilTestReportID = Guid.Empty;
        public Guid SoilTestID = Guid.Empty;
        public string TableName { get; set; } = "soiltestreportfields";
        public Guid UniqueRowID { get { return SoilTestReportFieldID; } }
        /// <summary>
        /// When ReuseCommand is true, Cmd1 must already hold this same statement from an earlier
        /// call with false on the same wrapper. The command is shared across row types, and values
        /// are assigned by position only.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper,bool ReuseCommand)
        {
            CommandWrapperSQLite commandWrapperSQLite = (CommandWrapperSQLite)commandWrapper;
            var cmd = commandWrapperSQLite.Cmd1;
            if (!ReuseCommand)
            {
                if (commandWrapperSQLite.Cmd1 == null)
                {
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }
                else
                {
                    commandWrapperSQLite.Cmd1.Dispose();
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }
                cmd = commandWrapperSQLite.Cmd1;
                cmd.Parameters.Clear();

                // INSERT OR REPLACE overwrites any existing row with the same
                // soiltestreportfieldid, so no existence check is needed.
                string qry = "INSERT OR REPLACE INTO soiltestreportfields " +
                    "(soiltestreportfieldid,deleted,fieldid,soiltestreportid) " +
                    "VALUES " +
                    "(@soiltestreportfieldid,@deleted,@fieldid,@soiltestreportid);";
                cmd.CommandText = qry;

                SQLiteParameter pSoilTestReportFieldID = cmd.CreateParameter();
                SQLiteParameter pDeleted = cmd.CreateParameter();
                SQLiteParameter pSoilTestReportID = cmd.CreateParameter();
                SQLiteParameter pSoilTestID = cmd.CreateParameter();

                pSoilTestReportFieldID.ParameterName = "@soiltestreportfieldid";
                pDeleted.ParameterName = "@deleted";
                pSoilTestReportID.ParameterName = "@fieldid";
                pSoilTestID.ParameterName = "@soiltestreportid";

                cmd.Parameters.Add(pSoilTestReportFieldID);
                cmd.Parameters.Add(pDeleted);
                cmd.Parameters.Add(pSoilTestReportID);
                cmd.Parameters.Add(pSoilTestID);
            }
            // Indexes follow the order in which the parameters were added: 0 is the id, 1 is
            // deleted as 0 or 1, 2 is @fieldid, and 3 is @soiltestreportid.
            cmd.Parameters[0].Value = SoilTestReportFieldID;
            long temp = 0; if (Deleted) { temp = 1; }
            cmd.Parameters[1].Value = temp;

            cmd.Parameters[2].Value = SoilTestID;
            cmd.Parameters[3].Value = SoilTestReportID;

            cmd.ExecuteNonQuery();
        }
        /// <summary>
        /// Compares TableName only, so the row IDs play no part in the ordering.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }
}
