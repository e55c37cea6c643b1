/*
 * Holds one priority row received during sync and writes it straight to fieldworkorderpriorities
 * through a shared command wrapper. It has no revision or change-event step like
 * FieldWorkOrderPriority's. FastInsert2 either builds a fresh INSERT OR REPLACE command on the
 * wrapper's connection or reuses the one an earlier call left in Cmd1. It then binds this row's
 * values and executes. Instances compare by table name only.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Enums;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using System;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class FieldWorkOrderPriority_FastUpdate : IBaseRow_FastUpdate
    {
        public Guid FieldWorkOrderID = Guid.Empty;
        public int Priority;
        public string PriorityDescription = "";
        public long SortOrder;
        public bool Deleted;

        public string TableName { get; set; } = "fieldworkorderpriorities";
        public Guid UniqueRowID { get { return FieldWorkOrderID; } }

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
                    // An existing command is disposed before it is replaced, so a rebuilt command
                    // starts with no leftover parameters.
                    CommandWrapper.Cmd1.Dispose();
                    CommandWrapper.Cmd1 = CommandWrapper.Connection.CreateCommand();
                }

                cmd1 = CommandWrapper.Cmd1;

                // clear the parameter list
                cmd1.Parameters.Clear();

                // set up fieldworkorderpriorities insert command
                string zsql = "INSERT OR REPLACE INTO fieldworkorderpriorities (fieldworkorderid,priority,prioritydescription,sortorder,deleted) " +
                    "VALUES (@fieldworkorderid,@priority,@prioritydescription,@sortorder,@deleted);";
                // INSERT OR REPLACE lets one statement serve both new and existing rows: a row
                // clashing on a unique key is deleted and this one is inserted.
                cmd1.CommandText = zsql;

                SQLiteParameter par1 = cmd1.CreateParameter();
                SQLiteParameter par2 = cmd1.CreateParameter();
                SQLiteParameter par3 = cmd1.CreateParameter();
                SQLiteParameter par4 = cmd1.CreateParameter();
                SQLiteParameter par5 = cmd1.CreateParameter();

                par1.ParameterName = "@fieldworkorderid";
                par2.ParameterName = "@priority";
                par3.ParameterName = "@prioritydescription";
                par4.ParameterName = "@sortorder";
                par5.ParameterName = "@deleted";

                cmd1.Parameters.Add(par1);
                cmd1.Parameters.Add(par2);
                cmd1.Parameters.Add(par3);
                cmd1.Parameters.Add(par4);
                cmd1.Parameters.Add(par5);
            }

            // Indexes 0 to 4 follow the order par1 to par5 were added, so reordering either list
            // binds values to the wrong columns.
            cmd1.Parameters[0].Value = FieldWorkOrderID;
            cmd1.Parameters[1].Value = Priority;
            cmd1.Parameters[2].Value = PriorityDescription;
            cmd1.Parameters[3].Value = SortOrder;
            // Deleted is stored as 1 or 0, matching what FieldWorkOrderPriority reads back.
            long ldeleted = Deleted ? 1 : 0;
            cmd1.Parameters[4].Value = ldeleted;

            cmd1.ExecuteNonQuery();
        }

        /// <summary>
        /// Orders by TableName alone, so all rows of one table compare equal and sorting groups
        /// them together.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }
    }


}
