/*
 * Holds one air cart row as plain fields and writes it with a single INSERT OR REPLACE, so
 * incoming revisions can be applied in batches without loading an AirCart first. FastInsert2
 * either prepares a fresh command on the wrapper's connection or reuses the one already held in
 * Cmd1. In both cases it binds the values by position and executes the command. CompareTo orders
 * rows by table name, so sorting a list of fast updates places rows of the same table next to each
 * other.
 */
using System;
using System.ComponentModel;


namespace CropRecordsClientDB
{
    public class AirCarts_FastUpdate : CropRecordsPCL.Models.IBaseRow_FastUpdate, IComparable<CropRecordsPCL.Models.IBaseRow_FastUpdate>
    {

        /// <summary>
        /// These fields mirror the aircarts columns one to one; AirCartID also serves as
        /// UniqueRowID.
        /// </summary>
        public Guid AirCartID = Guid.Empty;
        public Guid AirCartTemplateID = Guid.Empty;
        public Guid EquipmentID = Guid.Empty;

        public string Manufacturer = "";
        public string Description = "";
        public string Model = "";
        public Guid MachineControllerTypeID = Guid.Empty;
        public string FilePrefix = "";

        /// <summary>
        /// Written as 1 or 0 to the deleted column.
        /// </summary>
        public bool Deleted = false;


        string _TableName = "aircarts";
        public string TableName
        {
            get { return _TableName; }
            set { _TableName = value; }
        }

        public Guid UniqueRowID
        {
            get { return (AirCartID); }
        }



        /// <summary>
        /// ReuseCommand true expects Cmd1 to already hold the aircarts statement with its nine
        /// parameters in the order built below, because values are bound by index 0 to 8. The
        /// wrapper must be a CommandWrapperSQLite, or the cast throws InvalidCastException.
        /// </summary>
        public void FastInsert2(CropRecordsPCL.Models.ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite commandWrapperSQLite = (CommandWrapperSQLite)commandWrapper;
            System.Data.SQLite.SQLiteCommand mycommand = commandWrapperSQLite.Cmd1;
                
            if (!ReuseCommand)
            {

                if (commandWrapperSQLite.Cmd1 == null)
                {
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }
                else
                {
                    // Any previous command is disposed and replaced, so afterwards Cmd1 holds the
                    // statement built here.
                    commandWrapperSQLite.Cmd1.Dispose();
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }
                mycommand = commandWrapperSQLite.Cmd1;
                mycommand.Parameters.Clear();

                // INSERT OR REPLACE makes SQLite delete any existing row that conflicts on a
                // unique or primary key before inserting, so if aircartid is the key, applying the
                // same row twice leaves one row with the latest values.
                string SQL = "INSERT OR REPLACE INTO aircarts (aircartid,manufacturer,description,model,machinecontrollertypeid,aircarttemplateid,equipmentid,fileprefix,deleted) VALUES (@aircartid,@manufacturer,@description,@model,@machinecontrollertypeid,@aircarttemplateid,@equipmentid,@fileprefix,@deleted);";
                mycommand.CommandText = SQL;
                System.Data.SQLite.SQLiteParameter param0 = mycommand.CreateParameter();
                System.Data.SQLite.SQLiteParameter param1 = mycommand.CreateParameter();
                System.Data.SQLite.SQLiteParameter param2 = mycommand.CreateParameter();
                System.Data.SQLite.SQLiteParameter param3 = mycommand.CreateParameter();
                System.Data.SQLite.SQLiteParameter param4 = mycommand.CreateParameter();
                System.Data.SQLite.SQLiteParameter param5 = mycommand.CreateParameter();
                System.Data.SQLite.SQLiteParameter param6 = mycommand.CreateParameter();
                System.Data.SQLite.SQLiteParameter param7 = mycommand.CreateParameter();
                System.Data.SQLite.SQLiteParameter param8 = mycommand.CreateParameter();
                param0.ParameterName = "@aircartid";
                param1.ParameterName = "@manufacturer";
                param2.ParameterName = "@description";
                param3.ParameterName = "@model";
                param4.ParameterName = "@machinecontrollertypeid";
                param5.ParameterName = "@aircarttemplateid";
                param6.ParameterName = "@equipmentid";
                param7.ParameterName = "@fileprefix";
                param8.ParameterName = "@deleted";
                mycommand.Parameters.Add(param0);
                mycommand.Parameters.Add(param1);
                mycommand.Parameters.Add(param2);
                mycommand.Parameters.Add(param3);
                mycommand.Parameters.Add(param4);
                mycommand.Parameters.Add(param5);
                mycommand.Parameters.Add(param6);
                mycommand.Parameters.Add(param7);
                mycommand.Parameters.Add(param8);
                

            }
            // Values are bound on every call, whether or not the command was rebuilt.
            mycommand.Parameters[0].Value = AirCartID;
            mycommand.Parameters[1].Value = Manufacturer;
            mycommand.Parameters[2].Value = Description;
            mycommand.Parameters[3].Value = Model;
            mycommand.Parameters[4].Value = MachineControllerTypeID;
            mycommand.Parameters[5].Value = AirCartTemplateID;
            mycommand.Parameters[6].Value = EquipmentID;
            mycommand.Parameters[7].Value = FilePrefix;
            long lDeleted = (Deleted == true ? 1 : 0);
            mycommand.Parameters[8].Value = lDeleted;
            mycommand.ExecuteNonQuery();

        }

        /// <summary>
        /// Orders by TableName alone, ignoring the row IDs.
        /// </summary>
        public int CompareTo(CropRecordsPCL.Models.IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }


    }





}
