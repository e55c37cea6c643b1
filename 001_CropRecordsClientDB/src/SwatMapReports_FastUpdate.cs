/*
 * Holds one swat map report row for batch writing through a shared SQLite command. FastInsert2
 * either prepares the command's INSERT OR REPLACE text and its six parameters, or reuses the ones
 * already on the wrapper, then sets the values by position and executes. CompareTo orders updates
 * by table name, so sorting places rows for the same table next to each other.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using Newtonsoft.Json.Converters;
using System;
using System.ComponentModel;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class SwatMapReports_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        /// <summary>
        /// Identifies the row to the batch code by its SwatMapReportID.
        /// </summary>
        public Guid UniqueRowID
        {
            get
            {
                return SwatMapReportID;
            }
        }


        public long ReportDateTicks = 0;
        public bool Deleted = false;
        public  Guid SwatMapReportID = Guid.Empty;
        public Guid FarmContactID = Guid.Empty;
        public string Description = "";
        public Guid FarmID = Guid.Empty;

        public string TableName { get; set; } = "swatmapreports";

        /// <summary>
        /// The wrapper must be a CommandWrapperSQLite, or the cast throws. Pass ReuseCommand =
        /// false for the first row of a run so that Cmd1 is rebuilt for this table. Passing true
        /// skips preparation and relies on Cmd1 still holding this same statement and parameter
        /// order.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            var cw = (CommandWrapperSQLite)commandWrapper;

            var Cmd = cw.Cmd1;
            if (ReuseCommand == false)
            {
                if (cw.Cmd1 == null)
                {
                    cw.Cmd1 = cw.Connection.CreateCommand();
                }
                else
                {
                    cw.Cmd1.Dispose();
                    cw.Cmd1 = cw.Connection.CreateCommand();
                }
                Cmd = cw.Cmd1;
                Cmd.Parameters.Clear();
                // INSERT OR REPLACE means a row that conflicts on a unique constraint is replaced
                // instead of making the statement fail.
                String commandText = "INSERT OR REPLACE INTO swatmapreports (swatmapreportid,description,farmid,farmcontactid,reportdateticks,deleted) " +
                        "VALUES (@swatmapreportid,@description,@farmid,@farmcontactid,@reportdateticks,@deleted);";
                                
                Cmd.CommandText = commandText;
                SQLiteParameter parmswatmapreportid = Cmd.CreateParameter();
                SQLiteParameter parmdescription = Cmd.CreateParameter();
                SQLiteParameter parmfarmid = Cmd.CreateParameter();
                SQLiteParameter parmfarmcontactid = Cmd.CreateParameter();
                SQLiteParameter parmreportdateticks = Cmd.CreateParameter();
                SQLiteParameter parmdeleted = Cmd.CreateParameter();

                parmswatmapreportid.ParameterName = "@swatmapreportid";
                parmdescription.ParameterName = "@description";
                parmfarmid.ParameterName = "@farmid";
                parmfarmcontactid.ParameterName = "@farmcontactid";
                parmreportdateticks.ParameterName = "@reportdateticks";
                parmdeleted.ParameterName = "@deleted";

                Cmd.Parameters.Add(parmswatmapreportid);
                Cmd.Parameters.Add(parmdescription);
                Cmd.Parameters.Add(parmfarmid);
                Cmd.Parameters.Add(parmfarmcontactid);
                Cmd.Parameters.Add(parmreportdateticks);
                Cmd.Parameters.Add(parmdeleted);
            }


            // Values are set by index, so they must follow the order in which the parameters were
            // added above: ID, description, farm, contact, date, deleted.
            Cmd.Parameters[0].Value = SwatMapReportID;
            Cmd.Parameters[1].Value = Description;
            Cmd.Parameters[2].Value = FarmID;
            Cmd.Parameters[3].Value = FarmContactID;
            Cmd.Parameters[4].Value = ReportDateTicks;
            // Deleted is stored as 1 or 0.
            long lDeleted = Deleted ? 1 : 0;
            Cmd.Parameters[5].Value = lDeleted;


            Cmd.ExecuteNonQuery();
        }
        /// <summary>
        /// Uses a natural-order string comparison of TableName only, so two updates for the same
        /// table compare equal.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }
}
