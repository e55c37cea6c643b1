/*
 * Maps one row of the adjacentcropreportpdfs table, which records a report date and links a report
 * to a file reference, farm contact and farm, onto a BaseRow. Load, SaveObject and Delete each
 * take a lock on typeof(DatabaseLocker) around their SQLite work, serialising them with any other
 * code that locks the same type. Save checks for the key and then updates or inserts, adding a
 * revision first. Delete flags the row with deleted=1 and keeps it. None of these methods catch
 * exceptions, so database errors reach the caller.
 */
using System;
using System.Data.SQLite;
using System.Data;
using CropRecordsPCL.Models;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;


namespace CropRecordsClientDB
{
	public class AdjacentCropReportPDF:BaseRow,IAdjacentCropReportPDF 
	{
		//=======================================
		public override Guid RowID()
		{
			// Returns the backing field, which Load, ClearObject and SaveObject can change.
			return _AdjacentCropReportPDFID;
		}
		//=======================================
		#region Properties
		private Guid _AdjacentCropReportPDFID = Guid.Empty;

		public Guid AdjacentCropReportPDFID
		{
			get { return _AdjacentCropReportPDFID; }
			set { _AdjacentCropReportPDFID = value; }
		}

		private Guid _AdjacentCropReportID = Guid.Empty;

		public Guid AdjacentCropReportID
		{
			get { return _AdjacentCropReportID; }
			set { _AdjacentCropReportID = value; }
		}

		/// <summary>
		/// Defaults to the time the object is built, and ClearObject resets it to the current UTC
		/// time again.
		/// </summary>
		private DateTime _ReportDate = DateTime.UtcNow;

		public DateTime ReportDate
		{
			get { return _ReportDate; }
			set { _ReportDate = value; }
		}

		private Guid _FileReferenceID = Guid.Empty;

		public Guid FileReferenceID
		{
			get { return _FileReferenceID; }
			set { _FileReferenceID = value; }
		}

		private Guid _FarmContactID = Guid.Empty;

		public Guid FarmContactID
		{
			get { return _FarmContactID; }
			set { _FarmContactID = value; }
		}

		private Guid _FarmID = Guid.Empty;

		public Guid FarmID
		{
			get { return _FarmID; }
			set { _FarmID = value; }
		}
		#endregion

		//=======================================
		public Farm_Desktop Farm
		{
			// Each read builds a new Farm_Desktop from DBInfo and the farm ID; setting null stores
			// Guid.Empty.
			get { return new Farm_Desktop(DBInfo, _FarmID); }
			set { if (value != null) _FarmID = value.FarmID; else _FarmID=Guid.Empty; }
		}

		#region Constructor and Destructor and Init
		public AdjacentCropReportPDF(DBInfo dbinfo)
		{
			init();
			DBInfo = dbinfo;
		}

		/// <summary>
		/// The Guid is used as this PDF row's own key, not the report's.
		/// </summary>
		public AdjacentCropReportPDF(DBInfo dbinfo, Guid adjacentCropReportID)
		{
			init();
			DBInfo = dbinfo;
			Load(adjacentCropReportID);
		}

