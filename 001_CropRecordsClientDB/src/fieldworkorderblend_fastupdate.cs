/*
 * Holds one fieldworkorderblends row as plain fields and writes it with a SQLite INSERT OR REPLACE
 * through a shared command wrapper, used for bulk applying received changes. A call with
 * ReuseCommand false builds the command and its nine parameters on the wrapper's Cmd1. Later calls
 * with ReuseCommand true only rebind the values and execute. CompareTo orders instances by table
 * name.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class FieldWorkOrderBlend_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        public Guid FieldWorkOrderBlendID;
        public Guid FieldWorkOrderID;
        public Guid BlendID;
        public double Rate;
        public string RateUnit;
        public double TotalQuantityOfProduct;
        public string TotalQuantityUnit;
        public Int64 SortOrder;
        public bool Deleted;
        private string _TableName;

        /// <summary>
        /// Exposes the row id as the key the fast-update interface uses.
        /// </summary>
        public Guid UniqueRowID => FieldWorkOrderBlendID;

        public string TableName
        {
            get
            {
                return _TableName;
            }

            set
            {
                _TableName = value;
            }
        }

        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // The cast ties this method to the SQLite wrapper; any other ICommandWrapper throws
            // InvalidCastException.
            var abstractCommand = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand cmd = abstractCommand.Cmd1;
            // With ReuseCommand true, Cmd1 must already hold this statement and its parameters
            // from an earlier call, since the code below binds values by position without building
            // the parameters.
            if (!ReuseCommand)
            {
                if (abstractCommand.Cmd1 is null)
                {
                    abstractCommand.Cmd1 = abstractCommand.Connection.CreateCommand();
                }
                else
                {
                    // The previous command, which may hold another table's statement, is disposed
                    // and replaced by a new one on the same connection.
                    abstractCommand.Cmd1.Dispose();
                    abstractCommand.Cmd1 = abstractCommand.Connection.CreateCommand();
                }
                cmd = abstractCommand.Cmd1;

                cmd.Parameters.Clear();
                // With INSERT OR REPLACE, a row that conflicts on a unique key is replaced instead
                // of failing the statement, so the same row can be applied more than once.
                var commandText = "INSERT OR REPLACE INTO fieldworkorderblends (fieldworkorderblendid,fieldworkorderid,blendid,rate,rateunit,totalquantityofproduct,totalquantityunit,sortorder,deleted) VALUES (@fieldworkorderblendid,@fieldworkorderid,@blendid,@rate,@rateunit,@totalquantityofproduct,@totalquantityunit,@sortorder,@deleted);";
                cmd.CommandText = commandText;
                var fieldworkorderblendid = cmd.CreateParameter();
                var fieldworkorderid = cmd.CreateParameter();
                var blendid = cmd.CreateParameter();
                var rate = cmd.CreateParameter();
                var rateunit = cmd.CreateParameter();
                var totalquantityofproduct = cmd.CreateParameter();
                var totalquantityunit = cmd.CreateParameter();
                var sortorder = cmd.CreateParameter();
                var deleted = cmd.CreateParameter();

                fieldworkorderblendid.ParameterName = @"@fieldworkorderblendid";
                fieldworkorderid.ParameterName = @"@fieldworkorderid";
                blendid.ParameterName = @"@blendid";
                rate.ParameterName = @"@rate";
                rateunit.ParameterName = @"@rateunit";
                totalquantityofproduct.ParameterName = @"@totalquantityofproduct";
                totalquantityunit.ParameterName = @"@totalquantityunit";
                sortorder.ParameterName = @"@sortorder";
                deleted.ParameterName = @"@deleted";
                // The Add order fixes the positions 0 to 8 that the value assignments below rely
                // on; reordering one without the other writes values into the wrong columns.
                cmd.Parameters.Add(fieldworkorderblendid);

                cmd.Parameters.Add(fieldworkorderid);

                cmd.Parameters.Add(blendid);

                cmd.Parameters.Add(rate);

                cmd.Parameters.Add(rateunit);

                cmd.Parameters.Add(totalquantityofproduct);

                cmd.Parameters.Add(totalquantityunit);

                cmd.Parameters.Add(sortorder);

                cmd.Parameters.Add(deleted);
            }
            cmd.Parameters[0].Value = FieldWorkOrderBlendID;
            cmd.Parameters[1].Value = FieldWorkOrderID;
            cmd.Parameters[2].Value = BlendID;
            cmd.Parameters[3].Value = Rate;
            cmd.Parameters[4].Value = RateUnit;
            cmd.Parameters[5].Value = TotalQuantityOfProduct;
            cmd.Parameters[6].Value = TotalQuantityUnit;
            cmd.Parameters[7].Value = SortOrder;
            // Deleted is stored as 1 or 0 to match the integer column that Load reads.
            Int64 TempDeleted;
            if (Deleted)
            {
                TempDeleted = 1;
            }
            else
            {
                TempDeleted = 0;
            }
            cmd.Parameters[8].Value = TempDeleted;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Compares table names with StringLogicalComparer, so a sorted list of fast updates is
        /// grouped by table.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }

        public FieldWorkOrderBlend_FastUpdate()
        {
            FieldWorkOrderBlendID = Guid.Empty;
            FieldWorkOrderID = Guid.Empty;
            BlendID = Guid.Empty;
            RateUnit = "";
            TotalQuantityUnit = "";
            // Uses the same tick-based default sort key as FieldWorkOrderBlend for instances whose
            // SortOrder is never set.
            SortOrder = DateTime.Now.ToUniversalTime().Ticks;
            _TableName = "fieldworkorderblends";
        }
    }
}
