/*
 * Plain data holder for writing received air cart machine controller rows in bulk. FastInsert2
 * writes its public fields with INSERT OR REPLACE, using the command kept in
 * CommandWrapperSQLite.Cmd1, and rebuilds that command only when ReuseCommand is false. It takes
 * no DatabaseLocker lock and raises no events or revisions. The caller supplies a
 * CommandWrapperSQLite whose Connection is usable.
 */
using System;
using System.Data.SQLite;
using CropRecordsPCL.Models;
using CropRecordsPCL.Helper;

namespace CropRecordsClientDB
{
    public class AirCartMachineController_FastUpdate : IBaseRow_FastUpdate
    {

        /// <summary>
        /// The controller ID serves as the unique row key for the bulk writer.
        /// </summary>
        public Guid UniqueRowID { get { return AirCartMachineControllerID; } }
        public Guid AirCartMachineControllerID = Guid.Empty;
        public Guid AirCartID = Guid.Empty;
        public string Description = "";
        public long SortOrder;
        public bool Obsolete;
        public Guid MachineControllerTypeID = Guid.Empty;
        public Guid AirCartTemplateMachineControllerID = Guid.Empty;
        public bool Deleted;

        string _TableName = "aircartmachinecontrollers";
        public string TableName { get { return _TableName; } set { _TableName = value; } }

        /// <summary>
        /// Passing ReuseCommand true assumes Cmd1 was already built by an earlier call for this
        /// same table, because values are then assigned by parameter position only. Passing any
        /// other wrapper type makes the cast throw InvalidCastException.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite cwl = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand cmd = cwl.Cmd1;
            if (!ReuseCommand)
            {
                if (cwl.Cmd1 == null)
                {
                    cwl.Cmd1 = cwl.Connection.CreateCommand();
                }
                else
                {
                    // The previous command is disposed before it is replaced, so at most one
                    // command stays open per wrapper.
                    cwl.Cmd1.Dispose();
                    cwl.Cmd1 = cwl.Connection.CreateCommand();
                }
                cmd = cwl.Cmd1;
                cmd.Parameters.Clear();
                // INSERT OR REPLACE swaps out a conflicting row as a whole. If the same controller
                // is written twice in one batch, the later write wins.
                string cmdline = "INSERT OR REPLACE INTO aircartmachinecontrollers (aircartmachinecontrollerid,obsolete,aircartid,description,sortorder,machinecontrollertypeid,aircarttemplatemachinecontrollerid,deleted) VALUES (@aircartmachinecontrollerid,@obsolete,@aircartid,@description,@sortorder,@machinecontrollertypeid,@aircarttemplatemachinecontrollerid,@deleted);";
                cmd.CommandText = cmdline;
                SQLiteParameter param1 = cmd.CreateParameter();
                param1.ParameterName = "@aircartmachinecontrollerid";
                SQLiteParameter param2 = cmd.CreateParameter();
                param2.ParameterName = "@obsolete";
                SQLiteParameter param3 = cmd.CreateParameter();
                param3.ParameterName = "@aircartid";
                SQLiteParameter param4 = cmd.CreateParameter();
                param4.ParameterName = "@description";
                SQLiteParameter param5 = cmd.CreateParameter();
                param5.ParameterName = "@sortorder";
                SQLiteParameter param6 = cmd.CreateParameter();
                param6.ParameterName = "@machinecontrollertypeid";
                SQLiteParameter param7 = cmd.CreateParameter();
                param7.ParameterName = "@aircarttemplatemachinecontrollerid";
                SQLiteParameter param8 = cmd.CreateParameter();
                param8.ParameterName = "@deleted";

                // The order of these Add calls fixes positions 0 to 7, and the value assignments
                // below depend on those positions.
                cmd.Parameters.Add(param1);
                cmd.Parameters.Add(param2);
                cmd.Parameters.Add(param3);
                cmd.Parameters.Add(param4);
                cmd.Parameters.Add(param5);
                cmd.Parameters.Add(param6);
                cmd.Parameters.Add(param7);
                cmd.Parameters.Add(param8);

            }
            
            // Set param value
            cmd.Parameters[0].Value = AirCartMachineControllerID;
            // Add boolean processing
            long lo = Obsolete ? 1 : 0;
            // Booleans are stored as 1 or 0, as in AirCartMachineController.
            cmd.Parameters[1].Value = lo;
            // Set param value
            cmd.Parameters[2].Value = AirCartID;
            // Set param value
            cmd.Parameters[3].Value = Description;
            // Set param value
            cmd.Parameters[4].Value = SortOrder;
            // Set param value
            cmd.Parameters[5].Value = MachineControllerTypeID;
            // Set param value
            cmd.Parameters[6].Value = AirCartTemplateMachineControllerID;
            // Add boolean processing
            long ld = Deleted ? 1 : 0;
            cmd.Parameters[7].Value = ld;

            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Orders entries by table name using the logical string comparer. Sorting a mixed list
        /// with it puts entries for the same table next to each other.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }
}
