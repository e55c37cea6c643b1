/*
 * A lightweight row for batched sync writes. It holds the companycrophealths column values as
 * plain fields and writes them with one INSERT OR REPLACE through a command cached on the caller's
 * CommandWrapperSQLite. A run of rows for the same table can therefore share one command, with
 * only the parameter values changing. CompareTo orders rows by table name only.
 */
using CropRecordsCore;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System;

namespace CropRecordsClientDB
{
    public class CompanyCropHealth_FastUpdate : CropRecordsPCL.Models.IBaseRow_FastUpdate, IComparable<CropRecordsPCL.Models.IBaseRow_FastUpdate>
    {
        public Guid UniqueRowID { get { return CompanyCropHealthID; } }
        public Guid CompanyCropHealthID = Guid.Empty;
        public Guid CompanyID = Guid.Empty;
        public string CropHealthName = "";
        public Int64 SortOrder = DateTime.UtcNow.Ticks;
        public bool Deleted = false;
        private string _TableName = "companycrophealths";
        public string TableName { get { return _TableName; } set { _TableName = value; } }

        /// <summary>
        /// The wrapper must be a CommandWrapperSQLite, or the cast throws. With ReuseCommand true,
        /// Cmd1 must already hold this statement with its five parameters. If Cmd1 is null, setting
        /// the parameters throws.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite cw = (CommandWrapperSQLite)commandWrapper;
            var cmd = cw.Cmd1;
            if (ReuseCommand == false)
            {
                // Any previous Cmd1 is disposed before a fresh command replaces it on the shared
                // wrapper.
                if (cw.Cmd1 == null) { cw.Cmd1 = cw.Connection.CreateCommand(); } else { cw.Cmd1.Dispose(); cw.Cmd1 = cw.Connection.CreateCommand(); }
                cmd = cw.Cmd1;
                cmd.Parameters.Clear();
                // SQLite's INSERT OR REPLACE removes a row that conflicts on a unique constraint
                // and then inserts this one. If companycrophealthid is unique, one statement
                // therefore covers both new and existing rows.
                string sql = @"INSERT OR REPLACE INTO companycrophealths (companycrophealthid,deleted,companyid,crophealthname,sortorder) VALUES (@companycrophealthid,@deleted,@companyid,@crophealthname,@sortorder);";
                cmd.CommandText = sql;
                var param1 = cmd.CreateParameter();
                var param2 = cmd.CreateParameter();
                var param3 = cmd.CreateParameter();
                var param4 = cmd.CreateParameter();
                var param5 = cmd.CreateParameter();
                param1.ParameterName = "@companycrophealthid";
                param2.ParameterName = "@deleted";
                param3.ParameterName = "@companyid";
                param4.ParameterName = "@crophealthname";
                param5.ParameterName = "@sortorder";
                cmd.Parameters.Add(param1);
                cmd.Parameters.Add(param2);
                cmd.Parameters.Add(param3);
                cmd.Parameters.Add(param4);
                cmd.Parameters.Add(param5);
            }
            // Parameters are set by index, so these positions must match the Add order above: 0
            // id, 1 deleted, 2 companyid, 3 crophealthname, 4 sortorder.
            cmd.Parameters[0].Value = CompanyCropHealthID;
            Int64 i = Deleted == false ? 0 : 1;
            cmd.Parameters[1].Value = i;
            cmd.Parameters[2].Value = CompanyID;
            cmd.Parameters[3].Value = CropHealthName;
            cmd.Parameters[4].Value = SortOrder;

            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Only the table name is compared. Rows of the same table compare as 0, so a sort places
        /// them together but leaves their order among themselves undefined.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }
}
