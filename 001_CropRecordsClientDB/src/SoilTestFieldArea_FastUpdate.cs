/*
 * Holds one soil test field area's values for batched writing through a shared SQLite command.
 * FastInsert2 upserts with INSERT OR REPLACE: an existing row with the same ID is overwritten in
 * full, and a missing one is created. CompareTo orders rows by table name, so sorting a mixed list
 * puts rows of one table next to each other.
 */
using System;
using System.Data.SQLite;
using System.Data.Common;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Helper;

namespace CropRecordsClientDB
{
    public class SoilTestFieldArea_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
        
    {

        #region variabledeclarations
        public Guid SoilTestFieldAreaID = Guid.Empty;
        public string FieldArea = "";
        public long SortOrder = DateTime.UtcNow.Ticks;

        public bool Obsolete;
        #endregion

        public Guid UniqueRowID { get {  return SoilTestFieldAreaID; } }

        public bool Deleted;


        public string TableName 
        {
            get {
                return _TableName;
            }
            set {
                _TableName= value;
            }
        }

        private string _TableName = "soiltestfieldareas";


        /// <summary>
        /// When ReuseCommand is false, it disposes any earlier Cmd1 and builds a new command with
        /// the SQL and five parameters in a fixed order. When true, it keeps Cmd1 and only sets
        /// values. Values are assigned by index (0 id, 1 fieldarea, 2 deleted, 3 obsolete, 4
        /// sortorder), so reuse needs a Cmd1 last prepared by this method.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // The cast throws if the wrapper is not the SQLite one.
            var commandWrapperSQLite = (CommandWrapperSQLite)commandWrapper; 
            var command = commandWrapperSQLite.Cmd1;
            if (!ReuseCommand)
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
                command = commandWrapperSQLite.Cmd1;
                command.Parameters.Clear();

                var sql = "INSERT OR REPLACE INTO soiltestfieldareas (soiltestfieldareaid,fieldarea,deleted,obsolete,sortorder) VALUES (@soiltestfieldareaid,@fieldarea,@deleted,@obsolete,@sortorder);";
                command.CommandText = sql;
                var soiltestfieldareaidParamater = command.CreateParameter();
                var fieldareaParameter = command.CreateParameter();
                var deletedParameter = command.CreateParameter();
                var obsoleteParameter = command.CreateParameter();
                var sortorderParameter = command.CreateParameter();

                soiltestfieldareaidParamater.ParameterName = "@soiltestfieldareaid";
                fieldareaParameter.ParameterName = "@fieldarea";
                deletedParameter.ParameterName = "@deleted";
                obsoleteParameter.ParameterName = "@obsolete";
                sortorderParameter.ParameterName = "@sortorder";

                command.Parameters.Add(soiltestfieldareaidParamater);
                command.Parameters.Add(fieldareaParameter);
                command.Parameters.Add(deletedParameter);
                command.Parameters.Add(obsoleteParameter);
                command.Parameters.Add(sortorderParameter);

            }

            command.Parameters[0].Value = SoilTestFieldAreaID;
            command.Parameters[1].Value = FieldArea;

            // Flags go in as 0 or 1, matching what SoilTestFieldArea.Load reads.
            long z = (this.Deleted == false) ? 0 : 1; 
            command.Parameters[2].Value = z;

            long a = this.Obsolete == false ? 0 : 1; 
            command.Parameters[3].Value = a;

            command.Parameters[4].Value = this.SortOrder;

            command.ExecuteNonQuery();

        }

        /// <summary>
        /// Compares only table names with a logical string comparer, so two rows of the same table
        /// compare equal whatever their IDs.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(TableName,baserow2.TableName);
        }

    }
}
