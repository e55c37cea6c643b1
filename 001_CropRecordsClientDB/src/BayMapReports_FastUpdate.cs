/*
 * Holds one bay map report's values for a batched write into baymapreports through a shared
 * command wrapper. FastInsert2 either prepares a parameterized INSERT OR REPLACE on the wrapper's
 * Cmd1 or reuses the one already there. It then binds this row's values and runs the command.
 * CompareTo orders instances by table name, so sorted lists keep rows of the same table together.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System;

namespace CropRecordsClientDB
{
    public class BayMapReports_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        private Guid _UniqueRowID = Guid.NewGuid(); 
        /// <summary>
        /// Keyed by the report ID, not by _UniqueRowID.
        /// </summary>
        public Guid UniqueRowID { get { return BayMapReportID; } }
        public Guid BayMapReportID = Guid.Empty;
        public Guid FarmContactID = Guid.Empty; 
        public string Description = "";
        public Guid FarmID = Guid.Empty; 
        public long ReportDateTicks;
        public bool Deleted;

        private string _TableName = "baymapreports";
        public string TableName { get { return _TableName; } set { _TableName = value; } }

        /// <summary>
        /// Throws InvalidCastException if the wrapper is not a CommandWrapperSQLite. With
        /// ReuseCommand true, Cmd1 must already hold the six parameters in the order added below,
        /// since values are set by position.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite cmdw = (CommandWrapperSQLite)commandWrapper;
            System.Data.SQLite.SQLiteCommand cmd = cmdw.Cmd1;
            if (!ReuseCommand)
            {
                if (cmdw.Cmd1 == null)
                { cmdw.Cmd1 = cmdw.Connection.CreateCommand(); }
                else
                {
                    // The previous command is disposed before a fresh one replaces it.
                    cmdw.Cmd1.Dispose();
                    cmdw.Cmd1 = cmdw.Connection.CreateCommand();
                }
                
                cmd = cmdw.Cmd1;
                cmd.Parameters.Clear();
                
                // OR REPLACE makes SQLite overwrite a row that clashes on a unique constraint
                // instead of failing, so the same statement can both add and change reports.
                string query = "INSERT OR REPLACE INTO baymapreports (baymapreportid,description,farmid,farmcontactid,reportdateticks,deleted) ";
                query += "VALUES (@baymapreportid,@description,@farmid,@farmcontactid,@reportdateticks,@deleted);";
                cmd.CommandText = query;

                System.Data.SQLite.SQLiteParameter param_BayMapReportID = cmd.CreateParameter();
                System.Data.SQLite.SQLiteParameter param_Description = cmd.CreateParameter();
                System.Data.SQLite.SQLiteParameter param_FarmID = cmd.CreateParameter();
                System.Data.SQLite.SQLiteParameter param_FarmContactID = cmd.CreateParameter();
                System.Data.SQLite.SQLiteParameter param_ReportDateTicks = cmd.CreateParameter();
                System.Data.SQLite.SQLiteParameter param_Deleted = cmd.CreateParameter();
                 
                param_BayMapReportID.ParameterName = "@baymapreportid";
                param_Description.ParameterName = "@description";
                param_FarmID.ParameterName = "@farmid";
                param_FarmContactID.ParameterName = "@farmcontactid";
                param_ReportDateTicks.ParameterName = "@reportdateticks";
                param_Deleted.ParameterName = "@deleted";
                cmd.Parameters.Add(param_BayMapReportID);
                cmd.Parameters.Add(param_Description);
                cmd.Parameters.Add(param_FarmID);
                cmd.Parameters.Add(param_FarmContactID);
                cmd.Parameters.Add(param_ReportDateTicks);
                cmd.Parameters.Add(param_Deleted);
            }
            // Indexes 0 to 5 match the order the parameters were added: ID, description, farm,
            // contact, ticks, deleted.
            cmd.Parameters[0].Value = this.BayMapReportID;
            cmd.Parameters[1].Value = this.Description;
            cmd.Parameters[2].Value = this.FarmID;
            cmd.Parameters[3].Value = this.FarmContactID;
            cmd.Parameters[4].Value = this.ReportDateTicks;
            // Stored as 0 or 1, like the other writers of this table.
            long deleted = (this.Deleted == false) ? 0 : 1;
            cmd.Parameters[5].Value = deleted;
            cmd.ExecuteNonQuery();
        }
        /// <summary>
        /// Compares table names with StringLogicalComparer, so two bay map rows compare equal
        /// unless TableName was changed on one of them.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }
    }
}
