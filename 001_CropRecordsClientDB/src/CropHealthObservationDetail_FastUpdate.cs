/*
 * Bulk-writes crop health observation detail rows through an existing SQLite connection, with no
 * revision, change event or lock. It uses INSERT OR REPLACE, so a row with the same primary key is
 * replaced whole rather than rejected. The SQLiteCommand is kept in the wrapper's Cmd1, which lets
 * a caller build it once and then only rebind values for each later row.
 */
using System;
using System.Data.SQLite;
using CropRecordsPCL.Models;
using CropRecordsPCL.Helper;

namespace CropRecordsClientDB
{
    public class CropHealthObservationDetail_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        public String TableName { get; set; } = "crophealthobservationdetails";

        /// <summary>
        /// Exposes the row key under the IBaseRow_FastUpdate name.
        /// </summary>
        public Guid UniqueRowID { get { return CropHealthObservationDetailID; } }

        public Guid CropHealthObservationDetailID = Guid.Empty;
        public Guid WeedObservationID = Guid.Empty;
        public Boolean Deleted = false;
        public String Severity = "";
        public String Distribution = "";
        public String CropHealthName = "";
        public DateTime DateCreated = System.DateTime.UtcNow;

        /// <summary>
        /// When ReuseCommand is true, all setup is skipped, and Cmd1 must already have been
        /// prepared here with the same seven parameters; a null Cmd1 then throws. The cast throws
        /// InvalidCastException for any wrapper that is not a CommandWrapperSQLite.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, Boolean ReuseCommand)
        {
            CommandWrapperSQLite cmdsqlite = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand cmd = cmdsqlite.Cmd1;
            if (ReuseCommand == false)
            {
                if (cmdsqlite.Cmd1 == null)
                {
                    cmdsqlite.Cmd1 = cmdsqlite.Connection.CreateCommand();
                }
                else
                {
                    // Any earlier command is disposed before a fresh one is created on the same
                    // connection.
                    cmdsqlite.Cmd1.Dispose();
                    cmdsqlite.Cmd1 = cmdsqlite.Connection.CreateCommand();
                }

                cmd = cmdsqlite.Cmd1;


                cmd.Parameters.Clear();
                String query = "INSERT OR REPLACE INTO crophealthobservationdetails (crophealthobservationdetailid,deleted,weedobservationid,datecreated,severity,distribution,crophealthname) VALUES" +
                                " (@crophealthobservationdetailid,@deleted,@weedobservationid,@datecreated,@severity,@distribution,@crophealthname);";


                cmd.CommandText = query;

                var crophealthobservationdetailid = cmd.CreateParameter();
                var deleted = cmd.CreateParameter();
                var weedobservationid = cmd.CreateParameter();
                var datecreated = cmd.CreateParameter();
                var severity = cmd.CreateParameter();
                var distribution = cmd.CreateParameter();
                var crophealthname = cmd.CreateParameter();

                crophealthobservationdetailid.ParameterName = "@crophealthobservationdetailid";
                deleted.ParameterName = "@deleted";
                weedobservationid.ParameterName = "@weedobservationid";
                datecreated.ParameterName = "@datecreated";
                severity.ParameterName = "@severity";
                distribution.ParameterName = "@distribution";
                crophealthname.ParameterName = "@crophealthname";

                cmd.Parameters.Add(crophealthobservationdetailid);
                cmd.Parameters.Add(deleted);
                cmd.Parameters.Add(weedobservationid);
                cmd.Parameters.Add(datecreated);
                cmd.Parameters.Add(severity);
                cmd.Parameters.Add(distribution);
                cmd.Parameters.Add(crophealthname);
            }


            // Values are set by position, so indexes 0 to 6 must follow the Add order above, not
            // the column order in the SQL text.
            cmd.Parameters[0].Value = CropHealthObservationDetailID;
            Int64 deleted2 = (Deleted) ? 1 : 0;
            cmd.Parameters[1].Value = deleted2;
            cmd.Parameters[2].Value = WeedObservationID;
            // Stored as ticks, matching how CropHealthObservationDetail writes and reads
            // datecreated.
            cmd.Parameters[3].Value = DateCreated.Ticks;
            cmd.Parameters[4].Value = Severity;
            cmd.Parameters[5].Value = Distribution;
            cmd.Parameters[6].Value = CropHealthName;
            
            cmd.ExecuteNonQuery();


        }

        /// <summary>
        /// Compares only TableName, so all rows of one table compare equal and end up next to each
        /// other after a sort.
        /// </summary>
        public Int32 CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }


    }
}
