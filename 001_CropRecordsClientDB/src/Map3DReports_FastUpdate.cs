/*
 * A plain data holder for one map3dreports row that writes itself during bulk updates. FastInsert2
 * builds, or keeps, an INSERT OR REPLACE command on the wrapper's connection. It fills six
 * positional parameters from the public fields and executes. CompareTo orders instances by table
 * name, so rows of one table sort together.
 */
using System;
using System.Data.Common;
using System.Data.SQLite;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models; 

namespace CropRecordsClientDB
{
    public class Map3DReports_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        public Guid Map3DReportID = Guid.Empty;
        public string TableName { get; set; } = "map3dreports";
        public Guid UniqueRowID { get { return Map3DReportID; } }
        public Guid FarmContactID = Guid.Empty;
        public string Description = "";
        /// <summary>
        /// Defaults to 0, unlike Map3DReport, which starts with the current UTC ticks.
        /// </summary>
        public long ReportDateTicks;
        public Guid FarmID = Guid.Empty;
        public bool Deleted;

        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // The cast throws InvalidCastException for any other wrapper type.
            CommandWrapperSQLite sqlcmd = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand cmd = sqlcmd.Cmd1;
            // When ReuseCommand is true, Cmd1 must already hold this table's six-parameter
            // statement from an earlier call with false. Only values are set below, by index.
            if (!ReuseCommand)
            { 
                if (sqlcmd.Cmd1 == null)
                {
                    sqlcmd.Cmd1 = sqlcmd.Connection.CreateCommand();
                }
                else
                {
                    // An existing command is disposed and replaced, so this call never adds
                    // parameters to a statement prepared for another table.
                    sqlcmd.Cmd1.Dispose();
                    sqlcmd.Cmd1 = sqlcmd.Connection.CreateCommand();
                }

                cmd = sqlcmd.Cmd1;
                cmd.Parameters.Clear();
                // A row with the same id is replaced rather than rejected, so one report can be
                // applied more than once.
                string sql = @"INSERT OR REPLACE INTO map3dreports (map3dreportid,description,farmid,farmcontactid,reportdateticks,deleted) " +
                    "VALUES (@map3dreportid,@description,@farmid,@farmcontactid,@reportdateticks,@deleted);";
                cmd.CommandText = sql;

                var map3dreportidParam = cmd.CreateParameter();
                var descriptionParam = cmd.CreateParameter();
                var farmidParam = cmd.CreateParameter();
                var farmcontactidParam = cmd.CreateParameter();
                var reportdateticksParam = cmd.CreateParameter();
                var deletedParam = cmd.CreateParameter();

                map3dreportidParam.ParameterName = "@map3dreportid";
                descriptionParam.ParameterName = "@description";
                farmidParam.ParameterName = "@farmid";
                farmcontactidParam.ParameterName = "@farmcontactid";
                reportdateticksParam.ParameterName = "@reportdateticks";
                deletedParam.ParameterName = "@deleted";

                cmd.Parameters.Add(map3dreportidParam);
                cmd.Parameters.Add(descriptionParam);
                cmd.Parameters.Add(farmidParam);
                cmd.Parameters.Add(farmcontactidParam);
                cmd.Parameters.Add(reportdateticksParam);
                cmd.Parameters.Add(deletedParam);
            }
            
            // Indexes 0 to 5 match the order the parameters were added: id, description, farm,
            // contact, ticks, deleted.
            cmd.Parameters[0].Value = this.Map3DReportID;
            cmd.Parameters[1].Value = this.Description;
            cmd.Parameters[2].Value = this.FarmID;
            cmd.Parameters[3].Value = this.FarmContactID;
            cmd.Parameters[4].Value = this.ReportDateTicks;
            // Deleted true is stored as 1 and false as 0.
            long deltmp = this.Deleted ? 1 : 0; 
            cmd.Parameters[5].Value = deltmp;

            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Only TableName is compared, so all instances of this class compare equal to each other.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }
    }
}
