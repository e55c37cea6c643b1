/*
 * Holds one "variableratelayerdefaults" row as plain fields so it can be written in a batch
 * without loading anything first. FastInsert2 binds the fields to a shared command on a
 * CommandWrapperSQLite and runs INSERT OR REPLACE, which writes a new row or overwrites the
 * existing row with the same ID. CompareTo orders fast-update rows by table name, so sorting a
 * mixed list puts rows of the same table next to each other.
 */
using CropRecordsPCL.Models;
using System;
using System.ComponentModel;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Helper;

namespace CropRecordsClientDB
{
    public class VariableRateLayerDefault_FastUpdate: IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {

        #region "Public Variables"
        /// <summary>
        /// Written as 1 or 0 into the deleted column.
        /// </summary>
        public bool Deleted;
        #endregion

        //This should return the main row id (Guid) for the object
        //Needs to match the field name in the database for the main object ID
        public Guid UniqueRowID { get { return VariableRateLayerDefaultID; } }

        /// <summary>
        /// Must match the table in the INSERT below, since CompareTo sorts rows by this value.
        /// </summary>
        public string TableName { get; set; } = "variableratelayerdefaults";

        public VariableRateLayerDefault_FastUpdate()
        {
        }  

        public Guid VariableRateLayerDefaultID = Guid.Empty;
        public Guid ContactID = Guid.Empty;//FK: contacts
        public long SortOrder = DateTime.UtcNow.Ticks;
        public string Description = "";//The description entered by the user
        public string LayerDefaultVersion = "";
        public string LayerDefaultJSON = "";//This stores a JSON object that contains all the layer default data

        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // The wrapper must be a CommandWrapperSQLite; any other type makes this cast throw.
            CommandWrapperSQLite cmdw = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand cmd = cmdw.Cmd1;
            // When ReuseCommand is true, the wrapper's existing Cmd1 must already hold this
            // statement and its seven parameters from an earlier call with false; only the values
            // are replaced.
            if (ReuseCommand == false)
            {
                if (cmdw.Cmd1 == null)
                {
                    cmdw.Cmd1 = cmdw.Connection.CreateCommand();
                }
                else
                {
                    cmdw.Cmd1.Dispose();
                    cmdw.Cmd1 = cmdw.Connection.CreateCommand();
                }
                cmd = cmdw.Cmd1;
                cmd.Parameters.Clear();
                // INSERT OR REPLACE makes this an upsert, so no existence check is needed before
                // writing.
                string SQL = @"INSERT OR REPLACE INTO variableratelayerdefaults (variableratelayerdefaultid,deleted,contactid,sortorder,description,layerdefaultversion,layerdefaultjson) VALUES (@variableratelayerdefaultid,@deleted,@contactid,@sortorder,@description,@layerdefaultversion,@layerdefaultjson);";
                cmd.CommandText = SQL;
                var param0 = cmd.CreateParameter();
                var param1 = cmd.CreateParameter();
                var param2 = cmd.CreateParameter();
                var param3 = cmd.CreateParameter();
                var param4 = cmd.CreateParameter();
                var param5 = cmd.CreateParameter();
                var param6 = cmd.CreateParameter();
                param0.ParameterName = "@variableratelayerdefaultid";
                param1.ParameterName = "@deleted";
                param2.ParameterName = "@contactid";
                param3.ParameterName = "@sortorder";
                param4.ParameterName = "@description";
                param5.ParameterName = "@layerdefaultversion";
                param6.ParameterName = "@layerdefaultjson";
                cmd.Parameters.Add(param0);
                cmd.Parameters.Add(param1);
                cmd.Parameters.Add(param2);
                cmd.Parameters.Add(param3);
                cmd.Parameters.Add(param4);
                cmd.Parameters.Add(param5);
                cmd.Parameters.Add(param6);
            }
            
            // Values are set by position, so indexes 0 to 6 must keep the order in which param0 to
            // param6 were added above.
            cmd.Parameters[0].Value = VariableRateLayerDefaultID;
            long tmpDeleted = Deleted == true ? 1 : 0;
            cmd.Parameters[1].Value = tmpDeleted;
            cmd.Parameters[2].Value = ContactID;
            cmd.Parameters[3].Value = SortOrder;
            cmd.Parameters[4].Value = Description;
            cmd.Parameters[5].Value = LayerDefaultVersion;
            cmd.Parameters[6].Value = LayerDefaultJSON;
            
            cmd.ExecuteNonQuery();
        }        

        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            // Only table names are compared, so rows from the same table compare equal whatever
            // their IDs.
            return StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }
}
