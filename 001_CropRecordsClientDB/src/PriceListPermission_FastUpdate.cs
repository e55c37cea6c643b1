/*
 * Holds one price list permission row as plain fields and writes it through a SQLite command kept
 * in a caller-supplied wrapper. This lets many rows share one prepared statement. The sync
 * handlers fill these objects and add them to a list. CompareTo orders entries by table name only,
 * so sorting a mixed list groups rows of the same table together.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using System;
using System.Data.SQLite;
using CropRecordsPCL.Helper;

namespace CropRecordsClientDB
{
    public class PriceListPermission_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        /// <summary>
        /// PriceListPermissionID - typeunrecognized
        /// </summary>
        public Guid PriceListPermissionID = Guid.Empty;

        /// <summary>
        /// PartyID - typeunrecognized
        /// </summary>
        public Guid PartyID = Guid.Empty;

        /// <summary>
        /// PriceListID - typeunrecognized
        /// </summary>
        public Guid PriceListID = Guid.Empty;

        /// <summary>
        /// Priority - typeunrecognized
        /// </summary>
        public long Priority = DateTime.UtcNow.Ticks;

        /// <summary>
        /// Active - typeunrecognized
        /// </summary>
        public bool Active = true;

        /// <summary>
        /// PartyType - typeunrecognized
        /// </summary>
        public string PartyType = "";


       /// <summary>
       /// Exposes the permission ID as the row key required by the fast-update interface.
       /// </summary>
       public Guid UniqueRowID
       { get { return this.PriceListPermissionID; } }

        /// <summary>
        /// Sets the TableName to pricelistpermissions
        /// </summary>
        public string TableName { get; set; } = "pricelistpermissions";


        /// <summary>
        /// Has no initializer, so it starts false until a handler copies the revision's delete flag
        /// into it.
        /// </summary>
        public bool Deleted;





        /// <summary>
        /// With ReuseCommand true, the command already in Cmd1 is used as is and only the values
        /// are rebound. An earlier call with ReuseCommand false on the same wrapper must have built
        /// it for this table with these seven parameters in this order.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // The cast throws InvalidCastException if the wrapper is not the SQLite
            // implementation.
            CommandWrapperSQLite commandWrapperSQLite = (CommandWrapperSQLite)commandWrapper;

            SQLiteCommand insertCmd = commandWrapperSQLite.Cmd1;

            if (!ReuseCommand)
            {
                if (commandWrapperSQLite.Cmd1 == null)
                {
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }
                else
                {
                    // The previous command is disposed before a new one replaces it on the same
                    // connection.
                    commandWrapperSQLite.Cmd1.Dispose();
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }

                insertCmd = commandWrapperSQLite.Cmd1;
                insertCmd.Parameters.Clear();

                // INSERT OR REPLACE replaces a row that conflicts on a unique or primary key
                // instead of failing, so one statement serves both new and existing rows.
                string sql = @"INSERT OR REPLACE INTO pricelistpermissions (pricelistpermissionid,deleted,partyid,pricelistid,priority,active,partytype) VALUES (@pricelistpermissionid,@deleted,@partyid,@pricelistid,@priority,@active,@partytype);";

                insertCmd.CommandText = sql;

                SQLiteParameter pparam_pricelistpermissionid = insertCmd.CreateParameter();
                SQLiteParameter pparam_deleted = insertCmd.CreateParameter();
                SQLiteParameter pparam_partyid = insertCmd.CreateParameter();
                SQLiteParameter pparam_pricelistid = insertCmd.CreateParameter();
                SQLiteParameter pparam_priority = insertCmd.CreateParameter();
                SQLiteParameter pparam_active = insertCmd.CreateParameter();
                SQLiteParameter pparam_partytype = insertCmd.CreateParameter();

                pparam_pricelistpermissionid.ParameterName = "@pricelistpermissionid";
                pparam_deleted.ParameterName = "@deleted";
                pparam_partyid.ParameterName = "@partyid";
                pparam_pricelistid.ParameterName = "@pricelistid";
                pparam_priority.ParameterName = "@priority";
                pparam_active.ParameterName = "@active";
                pparam_partytype.ParameterName = "@partytype";

                insertCmd.Parameters.Add(pparam_pricelistpermissionid);
                insertCmd.Parameters.Add(pparam_deleted);
                insertCmd.Parameters.Add(pparam_partyid);
                insertCmd.Parameters.Add(pparam_pricelistid);
                insertCmd.Parameters.Add(pparam_priority);
                insertCmd.Parameters.Add(pparam_active);
                insertCmd.Parameters.Add(pparam_partytype);
            }

            // Values are bound by position, so these indexes must follow the order in which the
            // parameters were added: 0 id, 1 deleted, 2 partyid, 3 pricelistid, 4 priority, 5
            // active, 6 partytype.
            insertCmd.Parameters[0].Value = this.PriceListPermissionID;
            // Booleans are stored as 0 or 1, the form PriceListPermission.Load reads back,
            // treating 1 as true.
            Int64 y_Deleted = Deleted ? 1 : 0;
            insertCmd.Parameters[1].Value = y_Deleted;
            insertCmd.Parameters[2].Value = this.PartyID;
            insertCmd.Parameters[3].Value = this.PriceListID;
            insertCmd.Parameters[4].Value = this.Priority;
            Int64 y_Active = Active ? 1 : 0;
            insertCmd.Parameters[5].Value = y_Active;
            insertCmd.Parameters[6].Value = this.PartyType;

            insertCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Compares table names only, so two rows of the same table rank the same no matter what
        /// IDs or values they hold.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }
    }
}
