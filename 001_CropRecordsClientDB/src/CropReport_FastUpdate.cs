/*
 * Holds the column values of one cropreports row as plain fields and writes them with a single
 * INSERT OR REPLACE through a command wrapper that the caller supplies, so many rows can share one
 * prepared command. With ReuseCommand false, FastInsert2 replaces the wrapper's Cmd1 with a new
 * command, sets the SQL text and adds ten parameters. With ReuseCommand true, it keeps that
 * command and only changes the parameter values. The first call on a wrapper therefore needs
 * ReuseCommand false. CompareTo orders rows by table name only.
 */
using System;
using System.Data.SQLite;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public class CropReport_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        
        public Guid CropReportID = Guid.Empty;
        public Guid FarmID = Guid.Empty;
        public Guid FarmContactID = Guid.Empty;
        public int CropYear = 0;
        public string Description = "";
        public string ReportDataVersion = ""; 
        public string ReportDataJSON = ""; 
        /// <summary>
        /// Defaults to the moment the object is built, in UTC, and is written as ticks.
        /// </summary>
        public DateTime ReportDate = System.DateTime.UtcNow;
        public string CropReportTitle = "";
        public bool Deleted = false;

        /// <summary>
        /// The row key that callers see through IBaseRow_FastUpdate.
        /// </summary>
        public Guid UniqueRowID { get
            {
                return CropReportID;
            } } 

        public string TableName { get; set; } = "cropreports";
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // Throws InvalidCastException when the wrapper is not a CommandWrapperSQLite.
            CommandWrapperSQLite commandWrapperSQLite = (CommandWrapperSQLite)commandWrapper;

            SQLiteCommand command = commandWrapperSQLite.Cmd1;

            if (!ReuseCommand)
            {

                if (commandWrapperSQLite.Cmd1 is null)
                {
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }
                else
                {
                    // The old command is disposed before a new one is created on the same
                    // connection, so parameters from an earlier statement are not carried over.
                    commandWrapperSQLite.Cmd1.Dispose();
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }

                command = commandWrapperSQLite.Cmd1;

                command.Parameters.Clear();

                // INSERT OR REPLACE lets the write succeed when the row already exists: SQLite
                // removes the conflicting row and inserts this one.
                string sqlQuery = "INSERT OR REPLACE INTO cropreports (cropreportid,deleted,farmid,farmcontactid,cropyear,description,reportdataversion,reportdatajson,reportdate,cropreporttitle) VALUES (@cropreportid,@deleted,@farmid,@farmcontactid,@cropyear,@description,@reportdataversion,@reportdatajson,@reportdate,@cropreporttitle);";

                command.CommandText = sqlQuery;
                var cropreportidParam = command.CreateParameter();
                var deletedParam = command.CreateParameter();

                var farmidParam = command.CreateParameter();
                var farmcontactidParam = command.CreateParameter();
                var cropyearParam = command.CreateParameter();
                var descriptionParam = command.CreateParameter();
                var reportdataversionParam = command.CreateParameter();
                var reportdatajsonParam = command.CreateParameter();
                var reportdateParam = command.CreateParameter();
                var CropReportTitleParam = command.CreateParameter();


                cropreportidParam.ParameterName = "@cropreportid";
                deletedParam.ParameterName = "@deleted";

                farmidParam.ParameterName = "@farmid";
                farmcontactidParam.ParameterName = "@farmcontactid";
                cropyearParam.ParameterName = "@cropyear";
                descriptionParam.ParameterName = "@description";
                reportdataversionParam.ParameterName = "@reportdataversion";
                reportdatajsonParam.ParameterName = "@reportdatajson";
                reportdateParam.ParameterName = "@reportdate";
                CropReportTitleParam.ParameterName = "@cropreporttitle";


                // The Add order fixes the indexes used below: 0 cropreportid, 1 deleted, 2 farmid,
                // 3 farmcontactid, 4 cropyear, 5 description, 6 reportdataversion, 7
                // reportdatajson, 8 reportdate, 9 cropreporttitle.
                command.Parameters.Add(cropreportidParam);
                command.Parameters.Add(deletedParam);

                command.Parameters.Add(farmidParam);
                command.Parameters.Add(farmcontactidParam);
                command.Parameters.Add(cropyearParam);
                command.Parameters.Add(descriptionParam);
                command.Parameters.Add(reportdataversionParam);
                command.Parameters.Add(reportdatajsonParam);
                command.Parameters.Add(reportdateParam);
                command.Parameters.Add(CropReportTitleParam);
            }
            // Values are set by index, so reordering the Add calls above would bind values to the
            // wrong columns.
            command.Parameters[0].Value = CropReportID;
            // Deleted is stored as 1 or 0.
            long deleted1 = (Deleted ? 1 : 0);
            command.Parameters[1].Value = deleted1;
            command.Parameters[2].Value = FarmID;
            command.Parameters[3].Value = FarmContactID;
            command.Parameters[4].Value = CropYear;
            command.Parameters[5].Value = Description;
            command.Parameters[6].Value = ReportDataVersion;
            command.Parameters[7].Value = ReportDataJSON;
            // Stored as ticks, the same encoding CropReport reads back.
            command.Parameters[8].Value = ReportDate.Ticks;
            command.Parameters[9].Value = CropReportTitle;

            command.ExecuteNonQuery();


        }
        /// <summary>
        /// Two rows of the same table compare equal whatever their IDs, so sorting only groups rows
        /// by table name, in logical string order.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }
}
