/*
 * Holds one weedobservationdetails row as plain fields for batch writing through a shared command
 * wrapper. FastInsert2 uses INSERT OR REPLACE, so a row with the same primary key is overwritten
 * rather than rejected. A caller can build the command once and reuse it for later rows of this
 * table, rebinding only the parameter values. CompareTo orders rows by table name, so sorting a
 * batch puts rows of one table next to each other.
 */
using System;

using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public class WeedObservationDetail_FastUpdate : IBaseRow_FastUpdate, System.IComparable<IBaseRow_FastUpdate>
    {
        public bool Deleted = false;//store this because this is deleted during inserts. Want to insert whenever possible
        #region interface
        /// <summary>
        /// The unique row ID is the detail ID, which matches the table's primary key.
        /// </summary>
        public System.Guid UniqueRowID { get { return WeedObservationDetailID; } }

        public String TableName { get; set; } = "weedobservationdetails";

        /// <summary>
        /// The wrapper must be a CommandWrapperSQLite with an open Connection, or the cast throws.
        /// With ReuseCommand true, Cmd1 must already hold this table's INSERT and its ten
        /// parameters from an earlier call, because only the values are set.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite myCommandWapper = (CommandWrapperSQLite)commandWrapper;

            System.Data.SQLite.SQLiteCommand FastInsertCmd = myCommandWapper.Cmd1;
            if (!ReuseCommand)
            {
                if (myCommandWapper.Cmd1 == null)
                { myCommandWapper.Cmd1 = myCommandWapper.Connection.CreateCommand(); }
                else
                {
                    // The previous command is disposed before a new one is created in its place on
                    // the wrapper.
                    myCommandWapper.Cmd1.Dispose();
                    myCommandWapper.Cmd1 = myCommandWapper.Connection.CreateCommand();
                }
                FastInsertCmd = myCommandWapper.Cmd1;
                FastInsertCmd.Parameters.Clear();

                string SQLString = @"INSERT OR REPLACE INTO weedobservationdetails (weedobservationdetailid,deleted,weedobservationid,datecreated,weedstage,severity,weedid,distribution,weedname,weedtype) VALUES ";
                SQLString += " (@weedobservationdetailid,@deleted,@weedobservationid,@datecreated,@weedstage,@severity,@weedid,@distribution,@weedname,@weedtype);";

                FastInsertCmd.CommandText = SQLString;

                var weedobservationdetailidparam = FastInsertCmd.CreateParameter();
                var deletedparam = FastInsertCmd.CreateParameter();

                var weedobservationidparam = FastInsertCmd.CreateParameter();
                var datecreatedparam = FastInsertCmd.CreateParameter();
                var weedstageparam = FastInsertCmd.CreateParameter();
                var severityparam = FastInsertCmd.CreateParameter();
                var weedidparam = FastInsertCmd.CreateParameter();
                var distributionparam = FastInsertCmd.CreateParameter();
                var weednameparam = FastInsertCmd.CreateParameter();
                var weedtypeparam = FastInsertCmd.CreateParameter();

                weedobservationdetailidparam.ParameterName = "@weedobservationdetailid";
                deletedparam.ParameterName = "@deleted";

                weedobservationidparam.ParameterName = "@weedobservationid";
                datecreatedparam.ParameterName = "@datecreated";
                weedstageparam.ParameterName = "@weedstage";
                severityparam.ParameterName = "@severity";
                weedidparam.ParameterName = "@weedid";
                distributionparam.ParameterName = "@distribution";
                weednameparam.ParameterName = "@weedname";
                weedtypeparam.ParameterName = "@weedtype";

                FastInsertCmd.Parameters.Add(weedobservationdetailidparam);
                FastInsertCmd.Parameters.Add(deletedparam);

                FastInsertCmd.Parameters.Add(weedobservationidparam);
                FastInsertCmd.Parameters.Add(datecreatedparam);
                FastInsertCmd.Parameters.Add(weedstageparam);
                FastInsertCmd.Parameters.Add(severityparam);
                FastInsertCmd.Parameters.Add(weedidparam);
                FastInsertCmd.Parameters.Add(distributionparam);
                FastInsertCmd.Parameters.Add(weednameparam);
                FastInsertCmd.Parameters.Add(weedtypeparam);
            }

            // Values are bound by position, so each index must follow the Add order above: 0 is
            // the key, 1 the deleted flag, and 2 to 9 the data columns, the same order as the SQL
            // column list.
            FastInsertCmd.Parameters[0].Value = WeedObservationDetailID;
            System.Int64 deletedInt = Deleted != false ? 1 : 0;
            FastInsertCmd.Parameters[1].Value = deletedInt;

            FastInsertCmd.Parameters[2].Value = WeedObservationID;
            // DateCreated is bound as Ticks, the encoding that WeedObservationDetail.Load reads
            // back as UTC.
            FastInsertCmd.Parameters[3].Value = DateCreated.Ticks;
            FastInsertCmd.Parameters[4].Value = WeedStage;
            FastInsertCmd.Parameters[5].Value = Severity;
            FastInsertCmd.Parameters[6].Value = WeedID;
            FastInsertCmd.Parameters[7].Value = Distribution;
            FastInsertCmd.Parameters[8].Value = WeedName;
            FastInsertCmd.Parameters[9].Value = WeedType;


            FastInsertCmd.ExecuteNonQuery();
        }
        /// <summary>
        /// Compares only TableName, with a logical string comparison; rows of the same table
        /// compare equal, so sorting groups them together.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }
        #endregion

        #region special to this file
        /// <summary>
        /// Public fields with the same defaults as WeedObservationDetail; DateCreated takes the
        /// current UTC time when this object is built.
        /// </summary>
        public System.Guid WeedObservationDetailID = System.Guid.Empty;
        public System.Guid WeedObservationID = System.Guid.Empty;

        public DateTime DateCreated = DateTime.UtcNow;
        public String WeedStage = "";
        public String Severity = "";
        public System.Guid WeedID = System.Guid.Empty;
        public String Distribution = "";
        public String WeedName = "";
        public String WeedType = "";
        #endregion

    }
}
