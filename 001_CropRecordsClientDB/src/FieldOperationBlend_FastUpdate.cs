/*
 * Holds one fieldoperationblends row as plain fields for batched writes during sync and writes it
 * with SQLite INSERT OR REPLACE through a command kept on a CommandWrapperSQLite. The first call
 * for a batch passes ReuseCommand false, which builds the command and its eight parameters. Later
 * calls pass true and only rebind values and execute. CompareTo orders instances by table name, so
 * sorting a mixed list places rows of the same table next to each other.
 */
using System;
using System.Data.SQLite;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public class FieldOperationBlend_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        public Guid FieldOperationBlendID;
        public Guid FieldOperationID;
        public Guid BlendID;
        public Guid FieldWorkOrderBlendID;
        public double Rate;
        public string RateUnit;
        public long SortOrder;
        public bool Deleted;

        public Guid UniqueRowID
        {
            get
            {
                return FieldOperationBlendID;
            }
        }

        /// <summary>
        /// Fixed to fieldoperationblends; CompareTo and the fast revision built by the factory both
        /// use this name.
        /// </summary>
        public string TableName
        {
            get;
            set;
        } = "fieldoperationblends";

        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // Throws InvalidCastException if the wrapper is not the SQLite one.
            CommandWrapperSQLite commandWrapperSQLite = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand cmd = commandWrapperSQLite.Cmd1;

            // With ReuseCommand true, the existing Cmd1 is used as it is, so an earlier call with
            // false must already have loaded this statement and parameter list.
            if (ReuseCommand == false)
            {
                if (commandWrapperSQLite.Cmd1 == null)
                {
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }
                else
                {
                    // The previous command is disposed before being replaced, since it may hold
                    // another statement and parameter list.
                    commandWrapperSQLite.Cmd1.Dispose();
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }

                cmd = commandWrapperSQLite.Cmd1;
                cmd.Parameters.Clear();

                // row
                string sql = "INSERT OR REPLACE INTO fieldoperationblends (fieldoperationblendid,fieldoperationid,blendid,fieldworkorderblendid,rate,rateunit,sortorder,deleted) " +
                                    "VALUES (@fieldoperationblendid,@fieldoperationid,@blendid,@fieldworkorderblendid,@rate,@rateunit,@sortorder,@deleted);";

                // With INSERT OR REPLACE, a row that conflicts on a unique key is deleted before
                // the new values are written, so writing the same row twice leaves one row.
                cmd.CommandText = sql;

                SQLiteParameter p1 = cmd.CreateParameter();
                SQLiteParameter p2 = cmd.CreateParameter();
                SQLiteParameter p3 = cmd.CreateParameter();
                SQLiteParameter p4 = cmd.CreateParameter();
                SQLiteParameter p5 = cmd.CreateParameter();
                SQLiteParameter p6 = cmd.CreateParameter();
                SQLiteParameter p7 = cmd.CreateParameter();
                SQLiteParameter p8 = cmd.CreateParameter();

                p1.ParameterName = "@fieldoperationblendid";
                p2.ParameterName = "@fieldoperationid";
                p3.ParameterName = "@blendid";
                p4.ParameterName = "@fieldworkorderblendid";
                p5.ParameterName = "@rate";
                p6.ParameterName = "@rateunit";
                p7.ParameterName = "@sortorder";
                p8.ParameterName = "@deleted";

                // The order of these adds matters because values below are assigned by index:
                // index 0 is the key and index 7 is deleted.
                cmd.Parameters.Add(p1);
                cmd.Parameters.Add(p2);
                cmd.Parameters.Add(p3);
                cmd.Parameters.Add(p4);
                cmd.Parameters.Add(p5);
                cmd.Parameters.Add(p6);
                cmd.Parameters.Add(p7);
                cmd.Parameters.Add(p8);
            }            

            cmd.Parameters[0].Value = FieldOperationBlendID;
            cmd.Parameters[1].Value = FieldOperationID;
            cmd.Parameters[2].Value = BlendID;
            cmd.Parameters[3].Value = FieldWorkOrderBlendID;
            cmd.Parameters[4].Value = Rate;
            cmd.Parameters[5].Value = RateUnit;
            cmd.Parameters[6].Value = SortOrder;
            // Deleted is written as 0 or 1, the same form FieldOperationBlend uses.
            long convertedToLong = Deleted == false ? 0 : 1;
            cmd.Parameters[7].Value = convertedToLong;

            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Compares table names only, using a logical string comparison, so rows of the same table
        /// compare equal.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }
    }
}
