/*
 * Holds a cropstages row as plain fields so it can be written in bulk, without loading it or
 * checking for it first. Obj_CropStage_V1_Factory fills the fields from a received revision and
 * adds the object to a FastUpdates list next to its Revision_FastUpdate. FastInsert builds a new
 * command on each call, while FastInsert2 can keep one prepared command in the wrapper and only
 * change its parameter values.
 */
using System;
using System.Collections.Concurrent;
using System.Data.SQLite;
using CropRecordsPCL.Models;
using CropRecordsPCL.Helper;
using CropRecordsPCL;

/*
######################    IMPORTANT NOTE    ###########################
// #THESE ARE AUTOMATICALLY GENERATED CLASSES. IF YOU EDIT THEM, YOUR EDITS WILL BE OVERWRITTEN THE NEXT TIME CLASS GENERATOR RUNS.
*/
namespace CropRecordsClientDB
{
    public class CropStage_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        /// <summary>
        /// Same key as CropStage.RowID, the cropstageid of the row.
        /// </summary>
        public Guid UniqueRowID { get { return CropStageID; } }
        public String TableName
        {
            get { return _TableName; }
            set { _TableName = value; }
        }
        public void FastInsert(SQLiteConnection connection)
        {
            // INSERT OR REPLACE overwrites any row with the same cropstageid primary key, so no
            // existence check is needed.
            string str = "INSERT OR REPLACE INTO cropstages (cropstageid,stage,deleted,obsolete,sortorder) " +
           "VALUES (@cropstageid,@stage,@deleted,@obsolete,@sortorder);";
            SQLiteCommand command = connection.CreateCommand();
            command.CommandText = str;
            command.Parameters.AddWithValue("@cropstageid", CropStageID);
            Int64 delval = (Deleted == true) ? 1 : 0;
            command.Parameters.AddWithValue("@deleted", delval);
            command.Parameters.AddWithValue("@stage", Stage);
            Int64 obsoleteval = (Obsolete == true) ? 1 : 0;
            command.Parameters.AddWithValue("@obsolete", obsoleteval);
            command.Parameters.AddWithValue("@sortorder", SortOrder);
            command.ExecuteNonQuery();
        }
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite cmdWrap = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand command = cmdWrap.Cmd1;

            // With ReuseCommand false, the wrapper's command is rebuilt with five parameters. With
            // true, Cmd1 is expected to hold those parameters in this order from an earlier false
            // call.
            if (ReuseCommand == false)
            {
                if (cmdWrap.Cmd1 == null)
                {
                    cmdWrap.Cmd1 = cmdWrap.Connection.CreateCommand();
                }
                else
                {
                    // The old command is disposed before a new one takes its place on the same
                    // connection.
                    cmdWrap.Cmd1.Dispose();
                    cmdWrap.Cmd1 = cmdWrap.Connection.CreateCommand();
                }
                command = cmdWrap.Cmd1;
                command.Parameters.Clear();
                string str = "INSERT OR REPLACE INTO cropstages (cropstageid,stage,deleted,obsolete,sortorder) " +
            "VALUES (@cropstageid,@stage,@deleted,@obsolete,@sortorder);";
                command.CommandText = str;
                SQLiteParameter param = command.CreateParameter();
                SQLiteParameter param1 = command.CreateParameter();
                SQLiteParameter param3 = command.CreateParameter();
                SQLiteParameter param5 = command.CreateParameter();
                SQLiteParameter param7 = command.CreateParameter();

                param.ParameterName = "@cropstageid";
                param1.ParameterName = "@stage";
                param3.ParameterName = "@deleted";
                param5.ParameterName = "@obsolete";
                param7.ParameterName = "@sortorder";
                command.Parameters.Add(param);
                command.Parameters.Add(param1);
                command.Parameters.Add(param3);
                command.Parameters.Add(param5);
                command.Parameters.Add(param7);
            }
            // Values are set by index, so positions 0 to 4 must follow the Add order above:
            // cropstageid, stage, deleted, obsolete, sortorder.
            command.Parameters[0].Value = CropStageID;
            command.Parameters[1].Value = Stage;
            Int64 delval = (Deleted == true) ? 1 : 0;
            command.Parameters[2].Value = delval;
            Int64 obsoleteval = (Obsolete == true) ? 1 : 0;
            command.Parameters[3].Value = obsoleteval;
            command.Parameters[4].Value = SortOrder;
            command.ExecuteNonQuery();
        }


        /// <summary>
        /// Compares by TableName only, so two cropstage entries compare equal, and sorting a mixed
        /// list groups entries by table.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }


        /// <summary>
        /// Public fields that mirror CropStage's properties. SortOrder defaults to the current UTC
        /// ticks, and the factory overwrites it unless the revision is deleted.
        /// </summary>
        public bool Obsolete; public Guid CropStageID = Guid.Empty;
        public String Stage = "";
        public Int64 SortOrder = DateTime.UtcNow.Ticks;
        public bool Deleted;
        string _TableName = "cropstages";
    }

}//namespace CropRecordsClientDB
