/*
 * Holds a flat copy of an aircarttemplatemachinecontrollers row for batch writes. Public fields
 * carry the values, and FastInsert2 writes them with one INSERT OR REPLACE on a connection
 * supplied through a command wrapper. A caller can build the command once and then reuse it for
 * later rows, setting only the parameter values each time. CompareTo orders instances by table
 * name, so rows for the same table sort next to each other.
 */
using System;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System.Data.SQLite;
using CropRecordsPCL;

namespace CropRecordsClientDB
{
    public class AirCartTemplateMachineController_FastUpdate : CropRecordsPCL.Models.IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {

         #region IBaseRow_FastUpdate Members

        /// <summary>
        /// Identifies the row within the batch; it always equals
        /// AirCartTemplateMachineControllerID.
        /// </summary>
        public Guid UniqueRowID
        {
            get
            {
                return this.AirCartTemplateMachineControllerID;
            }
        }

        public string TableName
        {
            get
            {
                return _TableName;
            }
            set
            {
                _TableName = value;
            }
        }

        #endregion
        public Guid AirCartTemplateMachineControllerID = Guid.Empty;
        public Guid AirCartTemplateID = Guid.Empty;
        public string Description = "";
        public Guid MachineControllerTypeID = Guid.Empty;
        public long SortOrder = 0;
        public bool Obsolete = false;
        public bool Deleted = false;

        /// <summary>
        /// Fixed to the table this class writes; the factory passes it on when building the
        /// matching revision row.
        /// </summary>
        string _TableName = "aircarttemplatemachinecontrollers";

        #region IBaseRow_FastUpdate Members
        /// <summary>
        /// Writes the fields as one row. With ReuseCommand false, it disposes any previous Cmd1,
        /// creates a new command on the wrapper's connection and adds seven parameters. With
        /// ReuseCommand true, it uses Cmd1 as it stands, so that command must already have been
        /// built by this method for this table. The wrapper must be a CommandWrapperSQLite, or the
        /// cast throws.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite c = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand cmd = c.Cmd1;
            if (!ReuseCommand)
            {   //Not Reuse - create
                if (c.Cmd1 == null)
                {
                    c.Cmd1 = c.Connection.CreateCommand();
                }
                else
                {
                    c.Cmd1.Dispose();
                    c.Cmd1 = c.Connection.CreateCommand();
                }

                cmd = c.Cmd1;
                cmd.Parameters.Clear();


                //insert or update
                string sql = "INSERT OR REPLACE INTO aircarttemplatemachinecontrollers (aircarttemplatemachinecontrollerid,obsolete,aircarttemplateid,description,sortorder,machinecontrollertypeid,deleted) VALUES (@aircarttemplatemachinecontrollerid,@obsolete,@aircarttemplateid,@description,@sortorder,@machinecontrollertypeid,@deleted);";
                cmd.CommandText = sql;

                SQLiteParameter pAirCartTemplateMachineControllerID = cmd.CreateParameter();
                SQLiteParameter pobsolete = cmd.CreateParameter();
                SQLiteParameter pAirCartTemplateID = cmd.CreateParameter();
                SQLiteParameter pdescription = cmd.CreateParameter();
                SQLiteParameter psortorder = cmd.CreateParameter();
                SQLiteParameter pmachinecontrollertypeid = cmd.CreateParameter();
                SQLiteParameter pdeleted = cmd.CreateParameter();


                pAirCartTemplateMachineControllerID.ParameterName = "@aircarttemplatemachinecontrollerid";
                pobsolete.ParameterName = "@obsolete";
                pAirCartTemplateID.ParameterName = "@aircarttemplateid";
                pdescription.ParameterName = "@description";
                psortorder.ParameterName = "@sortorder";
                pmachinecontrollertypeid.ParameterName = "@machinecontrollertypeid";
                pdeleted.ParameterName = "@deleted";

                // The add order fixes the indexes used below: 0 id, 1 obsolete, 2 template id, 3
                // description, 4 sortorder, 5 controller type, 6 deleted.
                cmd.Parameters.Add(pAirCartTemplateMachineControllerID);
                cmd.Parameters.Add(pobsolete);
                cmd.Parameters.Add(pAirCartTemplateID);
                cmd.Parameters.Add(pdescription);
                cmd.Parameters.Add(psortorder);
                cmd.Parameters.Add(pmachinecontrollertypeid);
                cmd.Parameters.Add(pdeleted);
            }
            // Values are set by index, so they must follow the add order above; changing one list
            // without the other puts values in the wrong columns.
            cmd.Parameters[0].Value = AirCartTemplateMachineControllerID;  
            // Booleans are written as 1 or 0, the same encoding AirCartTemplateMachineController
            // uses for this table.
            long iobsolete = (Obsolete ? 1 : 0);
            cmd.Parameters[1].Value = iobsolete;
            cmd.Parameters[2].Value = AirCartTemplateID;
            cmd.Parameters[3].Value = Description;
            cmd.Parameters[4].Value = SortOrder;
            cmd.Parameters[5].Value = MachineControllerTypeID;
            long ideleted = (Deleted ? 1 : 0);
            cmd.Parameters[6].Value = ideleted;

            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Compares by table name only, using a logical string comparison, so two rows of the same
        /// table compare equal.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }
        #endregion
    }
}
