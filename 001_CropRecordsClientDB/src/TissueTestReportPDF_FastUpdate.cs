/*
 * Writes one tissue test report PDF row into SQLite through a command held on a shared wrapper, so
 * a batch of rows can go through one prepared statement. The first call of a batch builds the
 * INSERT OR REPLACE and its seven parameters. Later calls only refill the parameter values by
 * position and execute. CompareTo orders rows by table name alone, which groups rows of the same
 * table together.
 */
using System;
using CropRecordsCore;
using CropRecordsPCL.Models;
using CropRecordsPCL.Helper;
using NLog;
using Scrutor;
using System.Data.SQLite;
using ExcelDataReader;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using SkiaSharp;
using System.Data.Common;

namespace CropRecordsClientDB
{
    public class TissueTestReportPDF_FastUpdate: IBaseRow_FastUpdate
    {
        public string TableName { get; set; } = "tissuetestreportpdfs";
        /// <summary>
        /// Exposes the row's primary key as its unique id.
        /// </summary>
        public Guid UniqueRowID { get { return TissueTestReportPDFID; } }
        
        public bool Deleted=false;
        public Guid TissueTestReportPDFID = Guid.Empty;
        public Guid TissueTestReportID = Guid.Empty;
        /// <summary>
        /// Defaults to the current UTC time when no date is assigned.
        /// </summary>
        public DateTime ReportDate = DateTime.UtcNow;
        public Guid FileReferenceID = Guid.Empty;
        public Guid FarmContactID = Guid.Empty;
        public Guid FarmID = Guid.Empty;

        /// <summary>
        /// Callers must pass ReuseCommand false on the first row of a batch so that Cmd1 exists and
        /// holds this table's statement; passing true afterwards skips all command setup.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            var cmdwrapper = (CommandWrapperSQLite)commandWrapper;
            var Cmd1 = cmdwrapper.Cmd1;

            if (!ReuseCommand)
            {
                if (cmdwrapper.Cmd1 == null)
                {
                    cmdwrapper.Cmd1 = cmdwrapper.Connection.CreateCommand();
                }
                else
                {
                    // The wrapper's Cmd1 is also used by other row types, so an existing command
                    // is disposed and replaced rather than having its text changed.
                    cmdwrapper.Cmd1.Dispose();
                    cmdwrapper.Cmd1 = cmdwrapper.Connection.CreateCommand();
                }
                Cmd1 = cmdwrapper.Cmd1;

                Cmd1.Parameters.Clear();
                string cmdtxt = "INSERT OR REPLACE INTO tissuetestreportpdfs (tissuetestreportpdfid,deleted,tissuetestreportid,reportdate,filereferenceid,farmcontactid,farmid) VALUES (@tissuetestreportpdfid,@deleted,@tissuetestreportid,@reportdate,@filereferenceid,@farmcontactid,@farmid);";

                Cmd1.CommandText = cmdtxt;
                SQLiteParameter tissuetestreportpdfidParam = Cmd1.CreateParameter();
                SQLiteParameter deletedParam = Cmd1.CreateParameter();
                SQLiteParameter tissuetestreportidParam = Cmd1.CreateParameter();
                SQLiteParameter reportdateParam = Cmd1.CreateParameter();
                SQLiteParameter filereferenceidParam = Cmd1.CreateParameter();
                SQLiteParameter farmcontactidParam = Cmd1.CreateParameter();
                SQLiteParameter farmidParam = Cmd1.CreateParameter();
                tissuetestreportpdfidParam.ParameterName = "@tissuetestreportpdfid";
                deletedParam.ParameterName = "@deleted";
                tissuetestreportidParam.ParameterName = "@tissuetestreportid";
                reportdateParam.ParameterName = "@reportdate";
                filereferenceidParam.ParameterName = "@filereferenceid";
                farmcontactidParam.ParameterName = "@farmcontactid";
                farmidParam.ParameterName = "@farmid";

                Cmd1.Parameters.Add(tissuetestreportpdfidParam);
                Cmd1.Parameters.Add(deletedParam);
                Cmd1.Parameters.Add(tissuetestreportidParam);
                Cmd1.Parameters.Add(reportdateParam);
                Cmd1.Parameters.Add(filereferenceidParam);
                Cmd1.Parameters.Add(farmcontactidParam);
                Cmd1.Parameters.Add(farmidParam);
            }

            // Values are set by index, so positions 0 to 6 must match the order in which the
            // parameters were added above.
            Cmd1.Parameters[0].Value = TissueTestReportPDFID;
            long del = Deleted ? 1 : 0;
            Cmd1.Parameters[1].Value = del;
            Cmd1.Parameters[2].Value = TissueTestReportID;
            // Stored as ticks; for example, one second after DateTime.MinValue is written as
            // 10,000,000.
            Cmd1.Parameters[3].Value = ReportDate.Ticks;
            Cmd1.Parameters[4].Value = FileReferenceID;
            Cmd1.Parameters[5].Value = FarmContactID;
            Cmd1.Parameters[6].Value = FarmID;
            // INSERT OR REPLACE overwrites any row with the same tissuetestreportpdfid, so writing
            // a row twice leaves one copy.
            Cmd1.ExecuteNonQuery();
        }
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }
}
