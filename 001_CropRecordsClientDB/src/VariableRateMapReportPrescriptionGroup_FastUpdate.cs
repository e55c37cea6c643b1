/*
 * Writes one prescription group row into SQLite as part of a batch of fast updates. The first call
 * must pass ReuseCommand=false so that a prepared INSERT OR REPLACE command with four positional
 * parameters is built on the shared connection and stored in the wrapper's Cmd1. Later rows can
 * pass true to reuse that command and only set its parameter values. CompareTo orders rows by
 * table name, so rows for the same table can be grouped together.
 */
using System;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public class VariableRateMapReportPrescriptionGroup_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        public bool Deleted = false;   /// 0 = false; 1 = true;
        public Guid VariableRateMapReportPrescriptionGroupID = Guid.Empty;
        public Guid VariableRateMapReportID = Guid.Empty;
        public String Filename = String.Empty;
        public string TableName { get; set; } = "variableratemapreportprescriptiongroups";

        /// <summary>
        /// By making this call to UniqueRowID, you can treat each class as a group by the interface that they are inheriting.
        /// </summary>
        public Guid UniqueRowID
        {
            get { return this.VariableRateMapReportPrescriptionGroupID; }
        }

        /// <summary>
        /// The command wrapper must be a CommandWrapperSQLite, or the cast throws. With
        /// ReuseCommand=true, Cmd1 must already hold the command built by an earlier call with
        /// false.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite cw = (CommandWrapperSQLite)commandWrapper;
            System.Data.SQLite.SQLiteCommand cmd = cw.Cmd1;
            long _Deleted;
            if (!ReuseCommand)
            {
                if (cw.Cmd1 == null)
                {
                    cw.Cmd1 = cw.Connection.CreateCommand();

                }
                else
                {
                    // Any command left by a previous batch is disposed before a new one is created
                    // on the same connection.
                    cw.Cmd1.Dispose();
                    cw.Cmd1 = cw.Connection.CreateCommand();
                }
                cmd = cw.Cmd1;
                cmd.Parameters.Clear();
                // INSERT OR REPLACE lets a row with an existing group ID overwrite the stored row
                // instead of failing on the primary key.
                String commandText = "INSERT OR REPLACE INTO variableratemapreportprescriptiongroups " +
                    "(variableratemapreportprescriptiongroupid,variableratemapreportid,filename,deleted) " +
                    "VALUES " +
                    "(@variableratemapreportprescriptiongroupid,@variableratemapreportid,@filename,@deleted);";
                cmd.CommandText = commandText;
                var paramVariableRateMapReportPrescriptionGroupId = cmd.CreateParameter();
                var paramVariableRateMapReportId = cmd.CreateParameter();
                var paramFilename = cmd.CreateParameter();
                var paramDeleted = cmd.CreateParameter();
                paramVariableRateMapReportPrescriptionGroupId.ParameterName = "@variableratemapreportprescriptiongroupid";
                paramVariableRateMapReportId.ParameterName = "@variableratemapreportid";
                paramFilename.ParameterName = "@filename";
                paramDeleted.ParameterName = "@deleted";
                // The parameters are added in this order because the value assignments below
                // address them by index 0 to 3.
                cmd.Parameters.Add(paramVariableRateMapReportPrescriptionGroupId);
                cmd.Parameters.Add(paramVariableRateMapReportId);
                cmd.Parameters.Add(paramFilename);
                cmd.Parameters.Add(paramDeleted);
            }
            cmd.Parameters[0].Value = VariableRateMapReportPrescriptionGroupID;
            cmd.Parameters[1].Value = VariableRateMapReportID;
            cmd.Parameters[2].Value = Filename;
            // The boolean is stored as an integer, 1 for deleted and 0 otherwise, to match the
            // table's INTEGER deleted column.
            _Deleted = ((Deleted == true) ? 1 : 0);
            cmd.Parameters[3].Value = _Deleted;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Compares by TableName alone, using the logical string comparer. Two rows for the same
        /// table compare equal whatever their IDs.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }
}
