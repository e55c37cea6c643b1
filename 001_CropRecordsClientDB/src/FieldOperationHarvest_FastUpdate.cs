/*
 * Holds one fieldoperationharvests row as plain fields and writes it with a single INSERT OR
 * REPLACE on a shared SQLite command, without the separate existence check that
 * FieldOperationHarvest makes. FastInsert2 either builds the statement and its six parameters on
 * the wrapper's Cmd1 or reuses the ones already there. It then binds values by position and
 * executes. CompareTo orders rows by table name.
 */
using CropRecordsPCL.Models;
using System;
using System.Data.SQLite;
using CropRecordsPCL.Helper;

namespace CropRecordsClientDB
{
    public class FieldOperationHarvest_FastUpdate: IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
#region IBaseRow_FastUpdate-------------
        /// <summary>
        /// Written to the deleted column as 1 when true and 0 when false.
        /// </summary>
        public bool Deleted;
        /// <summary>
        /// Identifies the row; it is the same value as FieldOperationHarvestID.
        /// </summary>
        public Guid UniqueRowID
        {
            get { return this.FieldOperationHarvestID; }
        }
        public string TableName
        {
            get { return _TableName; }
            set { _TableName = value; }
        }
        /// <summary>
        /// With ReuseCommand true, Cmd1 must already hold this same statement with its parameters
        /// in this order, from an earlier call with ReuseCommand false; if Cmd1 is null, the
        /// binding below throws NullReferenceException.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // The cast throws InvalidCastException if the wrapper is not a CommandWrapperSQLite.
            var com = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand cmd = com.Cmd1;
            if (!ReuseCommand)
            {
                if (com.Cmd1 == null)
                    com.Cmd1 = com.Connection.CreateCommand();
                else
                {
                    // The previous command is disposed before a new one replaces it, so the
                    // wrapper holds one live Cmd1.
                    com.Cmd1.Dispose();
                    com.Cmd1 = com.Connection.CreateCommand();
                }
                cmd = com.Cmd1;
                cmd.Parameters.Clear();

                // INSERT OR REPLACE lets one statement serve new and existing rows: when the
                // insert hits a uniqueness conflict, SQLite removes the conflicting row and
                // inserts this one.
                string l_sql = "INSERT OR REPLACE INTO fieldoperationharvests (fieldoperationharvestid,notes,fieldoperationid,fieldworkorderharvestid,harvestoperationtype,deleted) VALUES (@fieldoperationharvestid,@notes,@fieldoperationid,@fieldworkorderharvestid,@harvestoperationtype,@deleted);";

                cmd.CommandText = l_sql;

                var l_param1 = cmd.CreateParameter();
                var l_param2 = cmd.CreateParameter();
                var l_param3 = cmd.CreateParameter();
                var l_param4 = cmd.CreateParameter();
                var l_param5 = cmd.CreateParameter();
                var l_param6 = cmd.CreateParameter();
                l_param1.ParameterName = "@fieldoperationharvestid";
                l_param2.ParameterName = "@notes";
                l_param3.ParameterName = "@fieldoperationid";
                l_param4.ParameterName = "@fieldworkorderharvestid";
                l_param5.ParameterName = "@harvestoperationtype";
                l_param6.ParameterName = "@deleted";
                cmd.Parameters.Add(l_param1);
                cmd.Parameters.Add(l_param2);
                cmd.Parameters.Add(l_param3);
                cmd.Parameters.Add(l_param4);
                cmd.Parameters.Add(l_param5);
                cmd.Parameters.Add(l_param6);
            }
            // Values are bound by index, so positions 0 to 5 must match the order in which the
            // parameters were added above.
            cmd.Parameters[0].Value = this.FieldOperationHarvestID;
            cmd.Parameters[1].Value = this.Notes;
            cmd.Parameters[2].Value = this.FieldOperationID;
            cmd.Parameters[3].Value = this.FieldWorkOrderHarvestID;
            cmd.Parameters[4].Value = this.HarvestOperationType;
            long l_Deleted = this.Deleted==true ? 1 : 0;
            cmd.Parameters[5].Value = l_Deleted;
            cmd.ExecuteNonQuery();

        }
        /// <summary>
        /// Sorting a batch with this comparison puts rows with equal table names next to each
        /// other.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
#endregion

        public Guid FieldOperationHarvestID = Guid.Empty;
		public string Notes = "";
		public Guid FieldWorkOrderHarvestID = Guid.Empty;
		public string HarvestOperationType = "";
		public Guid FieldOperationID=Guid.Empty;
        string _TableName = "fieldoperationharvests";

    }
}