		void init()
		{
			TableName = "adjacentcropreportpdfs"; ObjectName = "adjacentcropreportpdf";
		} 
		#endregion
		
		
		//=======================================
		#region LoadAsync
		private bool Load(Guid adjacentcropreportpdfID)
		{
			bool bOK = false;
			if (adjacentcropreportpdfID != Guid.Empty)
			{
				// Locking the type object shares one lock with every other place in the process
				// that locks typeof(DatabaseLocker).
				lock (typeof(DatabaseLocker))
				{
					string strsql = "SELECT * FROM adjacentcropreportpdfs WHERE adjacentcropreportpdfid=@adjacentcropreportpdfid";

					
					using (var con = new SQLiteConnection(DBInfo.ConnectionString))
					{
						con.Open();
						using (var cmd = new SQLiteCommand(strsql, con))
						{
							cmd.Parameters.AddWithValue("@adjacentcropreportpdfid", adjacentcropreportpdfID);
							using (SRSQLiteDataAdapter adap = new SRSQLiteDataAdapter(cmd, TimingLogger))
							{
								DataTable dt = new DataTable();
								adap.Fill(dt);
								if (dt != null && dt.Rows.Count > 0)
								{
									DataRow row = dt.Rows[0];
									// The ID is assigned only when a row is found; otherwise
									// ClearObject leaves it empty.
									_AdjacentCropReportPDFID = adjacentcropreportpdfID;
									_AdjacentCropReportID = (Guid)row["adjacentcropreportid"];
									// reportdate is stored as DateTime ticks and read back marked
									// as UTC; for example, a stored 10000000 becomes one second
									// after 0001-01-01 UTC.
									_ReportDate = new DateTime((long)row["reportdate"], DateTimeKind.Utc);
									_FileReferenceID = (Guid)row["filereferenceid"];
									_FarmContactID = (Guid)row["farmcontactid"];
									_FarmID = (Guid)row["farmid"];																	
									
									long ldeleted = (long)(row["deleted"]);
									Deleted = (ldeleted == 0) ? false : true;
									bOK = true;
								}
							}
						}
						con.Close();
					}
				} 
			}

			// An empty key and a missing row both reset every field and return false;
			// ExistsInDatabase is not changed here.
			if (!bOK)
			{
				ClearObject();
			}			
			return bOK;
		}

		/// <summary>
		/// Resets the key and links to Guid.Empty and Deleted to false, matching the field
		/// initialisers.
		/// </summary>
		private void ClearObject()
		{			_AdjacentCropReportPDFID =  Guid.Empty;			_AdjacentCropReportID =  Guid.Empty;			_ReportDate = DateTime.UtcNow;			_FileReferenceID =  Guid.Empty;			_FarmContactID =  Guid.Empty;			_FarmID =  Guid.Empty; Deleted=false;
		}
		#endregion

		
		//=======================================
		#region Save
		
		public void Save() { SaveObject(true); }

		void SaveObject(bool AddRevision)
		{
			// A new object gets a fresh key, so the lookup below misses and InsertNew runs.
			if (_AdjacentCropReportPDFID == Guid.Empty)
			{
				_AdjacentCropReportPDFID = Guid.NewGuid();
			}
			
			bool Exists = false;
			lock (typeof(DatabaseLocker))
			{
				string strsql = "Select adjacentcropreportpdfid From adjacentcropreportpdfs WHERE adjacentcropreportpdfid=@adjacentcropreportpdfid";
				
				using (var con = new SQLiteConnection(DBInfo.ConnectionString))
				{
					using (var cmd = new SQLiteCommand(strsql, con))
					{
						con.Open();
						cmd.Parameters.AddWithValue("@adjacentcropreportpdfid", _AdjacentCropReportPDFID);
						using (SRSQLiteDataAdapter adap = new SRSQLiteDataAdapter(cmd, TimingLogger))
						{
							DataTable dt = new DataTable();
							adap.Fill(dt);
							if (dt != null && dt.Rows.Count > 0)
							{
								Exists = true;
							}
						}
						con.Close();
					}
				}
			}
			// The existence check releases its lock before UpdateSaved or InsertNew take the lock
			// again for the write.
			if (Exists) { UpdateSaved(AddRevision); }
			else { InsertNew(AddRevision); }
		}

		public void Save(Revision rev)
		{ }

