/*
 * Carries one history row's values for bulk writes and inserts them with INSERT OR REPLACE through
 * a SQLite command stored on the shared command wrapper. A caller writing many rows prepares the
 * command once with ReuseCommand false and passes true for the rows after it, so only parameter
 * values change between executions. CompareTo orders instances by table name.
 */
using System;
using System.Data.SQLite;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    public class FieldSoilSamplePointsHistory_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        #region "Properties"
        /// <summary>
        /// Plain fields set by the caller before FastInsert2 runs; Deleted is written as 1 or 0.
        /// </summary>
        public Guid FieldSoilSamplePointsHistoryID = Guid.Empty;
        public Guid FieldID = Guid.Empty;
        public Guid ContactID = Guid.Empty;
        public string Operation = "";
        public long TimeStampTicks = 0;
        public bool Deleted = false;
        /// <summary>
        /// Returns the Guid RowID for the current row
        /// </summary>
        public Guid UniqueRowID
        {
            get
            {
                return FieldSoilSamplePointsHistoryID;
            }
        }
        /// <summary>
        /// Defaults to the history table; CompareTo sorts on this value.
        /// </summary>
        private string _tableName = "fieldsoilsamplepointshistories";
        public string TableName
        {
            get
            {
                return _tableName;
            }
            set
            {
                _tableName = value;
            }
        }
        #endregion

        /// <summary>
        /// ReuseCommand true requires Cmd1 to already hold the command prepared by an earlier call
        /// with false, because parameters are then filled by position without being created.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            var sqlCommand = (CommandWrapperSQLite)commandWrapper;

            SQLiteCommand command = sqlCommand.Cmd1;

            // only create new ones if we don't pass in the command
            if (!ReuseCommand)
            {
                if (sqlCommand.Cmd1 == null)
                {
                    sqlCommand.Cmd1 = sqlCommand.Connection.CreateCommand();
                }
                else
                {
                    // The earlier command on the wrapper is disposed before its slot is replaced,
                    // so the wrapper holds one live command.
                    sqlCommand.Cmd1.Dispose();
                    sqlCommand.Cmd1 = sqlCommand.Connection.CreateCommand();
                }
                command = sqlCommand.Cmd1;

                command.Parameters.Clear();

                // When the new row conflicts with a stored one on a unique or primary key, SQLite
                // deletes the stored row and inserts this one, so a row received again overwrites
                // rather than fails.
                string SQL = "INSERT OR REPLACE INTO fieldsoilsamplepointshistories (fieldsoilsamplepointshistoryid,fieldid,contactid,operation,timestampticks,deleted) " +
                    "VALUES (@fieldsoilsamplepointshistoryid,@fieldid,@contactid,@operation,@timestampticks,@deleted);";
                command.CommandText = SQL;
                SQLiteParameter param1 = command.CreateParameter();
                SQLiteParameter param2 = command.CreateParameter();
                SQLiteParameter param3 = command.CreateParameter();
                SQLiteParameter param4 = command.CreateParameter();
                SQLiteParameter param5 = command.CreateParameter();
                SQLiteParameter param6 = command.CreateParameter();

                param1.ParameterName = "@fieldsoilsamplepointshistoryid";
                param2.ParameterName = "@fieldid";
                param3.ParameterName = "@contactid";
                param4.ParameterName = "@operation";
                param5.ParameterName = "@timestampticks";
                param6.ParameterName = "@deleted";
                command.Parameters.Add(param1);
                command.Parameters.Add(param2);
                command.Parameters.Add(param3);
                command.Parameters.Add(param4);
                command.Parameters.Add(param5);
                command.Parameters.Add(param6);
            }

            // Indexes 0 to 5 follow the order in which the parameters were added above; changing
            // either order would write values into the wrong columns.
            command.Parameters[0].Value = FieldSoilSamplePointsHistoryID;
            command.Parameters[1].Value = FieldID;
            command.Parameters[2].Value = ContactID;
            command.Parameters[3].Value = Operation;
            command.Parameters[4].Value = TimeStampTicks;
            long tmpDeleted = Deleted == true ? 1 : 0;
            command.Parameters[5].Value = tmpDeleted;
            command.ExecuteNonQuery();

        }
        /// <summary>
        /// Sorting a mixed list by table name groups rows of the same table together.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }

    }
}
