/*
 * Maps one row of the companyfarmrxoperations SQLite table to an object that can be loaded, saved
 * and soft-deleted. Load reads the row by ID and hands it to LoadFromDataRow. Save first queries
 * for the ID, then runs an UPDATE or an INSERT. Delete sets the deleted flag to 1 and keeps the
 * row. Each database step opens its own connection inside a lock on typeof(DatabaseLocker), so
 * threads of this process that take the same lock run one at a time. Writes raise a change event
 * on DBInfo.CREventSource when one is set.
 */
using System;
using System.Data;
using System.Data.SQLite;
using Database = CropRecordsClientDB_Standard.Database;
using SQLiteWrapper = CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB {
	public class CompanyFarmRxOperation : BaseRow, CropRecordsPCL.Models.ICompanyFarmRxOperation {

		public Guid CompanyFarmRxOperationID { get; set; } = Guid.Empty;
		public Guid CompanyID { get; set; } = Guid.Empty;
		public Guid FarmID { get; set; } = Guid.Empty;
		public string Season { get; set; } = "";
		public string Operation { get; set; } = "";
		public string OperationType { get; set; } = "";
		/// <summary>
		/// Returns the primary key as the row's identity.
		/// </summary>
		public override Guid RowID() {
			return CompanyFarmRxOperationID;
		}

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public Company Company {
			// Each read builds a new Company from DBInfo and CompanyID, so two reads give two
			// separate instances. Assigning null leaves CompanyID unchanged.
			get {
				return new Company(DBInfo, CompanyID);
			}
			set {
				if (value != null) {
					CompanyID = value.CompanyID;
				}
			}
		}

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public Farm_Desktop Farm {
			// Each read builds a new Farm_Desktop from FarmID, and assigning null is ignored, in
			// the same way as Company.
			get {
				return new Farm_Desktop(DBInfo, FarmID);
			}
			set {
				if (value != null) {
					FarmID = value.FarmID;
				}
			}
		}

		/// <summary>
		/// init sets TableName and ObjectName. DBInfo must be set before any Load or Save, because
		/// each of them opens its connection from DBInfo.ConnectionString.
		/// </summary>
		public CompanyFarmRxOperation(DBInfo dbinfo) {
			init();
			DBInfo = dbinfo;
		}

		public CompanyFarmRxOperation(DBInfo dbinfo, Guid CompanyFarmRxOperationID) {

			init();
			DBInfo = dbinfo;

			// After this call the object either holds the stored row or is cleared with only the
			// requested ID kept.
			Load(CompanyFarmRxOperationID);
		}

		void init() {
			TableName = "companyfarmrxoperations";
			ObjectName = "companyfarmrxoperation";
		}
		public bool Reload() {
			return Load(CompanyFarmRxOperationID);
		}

		/// <summary>
		/// Returns true only when a row with that ID was found, and an empty ID skips the query. On
		/// a miss, for example Load(X) where no row X exists, every field is cleared and
		/// CompanyFarmRxOperationID is set back to X. The caller can then fill the fields and Save
		/// to create row X.
		/// </summary>
		public bool Load(Guid CompanyFarmRxOperationIDToLoad) {
			bool ret = false;

			if (CompanyFarmRxOperationIDToLoad != Guid.Empty) {
				string selectSQL = "SELECT * FROM companyfarmrxoperations WHERE companyfarmrxoperationid=@companyfarmrxoperationid";

				lock (typeof(DatabaseLocker)) {
					using (SQLiteConnection cnloadCompanyFarmRxOperation = new SQLiteConnection(DBInfo.ConnectionString)) {
						cnloadCompanyFarmRxOperation.Open();
						using (var cmdloadCompanyFarmRxOperation = new SQLiteCommand(selectSQL, cnloadCompanyFarmRxOperation)) {
							cmdloadCompanyFarmRxOperation.Parameters.AddWithValue("@companyfarmrxoperationid", CompanyFarmRxOperationIDToLoad);

							using (var da = new SQLiteWrapper.SRSQLiteDataAdapter(cmdloadCompanyFarmRxOperation, TimingLogger)) {
								var dt = new DataTable();
								da.Fill(dt);

								// Only the first returned row is read.
								if (dt != null && dt.Rows.Count > 0) {
									var dr1 = dt.Rows[0];
									ret = LoadFromDataRow(dr1);
								}
							}
						}
						cnloadCompanyFarmRxOperation.Close();
					}
				}
			}
			if (!ret) {
				ClearObject();
				CompanyFarmRxOperationID = CompanyFarmRxOperationIDToLoad;
			}
			return ret;
		}

		public bool LoadFromDataRow(System.Data.DataRow dr1) {
			// The id column is unboxed directly as a Guid, but companyid and farmid are parsed
			// from their string form. An id that is not a boxed Guid, or a string that cannot be
			// parsed, throws.
			CompanyFarmRxOperationID = (Guid)dr1["companyfarmrxoperationid"];
			CompanyID = new Guid(dr1["companyid"].ToString());
			FarmID = new Guid(dr1["farmid"].ToString());
			Season = dr1["season"].ToString();
			Operation = dr1["operation"].ToString();
			OperationType = dr1["operationtype"].ToString();

			// The deleted column must come back as a boxed 64-bit integer; any other type,
			// including DBNull, makes the cast throw. A non-zero value means deleted.
			var del = (Int64)dr1["deleted"];
			Deleted = del != 0;

			ExistsInDatabase = true;

			return true;
		}

		/// <summary>
		/// Resets every data field to its empty value and leaves ExistsInDatabase as it was.
		/// </summary>
		void ClearObject() {

			CompanyFarmRxOperationID = System.Guid.Empty;
			CompanyID = System.Guid.Empty;
			FarmID = System.Guid.Empty;
			Season = "";
			Operation = "";
			OperationType = "";
			Deleted = false;
		}

		/// <summary>
		/// Saves without calling NewRevision and with an empty source screen.
		/// </summary>
		public void Save(Revision revision) {
			SaveObject(false, Guid.Empty);
		}

		/// <summary>
		/// Save() and Save(Guid) both add a revision; Save() passes an empty source screen.
		/// </summary>
		public void Save() {
			Save(Guid.Empty);
		}
		public void Save(Guid sourceScreen) {
			SaveObject(true, sourceScreen);
		}



		/// <summary>
		/// A missing ID is generated here, so a new object gets its key on its first save. The
		/// existence query and the write that follows each take the lock separately.
		/// </summary>
		void SaveObject(bool AddRevision, Guid sourceScreen) {
			if (CompanyFarmRxOperationID == System.Guid.Empty) {
				CompanyFarmRxOperationID = System.Guid.NewGuid();
			}



			bool AlreadyExists = false;

			///Check if it already exists
			lock (typeof(DatabaseLocker)) {
				var sqlstr = "Select companyfarmrxoperationid From companyfarmrxoperations WHERE companyfarmrxoperationid = @companyfarmrxoperationid";

				using (var cnExists = new SQLiteConnection(DBInfo.ConnectionString)) {
					using (var cmdExists = new SQLiteCommand(sqlstr, cnExists)) {
						cnExists.Open();
						cmdExists.Parameters.AddWithValue("@companyfarmrxoperationid", CompanyFarmRxOperationID);

						using (var da = new SQLiteWrapper.SRSQLiteDataAdapter(cmdExists, TimingLogger)) {
							var dt = new DataTable();
							da.Fill(dt);

							if (dt != null && dt.Rows.Count > 0) {
								AlreadyExists = true;
							}
						}
					}
					cnExists.Close();
				}
			}

			if (AlreadyExists) {
				UpdateSaved(AddRevision, sourceScreen);

			} else {
				InsertNew(AddRevision, sourceScreen);
			}
		}


		/// <summary>
		/// When AddRevision is set, NewRevision runs before the row changes. Deleted is stored as 1
		/// or 0. The Update event carries the ID, company, farm, season and operation, but not
		/// OperationType.
		/// </summary>
		void UpdateSaved(bool AddRevision, Guid sourceScreen) {
			if (AddRevision) {
				NewRevision();
			}

			lock (typeof(DatabaseLocker)) {
				string updateSQL = "UPDATE companyfarmrxoperations SET companyid=@companyid,farmid=@farmid,season=@season,operation=@operation,operationtype=@operationtype,deleted=@deleted WHERE companyfarmrxoperationid=@companyfarmrxoperationid;";

				using (var cnsaveCompanyFarmRxOperation = new SQLiteConnection(DBInfo.ConnectionString)) {
					cnsaveCompanyFarmRxOperation.Open();
					using (var cmdsaveCompanyFarmRxOperation = new SQLiteCommand(updateSQL, cnsaveCompanyFarmRxOperation)) {
						cmdsaveCompanyFarmRxOperation.Parameters.AddWithValue("@companyid", CompanyID);
						cmdsaveCompanyFarmRxOperation.Parameters.AddWithValue("@farmid", FarmID);
						cmdsaveCompanyFarmRxOperation.Parameters.AddWithValue("@season", Season);
						cmdsaveCompanyFarmRxOperation.Parameters.AddWithValue("@operation", Operation);
						cmdsaveCompanyFarmRxOperation.Parameters.AddWithValue("@operationtype", OperationType);
						cmdsaveCompanyFarmRxOperation.Parameters.AddWithValue("@companyfarmrxoperationid", CompanyFarmRxOperationID);
						Int64 del = (Deleted) ? 1 : 0;
						cmdsaveCompanyFarmRxOperation.Parameters.AddWithValue("@deleted", del);

						cmdsaveCompanyFarmRxOperation.ExecuteNonQuery();
					}
					cnsaveCompanyFarmRxOperation.Close();
				}

				ExistsInDatabase = true;

				if (DBInfo.CREventSource != null) {
					DBInfo.CREventSource.CompanyFarmRxOperation_Changed(CompanyFarmRxOperationID, CompanyID, FarmID, Season, Operation, sourceScreen, CREventTypeVerb.Update);
				}
			}
		}


		/// <summary>
		/// Follows the same steps as UpdateSaved, but writes with INSERT, sets every column
		/// including the ID, and raises the Create verb.
		/// </summary>
		void InsertNew(bool AddRevision, Guid sourceScreen) {
			if (AddRevision) {
				NewRevision();
			}

			lock (typeof(DatabaseLocker)) {
				string insertSQL = "INSERT INTO companyfarmrxoperations (companyfarmrxoperationid,deleted,companyid,farmid,season,operation,operationtype) VALUES (@companyfarmrxoperationid,@deleted,@companyid,@farmid,@season,@operation,@operationtype);";

				using (var cnsaveCompanyFarmRxOperation = new SQLiteConnection(DBInfo.ConnectionString)) {
					cnsaveCompanyFarmRxOperation.Open();
					using (var cmdsaveCompanyFarmRxOperation = new SQLiteCommand(insertSQL, cnsaveCompanyFarmRxOperation)) {
						cmdsaveCompanyFarmRxOperation.Parameters.AddWithValue("@companyfarmrxoperationid", CompanyFarmRxOperationID);
						cmdsaveCompanyFarmRxOperation.Parameters.AddWithValue("@companyid", CompanyID);
						cmdsaveCompanyFarmRxOperation.Parameters.AddWithValue("@farmid", FarmID);
						cmdsaveCompanyFarmRxOperation.Parameters.AddWithValue("@season", Season);
						cmdsaveCompanyFarmRxOperation.Parameters.AddWithValue("@operation", Operation);
						cmdsaveCompanyFarmRxOperation.Parameters.AddWithValue("@operationtype", OperationType);
						Int64 del = (Deleted) ? 1 : 0;
						cmdsaveCompanyFarmRxOperation.Parameters.AddWithValue("@deleted", del);

						cmdsaveCompanyFarmRxOperation.ExecuteNonQuery();
					}
					cnsaveCompanyFarmRxOperation.Close();
				}

				ExistsInDatabase = true;

				if (DBInfo.CREventSource != null) {
					DBInfo.CREventSource.CompanyFarmRxOperation_Changed(CompanyFarmRxOperationID, CompanyID, FarmID, Season, Operation, sourceScreen, CREventTypeVerb.Create);
				}
			}
		}

		/// <summary>
		/// This overload always adds a deleted revision.
		/// </summary>
		public void Delete(Guid sourceScreen) {
			Delete(true, sourceScreen);
		}

		/// <summary>
		/// Soft delete: the row stays in the table with deleted = 1. The field values are copied
		/// before ClearObject wipes them, so the Destroy event can still report what was deleted.
		/// Afterwards the object is empty apart from Deleted = true, and a later Save would insert
		/// a row under a new ID.
		/// </summary>
		public void Delete(bool AddRevision, Guid sourceScreen) {
			if (AddRevision) {
				NewDeletedRevision();
			}

			Guid dCompanyFarmRxOperationID = this.CompanyFarmRxOperationID;
			Guid dCompanyID = this.CompanyID;
			Guid dFarmID = this.FarmID;
			string dSeason = this.Season;
			string dOperation = this.Operation;

			lock (typeof(DatabaseLocker)) {
				string deleteSQL = "Update companyfarmrxoperations set deleted = 1 WHERE companyfarmrxoperationid=@companyfarmrxoperationid";

				using (var cnDeletecompanyfarmrxoperation = new SQLiteConnection(DBInfo.ConnectionString)) {
					using (var cmdDeletecompanyfarmrxoperation = new SQLiteCommand(deleteSQL, cnDeletecompanyfarmrxoperation)) {
						cnDeletecompanyfarmrxoperation.Open();

						cmdDeletecompanyfarmrxoperation.Parameters.AddWithValue("@companyfarmrxoperationid", CompanyFarmRxOperationID);

						cmdDeletecompanyfarmrxoperation.ExecuteNonQuery();
						ClearObject();
					}
					cnDeletecompanyfarmrxoperation.Close();
				}
			}

			Deleted = true;

			if (DBInfo.CREventSource != null) {
				DBInfo.CREventSource.CompanyFarmRxOperation_Changed(dCompanyFarmRxOperationID, dCompanyID, dFarmID, dSeason, dOperation, sourceScreen, CREventTypeVerb.Destroy);
			}
		}
	}
}
