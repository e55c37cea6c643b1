/*
 * Holds one farm storage location row for batch writing during sync, without the full
 * FarmStorageLocation object. FastInsert2 writes the row with INSERT OR REPLACE through a shared
 * CommandWrapperSQLite. It either builds a fresh command with five parameters or, when
 * ReuseCommand is true, only refills the values of the command left by an earlier call. CompareTo
 * orders rows by table name.
 */
using System;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using Microsoft.Extensions.Logging;
using System.Data.SQLite;


namespace CropRecordsClientDB
{
    /// <summary>
    /// Fast Update Class FarmStorageLocation
    /// </summary>
    public class FarmStorageLocation_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        /// <summary>
        /// A new GUID per instance, so two queued rows for the same record still have distinct
        /// identities.
        /// </summary>
        private Guid _UniqueRowID = Guid.NewGuid();
        /// <summary>
        /// Unique Id for each instance of the class of each 
        /// </summary>
        public Guid UniqueRowID
        {
            get { return _UniqueRowID; }
        }

        /// <summary>
        /// TableName in SQLite
        /// </summary>
        public string TableName { get { return _TableName; } set { _TableName = value; } }
        public Guid FarmStorageLocationID = Guid.Empty;
        public Guid StorageLocationID = Guid.Empty;
        public Guid FarmID = Guid.Empty;
        public Boolean Active;
        public Boolean Deleted;
        /// <summary>
        /// This is the default table name; TableName can change it, but the SQL in FastInsert2
        /// always names farmstoragelocations.
        /// </summary>
        private string _TableName = "farmstoragelocations";

        /// <summary>
        /// Fast Insert
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, Boolean ReuseCommand)
        {
            // The cast throws InvalidCastException if the wrapper is not a CommandWrapperSQLite.
            CommandWrapperSQLite commandWrapperSQLite = (CommandWrapperSQLite)commandWrapper;

            SQLiteCommand insertCommand = commandWrapperSQLite.Cmd1;

            // With ReuseCommand true, Cmd1 is used as it stands and values are set by position, so
            // Cmd1 must have been built by an earlier call of this method; otherwise the values
            // land in the wrong parameters or a null command throws.
            if (ReuseCommand == false)
            {
                if (commandWrapperSQLite.Cmd1 == null)
                {
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }
                else
                {
                    // The previous command is disposed before a new one takes its place in Cmd1.
                    commandWrapperSQLite.Cmd1.Dispose();
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }

                insertCommand = commandWrapperSQLite.Cmd1; //Reference again, incase it's a new instance

                insertCommand.Parameters.Clear();


                // SQLite's INSERT OR REPLACE replaces a row that violates a uniqueness constraint
                // instead of failing.
                string CommandText = "INSERT OR REPLACE INTO farmstoragelocations (farmstoragelocationid,deleted,storagelocationid,farmid,active) " +
                                     "VALUES (@farmstoragelocationid,@deleted,@storagelocationid,@farmid,@active);";
                insertCommand.CommandText = CommandText;

                var paramfarmstoragelocationid = insertCommand.CreateParameter();
                var paramdeleted = insertCommand.CreateParameter();
                var paramstoragelocationid = insertCommand.CreateParameter();
                var paramfarmid = insertCommand.CreateParameter();
                var paramactive = insertCommand.CreateParameter();

                paramfarmstoragelocationid.ParameterName = "@farmstoragelocationid";
                paramdeleted.ParameterName = "@deleted";
                paramstoragelocationid.ParameterName = "@storagelocationid";
                paramfarmid.ParameterName = "@farmid";
                paramactive.ParameterName = "@active";

                // The order of Add fixes the indexes used below: 0 ID, 1 deleted, 2 storage
                // location, 3 farm, 4 active.
                insertCommand.Parameters.Add(paramfarmstoragelocationid);
                insertCommand.Parameters.Add(paramdeleted);
                insertCommand.Parameters.Add(paramstoragelocationid);
                insertCommand.Parameters.Add(paramfarmid);
                insertCommand.Parameters.Add(paramactive);
            }
            insertCommand.Parameters[0].Value = FarmStorageLocationID;
            // Booleans go in as 1 or 0, matching what FarmStorageLocation.Load reads back.
            Int64 deleted = Deleted ? 1 : 0;
            insertCommand.Parameters[1].Value = deleted;
            insertCommand.Parameters[2].Value = StorageLocationID;
            insertCommand.Parameters[3].Value = FarmID;
            Int64 active = Active ? 1 : 0;
            insertCommand.Parameters[4].Value = active;

            insertCommand.ExecuteNonQuery();

        }

        /// <summary>
        /// Compare to
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            // Compares only TableName, so sorting a mixed list with this groups the rows of each
            // table together; rows of one table compare as equal.
            return StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }
}
