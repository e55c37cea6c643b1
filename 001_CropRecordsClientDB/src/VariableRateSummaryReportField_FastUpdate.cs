/*
 * Holds one variableratesummaryreportfields row as plain fields for batched writes. FastInsert2
 * writes the row with INSERT OR REPLACE through the command held by a SQLite command wrapper. It
 * can reuse that command across calls. CompareTo orders rows by table name only.
 */
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using NLog;
using System;

namespace CropRecordsClientDB
{
    public class VariableRateSummaryReportField_FastUpdate : IBaseRow_FastUpdate
    {
        public string TableName { get; set; } = "variableratesummaryreportfields";
        /// <summary>
        /// Identifies the row by its own ID.
        /// </summary>
        public Guid UniqueRowID { get { return VariableRateSummaryReportFieldID; } }
        public Guid VariableRateSummaryReportFieldID = Guid.Empty;
        public Guid VariableRateSummaryReportID = Guid.Empty;
        public Guid FieldID = Guid.Empty;
        public Boolean Deleted = false;
        /// <summary>
        /// With ReuseCommand false a fresh command is built with its SQL and four parameters; with
        /// it true, Cmd1 must already hold this same statement, because values are set by parameter
        /// index.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, Boolean ReuseCommand)
        {
            // The cast throws InvalidCastException if the wrapper is not a CommandWrapperSQLite.
            CommandWrapperSQLite commandWrapper2 = (CommandWrapperSQLite)commandWrapper;
            System.Data.SQLite.SQLiteCommand Cmd = commandWrapper2.Cmd1;
            if (!ReuseCommand)
            {
                if (commandWrapper2.Cmd1 == null)
                {
                    commandWrapper2.Cmd1 = commandWrapper2.Connection.CreateCommand();
                }
                else
                {
                    // The old command is disposed before being replaced on the wrapper.
                    commandWrapper2.Cmd1.Dispose();
                    commandWrapper2.Cmd1 = commandWrapper2.Connection.CreateCommand();
                }
                Cmd = commandWrapper2.Cmd1;
                Cmd.Parameters.Clear();

                // INSERT OR REPLACE overwrites a row with the same primary key, so applying the
                // same revision twice leaves one row.
                string sqlite = "INSERT OR REPLACE INTO variableratesummaryreportfields (variableratesummaryreportfieldid,deleted,fieldid,variableratesummaryreportid) VALUES (@variableratesummaryreportfieldid,@deleted,@fieldid,@variableratesummaryreportid);";
                Cmd.CommandText = sqlite;
                var p1 = Cmd.CreateParameter();
                var p2 = Cmd.CreateParameter();
                var p3 = Cmd.CreateParameter();
                var p4 = Cmd.CreateParameter();
                p1.ParameterName = "@variableratesummaryreportfieldid";
                p2.ParameterName = "@deleted";
                p3.ParameterName = "@fieldid";
                p4.ParameterName = "@variableratesummaryreportid";
                Cmd.Parameters.Add(p1);
                Cmd.Parameters.Add(p2);
                Cmd.Parameters.Add(p3);
                Cmd.Parameters.Add(p4);
            }
            // Indexes 0 to 3 must match the p1 to p4 order: row ID, deleted, field ID, report ID.
            Cmd.Parameters[0].Value = VariableRateSummaryReportFieldID;
			// Bool to 0 or 1 for the INTEGER deleted column.
			Int64 deleted = ((Deleted==false)? 0 : 1);
			Cmd.Parameters[1].Value = deleted;
			Cmd.Parameters[2].Value = FieldID;
			Cmd.Parameters[3].Value = VariableRateSummaryReportID;


            Cmd.ExecuteNonQuery();
        }
        /// <summary>
        /// Only table names are compared, so two rows of this table compare equal whatever their
        /// IDs.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return (StringLogicalComparer.Compare(TableName, baserow2.TableName));
        }
    }
} 
