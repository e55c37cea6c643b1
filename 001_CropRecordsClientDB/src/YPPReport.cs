/*
 * Maps one row of the SQLite yppreports table to an object that can be loaded by id, saved and
 * soft-deleted. Load, the existence check in SaveObject, UpdateSaved and InsertNew each open a
 * short-lived connection inside a lock on typeof(DatabaseLocker). SaveObject first asks whether
 * the id already has a row and then calls UpdateSaved or InsertNew. The parameterless Save records
 * a new revision before writing, while Save(Revision), used when applying sync, does not. Delete
 * marks the row with deleted=1 and clears the object.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using System.Data.SQLite;
using static System.Runtime.InteropServices.JavaScript.JSType;  //-V3190 Needed for WASM
using DataRow = System.Data.DataRow;  //-V3190 Needed for WASM
using DataTable = System.Data.DataTable;  //-V3190 Needed for WASM

namespace CropRecordsClientDB
{
	public class YPPReport : BaseRow, IYPPReport
	{

		/// <summary>
		/// The report id is the row key, the value that Load and every SQL statement here match on.
		/// </summary>
		public override Guid RowID()
		{
			return this.YPPReportID;
		}
		#region Public Properties 

		public Guid YPPReportID { get; set; } = Guid.Empty;
		public Guid CropPlantingID { get; set; } = Guid.Empty;
		public string ReportStatus { get; set; } = "";		
		#endregion

		#region Constructor
		public YPPReport(DBInfo dbinfo)
		{
			this.init();
			this.DBInfo = dbinfo;
		}
		/// <summary>
		/// Loads at once; if no row matches, the fields are cleared but yppReportId is kept, so a
		/// later Save inserts under that id.
		/// </summary>
		public YPPReport(DBInfo dbinfo, Guid yppReportId)
		{
			this.init();
			this.DBInfo = dbinfo;
			this.Load(yppReportId);
		}


		private void init()
		{
			this.TableName = "yppreports";
			this.ObjectName = "yppreport";
		}
		#endregion

		#region Load
		/// <summary>
		/// Reloads from the Database
		/// </summary>
		/// <returns></returns>
		public bool Reload()
		{
			return Load(YPPReportID);
		}

		/// <summary>
		/// Call to Load an existing item.
		/// </summary>
		/// <param name="yppReportIdToLoad"></param>
		/// <returns></returns>
		public bool Load(Guid yppReportIdToLoad)
		{
			// Set before the query so the requested id is in place even when the lookup is skipped
			// or throws.
			this.YPPReportID = yppReportIdToLoad;

			bool foundRecord = false;
			// An empty id skips the query, so foundRecord stays false and the object is cleared
			// with Guid.Empty as its id.
			if (yppReportIdToLoad != Guid.Empty)
			{
				lock (typeof(DatabaseLocker))
				{
					string sql = "SELECT * FROM yppreports WHERE yppreportid=@yppreportid";

					using (SQLiteConnection connection = new SQLiteConnection(this.DBInfo.ConnectionString))
					{

						connection.Open();

						using (SQLiteCommand cmd = new SQLiteCommand(sql, connection))
						{
							cmd.Parameters.AddWithValue("@yppreportid", yppReportIdToLoad);

							using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, this.TimingLogger))
							{
								DataTable dt = new DataTable();
								da.Fill(dt);
								// Only the first matching row is read.
								if (dt != null && dt.Rows.Count > 0)
								{
									DataRow dr1 = dt.Rows[0];
									foundRecord = this.LoadFromDataRow(dr1);
								}
							}
						}

						connection.Close();
					}
				}
			}
			// Clear also wipes the id, so it is restored here. For example, Load(X) with no row
			// leaves YPPReportID = X and ExistsInDatabase false, and a later Save then inserts X.
			if (!foundRecord)
			{
				this.Clear();
				this.YPPReportID = yppReportIdToLoad;
			}

			return foundRecord;

		}


		/// <summary>
		/// Casts each column straight to its type, so a DBNull or a value of another type throws
		/// instead of returning false; a read that completes always returns true.
		/// </summary>
		public bool LoadFromDataRow(System.Data.DataRow dr1)
		{
			this.YPPReportID = (Guid)dr1["yppreportid"];
			this.CropPlantingID = (Guid)dr1["cropplantingid"];
			this.ReportStatus = (string)dr1["reportstatus"];
			// The deleted column is read as a 64-bit integer, and any nonzero value means deleted,
			// matching the 1 or 0 written on save.
			long lDeleted = (long)dr1["deleted"];
			this.Deleted = lDeleted == 0 ? false : true;
			this.ExistsInDatabase = true;
			return true;
		}

		/// <summary>
		/// Clears the information for this object (and sets ID to Empty Guid)
		/// </summary>
		private void Clear()
		{
			// Deleted is not reset here and keeps its earlier value unless the caller sets it.
			this.YPPReportID = Guid.Empty;
			this.CropPlantingID = Guid.Empty;
			this.ReportStatus = string.Empty;
			this.ExistsInDatabase = false;
		}
		#endregion

		#region Public Save Override
		/// <summary>
		/// Called from Sync code so does not create a new revision.
		/// </summary>
		/// <param name="revision"></param>
		public void Save(Revision revision)
		{
			// Passes false, so no new revision is recorded for a change that arrived through sync.
			this.SaveObject(false);
		}

		public void Save()
		{
			this.SaveObject(true);
		}

		/// <summary>
		/// Public Save method for object. Saves the values to the database.
		/// </summary>
		private void SaveObject(bool AddRevision)
		{
			// An object without an id gets a fresh Guid and then takes the insert path.
			if (this.YPPReportID == Guid.Empty)
				this.YPPReportID = Guid.NewGuid();

			bool saved = false;

			// The check looks only for a row with this id, including rows marked deleted, so
			// saving a soft-deleted id updates that row rather than inserting a new one.
			lock (typeof(DatabaseLocker))
			{
				// Check if this is a new or existing record
				string sql = "Select yppreportid From yppreports WHERE yppreportid=@yppreportid";

				using (SQLiteConnection connection = new SQLiteConnection(this.DBInfo.ConnectionString))
				{
					using (SQLiteCommand cmd = new SQLiteCommand(sql, connection))
					{
						connection.Open();
						cmd.Parameters.AddWithValue("@yppreportid", this.YPPReportID);

						using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, this.TimingLogger))
						{
							DataTable dt = new DataTable();
							da.Fill(dt);
							if (dt != null && dt.Rows.Count > 0)
							{
								saved = true;
							}
						}
					}

					connection.Close();
				}
			}

			if (saved)
				this.UpdateSaved(AddRevision);
			else
				this.InsertNew(AddRevision);
		}
		#endregion

		#region Update / Insert / Delete / Clear
		private void UpdateSaved(bool AddRevision)
		{
			//Create a new revision 
			if (AddRevision)
				this.NewRevision();

			lock (typeof(DatabaseLocker))
			{
				string sql = "UPDATE yppreports SET cropplantingid=@cropplantingid,reportstatus=@reportstatus,deleted=@deleted " +
					" WHERE yppreportid=@yppreportid;";
				using (SQLiteConnection connection = new SQLiteConnection(this.DBInfo.ConnectionString))    //-V3008 Unlike elsewhere by design
				{
					connection.Open();

					using (SQLiteCommand cmd = new SQLiteCommand(sql, connection))
					{
						cmd.Parameters.AddWithValue("@cropplantingid", this.CropPlantingID);
						cmd.Parameters.AddWithValue("@yppreportid", this.YPPReportID);
						cmd.Parameters.AddWithValue("@reportstatus", this.ReportStatus);
						// Deleted is stored as 1 or 0 in a long, the form LoadFromDataRow expects.
						long lDeleted = this.Deleted ? 1u : 0u;
						cmd.Parameters.AddWithValue("@deleted", lDeleted);
						cmd.ExecuteNonQuery();
					}

					connection.Close();
				}
				this.ExistsInDatabase = true;
			}
		}

		/// <summary>
		/// Writes the same columns as UpdateSaved, but as an INSERT, and then sets ExistsInDatabase
		/// to true.
		/// </summary>
		private void InsertNew(bool AddRevision)
		{
			//Create a new revision 
			if (AddRevision)
				this.NewRevision();

			lock (typeof(DatabaseLocker))
			{
				string tablename = "yppreports";
				string sql = "INSERT INTO " + tablename + " (yppreportid,cropplantingid,reportstatus,deleted) " +
					"VALUES (@yppreportid,@cropplantingid,@reportstatus,@deleted);";

				using (SQLiteConnection connection = new SQLiteConnection(this.DBInfo.ConnectionString))    //-V3008 Unlike elsewhere by design
				{
					connection.Open();

					using (SQLiteCommand cmd = new SQLiteCommand(sql, connection))
					{
						cmd.Parameters.AddWithValue("@yppreportid", this.YPPReportID);
						cmd.Parameters.AddWithValue("@cropplantingid", this.CropPlantingID);
						cmd.Parameters.AddWithValue("@reportstatus", this.ReportStatus);
						long lDeleted = this.Deleted ? 1u : 0u;
						cmd.Parameters.AddWithValue("@deleted", lDeleted);
						cmd.ExecuteNonQuery();
					}

					connection.Close();
				}
				this.ExistsInDatabase = true;
			}
		}
		#endregion

		#region Delete
		public void Delete()
		{
			Delete(true);
		}
		/// <summary>
		/// A soft delete: the row stays with deleted=1, so Load can still read it back.
		/// </summary>
		public void Delete(bool AddRevision)
		{
			// Record deleted revision
			if (AddRevision)
				this.NewDeletedRevision();

			string sql = "UPDATE yppreports SET deleted=1 WHERE yppreportid=@yppreportid";

			using (SQLiteConnection connection = new SQLiteConnection(this.DBInfo.ConnectionString))
			{
				connection.Open();

				using (SQLiteCommand cmd = new SQLiteCommand(sql, connection))
				{
					cmd.Parameters.AddWithValue("@yppreportid", this.YPPReportID);

					cmd.ExecuteNonQuery();
				}

				connection.Close();
			}
			this.Clear(); //Clear the data (And sets the ID of this particular object back to Empty Guid
			
			this.Deleted = true;  //Reset deleted to true after the Clear()
		}
		#endregion 
	} //End of Class
}
