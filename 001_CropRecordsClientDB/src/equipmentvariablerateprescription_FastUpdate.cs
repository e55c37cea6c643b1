/*
 * Carries one equipmentvariablerateprescriptions row so it can be written in bulk through a shared
 * command wrapper without being loaded first. Inbound sync fills the public fields and adds the
 * object to a FastUpdates list. FastInsert2 writes it with INSERT OR REPLACE on the SQLite command
 * held in the wrapper's Cmd1, and CompareTo orders these objects by table name.
 */
using CropRecordsPCL.Models;
using System;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class EquipmentVariableRatePrescription_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        /// <summary>
        /// Bulk-update code identifies this row by the row's own ID.
        /// </summary>
        public System.Guid UniqueRowID { get { return EquipmentVariableRatePrescriptionID; } }
        private string _TableName = "equipmentvariablerateprescriptions";
        public string TableName { get { return _TableName; } set { _TableName = value; } }

        public Guid EquipmentVariableRatePrescriptionID = Guid.Empty;

        public Guid EquipmentMachineControllerID = Guid.Empty;

        public Guid VariableRatePrescriptionID = Guid.Empty;
        public bool Deleted;

        /// <summary>
        /// With ReuseCommand false, a new command is built on the wrapper's connection and replaces
        /// any earlier Cmd1. With it true, the command an earlier call left in Cmd1 is used as is,
        /// so that call must have set up this same INSERT.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite commandWrapperSQLite = (CommandWrapperSQLite)commandWrapper;

            SQLiteCommand cmd = commandWrapperSQLite.Cmd1;
            if (ReuseCommand == false)
            {
                if (commandWrapperSQLite.Cmd1 == null)
                {
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }
                else
                {
                    // The old command is disposed before the new one takes its place in the
                    // wrapper.
                    commandWrapperSQLite.Cmd1.Dispose();
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }
                cmd = commandWrapperSQLite.Cmd1;

                cmd.Parameters.Clear();

                // INSERT OR REPLACE has SQLite replace a row that clashes on a unique key instead
                // of failing, so one statement handles both new and existing rows.
                string sqlInsert = "INSERT OR REPLACE INTO equipmentvariablerateprescriptions (equipmentvariablerateprescriptionid,deleted,equipmentmachinecontrollerid,variablerateprescriptionid) VALUES (@equipmentvariablerateprescriptionid,@deleted,@equipmentmachinecontrollerid,@variablerateprescriptionid);";

                cmd.CommandText = sqlInsert;

                SQLiteParameter parameter_equipmentvariablerateprescriptionid = cmd.CreateParameter();
                SQLiteParameter parameter_deleted = cmd.CreateParameter();
                SQLiteParameter parameter_equipmentmachinecontrollerid = cmd.CreateParameter();
                SQLiteParameter parameter_variablerateprescriptionid = cmd.CreateParameter();

                parameter_equipmentvariablerateprescriptionid.ParameterName = "@equipmentvariablerateprescriptionid";
                parameter_deleted.ParameterName = "@deleted";
                parameter_equipmentmachinecontrollerid.ParameterName = "@equipmentmachinecontrollerid";
                parameter_variablerateprescriptionid.ParameterName = "@variablerateprescriptionid";

                // The add order matters because the values below are set by position: 0 is the ID,
                // 1 deleted, 2 the controller and 3 the prescription.
                cmd.Parameters.Add(parameter_equipmentvariablerateprescriptionid);
                cmd.Parameters.Add(parameter_deleted);
                cmd.Parameters.Add(parameter_equipmentmachinecontrollerid);
                cmd.Parameters.Add(parameter_variablerateprescriptionid);


            }
            cmd.Parameters[0].Value = EquipmentVariableRatePrescriptionID;

            long _Deleted = Deleted == true ? 1 : 0;
            cmd.Parameters[1].Value = _Deleted;

            cmd.Parameters[2].Value = EquipmentMachineControllerID;

            cmd.Parameters[3].Value = VariableRatePrescriptionID;


            cmd.ExecuteNonQuery();
        }
        /// <summary>
        /// Only TableName is compared, so sorting a list of these objects places rows of the same
        /// table next to each other.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }
    }
}
