/*
 * A flat, field-only copy of a userdata row that writes itself through a shared SQLite command
 * during batched fast updates. FastInsert2 builds an INSERT OR REPLACE command with ten positional
 * parameters the first time, or whenever ReuseCommand is false. On reuse it only assigns new
 * values by index, so the parameter order fixed at build time is what ties each value to its
 * column. Because of INSERT OR REPLACE, a row with an existing userid overwrites that row instead
 * of failing. CompareTo orders instances by table name so that a sorted batch keeps rows of the
 * same table together.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class UserData_FastUpdate : IBaseRow_FastUpdate
    {
        /// <summary>
        /// Callers use TableName to link revision rows to this row, and CompareTo uses it to group
        /// rows.
        /// </summary>
        public string TableName { get; set; } = "userdata";
        public Guid UniqueRowID
        {
            get
            {
                return UserID;
            }
        }

        #region Members

        public Guid UserID = Guid.Empty;
        public bool Administrator = false;
        public string AdminCropPermissions = "";
        public string AdminWeedPermissions = "";
        public string AdminHerbicidePermissions = "";
        public string SwatMapsGeneration = "";
        public string QualeVex = "";
        public string SwatMapBuilder = "";
        public string BeldavioEmployee = "";
        public bool Deleted = false;
        #endregion



        #region Save
        /// <summary>
        /// With ReuseCommand true, Cmd1 must already hold this class's statement from an earlier
        /// call; otherwise the values bound by index would land in the wrong parameters.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {

            CommandWrapperSQLite commandWrapperSQLite = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand comm = commandWrapperSQLite.Cmd1;

            // A fresh command is built for each new statement. Any old Cmd1 is disposed first so
            // that its text and parameters cannot carry over.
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

                comm = commandWrapperSQLite.Cmd1;


                comm.Parameters.Clear();

                // INSERT OR REPLACE lets a received user row overwrite the local one with the same
                // userid primary key without a separate existence check.
                string sql = "INSERT OR REPLACE INTO userdata (userid,deleted,admin,admincroppermissions,adminweedpermissions,adminherbicidepermissions,swatmapsgeneration,qualevex,swatmapbuilder,beldavioemployee) VALUES (@userid,@deleted,@admin,@admincroppermissions,@adminweedpermissions,@adminherbicidepermissions,@swatmapsgeneration,@qualevex,@swatmapbuilder,@beldavioemployee);";
                comm.CommandText = sql;

                SQLiteParameter par_UserID = comm.CreateParameter();
                SQLiteParameter par_Deleted = comm.CreateParameter();
                SQLiteParameter par_Administrator = comm.CreateParameter();
                SQLiteParameter par_AdminCropPermissions = comm.CreateParameter();
                SQLiteParameter par_AdminWeedPermissions = comm.CreateParameter();
                SQLiteParameter par_AdminHerbicidePermissions = comm.CreateParameter();
                SQLiteParameter par_SwatMapsGeneration = comm.CreateParameter();
                SQLiteParameter par_QualeVex = comm.CreateParameter();
                SQLiteParameter par_SwatMapBuilder = comm.CreateParameter();
                SQLiteParameter par_BeldavioEmployee = comm.CreateParameter();


                par_UserID.ParameterName = "@userid";
                par_Deleted.ParameterName = "@deleted";
                par_Administrator.ParameterName = "@admin";
                par_AdminCropPermissions.ParameterName = "@admincroppermissions";
                par_AdminWeedPermissions.ParameterName = "@adminweedpermissions";
                par_AdminHerbicidePermissions.ParameterName = "@adminherbicidepermissions";
                par_SwatMapsGeneration.ParameterName = "@swatmapsgeneration";
                par_QualeVex.ParameterName = "@qualevex";
                par_SwatMapBuilder.ParameterName = "@swatmapbuilder";
                par_BeldavioEmployee.ParameterName = "@beldavioemployee";

                // The order of these Adds sets the indexes used below: 0 is userid, 1 is deleted,
                // 2 is admin, and 3 to 9 are the strings in SQL column order.
                comm.Parameters.Add(par_UserID);
                comm.Parameters.Add(par_Deleted);
                comm.Parameters.Add(par_Administrator);
                comm.Parameters.Add(par_AdminCropPermissions);
                comm.Parameters.Add(par_AdminWeedPermissions);
                comm.Parameters.Add(par_AdminHerbicidePermissions);
                comm.Parameters.Add(par_SwatMapsGeneration);
                comm.Parameters.Add(par_QualeVex);
                comm.Parameters.Add(par_SwatMapBuilder);
                comm.Parameters.Add(par_BeldavioEmployee);
            }

            comm.Parameters[0].Value = UserID;

            // Deleted is stored as 1 or 0, the same way UserData.Load reads it.
            Int64 iDeleted = Deleted == true ? 1 : 0;
            comm.Parameters[1].Value = iDeleted;

            comm.Parameters[2].Value = Administrator;
            // The public string fields can be set to null directly, so each one is coalesced to ""
            // to keep the column non-null, as UserData's setters do.
            comm.Parameters[3].Value = AdminCropPermissions ?? "";
            comm.Parameters[4].Value = AdminWeedPermissions ?? "";
            comm.Parameters[5].Value = AdminHerbicidePermissions ?? "";
            comm.Parameters[6].Value = SwatMapsGeneration ?? "";
            comm.Parameters[7].Value = QualeVex ?? "";
            comm.Parameters[8].Value = SwatMapBuilder ?? "";
            comm.Parameters[9].Value = BeldavioEmployee ?? "";

            comm.ExecuteNonQuery();
        }
        #endregion

        #region Comparer
        /// <summary>
        /// Only TableName is compared, so two rows of the same table rank the same no matter what
        /// their UserID is.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
        #endregion
    }
}
