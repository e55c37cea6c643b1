/*
 * Holds one vrcalcbatches row as plain fields and writes it with INSERT OR REPLACE through a
 * shared SQLite command. FastInsert2 either prepares that command with its six parameters, or,
 * when asked to reuse it, only rebinds the values by position and executes. CompareTo orders fast
 * updates by table name alone, so sorting a list puts rows of the same table next to each other.
 */
using CropRecordsPCL.Models;
using Microsoft.Extensions.Logging;
using System;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class VRCalcBatch_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        public string TableName { get; set; } = "vrcalcbatches";
        public Guid UniqueRowID { get { return VRCalcBatchID; } }
        public Guid VRCalcBatchID = Guid.Empty;
        public Guid FarmContactID = Guid.Empty;
        public Int64 DateCreatedTicks = DateTime.UtcNow.Ticks;
        public Guid FarmID = Guid.Empty;
        public string Description = "";
        public bool Deleted;

        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
			// The cast requires a CommandWrapperSQLite, and any other wrapper type throws
			// InvalidCastException.
			CommandWrapperSQLite cW = (CommandWrapperSQLite)commandWrapper;
			SQLiteCommand cmd = cW.Cmd1;

			// With ReuseCommand true, Cmd1 must already hold this statement with its parameters in
			// this order, because the values below are set by index.
			if (!ReuseCommand)
            {
                if (cW.Cmd1 == null)
                {
					cW.Cmd1 = cW.Connection.CreateCommand();
				}
                else
                {
                    // The previous command is disposed before it is replaced, so no parameters
                    // from an earlier statement carry over.
                    cW.Cmd1.Dispose();
					cW.Cmd1 = cW.Connection.CreateCommand();
				}
                cmd = cW.Cmd1;

				cmd.Parameters.Clear();
				// INSERT OR REPLACE makes the write succeed whether or not the row exists. On a
				// uniqueness conflict, SQLite removes the old row and inserts this one.
				string sql = "INSERT OR REPLACE INTO vrcalcbatches (vrcalcbatchid,farmcontactid,datecreatedticks,farmid,description,deleted) VALUES (@vrcalcbatchid,@farmcontactid,@datecreatedticks,@farmid,@description,@deleted);";
                cmd.CommandText = sql;
                SQLiteParameter vrcalcbatchidParam = cmd.CreateParameter();
                SQLiteParameter farmcontactidParam = cmd.CreateParameter();
                SQLiteParameter datecreatedticksParam = cmd.CreateParameter();
                SQLiteParameter farmidParam = cmd.CreateParameter();
                SQLiteParameter descriptionParam = cmd.CreateParameter();
                SQLiteParameter deletedParam = cmd.CreateParameter();
                vrcalcbatchidParam.ParameterName = "@vrcalcbatchid";
                farmcontactidParam.ParameterName = "@farmcontactid";
                datecreatedticksParam.ParameterName = "@datecreatedticks";
                farmidParam.ParameterName = "@farmid";
                descriptionParam.ParameterName = "@description";
                deletedParam.ParameterName = "@deleted";
                cmd.Parameters.Add(vrcalcbatchidParam);
                cmd.Parameters.Add(farmcontactidParam);
                cmd.Parameters.Add(datecreatedticksParam);
                cmd.Parameters.Add(farmidParam);
                cmd.Parameters.Add(descriptionParam);
                cmd.Parameters.Add(deletedParam);
            }

			// Indices 0 to 5 follow the order in which the parameters were added above. Changing
			// either order would bind values to the wrong columns.
			cmd.Parameters[0].Value = VRCalcBatchID;
            cmd.Parameters[1].Value = FarmContactID;
            cmd.Parameters[2].Value = DateCreatedTicks;
            cmd.Parameters[3].Value = FarmID;
            cmd.Parameters[4].Value = Description;
            // Deleted is written as 0 or 1, the same encoding VRCalcBatch uses.
            Int64 tempInt = (Deleted) ? 1 : 0; cmd.Parameters[5].Value = tempInt;
            cmd.ExecuteNonQuery();
        }
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            // Only the table names are compared, so two vrcalcbatches updates compare equal
            // whatever their IDs are.
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }
    }
}
