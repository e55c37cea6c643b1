/*
 * Declares the event argument fields for this row type and an extension method on Company that
 * lists the non-deleted rows for one farm and season. Query results become CompanyFarmRxOperation
 * objects through LoadFromDataRow, which marks each returned object as existing in the database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using Database = CropRecordsClientDB_Standard.Database;
using SQLiteWrapper = CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB {

	public class CompanyFarmRxOperation_EventArgs : CR_EventArgs {
		public Guid CompanyFarmRxOperationID = Guid.Empty;
		public Guid CompanyID = Guid.Empty;
		public Guid FarmID = Guid.Empty;
		public string Season = "";
		public string Note = "";
	}

	public static class CompanyFarmRxOperation_Manager {
		/// <summary>
		/// Matches company, farm and season exactly and returns an empty list when nothing matches.
		/// A null farm throws when its FarmID is read.
		/// </summary>
		public static List<CompanyFarmRxOperation> GetCompanyFarmRxOperations(this Company company, Farm_Desktop farm, string season) {
			var returnList = new List<CompanyFarmRxOperation>();

			string selectSQL = "SELECT * FROM companyfarmrxoperations WHERE (deleted = 0) and companyid=@companyid and farmid=@farmid and season=@season ";


			using (var cnGetCompanyFarmRxOperation = new SQLiteConnection(company.DBInfo.ConnectionString)) {
				cnGetCompanyFarmRxOperation.Open();
				using (var cmdGetCompanyFarmRxOperation = new SQLiteCommand(selectSQL, cnGetCompanyFarmRxOperation)) {
					cmdGetCompanyFarmRxOperation.Parameters.AddWithValue("@companyid", company.CompanyID);
					cmdGetCompanyFarmRxOperation.Parameters.AddWithValue("@farmid", farm.FarmID);
					cmdGetCompanyFarmRxOperation.Parameters.AddWithValue("@season", season);

					using (var dt = new DataTable()) {
						using (var da = new SQLiteWrapper.SRSQLiteDataAdapter(cmdGetCompanyFarmRxOperation, company.TimingLogger)) {
							da.Fill(dt);

							if (dt != null) {
								foreach (DataRow dr in dt.Rows) {
									var newio = new CompanyFarmRxOperation(company.DBInfo);
									newio.LoadFromDataRow(dr);
									returnList.Add(newio);
								}
							}
						}
					}
				}
				cnGetCompanyFarmRxOperation.Close();
			}
			return returnList;
		}
	}
}
