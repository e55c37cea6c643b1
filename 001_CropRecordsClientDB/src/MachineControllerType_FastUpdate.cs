/*
 * Holds one machinecontrollertypes row for bulk writing and upserts it through the command kept on
 * a CommandWrapperSQLite. With ReuseCommand false, FastInsert2 rebuilds the command with its SQL
 * and twelve parameters. With ReuseCommand true, it only replaces the parameter values before
 * executing. This path creates no revision and raises no change event. CompareTo orders records by
 * table name alone.
 */
namespace CropRecordsClientDB
{
    using System;
    using CropRecordsPCL.Helper;
    using CropRecordsPCL.Models;

    public class MachineControllerType_FastUpdate : IBaseRow_FastUpdate
	{
        
        /// <summary>
        /// These defaults match the values MachineControllerType.Clear assigns: an empty key, empty
        /// strings and false flags.
        /// </summary>
        public Guid MachineControllerTypeID = Guid.Empty;
        public string MachineControllerName = "";
        public string Description = "";
        public string Manufacturer = "";
        public string ControllerVersion = "";
        public string PrescriptionTemplate = "";

        public bool Obsolete;
        public string Polygons = "";
        public bool NoCharsInName;
        public bool NoCharsInFieldOrCrop;
        public string SettingsJson = "";

        public bool Deleted;
        /// <summary>
        /// Keyed on MachineControllerTypeID, so two records with the same ID upsert the same row.
        /// </summary>
        public Guid UniqueRowID
        {
            get
            {
                return MachineControllerTypeID;
            }
        }

        /// <summary>
        /// Throws InvalidCastException for any wrapper that is not a CommandWrapperSQLite. With
        /// ReuseCommand true, Cmd1 must already hold this table's statement and its twelve
        /// parameters in the order added below.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            var con = (CommandWrapperSQLite)commandWrapper;
            var command = con.Cmd1;

            if (!ReuseCommand)
            {
                if (con.Cmd1 == null)
                {
                    con.Cmd1 = con.Connection.CreateCommand();
                }
                else
                {
                    // The old command is disposed before it is replaced, so only one command stays
                    // attached to the wrapper.
                    con.Cmd1.Dispose();
                    con.Cmd1 = con.Connection.CreateCommand();
                }

                command = con.Cmd1;
                command.Parameters.Clear();
                // The column list matches MachineControllerType's INSERT and UPDATE and the
                // columns Load reads. A schema change must reach all of them. INSERT OR REPLACE
                // replaces any row that conflicts on a unique key.
                string q = @"INSERT OR REPLACE INTO machinecontrollertypes (machinecontrollertypeid,machinecontrollername,description,manufacturer,controllerversion,prescriptiontemplate,deleted,obsolete,polygons,nocharsinname,nocharsinfieldorcrop,settingsjson) VALUES (@machinecontrollertypeid,@machinecontrollername,@description,@manufacturer,@controllerversion,@prescriptiontemplate,@deleted,@obsolete,@polygons,@nocharsinname,@nocharsinfieldorcrop,@settingsjson);";


                command.CommandText = q;

                var machinecontrollertypeid = command.CreateParameter();
                var machinecontrollername = command.CreateParameter();
                var description = command.CreateParameter();
                var manufacturer = command.CreateParameter();
                var controllerversion = command.CreateParameter();
                var prescriptiontemplate = command.CreateParameter();
                
                var deleted = command.CreateParameter();
                var obsolete = command.CreateParameter();
                var polygons = command.CreateParameter();
                var nocharsinname = command.CreateParameter();
                var nocharsinfieldorcrop = command.CreateParameter();
                var settingsjson = command.CreateParameter();
                
                machinecontrollertypeid.ParameterName = "@machinecontrollertypeid";
                machinecontrollername.ParameterName = "@machinecontrollername";
                description.ParameterName = "@description";
                manufacturer.ParameterName = "@manufacturer";
                controllerversion.ParameterName = "@controllerversion";
                prescriptiontemplate.ParameterName = "@prescriptiontemplate";
                
                deleted.ParameterName = "@deleted";
                obsolete.ParameterName = "@obsolete";
                polygons.ParameterName = "@polygons";
                nocharsinname.ParameterName = "@nocharsinname";
                nocharsinfieldorcrop.ParameterName = "@nocharsinfieldorcrop";
                settingsjson.ParameterName = "@settingsjson";
                

                // The Add order fixes the indexes used below: 0 is the key, 1–5 are the text
                // fields in this order, 6 deleted, 7 obsolete, 8 polygons, 9 and 10 the two
                // character flags, and 11 settingsjson.
                command.Parameters.Add(machinecontrollertypeid);
                command.Parameters.Add(machinecontrollername);
                command.Parameters.Add(description);
                command.Parameters.Add(manufacturer);
                command.Parameters.Add(controllerversion);
                command.Parameters.Add(prescriptiontemplate);
                
                command.Parameters.Add(deleted);
                command.Parameters.Add(obsolete);
                command.Parameters.Add(polygons);
                command.Parameters.Add(nocharsinname);
                command.Parameters.Add(nocharsinfieldorcrop);
                command.Parameters.Add(settingsjson);
                
            }


            // Values are assigned by position, not by name. For example, Parameters[8] is
            // @polygons only because it was the ninth Add.
            command.Parameters[0].Value = MachineControllerTypeID;
            command.Parameters[1].Value = MachineControllerName;
            command.Parameters[2].Value = Description;
            command.Parameters[3].Value = Manufacturer;
            command.Parameters[4].Value = ControllerVersion;
            command.Parameters[5].Value = PrescriptionTemplate;
            
            // Booleans are written as 1 or 0, the same integers MachineControllerType writes and
            // reads.
            long deletedLong = Deleted ? 1 : 0;
            command.Parameters[6].Value = deletedLong;

            long obsoleteLong = Obsolete ? 1 : 0;
            command.Parameters[7].Value = obsoleteLong;

            command.Parameters[8].Value = Polygons;

            long NoCharsInNameLong = NoCharsInName ? 1 : 0;
            command.Parameters[9].Value = NoCharsInNameLong;

            long NoCharsInFieldOrCropLong = NoCharsInFieldOrCrop ? 1 : 0;
            command.Parameters[10].Value = NoCharsInFieldOrCropLong;

            command.Parameters[11].Value = SettingsJson;

            command.ExecuteNonQuery();
        }

        private string _TableName = "machinecontrollertypes";
        public string TableName
        {
            get
            {
                return (_TableName);
            }
            set
            {
                _TableName = value;
            }
        }

        /// <summary>
        /// Only table names are compared, with StringLogicalComparer, so records for the same table
        /// compare equal.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            int compare = StringLogicalComparer.Compare(TableName, baserow2.TableName);
            return (compare);
        }
    }
}
