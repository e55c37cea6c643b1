/*
 * Writes one report-to-tissue-test row into SQLite through the command kept on a shared wrapper,
 * so a batch can reuse one prepared INSERT OR REPLACE. The first call builds the statement and its
 * four parameters. Later calls with ReuseCommand true only refill the values by position and
 * execute. CompareTo orders rows by table name alone.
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
    public class TissueTestReportTissueTest_FastUpdate: IBaseRow_FastUpdate
    {
        public string TableName { get; set; } = "tissuetestreporttissuetests";
        private Guid _UniqueRowID = Guid.NewGuid();
        /// <summary>
        /// Returns the row's primary key field.
        /// </summary>
        public Guid UniqueRowID { get{ return TissueTestReportTissueTestID; } }

        public bool Deleted=false;
        public Guid TissueTestReportTissueTestID = Guid.Empty;
        public Guid TissueTestReportID = Guid.Empty;
        public Guid TissueTestID = Guid.Empty;

        /// <summary>
        /// Pass ReuseCommand false on the first row so that Cmd1 exists and holds this table's
        /// statement.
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
                    // The shared command may hold another table's statement, so it is disposed and
                    // rebuilt rather than edited.
                    cmdwrapper.Cmd1.Dispose();
                    cmdwrapper.Cmd1 = cmdwrapper.Connection.CreateCommand();
                }
                Cmd1 = cmdwrapper.Cmd1;

                Cmd1.Parameters.Clear();
                string cmdtxt = "INSERT OR REPLACE INTO tissuetestreporttissuetests (tissuetestreporttissuetestid,deleted,tissuetestid,tissuetestreportid) VALUES (@tissuetestreporttissuetestid,@deleted,@tissuetestid,@tissuetestreportid);";

                Cmd1.CommandText = cmdtxt;
                SQLiteParameter tissuetestreporttissuetestidParam = Cmd1.CreateParameter();
                SQLiteParameter deletedParam = Cmd1.CreateParameter();
                SQLiteParameter tissuetestidParam = Cmd1.CreateParameter();
                SQLiteParameter tissuetestreportidParam = Cmd1.CreateParameter();
                tissuetestreporttissuetestidParam.ParameterName = "@tissuetestreporttissuetestid";
                deletedParam.ParameterName = "@deleted";
                tissuetestidParam.ParameterName = "@tissuetestid";
                tissuetestreportidParam.ParameterName = "@tissuetestreportid";

                Cmd1.Parameters.Add(tissuetestreporttissuetestidParam);
                Cmd1.Parameters.Add(deletedParam);
                Cmd1.Parameters.Add(tissuetestidParam);
                Cmd1.Parameters.Add(tissuetestreportidParam);
            }

            // The index order must match the Add calls above: the test id is at position 2 and the
            // report id at position 3, unlike the column order in the CREATE statement.
            Cmd1.Parameters[0].Value = TissueTestReportTissueTestID;
            long del = Deleted ? 1 : 0;
            Cmd1.Parameters[1].Value = del;
            Cmd1.Parameters[2].Value = TissueTestID;
            Cmd1.Parameters[3].Value = TissueTestReportID;
            // A row with the same tissuetestreporttissuetestid is replaced whole, so repeated
            // writes leave one copy.
            Cmd1.ExecuteNonQuery();
        }
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }
}
