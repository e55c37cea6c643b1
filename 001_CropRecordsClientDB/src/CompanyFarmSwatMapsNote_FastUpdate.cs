/*
 * Holds one received note row for batched writing. The V1 factory fills the fields and adds this
 * object to a FastUpdates list next to a revision row. FastInsert2 writes the row with INSERT OR
 * REPLACE through the Cmd1 command kept in a CommandWrapperSQLite, so consecutive rows can reuse
 * one prepared command. CompareTo lets a list of pending rows be sorted by table name.
 */
using System;

using SQLite = System.Data.SQLite;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Models;
using System.Data.SQLite;
using CropRecordsPCL.Helper;

namespace CropRecordsClientDB
{    
    /// <summary>
    /// Fast insert row for company/farm swat maps notes.
    /// </summary>
    public class CompanyFarmSwatMapsNote_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        #region Properties        



        #region IBaseRow_FastUpdate
        public Guid UniqueRowID
        {
            get
            {
                return CompanyFarmSwatMapsNoteID;
            }
        }


        /// <summary>
        /// TableName can be changed, but the SQL in FastInsert2 names the table directly.
        /// </summary>
        private string _TableName = "companyfarmswatmapsnotes";

        public String TableName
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


        #region Columns
        public Guid CompanyFarmSwatMapsNoteID = Guid.Empty;
        public Guid CompanyID = Guid.Empty;
        public Guid FarmID = Guid.Empty;
        public String Season = "";
        public String Note = "";



        public bool Deleted;
        /// <summary>
        /// Captures the creation time in UTC ticks when the object is constructed.
        /// </summary>
        public long SortOrder = System.DateTime.UtcNow.Ticks;
        #endregion
        #endregion



        /// <summary>
        /// When ReuseCommand is false, Cmd1 is disposed and rebuilt with this SQL and six
        /// parameters. When it is true, the existing Cmd1 must already hold this table's INSERT
        /// with its parameters in the same order, because only the values are set below.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // The cast throws InvalidCastException if the wrapper is any other ICommandWrapper.
            CommandWrapperSQLite commandWrapperSQLite = (CommandWrapperSQLite)commandWrapper;

            SQLiteCommand Command = commandWrapperSQLite.Cmd1;

            if (ReuseCommand == false)
            {
                if (commandWrapperSQLite.Cmd1 == null)
                {
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }
                else
                {
                    commandWrapperSQLite.Cmd1.Dispose();
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }

                Command = commandWrapperSQLite.Cmd1;

                //Recreate with new parameters
                Command.Parameters.Clear();
                // INSERT OR REPLACE deletes any existing row that conflicts on a unique or primary
                // key and then inserts. This makes the write cover both new and already-present
                // notes.
                string sql = "INSERT OR REPLACE INTO companyfarmswatmapsnotes (companyfarmswatmapsnoteid,deleted,companyid,farmid,season,note) VALUES (@companyfarmswatmapsnoteid,@deleted,@companyid,@farmid,@season,@note);";
                Command.CommandText = sql;


                SQLiteParameter CompanyFarmSwatMapsNoteID_Key = Command.CreateParameter();
                SQLiteParameter Deleted_Value = Command.CreateParameter();

                SQLiteParameter CompanyID_Key = Command.CreateParameter();
                SQLiteParameter FarmID_Key = Command.CreateParameter();
                SQLiteParameter Season_Key = Command.CreateParameter();
                SQLiteParameter Note_Key = Command.CreateParameter();



                CompanyFarmSwatMapsNoteID_Key.ParameterName = "@companyfarmswatmapsnoteid";
                Deleted_Value.ParameterName = "@deleted";
                CompanyID_Key.ParameterName = "@companyid";
                FarmID_Key.ParameterName = "@farmid";
                Season_Key.ParameterName = "@season";
                Note_Key.ParameterName = "@note";



                // The order of the Add calls matters, because the values are assigned by index 0
                // to 5 below.
                Command.Parameters.Add(CompanyFarmSwatMapsNoteID_Key);
                Command.Parameters.Add(Deleted_Value);
                Command.Parameters.Add(CompanyID_Key);
                Command.Parameters.Add(FarmID_Key);
                Command.Parameters.Add(Season_Key);
                Command.Parameters.Add(Note_Key);
            }


            Command.Parameters[0].Value = CompanyFarmSwatMapsNoteID;
            // Stored as 0 or 1, the same encoding that CompanyFarmSwatMapsNote uses.
            long dele = (Deleted == true) ? 1 : 0;
            Command.Parameters[1].Value = dele;


            Command.Parameters[2].Value = CompanyID;
            Command.Parameters[3].Value = FarmID;
            Command.Parameters[4].Value = Season;
            Command.Parameters[5].Value = Note;

            Command.ExecuteNonQuery();
        }


        /// <summary>
        /// Only table names are compared, using a logical string comparison. Rows of one table sort
        /// together, and this method does not order them relative to each other.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(TableName, baserow2.TableName); //sort by table name, rather than keeping track of which index everything is sorted in
        }
    }
}
