/*
 * Holds one field-detail row's values and writes them directly into the
 * companyfarmrxoperationfielddetails SQLite table through a shared command wrapper. FastInsert2
 * builds a parameterized INSERT OR REPLACE on the wrapper's Cmd1 when told not to reuse it, then
 * binds this row's values by position and executes. A caller inserting many rows can pass
 * ReuseCommand true after the first call to keep that command. CompareTo orders rows by table name
 * only, so a sorted list places rows of the same table next to each other.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using System;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class CompanyFarmRxOperationFieldDetail_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        #region Members
        public Guid CompanyFarmRxOperationFieldDetailID = Guid.Empty;
        public Guid CompanyFarmRxOperationID = Guid.Empty;
        public Guid FieldID = Guid.Empty;
        public bool NotRequired = false;
        public string DefaultSampleType = "";
        /// <summary>
        /// SortOrder defaults to the creation time in ticks, but FastInsert2 writes neither it nor
        /// DefaultSampleType to the table.
        /// </summary>
        public long SortOrder = DateTime.UtcNow.Ticks;
        #endregion


        #region IBaseRow_FastUpdate Implementation
        public Guid UniqueRowID { get { return CompanyFarmRxOperationFieldDetailID; } }
        private string _TableName = "companyfarmrxoperationfielddetails";
        public string TableName
        {
            get { return _TableName; }
            set { _TableName = value; }
        }

        public bool Deleted = false;

        /// <summary>
        /// With ReuseCommand true, Cmd1 must already hold this table's insert with its five
        /// parameters in the order set below, because values are bound by index.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite cw = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand cmd = cw.Cmd1;
            if (!ReuseCommand)
            {
                if (cw.Cmd1 == null)
                {
                    cw.Cmd1 = cw.Connection.CreateCommand();
                }
                else
                {
                    // The previous command is disposed before replacement, since it may hold
                    // another statement and parameters.
                    cw.Cmd1.Dispose();
                    cw.Cmd1 = cw.Connection.CreateCommand();
                }
                cmd = cw.Cmd1;
                cmd.Parameters.Clear();

                // INSERT OR REPLACE overwrites any stored row with the same detail id, so
                // reapplying a revision updates rather than duplicates.
                const string SQL = "INSERT OR REPLACE INTO companyfarmrxoperationfielddetails (companyfarmrxoperationfielddetailid,deleted,companyfarmrxoperationid,fieldid,notrequired) VALUES (@companyfarmrxoperationfielddetailid,@deleted,@companyfarmrxoperationid,@fieldid,@notrequired);";
                cmd.CommandText = SQL;
                SQLiteParameter param1 = cmd.CreateParameter();
                SQLiteParameter param2 = cmd.CreateParameter();
                SQLiteParameter param3 = cmd.CreateParameter();
                SQLiteParameter param4 = cmd.CreateParameter();
                SQLiteParameter param5 = cmd.CreateParameter();

                param1.ParameterName = "@companyfarmrxoperationfielddetailid";
                param2.ParameterName = "@deleted";
                param3.ParameterName = "@companyfarmrxoperationid";
                param4.ParameterName = "@fieldid";
                param5.ParameterName = "@notrequired";

                cmd.Parameters.Add(param1);
                cmd.Parameters.Add(param2);
                cmd.Parameters.Add(param3);
                cmd.Parameters.Add(param4);
                cmd.Parameters.Add(param5);
            }

            cmd.Parameters[0].Value = this.CompanyFarmRxOperationFieldDetailID;
            // Booleans are stored as integers, e.g. Deleted false is bound as 0 and true as 1.
            long deletedValue = (Deleted == true ? 1 : 0);
            cmd.Parameters[1].Value = deletedValue;
            cmd.Parameters[2].Value = this.CompanyFarmRxOperationID;
            cmd.Parameters[3].Value = this.FieldID;
            long notRequiredValue = this.NotRequired == true ? 1 : 0;
            cmd.Parameters[4].Value = notRequiredValue;

            cmd.ExecuteNonQuery();
        }

    
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            // Row ids play no part; two rows of the same table compare as equal.
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }
        #endregion


    }
}
