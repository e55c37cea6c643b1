/*
 * Holds one diseaseobservationdetails row received from sync and writes it with a prepared INSERT
 * OR REPLACE. The command is kept in a caller-supplied wrapper between calls. When ReuseCommand is
 * false, the command is rebuilt with seven parameters in a fixed order. When it is true, only the
 * parameter values are set, so a run of rows for this table can be written without rebuilding the
 * SQL. CompareTo orders instances by table name.
 */
using System;
using System.Data.SQLite;
using System.Data.Common;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public class DiseaseObservationDetail_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        public string TableName { get; set; } = "diseaseobservationdetails";
        public bool Deleted;
        public Guid DiseaseObservationDetailID = Guid.Empty;
        public Guid WeedObservationID = Guid.Empty;
        public DateTime DateCreated = DateTime.UtcNow;
        public string Severity = "";
        public string Distribution = "";
        public string DiseaseName = "";


        public Guid UniqueRowID
        {
            get => DiseaseObservationDetailID;
        }

        /// <summary>
        /// Precondition: when ReuseCommand is true, Cmd1 must already be a command built by an
        /// earlier call for this same table, because parameters are then set by position only.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // The cast throws if the wrapper is of another kind.
            CommandWrapperSQLite commandWrapperSQLite = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand Cmd1 = commandWrapperSQLite.Cmd1;
            if (!ReuseCommand)
            {

                if (commandWrapperSQLite.Cmd1 == null)
                  commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                else
                {
                  // The old command is disposed before the new one replaces it, so each wrapper
                  // keeps only one command alive.
                  commandWrapperSQLite.Cmd1.Dispose();
                  commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }

                Cmd1 = commandWrapperSQLite.Cmd1;

                Cmd1.Parameters.Clear();
                // INSERT OR REPLACE overwrites any row with the same primary key. Two inserts of
                // one ID leave a single row holding the later values.
                string Query = "INSERT OR REPLACE INTO diseaseobservationdetails (diseaseobservationdetailid,deleted,weedobservationid,datecreated,severity,distribution,diseasename) VALUES (@diseaseobservationdetailid,@deleted,@weedobservationid,@datecreated,@severity,@distribution,@diseasename);";
                Cmd1.CommandText = Query;
                var diseaseobservationdetailidparam = Cmd1.CreateParameter();
                var deletedparam = Cmd1.CreateParameter();
                var weedobservationidparam = Cmd1.CreateParameter();
                var datecreatedparam = Cmd1.CreateParameter();
                var severityparam = Cmd1.CreateParameter();
                var distributionparam = Cmd1.CreateParameter();
                var diseasenameparam = Cmd1.CreateParameter();

                diseaseobservationdetailidparam.ParameterName = "@diseaseobservationdetailid";
                deletedparam.ParameterName = "@deleted";
                weedobservationidparam.ParameterName = "@weedobservationid";
                datecreatedparam.ParameterName = "@datecreated";
                severityparam.ParameterName = "@severity";
                distributionparam.ParameterName = "@distribution";
                diseasenameparam.ParameterName = "@diseasename";

                // The order of these Add calls fixes indexes 0 to 6, which the value assignments
                // below rely on; both must change together.
                Cmd1.Parameters.Add(diseaseobservationdetailidparam);
                Cmd1.Parameters.Add(deletedparam);
                Cmd1.Parameters.Add(weedobservationidparam);
                Cmd1.Parameters.Add(datecreatedparam);
                Cmd1.Parameters.Add(severityparam);
                Cmd1.Parameters.Add(distributionparam);
                Cmd1.Parameters.Add(diseasenameparam);
            }


            Cmd1.Parameters[0].Value = DiseaseObservationDetailID;

            long DBDeleted = Deleted == false ? 0 : 1;
            Cmd1.Parameters[1].Value = DBDeleted;
            Cmd1.Parameters[2].Value = WeedObservationID;
            Cmd1.Parameters[3].Value = DateCreated.Ticks;
            Cmd1.Parameters[4].Value = Severity;
            Cmd1.Parameters[5].Value = Distribution;
            Cmd1.Parameters[6].Value = DiseaseName;
            Cmd1.ExecuteNonQuery();
        }


        /// <summary>
        /// Compares TableName only, using a logical string comparer, so sorting groups rows by
        /// table and ignores their IDs.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }

    }
}
