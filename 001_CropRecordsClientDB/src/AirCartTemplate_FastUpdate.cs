/*
 * Holds one aircarttemplates row as plain fields and writes it with INSERT OR REPLACE through a
 * caller-supplied SQLite command wrapper. Unlike AirCartTemplate, it does no existence check,
 * takes no lock and raises no event. The wrapper's Cmd1 carries the prepared command from one call
 * to the next: a call with ReuseCommand false builds it, and later calls with ReuseCommand true
 * only change its parameter values. AirCartTemplate_EventArgs carries the ID of a changed
 * template.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class AirCartTemplate_FastUpdate :CropRecordsPCL.Models.IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        public System.Guid AirCartTemplateID = Guid.Empty;
        public string Manufacturer = "";
        public string Description = "";
        public string Model = "";
        public System.Guid MachineControllerTypeID = Guid.Empty;
        public bool Obsolete = false;
        public bool Deleted = false;

        public Guid UniqueRowID { get { return AirCartTemplateID; } }

        private string _TableName = "aircarttemplates";

        /// <summary>
        /// TableName can be changed and CompareTo orders by it, but the INSERT text always names
        /// aircarttemplates.
        /// </summary>
        public string TableName { get => _TableName; set => _TableName = value; }

        public AirCartTemplate_FastUpdate()
        {

        }

        /// <summary>
        /// With ReuseCommand false, any previous Cmd1 is disposed and a new command is built with
        /// seven parameters. With ReuseCommand true, Cmd1 is used as it is, so an earlier call on
        /// the same wrapper must already have built it. The cast throws InvalidCastException for
        /// any wrapper that is not CommandWrapperSQLite.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite wrapper = (CommandWrapperSQLite)commandWrapper;

            SQLiteCommand command = wrapper.Cmd1;
            if (ReuseCommand == false)
            {
                //Create command
                if (wrapper.Cmd1 == null)
                {
                    wrapper.Cmd1 = wrapper.Connection.CreateCommand();
                }
                else
                {
                    wrapper.Cmd1.Dispose();
                    wrapper.Cmd1 = wrapper.Connection.CreateCommand();
                }
                command = wrapper.Cmd1;

                //Delete old parameters, because we're about to overwrite it with new ones.
                command.Parameters.Clear();

                // With INSERT OR REPLACE, SQLite removes any row that conflicts on a unique key
                // and then inserts this one, so the same statement handles both new and changed
                // templates.
                string query = "INSERT OR REPLACE INTO aircarttemplates (aircarttemplateid,obsolete,manufacturer,description,model,machinecontrollertypeid,deleted) " +
                "VALUES (@aircarttemplateid,@obsolete,@manufacturer,@description,@model,@machinecontrollertypeid,@deleted);";

                command.CommandText = query;
                SQLiteParameter param1 = command.CreateParameter();
                SQLiteParameter param2 = command.CreateParameter();
                SQLiteParameter param3 = command.CreateParameter();
                SQLiteParameter param4 = command.CreateParameter();
                SQLiteParameter param5 = command.CreateParameter();
                SQLiteParameter param6 = command.CreateParameter();
                SQLiteParameter param7 = command.CreateParameter();

                param1.ParameterName = "@aircarttemplateid";
                param2.ParameterName = "@obsolete";
                param3.ParameterName = "@manufacturer";
                param4.ParameterName = "@description";
                param5.ParameterName = "@model";
                param6.ParameterName = "@machinecontrollertypeid";
                param7.ParameterName = "@deleted";

                // The order of these Add calls fixes the indexes used below: 0 is the ID, 1
                // obsolete, 2 manufacturer, 3 description, 4 model, 5 controller type, 6 deleted.
                // Reordering either list writes values into the wrong columns.
                command.Parameters.Add(param1);
                command.Parameters.Add(param2);
                command.Parameters.Add(param3);
                command.Parameters.Add(param4);
                command.Parameters.Add(param5);
                command.Parameters.Add(param6);
                command.Parameters.Add(param7);
            }

            command.Parameters[0].Value = this.AirCartTemplateID;
            // Booleans are stored as 1 or 0, which is what AirCartTemplate.Load reads back.
            long intvalue = Obsolete ? 1 : 0; command.Parameters[1].Value = intvalue;
            command.Parameters[2].Value = this.Manufacturer;
            command.Parameters[3].Value = this.Description;
            command.Parameters[4].Value = this.Model;
            command.Parameters[5].Value = this.MachineControllerTypeID;
            intvalue = Deleted ? 1 : 0; command.Parameters[6].Value = intvalue;

            command.ExecuteNonQuery();
        }

        /// <summary>
        /// Compares table names only, so any two rows of the same table compare as equal, and
        /// sorting a mixed list of fast updates groups its entries by table.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            int returnresult = StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
            return returnresult;
        }
    }
    public class AirCartTemplate_EventArgs : CR_EventArgs
    {
        public Guid AirCartTemplateID = Guid.Empty;
        public AirCartTemplate_EventArgs()
        {
        }
    }
}
