/*
 * Writes one soiltestreportformats row through the command shared on a CommandWrapperSQLite, so a
 * batch of rows can go through one prepared statement. A call with ReuseCommand false disposes any
 * existing command and builds the INSERT OR REPLACE statement with six positional parameters. Both
 * kinds of call then bind this object's fields by index and execute.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Reports;
using System;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class SoilTestReportFormat_FastUpdate : IBaseRow_FastUpdate
    {
        public bool Obsolete;
        public bool Deleted;
        public Guid SoilTestReportFormatID = Guid.Empty;
        public Guid ContactID = Guid.Empty;
        public string Description = "";
        public string Format = "";
        public string TableName { get; set; } = "soiltestreportformats";
        public Guid UniqueRowID { get { return SoilTestReportFormatID; } }
        /// <summary>
        /// With ReuseCommand true, the wrapper's Cmd1 must already hold this table's statement from
        /// an earlier call on the same wrapper. Values are assigned by index, and Cmd1 is shared
        /// with other row types.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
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
                    // The old command is disposed before a new one replaces it, so the wrapper
                    // holds only one command at a time.
                    commandWrapperSQLite.Cmd1.Dispose();
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }
                cmd = commandWrapperSQLite.Cmd1;
                cmd.Parameters.Clear();

                // INSERT OR REPLACE overwrites a row with the same soiltestreportformatid, so
                // sending a row again updates it instead of failing.
                string qry = "INSERT OR REPLACE INTO soiltestreportformats " +
                    "(soiltestreportformatid,deleted,contactid,description,format,obsolete) " +
                    "VALUES " +
                    "(@soiltestreportformatid,@deleted,@contactid,@description,@format,@obsolete);";
                cmd.CommandText = qry;

                SQLiteParameter pSoilTestReportFormatID = cmd.CreateParameter();
                SQLiteParameter pDeleted = cmd.CreateParameter();
                SQLiteParameter pContactID = cmd.CreateParameter();
                SQLiteParameter pDescription = cmd.CreateParameter();
                SQLiteParameter pFormat = cmd.CreateParameter();
                SQLiteParameter pObsolete = cmd.CreateParameter();

                pSoilTestReportFormatID.ParameterName = "@soiltestreportformatid";
                pDeleted.ParameterName = "@deleted";
                pContactID.ParameterName = "@contactid";
                pDescription.ParameterName = "@description";
                pFormat.ParameterName = "@format";
                pObsolete.ParameterName = "@obsolete";

                cmd.Parameters.Add(pSoilTestReportFormatID);
                cmd.Parameters.Add(pDeleted);
                cmd.Parameters.Add(pContactID);
                cmd.Parameters.Add(pDescription);
                cmd.Parameters.Add(pFormat);
                cmd.Parameters.Add(pObsolete);
            }
            // Indexes match the Add order above: 0 is the id, 1 deleted, 2 contactid, 3
            // description, 4 format and 5 obsolete. Booleans are sent as 0 or 1, so Obsolete true
            // gives 1.
            cmd.Parameters[0].Value = SoilTestReportFormatID;
            long temp = 0; if (Deleted) { temp = 1; }
            cmd.Parameters[1].Value = temp;

            cmd.Parameters[2].Value = ContactID;
            cmd.Parameters[3].Value = Description;
            cmd.Parameters[4].Value = Format;
            temp = 0; if (Obsolete) { temp = 1; }
            cmd.Parameters[5].Value = temp;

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
