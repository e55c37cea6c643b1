/*
 * Batch-write form of a weed severity row: plain fields that a caller fills in and then writes
 * with INSERT OR REPLACE through a shared SQLite command. FastInsert2 either builds that command
 * with its five parameters or, when told to reuse it, only rebinds the values on the command the
 * wrapper already holds. CompareTo orders entries by table name, so sorting a list of such entries
 * places the entries of one table next to each other.
 */
using System;
using System.Data.SQLite;
using CropRecordsPCL;

using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public class WeedSeverity_FastUpdate: IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        public string TableName { get; set; } = "weedseverities";

        /// <summary>
        /// The key this entry exposes as its unique row ID.
        /// </summary>
        public Guid UniqueRowID
        {
            get
            {
                return WeedSeverityID;
            }
        }
        public Guid WeedSeverityID = Guid.Empty;
        public string Severity = "";
        /// <summary>
        /// Defaults to the current UTC tick count, the same default WeedSeverity uses.
        /// </summary>
        public long SortOrder = DateTime.UtcNow.Ticks;
        public bool Obsolete;
        public bool Deleted;


        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // Only a CommandWrapperSQLite is accepted. Any other wrapper throws
            // InvalidCastException here.
            var cmdWrap = (CommandWrapperSQLite)commandWrapper;

            SQLiteCommand cmd = cmdWrap.Cmd1;
            // When ReuseCommand is true, Cmd1 must already hold this insert from an earlier call,
            // because the values below are bound by position.
            if (!ReuseCommand)
            {
                if (cmdWrap.Cmd1 == null)
                {
                    cmdWrap.Cmd1 = cmdWrap.Connection.CreateCommand();
                }
                else
                {
                    // Any previous command is disposed before it is replaced, so one wrapper keeps
                    // only one live Cmd1.
                    cmdWrap.Cmd1.Dispose();
                    cmdWrap.Cmd1 = cmdWrap.Connection.CreateCommand();
                }
                cmd = cmdWrap.Cmd1;
                cmd.Parameters.Clear();

                // INSERT OR REPLACE overwrites a row that has the same key, so one statement
                // handles both new and changed rows.
                string q = "INSERT OR REPLACE INTO weedseverities (weedseverityid,severity,deleted,obsolete,sortorder) VALUES (@weedseverityid,@severity,@deleted,@obsolete,@sortorder);";

                cmd.CommandText = q;
                var weedseverityidParam = cmd.CreateParameter(); var severityParam = cmd.CreateParameter(); var deletedParam = cmd.CreateParameter(); var obsoleteParam = cmd.CreateParameter(); var sortorderParam = cmd.CreateParameter(); 
                weedseverityidParam.ParameterName = "@weedseverityid"; severityParam.ParameterName = "@severity"; deletedParam.ParameterName = "@deleted";  
                obsoleteParam.ParameterName = "@obsolete"; sortorderParam.ParameterName = "@sortorder"; 
                cmd.Parameters.Add(weedseverityidParam); cmd.Parameters.Add(severityParam); cmd.Parameters.Add(deletedParam); cmd.Parameters.Add(obsoleteParam); 
                cmd.Parameters.Add(sortorderParam); 
            }
            // Indexes 0 to 4 follow the order in which the parameters were added: ID, severity,
            // deleted, obsolete, sort order. Booleans go in as 0 or 1.
            cmd.Parameters[0].Value = WeedSeverityID; cmd.Parameters[1].Value = Severity; Int64 intDeleted = Deleted == false ? 0 : 1; cmd.Parameters[2].Value = intDeleted;Int64 intObsolete = Obsolete == false ? 0 : 1; cmd.Parameters[3].Value = intObsolete; cmd.Parameters[4].Value = SortOrder; 
            cmd.ExecuteNonQuery();


        }
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            
            // Only TableName is compared, so two entries for the same table compare as equal.
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);

        }

    }
}
