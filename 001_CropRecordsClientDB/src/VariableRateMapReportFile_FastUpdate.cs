/*
 * Writes one variableratemapreportfiles row through a shared SQLite command during bulk updates.
 * It uses INSERT OR REPLACE, so a row with the same primary key is overwritten rather than
 * rejected. Callers fill the public fields and then call FastInsert2. CompareTo orders instances
 * by table name, so sorting places rows for the same table next to each other, where they can
 * reuse one prepared command.
 */
namespace CropRecordsClientDB
{
    using System;
    using CropRecordsPCL.Helper;
    using System.Data.SQLite;
    using CropRecordsPCL.Models;

    #region VariableRateMapReportFile_FastUpdate
    public class VariableRateMapReportFile_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        public string TableName { get; set; } = "variableratemapreportfiles";
        public Guid UniqueRowID
        {
            get
            {
                return VariableRateMapReportFileID;
            }
        }

        public Guid VariableRateMapReportFileID = Guid.Empty;
        public Guid VariableRateMapReportID = Guid.Empty;
        public bool Deleted = false;
        public Guid FileReferenceID = Guid.Empty;


        /// <summary>
        /// The wrapper must be a CommandWrapperSQLite, or the cast throws. With ReuseCommand false,
        /// any existing Cmd1 is disposed and replaced by a new command that holds this table's
        /// INSERT and four parameters. With ReuseCommand true, Cmd1 is used as it is and only the
        /// values are rebound, so it must already hold this table's command from an earlier call.
        /// Values are set by position, so indexes 0 to 3 must follow the Add order below.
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
                string query = "INSERT OR REPLACE INTO variableratemapreportfiles (variableratemapreportfileid,deleted,filereferenceid,variableratemapreportid) VALUES (@variableratemapreportfileid,@deleted,@filereferenceid,@variableratemapreportid);";

                cmd.CommandText = query;
                var param = cmd.CreateParameter();
                var param_Deleted = cmd.CreateParameter();
                var param_FileReferenceID = cmd.CreateParameter();
                var param_VariableRateMapReportID = cmd.CreateParameter();

                param.ParameterName = "@variableratemapreportfileid";
                param_Deleted.ParameterName = "@deleted";
                param_FileReferenceID.ParameterName = "@filereferenceid";
                param_VariableRateMapReportID.ParameterName = "@variableratemapreportid";

                cmd.Parameters.Add(param);
                cmd.Parameters.Add(param_Deleted);
                cmd.Parameters.Add(param_FileReferenceID);
                cmd.Parameters.Add(param_VariableRateMapReportID);
            }


            cmd.Parameters[0].Value = VariableRateMapReportFileID;
            // true is stored as 1 and false as 0, the encoding that the row class reads back.
            Int64 Deleted2 = Deleted == true ? 1 : 0;
            cmd.Parameters[1].Value = Deleted2;
            cmd.Parameters[2].Value = FileReferenceID;
            cmd.Parameters[3].Value = VariableRateMapReportID;


            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Compares by table name only, using StringLogicalComparer. Two rows of the same table
        /// compare equal, so this comparison leaves their relative order undecided.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }

    }
    #endregion
}
