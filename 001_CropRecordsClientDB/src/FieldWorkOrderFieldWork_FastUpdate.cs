/*
 * Holds one fieldworkorderfieldworks row as public fields for writing through a shared SQLite
 * command. FastInsert2 either builds a new INSERT OR REPLACE command with six parameters on the
 * wrapper's connection or, when ReuseCommand is true, keeps the wrapper's existing Cmd1 and only
 * binds new values before running it. CompareTo compares only table names.
 */
using System;
using System.Data.SQLite;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System.ComponentModel;

namespace CropRecordsClientDB
{
    public class FieldWorkOrderFieldWork_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        /// <summary>
        /// Compared in CompareTo; the sync factory also passes it to ToDatabaseRevisionFast.
        /// </summary>
        public string TableName { get; set; } = "fieldworkorderfieldworks";
        public Guid FieldWorkOrderFieldWorkID = Guid.Empty;
        public Guid UniqueRowID { get { return FieldWorkOrderFieldWorkID; } }
        public Guid FieldWorkOrderID = Guid.Empty;
        public string Notes = "";
        public string Description = "";
        public string FieldWorkType = "";
        public bool Deleted;
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // Throws InvalidCastException if the wrapper is not a CommandWrapperSQLite.
            CommandWrapperSQLite _commandWrapper = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand cmd = _commandWrapper.Cmd1;
            // With ReuseCommand true, Cmd1 must already hold this same statement from an earlier
            // call, because values below are bound by position only.
            if (!ReuseCommand)
            {
                if (_commandWrapper.Cmd1 == null)
                {
                    _commandWrapper.Cmd1 = _commandWrapper.Connection.CreateCommand();
                }
                else
                {
                    // Any previous command is disposed before a new one is created on the same
                    // connection.
                    _commandWrapper.Cmd1.Dispose();
                    _commandWrapper.Cmd1 = _commandWrapper.Connection.CreateCommand();
                }
                cmd = _commandWrapper.Cmd1;
                cmd.Parameters.Clear();

                //Important! Includes the RowID.
                string sql = "INSERT OR REPLACE INTO fieldworkorderfieldworks (fieldworkorderfieldworkid,fieldworkorderid,notes,description,fieldworktype,deleted) " +
                    " VALUES (@fieldworkorderfieldworkid,@fieldworkorderid,@notes,@description,@fieldworktype,@deleted);";
                // INSERT OR REPLACE overwrites a row that has the same key, so applying the same
                // row twice leaves one row.
                cmd.CommandText = sql;
                SQLiteParameter param1 = cmd.CreateParameter();
                SQLiteParameter param2 = cmd.CreateParameter();
               SQLiteParameter param3 = cmd.CreateParameter(); SQLiteParameter param4 = cmd.CreateParameter(); SQLiteParameter param5 = cmd.CreateParameter(); SQLiteParameter param6 = cmd.CreateParameter();
                param1.ParameterName = "@fieldworkorderfieldworkid"; ;param2.ParameterName = "@fieldworkorderid"; param3.ParameterName = "@notes";
                param4.ParameterName = "@description"; param5.ParameterName = "@fieldworktype"; param6.ParameterName = "@deleted";

                cmd.Parameters.Add(param1);cmd.Parameters.Add(param2);         cmd.Parameters.Add(param3);
                 cmd.Parameters.Add(param4);cmd.Parameters.Add(param5); cmd.Parameters.Add(param6);
            }


            // Indexes 0 to 5 must match the order in which the parameters were added above.
            cmd.Parameters[0].Value = FieldWorkOrderFieldWorkID;        cmd.Parameters[1].Value = FieldWorkOrderID;
            // Deleted is stored as 0 or 1.
            cmd.Parameters[2].Value = Notes;        cmd.Parameters[3].Value = Description;   cmd.Parameters[4].Value = FieldWorkType;     long intdeleted = Deleted ? 1 : 0;
                    cmd.Parameters[5].Value = intdeleted;

            cmd.ExecuteNonQuery();

        }
        /// <summary>
        /// Compares by table name using StringLogicalComparer; two rows of the same table compare
        /// as equal.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }
}
