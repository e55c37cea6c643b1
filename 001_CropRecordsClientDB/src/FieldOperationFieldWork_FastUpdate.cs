/*
 * Carries one fieldoperationfieldworks row as plain fields and writes it with a single INSERT OR
 * REPLACE through a command held by a shared wrapper, for batch writes where many rows go out over
 * one connection. FastInsert2 builds that command only when told not to reuse it; otherwise it
 * just rebinds the six parameter values by position and executes. CompareTo orders instances by
 * TableName so they can be sorted together with other row kinds.
 */
using CropRecordsPCL.Models;
using System;
using System.Runtime.InteropServices;
using CropRecordsPCL.Helper;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class FieldOperationFieldWork_FastUpdate: IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        /// <summary>
        /// Key of the row as exposed through IBaseRow_FastUpdate; it is Guid.Empty until a caller
        /// fills FieldOperationFieldWorkID.
        /// </summary>
        public Guid UniqueRowID
        {
            get
            {
                return FieldOperationFieldWorkID;
            }
        }
        public string TableName { get; set; } = "fieldoperationfieldworks";
        #region Properties
        public Guid FieldOperationFieldWorkID = Guid.Empty;
        public Guid FieldOperationID = Guid.Empty;
        public string Notes = "";
        /// <summary>
        /// Written as 1 or 0 by FastInsert2.
        /// </summary>
        public bool Deleted = false;
        public Guid FieldWorkOrderFieldWorkID = Guid.Empty;
        public string FieldWorkType = "";

        #endregion
        #region Constructors
        public FieldOperationFieldWork_FastUpdate()
        {

        }
        #endregion

        #region FastInsert2
        /// <summary>
        /// The wrapper must be a CommandWrapperSQLite or the cast throws. With ReuseCommand true,
        /// Cmd1 is used as it stands and must already hold this table's statement and its six
        /// parameters from an earlier call with false, because values are set by index, not by
        /// name.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite commandWrapperSQLite = (CommandWrapperSQLite)commandWrapper;

            SQLiteCommand cmd = commandWrapperSQLite.Cmd1;
            if (ReuseCommand == false)
            {
                if (commandWrapperSQLite.Cmd1 == null)
                {
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }
                else
                {
                    // Any earlier command is disposed before a new one is created on the same
                    // connection, so Cmd1 holds one live command at a time.
                    commandWrapperSQLite.Cmd1.Dispose();
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }
                cmd = commandWrapperSQLite.Cmd1;
                cmd.Parameters.Clear();
                // INSERT OR REPLACE lets one statement serve both new and existing rows: a row
                // that clashes on a unique key is replaced instead of raising an error.
                string sql = "INSERT OR REPLACE INTO fieldoperationfieldworks (fieldoperationfieldworkid,notes,fieldoperationid,fieldworkorderfieldworkid,fieldworktype,deleted) VALUES (@fieldoperationfieldworkid,@notes,@fieldoperationid,@fieldworkorderfieldworkid,@fieldworktype,@deleted);";
                cmd.CommandText = sql;
                SQLiteParameter fieldoperationfieldworkid_Param = cmd.CreateParameter();
                SQLiteParameter notes_Param = cmd.CreateParameter();
                SQLiteParameter fieldoperationid_Param = cmd.CreateParameter();
                SQLiteParameter fieldworkorderfieldworkid_Param = cmd.CreateParameter();
                SQLiteParameter fieldworktype_Param = cmd.CreateParameter();
                SQLiteParameter deleted_Param = cmd.CreateParameter();

                // The order in which these parameters are added fixes the indexes 0 to 5 used
                // below; reordering them without the value lines would write fields into the wrong
                // columns.
                fieldoperationfieldworkid_Param.ParameterName = "@fieldoperationfieldworkid";
                notes_Param.ParameterName = "@notes";
                fieldoperationid_Param.ParameterName = "@fieldoperationid";
                fieldworkorderfieldworkid_Param.ParameterName = "@fieldworkorderfieldworkid";
                fieldworktype_Param.ParameterName = "@fieldworktype";
                deleted_Param.ParameterName = "@deleted";
                cmd.Parameters.Add(fieldoperationfieldworkid_Param);
                cmd.Parameters.Add(notes_Param);
                cmd.Parameters.Add(fieldoperationid_Param);
                cmd.Parameters.Add(fieldworkorderfieldworkid_Param);
                cmd.Parameters.Add(fieldworktype_Param);
                cmd.Parameters.Add(deleted_Param);
            }

            cmd.Parameters[0].Value = FieldOperationFieldWorkID;
            cmd.Parameters[1].Value = Notes;
            cmd.Parameters[2].Value = FieldOperationID;
            cmd.Parameters[3].Value = FieldWorkOrderFieldWorkID;
            cmd.Parameters[4].Value = FieldWorkType;
            long lDeleted = Deleted ? 1 : 0;
            cmd.Parameters[5].Value = lDeleted;

            cmd.ExecuteNonQuery();

        }
        #endregion

        #region public int CompareTo(IBaseRow_FastUpdate baserow2)
        /// <summary>
        /// Orders rows by their table name.
        /// </summary>
        /// <param name="baserow2"></param>
        /// <returns></returns>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            // Only TableName is compared, so two rows with the same table name tie no matter what
            // their keys are.
            return StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }
        #endregion
    }
}
