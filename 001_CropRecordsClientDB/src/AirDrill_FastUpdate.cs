/*
 * Holds one air drill row as plain fields and writes it in bulk through a shared SQLite command,
 * without the load, check and save round trips the full row object makes. A batch writer calls
 * FastInsert2 for each queued row. It passes ReuseCommand false to build the statement and its
 * parameters on the wrapper's Cmd1, and true to only rebind values on that same command. CompareTo
 * orders queued rows by table name so rows for one table can sit together.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    /// <summary>
    /// This object is used by the fast inserter.
    /// </summary>
    public class AirDrill_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        public Guid AirDrillID = Guid.Empty;
        public Guid AirDrillTemplateID = Guid.Empty;
        public Guid EquipmentID = Guid.Empty;
        public string Description = "";
        public string Manufacturer = "";
        public string Model = "";
        public string DrillType = "";
        public string AirDrillWidth = "";
        public double RowSpacing;
        public string RowSpacingUnit = "";
        public bool Deleted;

        /// <summary>
        /// Defaults to the table the insert statement targets, but the statement text below is
        /// fixed, so changing this only affects sorting and the revision entry the factory builds
        /// from it.
        /// </summary>
        private string _TableName = "airdrills";

        public Guid UniqueRowID
        {
            get { return AirDrillID; }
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

        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // The explicit cast throws if the wrapper is not the SQLite kind, so this row can only
            // be written through a SQLite batch.
            CommandWrapperSQLite cmdSqLite = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand command2 = cmdSqLite.Cmd1;

            // With ReuseCommand true the values below are bound by position onto whatever Cmd1
            // already holds, so true is only correct when Cmd1 was last prepared by this method
            // with the same eleven parameters.
            if (false == ReuseCommand)
            {
                if (null == cmdSqLite.Cmd1)
                {
                    cmdSqLite.Cmd1 = cmdSqLite.Connection.CreateCommand();
                }
                else
                {
                    // The old command is disposed before a new one replaces it on the wrapper.
                    cmdSqLite.Cmd1.Dispose();
                    cmdSqLite.Cmd1 = cmdSqLite.Connection.CreateCommand();
                }

                command2 = cmdSqLite.Cmd1;

                command2.Parameters.Clear();

                // INSERT OR REPLACE lets one statement serve both new rows and rows that conflict
                // on a unique key, in which case the existing row is replaced whole.
                string cmdText = "INSERT OR REPLACE INTO airdrills (airdrillid,equipmentid,airdrilltemplateid,description,manufacturer,model,drilltype,airdrillwidth,rowspacing,rowspacingunit,deleted) " +
                                               "VALUES (@airdrillid,@equipmentid,@airdrilltemplateid,@description,@manufacturer,@model,@drilltype,@airdrillwidth,@rowspacing,@rowspacingunit,@deleted);";
                command2.CommandText = cmdText;


                SQLiteParameter param0 = command2.CreateParameter();
                SQLiteParameter param1 = command2.CreateParameter();
                SQLiteParameter param2 = command2.CreateParameter();
                SQLiteParameter param3 = command2.CreateParameter();
                SQLiteParameter param4 = command2.CreateParameter();
                SQLiteParameter param5 = command2.CreateParameter();
                SQLiteParameter param6 = command2.CreateParameter();
                SQLiteParameter param7 = command2.CreateParameter();
                SQLiteParameter param8 = command2.CreateParameter();
                SQLiteParameter param9 = command2.CreateParameter();
                SQLiteParameter param10 = command2.CreateParameter();

                // The order here fixes the indexes used below: parameter 0 is the air drill ID and
                // parameter 10 is the deleted flag.
                param0.ParameterName = "@airdrillid";
                param1.ParameterName = "@equipmentid";
                param2.ParameterName = "@airdrilltemplateid";
                param3.ParameterName = "@description";
                param4.ParameterName = "@manufacturer";
                param5.ParameterName = "@model";
                param6.ParameterName = "@drilltype";
                param7.ParameterName = "@airdrillwidth";
                param8.ParameterName = "@rowspacing";
                param9.ParameterName = "@rowspacingunit";
                param10.ParameterName = "@deleted";

                command2.Parameters.Add(param0);
                command2.Parameters.Add(param1);
                command2.Parameters.Add(param2);
                command2.Parameters.Add(param3);
                command2.Parameters.Add(param4);
                command2.Parameters.Add(param5);
                command2.Parameters.Add(param6);
                command2.Parameters.Add(param7);
                command2.Parameters.Add(param8);
                command2.Parameters.Add(param9);
                command2.Parameters.Add(param10);
            }


            command2.Parameters[0].Value = AirDrillID;
            command2.Parameters[1].Value = EquipmentID;
            command2.Parameters[2].Value = AirDrillTemplateID;
            command2.Parameters[3].Value = Description;
            command2.Parameters[4].Value = Manufacturer;
            command2.Parameters[5].Value = Model;
            command2.Parameters[6].Value = DrillType;
            command2.Parameters[7].Value = AirDrillWidth;
            command2.Parameters[8].Value = RowSpacing;
            command2.Parameters[9].Value = RowSpacingUnit;
            // Deleted is stored as 1 or 0 in a 64-bit integer, the same form AirDrill reads back
            // when loading.
            Int64 iDeleted = (Deleted != false ? 1 : 0);
            command2.Parameters[10].Value = iDeleted;

            command2.ExecuteNonQuery();
        }


        /// <summary>
        /// Only table names are compared, so two air drill rows compare equal; sorting groups rows
        /// by table rather than ordering them within it.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }//EndClass  AirDrill_FastUpdate
}
