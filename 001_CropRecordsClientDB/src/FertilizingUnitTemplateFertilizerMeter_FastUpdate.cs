/*
 * Holds plain field copies of one fertilizingunittemplatefertilizermeters row so that many rows
 * can be written through one reusable SQLite command. FastInsert2 either prepares a new command in
 * the wrapper's Cmd1 or reuses the one there, fills its six parameters by position, and runs an
 * INSERT OR REPLACE. A stored row with the same key is therefore overwritten instead of raising an
 * error. CompareTo orders instances by table name, so sorting a mixed list of fast updates puts
 * rows for the same table next to each other.
 */
using System;
using CropRecordsPCL;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public class FertilizingUnitTemplateFertilizerMeter_FastUpdate : CropRecordsPCL.Models.IBaseRow_FastUpdate, IComparable<CropRecordsPCL.Models.IBaseRow_FastUpdate>
    {
        /// <summary>
        /// Lets generic fast-update code identify the row by its primary key.
        /// </summary>
        public Guid UniqueRowID { get { return FertilizingUnitTemplateFertilizerMeterID; } }

        public Guid FertilizingUnitTemplateFertilizerMeterID = Guid.Empty;
        public Guid FertilizingUnitTemplateID = Guid.Empty;
        public string Description = "";
        public bool Obsolete = false;
        public Guid FertilizerMeterID = Guid.Empty;
        public bool Deleted = false;

        private string _TableName = "fertilizingunittemplatefertilizermeters";
        public string TableName
        { 
            get { return _TableName; } 
            set { _TableName = value; } 
        }

        /// <summary>
        /// With ReuseCommand false, any previous Cmd1 is disposed and replaced by a command
        /// prepared for this table. With true, Cmd1 is used as is, so the caller may pass true only
        /// when the last call prepared Cmd1 for this same table.
        /// </summary>
        public void FastInsert2(CropRecordsPCL.Models.ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // The cast throws InvalidCastException if the wrapper is any other ICommandWrapper
            // type.
            CommandWrapperSQLite commandWrapperSQLite = (CommandWrapperSQLite)commandWrapper;
            System.Data.SQLite.SQLiteCommand cmd = commandWrapperSQLite.Cmd1;
            if (!ReuseCommand)
            {
                //create new command
                if (commandWrapperSQLite.Cmd1 == null)
                {
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }
                else
                {
                    commandWrapperSQLite.Cmd1.Dispose();
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }
                cmd = commandWrapperSQLite.Cmd1;
                cmd.Parameters.Clear();
                //sql
                string sql = "INSERT OR REPLACE INTO fertilizingunittemplatefertilizermeters (fertilizingunittemplatefertilizermeterid,obsolete,fertilizingunittemplateid,description,fertilizermeterid,deleted) " +
                            "VALUES (@fertilizingunittemplatefertilizermeterid,@obsolete,@fertilizingunittemplateid,@description,@fertilizermeterid,@deleted);";
                // INSERT OR REPLACE replaces a stored row that conflicts on a unique key, so
                // applying the same row twice leaves one row.
                cmd.CommandText = sql;
                //parameters
                System.Data.SQLite.SQLiteParameter param1 = cmd.CreateParameter();
                System.Data.SQLite.SQLiteParameter param2 = cmd.CreateParameter();
                System.Data.SQLite.SQLiteParameter param3 = cmd.CreateParameter();
                System.Data.SQLite.SQLiteParameter param4 = cmd.CreateParameter();
                System.Data.SQLite.SQLiteParameter param5 = cmd.CreateParameter();
                System.Data.SQLite.SQLiteParameter param6 = cmd.CreateParameter();
                // Values below are assigned by index 0 to 5, so these names and the Add calls
                // after them must stay in this order.
                param1.ParameterName = "@fertilizingunittemplatefertilizermeterid";
                param2.ParameterName = "@obsolete";
                param3.ParameterName = "@fertilizingunittemplateid";
                param4.ParameterName = "@description";
                param5.ParameterName = "@fertilizermeterid";
                param6.ParameterName = "@deleted";

                cmd.Parameters.Add(param1);
                cmd.Parameters.Add(param2);
                cmd.Parameters.Add(param3);
                cmd.Parameters.Add(param4);
                cmd.Parameters.Add(param5);
                cmd.Parameters.Add(param6);
            }
            //set the parameter values
            cmd.Parameters[0].Value = FertilizingUnitTemplateFertilizerMeterID;
            // Booleans are written as 0 or 1, as in the other write paths for this table.
            long longobsolete = Obsolete == true ? 1 : 0;
            cmd.Parameters[1].Value = longobsolete;
            cmd.Parameters[2].Value = FertilizingUnitTemplateID;
            cmd.Parameters[3].Value = Description;
            cmd.Parameters[4].Value = FertilizerMeterID;

            long longdeleted = Deleted == true ? 1 : 0;
            cmd.Parameters[5].Value = longdeleted;

            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Compares table names only, so two instances for the same table compare equal whatever
        /// their IDs.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return (CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName));
        }
    }
}
