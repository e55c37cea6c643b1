/*
 * Holds one crop health row that arrives during sync and writes it straight to SQLite with INSERT
 * OR REPLACE, so the same object covers both new and changed rows. The caller supplies the open
 * connection or command wrapper. No lock is taken here, and no revision or change event is
 * produced. CompareTo lets a list of such updates be sorted by table name before they run.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System;
using System.Data.Common;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class CropHealth_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        /// <summary>
        /// INSERT OR REPLACE replaces any existing row that has the same crophealthid primary key,
        /// so no existence check is needed first.
        /// </summary>
        private const string sqlInsert = "INSERT OR REPLACE INTO crophealths (crophealthid,deleted,crophealthname,sortorder) VALUES (@crophealthid,@deleted,@crophealthname,@sortorder);";

        public Boolean Deleted = false;
        public Guid UniqueRowID { get { return CropHealthID; } }

        private string _TableName = "crophealths";
        public string TableName { get { return _TableName; } set { _TableName = value; } }

        /// <summary>
        /// Runs on the caller's connection, which must already be open; this method neither opens
        /// nor closes it.
        /// </summary>
        public void FastInsert(SQLiteConnection connection)
        {
            using (SQLiteCommand cmd = new SQLiteCommand(sqlInsert, connection))
            {
                cmd.Parameters.AddWithValue("@crophealthname", this.CropHealthName);
                cmd.Parameters.AddWithValue("@crophealthid", this.CropHealthID);
                Int64 del = (Deleted == true ? 1 : 0);
                cmd.Parameters.AddWithValue("@deleted", del);
                cmd.Parameters.AddWithValue("@sortorder", this.SortOrder);
                var res = cmd.ExecuteNonQuery();
            }
        }

        public void FastInsert2(ICommandWrapper commandWrapper, Boolean ReuseCommand)
        {
            var cw = ((CommandWrapperSQLite)(commandWrapper));
            var cmd = cw.Cmd1;

            //DO NOT REUSE THIS COMMAND OBJECT WHEN YOU ARE IN A LOOP BUT MODIFY YOU PROPERTIES PER INSERT

            if (!ReuseCommand)
            {
                // When ReuseCommand is false, a fresh command is built and any earlier Cmd1 is
                // disposed first. When ReuseCommand is true, Cmd1 must already hold this SQL and
                // the four parameters from an earlier call.
                if (cw.Cmd1 == null)
                {
                    cw.Cmd1 = cw.Connection.CreateCommand();
                }
                else
                {
                    cw.Cmd1.Dispose();
                    cw.Cmd1 = cw.Connection.CreateCommand();
                }
                cmd = cw.Cmd1;

                cmd.Parameters.Clear();

                cmd.CommandText = sqlInsert;
                var p1 = cmd.CreateParameter();
                var p2 = cmd.CreateParameter();
                var p3 = cmd.CreateParameter();
                var p4 = cmd.CreateParameter();
                p1.ParameterName = "@crophealthid";
                p2.ParameterName = "@deleted";
                p3.ParameterName = "@crophealthname";
                p4.ParameterName = "@sortorder";

                cmd.Parameters.Add(p1);
                cmd.Parameters.Add(p2);
                cmd.Parameters.Add(p3);
                cmd.Parameters.Add(p4);
            }

            // Values are set by position, so the order must match the parameters added above: ID,
            // deleted, name, sort order.
            cmd.Parameters[0].Value = this.CropHealthID;
            Int64 del = (Deleted == true ? 1 : 0);
            cmd.Parameters[1].Value = del;
            cmd.Parameters[2].Value = this.CropHealthName;
            cmd.Parameters[3].Value = this.SortOrder;
            var res = cmd.ExecuteNonQuery();
        }

        // Called to sort the CropHealth updates before executing
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            // Only the table name is compared, so all rows of one table rank equal and sorting
            // groups the updates by table.
            return StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }

        #region Vars
        // ROW VARIABLES -------------------------------------------------------------------
        public Guid CropHealthID = Guid.Empty;
        public String CropHealthName = "";
        public Int64 SortOrder = DateTime.UtcNow.Ticks;

        public DateTime DateCreated = DateTime.Now;
        #endregion
    }
}
