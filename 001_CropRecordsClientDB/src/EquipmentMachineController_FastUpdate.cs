/*
 * Holds one controller row as plain fields and writes it with a single INSERT OR REPLACE on a
 * shared SQLite command, so many rows can go through one connection and command. The first call on
 * a wrapper must pass ReuseCommand false, which builds the command and its eight parameters. Later
 * calls may pass true to reuse them and only rebind values. CompareTo orders instances by table
 * name alone, so a mixed list of fast-update rows can be sorted by table.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using NLog;
using System;
using System.Data.SQLite;
using System.Data.Common;
using CropRecordsPCL.Helper;

namespace CropRecordsClientDB
{
    public class EquipmentMachineController_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {

        public Guid UniqueRowID { get { return EquipmentMachineControllerID; } }

        /// <summary>
        /// These are public fields rather than properties; UniqueRowID exposes this one as the row
        /// identity.
        /// </summary>
        public Guid EquipmentMachineControllerID = System.Guid.Empty;

        public Guid EquipmentID = System.Guid.Empty;
        public Guid MachineControllerTypeID = System.Guid.Empty;
        public String MachineControllerVersion = "";
        public String DefaultDirectoryPath = "";
        public bool Obsolete;
        public String Description = "";
        public bool Deleted;

        public String TableName { get { return _TableName; } set { _TableName = value; } }
        private String _TableName = Constants.TableNames.EquipmentMachineControllers;

        /// <summary>
        /// commandWrapper must be a CommandWrapperSQLite, or the cast throws. When ReuseCommand is
        /// true, Cmd1 must already hold a command built by an earlier call with false; otherwise
        /// cmd is null and the execute throws. Values are bound by position, so a reused Cmd1 must
        /// have been prepared by this method and not by another row type's.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite cw = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand cmd = cw.Cmd1;

            if (ReuseCommand == false)
            {
                if (cw.Cmd1 == null)
                {
                    cw.Cmd1 = cw.Connection.CreateCommand();
                }
                else
                {
                    // Any previous command is disposed before a new one is created on the
                    // wrapper's connection.
                    cw.Cmd1.Dispose();
                    cw.Cmd1 = cw.Connection.CreateCommand();
                }

                cmd = cw.Cmd1;
                cmd.Parameters.Clear();

                // INSERT OR REPLACE lets one statement serve both new and existing rows. When the
                // insert conflicts on a unique key, SQLite removes the old row and inserts this
                // one.
                String sql = "INSERT OR REPLACE INTO equipmentmachinecontrollers (equipmentmachinecontrollerid,deleted,equipmentid,machinecontrollertypeid,machinecontrollerversion,defaultdirectorypath,obsolete,description)  " +
                    "VALUES (@equipmentmachinecontrollerid,@deleted,@equipmentid,@machinecontrollertypeid,@machinecontrollerversion,@defaultdirectorypath,@obsolete,@description);";

                cmd.CommandText = sql;

                SQLiteParameter param_equipmentmachinecontrollerid = cmd.CreateParameter();
                SQLiteParameter param_deleted = cmd.CreateParameter();
                SQLiteParameter param_equipmentid = cmd.CreateParameter();
                SQLiteParameter param_machinecontrollerid = cmd.CreateParameter();
                SQLiteParameter param_machinecontrollerversion = cmd.CreateParameter();
                SQLiteParameter param_defaultdirectorypath = cmd.CreateParameter();
                SQLiteParameter param_obsolete = cmd.CreateParameter();
                SQLiteParameter param_description = cmd.CreateParameter();

                param_equipmentmachinecontrollerid.ParameterName = "@equipmentmachinecontrollerid";
                param_deleted.ParameterName = "@deleted";
                param_equipmentid.ParameterName = "@equipmentid";
                param_machinecontrollerid.ParameterName = "@machinecontrollertypeid";
                param_machinecontrollerversion.ParameterName = "@machinecontrollerversion";
                param_defaultdirectorypath.ParameterName = "@defaultdirectorypath";
                param_obsolete.ParameterName = "@obsolete";
                param_description.ParameterName = "@description";

                // The order of these Adds fixes the indexes used below: 0 id, 1 deleted, 2
                // equipmentid, 3 type id, 4 version, 5 path, 6 obsolete, 7 description.
                cmd.Parameters.Add(param_equipmentmachinecontrollerid);
                cmd.Parameters.Add(param_deleted);
                cmd.Parameters.Add(param_equipmentid);
                cmd.Parameters.Add(param_machinecontrollerid);
                cmd.Parameters.Add(param_machinecontrollerversion);
                cmd.Parameters.Add(param_defaultdirectorypath);
                cmd.Parameters.Add(param_obsolete);
                cmd.Parameters.Add(param_description);
            }

            cmd.Parameters[0].Value = EquipmentMachineControllerID;
            // Booleans are bound as Int64 1 or 0, matching what the row class reads.
            Int64 dbValue_deleted = Deleted ? 1 : 0;
            cmd.Parameters[1].Value = dbValue_deleted;
            cmd.Parameters[2].Value = EquipmentID;
            cmd.Parameters[3].Value = MachineControllerTypeID;
            cmd.Parameters[4].Value = MachineControllerVersion;
            cmd.Parameters[5].Value = DefaultDirectoryPath;
            Int64 dbValue_Obsolete = Obsolete ? 1 : 0;
            cmd.Parameters[6].Value = dbValue_Obsolete;
            cmd.Parameters[7].Value = Description;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Compares only TableName and ignores the row's values.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }
}
