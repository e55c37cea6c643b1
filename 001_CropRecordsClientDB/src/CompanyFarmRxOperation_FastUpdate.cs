/*
 * Builds a lightweight row object that writes into companyfarmrxoperations through a shared,
 * reusable command instead of the per-row connections used by CompanyFarmRxOperation. FastInsert2
 * writes one row with INSERT OR REPLACE. CompareTo orders rows by table name, so a list that mixes
 * fast-update rows from different tables can be sorted into table groups.
 */
using System;
using System.Data.SQLite;
using CropRecordsPCL.Helper;

namespace CropRecordsClientDB {
	public class CompanyFarmRxOperation_FastUpdate : CropRecordsPCL.Models.IBaseRow_FastUpdate, IComparable<CropRecordsPCL.Models.IBaseRow_FastUpdate> {
		public Guid CompanyFarmRxOperationID = Guid.Empty;
		public Guid CompanyID = Guid.Empty;
		public Guid FarmID = Guid.Empty;
		public string DefaultSampleType = "";
		public string Season = "";
		public string Operation = "";
		public string OperationType = "";

		/// <summary>
		/// Set to the creation time in UTC ticks, so rows built later get larger values.
		/// </summary>
		public long SortOrder = System.DateTime.UtcNow.Ticks;
		public bool Deleted;

		public Guid UniqueRowID {
			get {
				return CompanyFarmRxOperationID;
			}
		}

		string _TableName = "companyfarmrxoperations";
    public string TableName {
      get { return _TableName; }
      set { _TableName = value; }
    }


		/// <summary>
		/// With ReuseCommand false, the shared Cmd1 is disposed and rebuilt with the SQL and seven
		/// parameters in a fixed order. With ReuseCommand true, the existing Cmd1 is used as is, so
		/// this method must have built it. Values are then set by position: index 0 is the ID and 1
		/// is the deleted flag, matching the Add order below.
		/// </summary>
		public void FastInsert2(CropRecordsPCL.Models.ICommandWrapper commandWrapper, bool ReuseCommand) {
			CommandWrapperSQLite cmdWrap = (CommandWrapperSQLite)commandWrapper;

			SQLiteCommand SQLCmd = cmdWrap.Cmd1;

			if (!ReuseCommand) {
				if (cmdWrap.Cmd1 == null) {
					cmdWrap.Cmd1 = cmdWrap.Connection.CreateCommand();
				} else {
					cmdWrap.Cmd1.Dispose();  //To prevent leaks for other DB Types that actually need this
					cmdWrap.Cmd1 = cmdWrap.Connection.CreateCommand();
				}
				SQLCmd = cmdWrap.Cmd1;

				SQLCmd.Parameters.Clear();

				// INSERT OR REPLACE lets the same row arrive again: on a uniqueness conflict
				// SQLite replaces the old row instead of failing.
				string insertSQL = "INSERT OR REPLACE INTO companyfarmrxoperations (companyfarmrxoperationid,deleted,companyid,farmid,season,operation,operationtype) VALUES (@companyfarmrxoperationid,@deleted,@companyid,@farmid,@season,@operation,@operationtype);";

				SQLCmd.CommandText = insertSQL;

				var SQLParm_companyfarmrxoperationid = SQLCmd.CreateParameter();
				var SQLParm_deleted = SQLCmd.CreateParameter();
				var SQLParm_companyid = SQLCmd.CreateParameter();
				var SQLParm_farmid = SQLCmd.CreateParameter();
				var SQLParm_season = SQLCmd.CreateParameter();
				var SQLParm_operation = SQLCmd.CreateParameter();
				var SQLParm_operationtype = SQLCmd.CreateParameter();

				SQLParm_companyfarmrxoperationid.ParameterName = "@companyfarmrxoperationid";
				SQLParm_deleted.ParameterName = "@deleted";
				SQLParm_companyid.ParameterName = "@companyid";
				SQLParm_farmid.ParameterName = "@farmid";
				SQLParm_season.ParameterName = "@season";
				SQLParm_operation.ParameterName = "@operation";
				SQLParm_operationtype.ParameterName = "@operationtype";

				SQLCmd.Parameters.Add(SQLParm_companyfarmrxoperationid);
				SQLCmd.Parameters.Add(SQLParm_deleted);
				SQLCmd.Parameters.Add(SQLParm_companyid);
				SQLCmd.Parameters.Add(SQLParm_farmid);
				SQLCmd.Parameters.Add(SQLParm_season);
				SQLCmd.Parameters.Add(SQLParm_operation);
				SQLCmd.Parameters.Add(SQLParm_operationtype);

			}
			SQLCmd.Parameters[0].Value = CompanyFarmRxOperationID;
			// Deleted is written as 1 or 0.
			System.Int64 _deleted = Deleted ? 1 : 0;
			SQLCmd.Parameters[1].Value = _deleted;
			SQLCmd.Parameters[2].Value = CompanyID;
			SQLCmd.Parameters[3].Value = FarmID;
			SQLCmd.Parameters[4].Value = Season;
			SQLCmd.Parameters[5].Value = Operation;
			SQLCmd.Parameters[6].Value = OperationType;

			SQLCmd.ExecuteNonQuery();
		}


		/// <summary>
		/// Compares table names only, so the row's other fields play no part in the order.
		/// </summary>
		public int CompareTo(CropRecordsPCL.Models.IBaseRow_FastUpdate baserow2) {

			return StringLogicalComparer.Compare(TableName, baserow2.TableName);
		}
	}
}
