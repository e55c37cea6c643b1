/*
 * Writes one variableratemapreportpdfs row through a shared SQLite command during bulk updates. It
 * uses INSERT OR REPLACE, so a row with the same primary key is overwritten rather than rejected.
 * Callers fill the public fields and then call FastInsert2. CompareTo orders instances by table
 * name, so sorting places rows of the same table next to each other, where they can share the
 * prepared command.
 */
namespace CropRecordsClientDB
{
    using System;
    using CropRecordsPCL.Helper;
    using System.Data.SQLite;
    using CropRecordsPCL.Models;

    #region VariableRateMapReportPDF_FastUpdate
    public class VariableRateMapReportPDF_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        public string TableName { get; set; } = "variableratemapreportpdfs";
        public Guid UniqueRowID
        {
            get
            {
                return VariableRateMapReportPDFID;
            }
        }

        public Guid VariableRateMapReportPDFID = Guid.Empty;
        public Guid VariableRateMapReportID = Guid.Empty;
        /// <summary>
        /// Defaults to the current UTC time. It is written as its Ticks count, which the row class
        /// reads back as a UTC value.
        /// </summary>
        public DateTime ReportDate = DateTime.UtcNow;
        public bool Deleted = false;
        public Guid FileReferenceID = Guid.Empty;
        public Guid FarmContactID = Guid.Empty;
        public Guid FarmID = Guid.Empty;


        /// <summary>
        /// The wrapper must be a CommandWrapperSQLite, or the cast throws. With ReuseCommand false,
        /// any existing Cmd1 is disposed and replaced by a new command that holds this table's
        /// INSERT and seven parameters. With ReuseCommand true, Cmd1 is used as it is and only
        /// values are rebound, so it must already hold this table's command. Values are set by
        /// position, so indexes 0 to 6 must match the Add order below, not the column order of the
        /// table.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite commandWrapper2 = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand cmd = commandWrapper2.Cmd1;

            if (!ReuseCommand)
            {
                if (commandWrapper2.Cmd1 == null)
                {
                    commandWrapper2.Cmd1 = commandWrapper2.Connection.CreateCommand();
                }
                else
                {
                    commandWrapper2.Cmd1.Dispose();
                    commandWrapper2.Cmd1 = commandWrapper2.Connection.CreateCommand();
                }
                cmd = commandWrapper2.Cmd1;

                cmd.Parameters.Clear();
                string query = "INSERT OR REPLACE INTO variableratemapreportpdfs (variableratemapreportpdfid,deleted,variableratemapreportid,reportdate,filereferenceid,farmcontactid,farmid) VALUES (@variableratemapreportpdfid,@deleted,@variableratemapreportid,@reportdate,@filereferenceid,@farmcontactid,@farmid);";

                cmd.CommandText = query;
                var param = cmd.CreateParameter();
                var param_Deleted = cmd.CreateParameter();
                var param_VariableRateMapReportID = cmd.CreateParameter();
                var param_ReportDate = cmd.CreateParameter();
                var param_FileReferenceID = cmd.CreateParameter();
                var param_FarmContactID = cmd.CreateParameter();
                var param_FarmID = cmd.CreateParameter();

                param.ParameterName = "@variableratemapreportpdfid";
                param_Deleted.ParameterName = "@deleted";
                param_VariableRateMapReportID.ParameterName = "@variableratemapreportid";
                param_ReportDate.ParameterName = "@reportdate";
                param_FileReferenceID.ParameterName = "@filereferenceid";
                param_FarmContactID.ParameterName = "@farmcontactid";
                param_FarmID.ParameterName = "@farmid";

                cmd.Parameters.Add(param);
                cmd.Parameters.Add(param_Deleted);
                cmd.Parameters.Add(param_VariableRateMapReportID);
                cmd.Parameters.Add(param_ReportDate);
                cmd.Parameters.Add(param_FileReferenceID);
                cmd.Parameters.Add(param_FarmContactID);
                cmd.Parameters.Add(param_FarmID);
            }


            cmd.Parameters[0].Value = VariableRateMapReportPDFID;
            // true is stored as 1 and false as 0, the same encoding that
            // VariableRateMapReportPDF.Load reads.
            Int64 Deleted2 = Deleted == true ? 1 : 0;
            cmd.Parameters[1].Value = Deleted2;
            cmd.Parameters[2].Value = VariableRateMapReportID;
            // The date goes in as its Int64 tick count, matching the INTEGER reportdate column.
            cmd.Parameters[3].Value = ReportDate.Ticks;
            cmd.Parameters[4].Value = FileReferenceID;
            cmd.Parameters[5].Value = FarmContactID;
            cmd.Parameters[6].Value = FarmID;


            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Compares by table name only, using StringLogicalComparer. Rows of the same table compare
        /// equal, so this comparison leaves their relative order undecided.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }

    }
    #endregion
}
