/*
 * Holds one additive rate as plain fields and writes it with a single INSERT OR REPLACE through a
 * shared SQLite command. There is no existence check and no revision as in AdditiveRate.
 * FastInsert2 either builds the statement and its seven parameters on the wrapper's Cmd1 or reuses
 * what is already there. It then sets this row's values by position and executes. CompareTo looks
 * only at TableName, so sorting a list of fast updates keeps rows of one table next to each other.
 */
using CropRecordsPCL.Models;
using Microsoft.Extensions.Logging;
using System;
using System.Data.Common;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class AdditiveRate_FastUpdate : CropRecordsPCL.Models.IBaseRow_FastUpdate, IComparable<CropRecordsPCL.Models.IBaseRow_FastUpdate>
    {
        public Guid UniqueRowID { get { return AdditiveRateID; } }

        public Guid AdditiveRateID = Guid.Empty;
        public Guid AdditiveID = Guid.Empty;
        public double Rate = 0;
        /// <summary>
        /// Written to the herbiciderateunit column.
        /// </summary>
        public String RateUnit = "";
        public String Formulation = "";
        /// <summary>
        /// Written to the column named rate.
        /// </summary>
        public String Description = "";
        public bool Deleted = false;

        private String _TableName = "additiverates";
        public string TableName { get { return _TableName; } set { _TableName = value; } }




        /// <summary>
        /// commandWrapper must be a CommandWrapperSQLite, or the cast throws InvalidCastException.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            var commandWrapperSQLite = (CropRecordsClientDB.CommandWrapperSQLite)commandWrapper;
            var Cmd = commandWrapperSQLite.Cmd1;
            // With ReuseCommand false, any previous Cmd1 is disposed and replaced, and this
            // table's SQL and parameters are set up. With true, Cmd1 must already hold this same
            // INSERT from an earlier call, because the values below are assigned by index only.
            if (!ReuseCommand)
{
            if (commandWrapperSQLite.Cmd1 == null)
                commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
            else
            {
                commandWrapperSQLite.Cmd1.Dispose();
                commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
            }

            Cmd = commandWrapperSQLite.Cmd1;
            Cmd.Parameters.Clear();

                // INSERT OR REPLACE makes SQLite remove any existing row that conflicts on a
                // unique key before inserting, so one statement serves both new and changed rows.
                String InsertCommandText = "INSERT OR REPLACE INTO additiverates (additiverateid,additiveid,herbiciderate,herbiciderateunit,formulation,rate,deleted) VALUES (@additiverateid,@additiveid,@herbiciderate,@herbiciderateunit,@formulation,@rate,@deleted);";
                Cmd.CommandText = InsertCommandText;

                var paramid0 = Cmd.CreateParameter();
                var paramid1 = Cmd.CreateParameter();
                var paramid2 = Cmd.CreateParameter();
                var paramid3 = Cmd.CreateParameter();
                var paramid4 = Cmd.CreateParameter();

                var paramid5 = Cmd.CreateParameter();
                var paramid6 = Cmd.CreateParameter();

                paramid0.ParameterName = "@additiverateid";
                paramid1.ParameterName = "@additiveid";
                paramid2.ParameterName = "@herbiciderate";
                paramid3.ParameterName = "@herbiciderateunit";
                paramid4.ParameterName = "@formulation";

                paramid5.ParameterName = "@rate";
                paramid6.ParameterName = "@deleted";

                Cmd.Parameters.Add(paramid0);
                Cmd.Parameters.Add(paramid1);
                Cmd.Parameters.Add(paramid2);
                Cmd.Parameters.Add(paramid3);
                Cmd.Parameters.Add(paramid4);
                Cmd.Parameters.Add(paramid5);
                Cmd.Parameters.Add(paramid6);
            }

            // Each index must point at the parameter whose name matches the field. Indexes 0 to 6
            // follow the order paramid0 to paramid6 were added above.
            Cmd.Parameters[0].Value = AdditiveRateID;
            Cmd.Parameters[1].Value = AdditiveID;
            Cmd.Parameters[2].Value = Rate;
            Cmd.Parameters[3].Value = RateUnit;
            Cmd.Parameters[4].Value = Formulation;
            Cmd.Parameters[5].Value = Description;
            long deleted = Deleted ? 1 : 0;
            Cmd.Parameters[6].Value = deleted;

            Cmd.ExecuteNonQuery();


        }

        /// <summary>
        /// Only the two TableName strings affect the result, never the row keys or values.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }
    }
}