		private void UpdateSaved(bool AddRevision)
		{
			
			// NewRevision is called outside the lock, before the UPDATE runs.
			if (AddRevision)
			{
				NewRevision();
			}
			lock (typeof(DatabaseLocker))
			{
				// The UPDATE does not touch the deleted column, so saving a deleted row keeps it
				// flagged.
				string strsql = "UPDATE adjacentcropreportpdfs SET adjacentcropreportid=@adjacentcropreportid,reportdate=@reportdate,filereferenceid=@filereferenceid,farmcontactid=@farmcontactid,farmid=@farmid  WHERE adjacentcropreportpdfid=@adjacentcropreportpdfid;";

				
				using (var con = new SQLiteConnection(DBInfo.ConnectionString))
				{
					con.Open();
					using (var cmd = new SQLiteCommand(strsql, con))
					{
						cmd.Parameters.AddWithValue("@adjacentcropreportid", _AdjacentCropReportID);
						// The date is written as its raw Ticks with no time-zone conversion.
						cmd.Parameters.AddWithValue("@reportdate", _ReportDate.Ticks);
						cmd.Parameters.AddWithValue("@filereferenceid", _FileReferenceID);
						cmd.Parameters.AddWithValue("@farmcontactid", _FarmContactID);
						cmd.Parameters.AddWithValue("@farmid", _FarmID);						
						
						cmd.Parameters.AddWithValue("@adjacentcropreportpdfid", _AdjacentCropReportPDFID);

						cmd.ExecuteNonQuery();
					}
					con.Close();
				}
				ExistsInDatabase = true;
			}
		}

		private void InsertNew(bool AddRevision)
		{
			if (AddRevision)
			{
				NewRevision();
			}
			lock (typeof(DatabaseLocker))
			{
				// New rows write the current Deleted flag as 1 or 0; a new object starts with 0.
				string strsql = "INSERT INTO adjacentcropreportpdfs (adjacentcropreportpdfid,deleted,adjacentcropreportid,reportdate,filereferenceid,farmcontactid,farmid) VALUES (@adjacentcropreportpdfid,@deleted,@adjacentcropreportid,@reportdate,@filereferenceid,@farmcontactid,@farmid);";

				using (var con = new SQLiteConnection(DBInfo.ConnectionString))
				{
					con.Open();
					using (var cmd = new SQLiteCommand(strsql, con))
					{
						
						cmd.Parameters.AddWithValue("@adjacentcropreportpdfid", _AdjacentCropReportPDFID);
						long ldeleted = (Deleted)?1L:0L;						
						cmd.Parameters.AddWithValue("@deleted", ldeleted);
						cmd.Parameters.AddWithValue("@adjacentcropreportid", _AdjacentCropReportID);
						cmd.Parameters.AddWithValue("@reportdate", _ReportDate.Ticks);
						cmd.Parameters.AddWithValue("@filereferenceid", _FileReferenceID);
						cmd.Parameters.AddWithValue("@farmcontactid", _FarmContactID);
						cmd.Parameters.AddWithValue("@farmid", _FarmID);
						
						cmd.ExecuteNonQuery();
					}
					con.Close();
				}
				ExistsInDatabase = true;
			}
		}
		#endregion

		//=======================================
		#region Delete
		public void Delete() { Delete(true); }

		public void Delete(bool AddRevision)
		{
			if (AddRevision)
			{
				// The deleted revision is recorded before the row is flagged.
				NewDeletedRevision();
			}

			lock (typeof(DatabaseLocker))
			{
				string strsql = "Update adjacentcropreportpdfs set deleted = 1 WHERE adjacentcropreportpdfid=@adjacentcropreportpdfid";

				using (var con = new SQLiteConnection(DBInfo.ConnectionString))
				{
					using (var cmd = new SQLiteCommand(strsql, con))
					{
						con.Open();
						cmd.Parameters.AddWithValue("@adjacentcropreportpdfid", _AdjacentCropReportPDFID);
						cmd.ExecuteNonQuery();
						// ClearObject runs after the UPDATE, so the object's key and links become
						// empty; Deleted is then set to true and is the only state left.
						ClearObject();
					}
					con.Close();
				}
			}			
			Deleted = true;
		}
		#endregion

		//=======================================

	}
}
