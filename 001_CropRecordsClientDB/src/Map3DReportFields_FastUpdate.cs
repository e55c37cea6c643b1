/*
 * A plain data holder for one map3dreportfields row that writes itself during bulk updates.
 * FastInsert2 either builds a new INSERT OR REPLACE command on the wrapper's connection or keeps
 * the one already there. In both cases it binds this row's values by position and executes.
 * CompareTo orders instances by table name.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System;
using System.Data.Common;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class Map3DReportFields_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        public Guid Map3DReportFieldID = Guid.Empty;
        public string TableName { get; set; } = "map3dreportfields";
        public Guid UniqueRowID { get { return Map3DReportFieldID; } }
        public Guid Map3DID = Guid.Empty;
        public Guid Map3DReportID = Guid.Empty;
        public bool Deleted;

        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // The cast throws InvalidCastException for any wrapper that is not
            // CommandWrapperSQLite.
            CommandWrapperSQLite sqlcmd = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand cmd = sqlcmd.Cmd1;
            // When ReuseCommand is true, setup is skipped. Cmd1 must already hold this table's
            // four-parameter statement from an earlier call with false, because values are then
            // set by index only.
            if (!ReuseCommand)
            { 
                if (sqlcmd.Cmd1 == null)
                {
                    sqlcmd.Cmd1 = sqlcmd.Connection.CreateCommand();
                }
                else
                {
                    // The previous command is disposed before a new one replaces it on the same
                    // connection.
                    sqlcmd.Cmd1.Dispose();
                    sqlcmd.Cmd1 = sqlcmd.Connection.CreateCommand();
                }

                cmd = sqlcmd.Cmd1;
                cmd.Parameters.Clear();
                // INSERT OR REPLACE deletes any row that conflicts on a unique key, such as the
                // same id, and then inserts this one, so applying a row twice does not fail.
                string sql = @"INSERT OR REPLACE INTO map3dreportfields (map3dreportfieldid,map3dreportid,map3did,deleted) " +
                    "VALUES (@map3dreportfieldid,@map3dreportid,@map3did,@deleted);";
                cmd.CommandText = sql;

                var map3dreportfieldidParam = cmd.CreateParameter();
                var map3dreportidParam = cmd.CreateParameter();
                var map3didParam = cmd.CreateParameter();
                var deletedParam = cmd.CreateParameter();

                map3dreportfieldidParam.ParameterName = "@map3dreportfieldid";
                map3dreportidParam.ParameterName = "@map3dreportid";
                map3didParam.ParameterName = "@map3did";
                deletedParam.ParameterName = "@deleted";

                cmd.Parameters.Add(map3dreportfieldidParam);
                cmd.Parameters.Add(map3dreportidParam);
                cmd.Parameters.Add(map3didParam);
                cmd.Parameters.Add(deletedParam);
            }
            
            // Indexes 0 to 3 follow the order the parameters were added: field id, report id, map
            // id, deleted.
            cmd.Parameters[0].Value = this.Map3DReportFieldID;
            cmd.Parameters[1].Value = this.Map3DReportID;
            cmd.Parameters[2].Value = this.Map3DID;
            // Deleted true is written as 1 and false as 0.
            long deltmp = this.Deleted ? 1 : 0; 
            cmd.Parameters[3].Value = deltmp;

            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Compares only the table names using a logical string comparer. Two instances of this
        /// class always compare equal, so sorting places rows of the same table next to each other.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }
    }

}
