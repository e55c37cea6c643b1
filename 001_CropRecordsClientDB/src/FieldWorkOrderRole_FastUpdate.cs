/*
 * Holds one role row for a bulk sync write and stores it in fieldworkorderroles with INSERT OR
 * REPLACE through a shared command wrapper. It has no revision or change-event step. Unless told
 * to reuse it, FastInsert2 builds and parameterizes Cmd1 on the wrapper's connection. It then
 * binds this row's five values by position and executes. Rows compare by table name only.
 */
using System;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    public class FieldWorkOrderRole_FastUpdate : IBaseRow_FastUpdate
    {
        public Guid FieldWorkOrderRoleID = Guid.Empty;
        public Guid FieldWorkOrderID = Guid.Empty;
        public Guid FarmContactID = Guid.Empty;
        public string Role = "";
        public bool Deleted;

        public string TableName { get; set; } = "fieldworkorderroles";
        public Guid UniqueRowID { get { return FieldWorkOrderRoleID; } }
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite CommandWrapper = (CommandWrapperSQLite)commandWrapper;

            var cmd1 = CommandWrapper.Cmd1;
            // Passing true requires Cmd1 to have been prepared for this table by an earlier call,
            // because the values below are bound by position.
            if (ReuseCommand == false)
            {
                if (CommandWrapper.Cmd1 == null)
                    CommandWrapper.Cmd1 = CommandWrapper.Connection.CreateCommand();
                else
                {
                    // The old command is disposed before a new one is created on the same
                    // connection.
                    CommandWrapper.Cmd1.Dispose();
                    CommandWrapper.Cmd1 = CommandWrapper.Connection.CreateCommand();
                }

                cmd1 = CommandWrapper.Cmd1;

                // clear the parameter list
                cmd1.Parameters.Clear();

                // set up fieldworkorderroles insert command
                string zsql = "INSERT OR REPLACE INTO fieldworkorderroles (fieldworkorderroleid,fieldworkorderid,farmcontactid,role,deleted) " +
                    "VALUES (@fieldworkorderroleid,@fieldworkorderid,@farmcontactid,@role,@deleted);";
                // A row with a clashing unique key is replaced, so resending a role overwrites the
                // stored one.
                cmd1.CommandText = zsql;

                SQLiteParameter par1 = cmd1.CreateParameter();
                SQLiteParameter par2 = cmd1.CreateParameter();
                SQLiteParameter par3 = cmd1.CreateParameter();
                SQLiteParameter par4 = cmd1.CreateParameter();
                SQLiteParameter par5 = cmd1.CreateParameter();

                par1.ParameterName = "@fieldworkorderroleid";
                par2.ParameterName = "@fieldworkorderid";
                par3.ParameterName = "@farmcontactid";
                par4.ParameterName = "@role";
                par5.ParameterName = "@deleted";

                cmd1.Parameters.Add(par1);
                cmd1.Parameters.Add(par2);
                cmd1.Parameters.Add(par3);
                cmd1.Parameters.Add(par4);
                cmd1.Parameters.Add(par5);
            }

            // Positions 0 to 4 follow the order par1 to par5 were added, so both lists must change
            // together.
            cmd1.Parameters[0].Value = FieldWorkOrderRoleID;
            cmd1.Parameters[1].Value = FieldWorkOrderID;
            cmd1.Parameters[2].Value = FarmContactID;
            cmd1.Parameters[3].Value = Role;
            // Deleted is written as 1 or 0, the same as the other role writes.
            long ldeleted = Deleted ? 1 : 0;
            cmd1.Parameters[4].Value = ldeleted;

            cmd1.ExecuteNonQuery();
        }

        /// <summary>
        /// Only TableName is compared, so sorting groups role rows together and rows within one
        /// table tie.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }
    }


}
