/*
 * Maps one row of fieldhistoryreportpdfs onto an object that loads, saves and soft-deletes itself
 * in SQLite. The row holds a field history report ID, a report date, a file reference, a farm
 * contact and a farm. Load fills the backing fields or clears them. Save checks whether the ID
 * exists and then calls UpdateSaved or InsertNew. Delete sets the deleted column to 1. Each query
 * runs on its own connection inside lock(typeof(DatabaseLocker)), so database work by code taking
 * that same lock runs one at a time. No method here catches exceptions, so SQLite errors reach the
 * caller.
 */
using System;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using NLog;

namespace CropRecordsClientDB
{
	public class FieldHistoryReportPDF : BaseRow, CropRecordsPCL.Models.IFieldHistoryReportPDF
	{


		#region public properties

		/// <summary>
		/// report the object is referring to
		/// </summary>
		/// 
		public Guid FieldHistoryReportPDFID
		{
			get;
			set;
		} = Guid.Empty;

		public Guid FieldHistoryReportID
		{
			get;
			set;
		} = Guid.Empty;

		/// <summary>
		/// Starts as the UTC time at which the object was created, and a cleared object gets a
		/// fresh one.
		/// </summary>
		private DateTime _ReportDate = DateTime.UtcNow;
		public DateTime ReportDate
		{
			get
			{
				return _ReportDate;
			}
			set { _ReportDate = value; }
		}

		private Guid _FileReferenceID = Guid.Empty;
		public Guid FileReferenceID
		{
			get
			{
				return _FileReferenceID;
			}
			set { _FileReferenceID = value; }
		}

		private Guid _FarmContactID = Guid.Empty;
		public Guid FarmContactID
		{
			get
			{
				return _FarmContactID;
			}
			set { _FarmContactID = value; }
		}

		private Guid _FarmID = Guid.Empty;
		public Guid FarmID
		{
			get
			{
				return _FarmID;
			}
			set { _FarmID = value; }
		}

		/// <summary>
		/// Each read builds a new Farm_Desktop from DBInfo and _FarmID. Assigning null stores
		/// Guid.Empty.
		/// </summary>
		public Farm_Desktop Farm
		{
			get
			{
				return new Farm_Desktop(DBInfo, _FarmID);
			}
			set
			{
				if (value != null)
				{
					_FarmID = value.FarmID;
				}
				else
				{
					_FarmID = Guid.Empty;
				}
			}
		}

		public override Guid RowID()
		{
			return FieldHistoryReportPDFID;
		}

		#endregion


		#region private properties
		#endregion

		#region functions


		#region Constructors

		public FieldHistoryReportPDF(DBInfo dbinfo)
		{
			init();
			DBInfo = dbinfo;
		}

		/// <summary>
		/// The second argument is the report PDF's own ID, which is passed to Load. An empty or
		/// unknown ID leaves the object cleared.
		/// </summary>
		public FieldHistoryReportPDF(DBInfo dbinfo, Guid adjacentCropReportID)
		{
			init();
			DBInfo = dbinfo;
			Load(adjacentCropReportID);
		}

		private void init()
		{
			TableName = "fieldhistoryreportpdfs";
			ObjectName = "fieldhistoryreportpdf";
		}

		#endregion

		/// <summary>
		/// FieldHistoryReportPDFID is set only when a row is found. ClearObject does not touch
		/// ExistsInDatabase, so it keeps its earlier value on a miss.
		/// </summary>
		bool Load(Guid fieldhistoryreportpdfID)
		{
			bool IsLoaded = false;
			if (fieldhistoryreportpdfID != Guid.Empty)
			{
				// Locks on the Type object of DatabaseLocker, so any code locking on that same
				// type waits until this query is done.
				lock (typeof(DatabaseLocker))
				{
					string Query = "SELECT * FROM fieldhistoryreportpdfs WHERE fieldhistoryreportpdfid=@fieldhistoryreportpdfid";
					using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
					{
						conn.Open();
						using (SQLiteCommand cmd = new SQLiteCommand(Query, conn))
						{
							cmd.Parameters.AddWithValue("@fieldhistoryreportpdfid", fieldhistoryreportpdfID);
							using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(cmd, TimingLogger))
							{
								DataTable dt = new DataTable();
								adapter.Fill(dt);
								if (dt != null && dt.Rows.Count > 0)
								{
									DataRow dr = dt.Rows[0];
									this.FieldHistoryReportPDFID = fieldhistoryreportpdfID;
									this.FieldHistoryReportID = (Guid)dr["fieldhistoryreportid"];
									//this.reportDate
									_ReportDate = new DateTime((long)dr["reportdate"], DateTimeKind.Utc);
									this._FileReferenceID = (Guid)dr["filereferenceid"];
									this._FarmContactID = (Guid)dr["farmcontactid"];
									this._FarmID = (Guid)dr["farmid"];
									//this.deleted
									long longDeleted = (long)dr["deleted"];
									// Any non-zero value means deleted.
									this.Deleted = (longDeleted == 0) ? false : true;

									IsLoaded = true;
									ExistsInDatabase = true;
								}
							}
						}
						conn.Close();
					}
				}
			}
			if (!IsLoaded)
			{
				// new entry
				ClearObject();
			}
			return IsLoaded;
		}


		/// <summary>
		/// clear all the data in this object
		/// </summary>
		private void ClearObject()
		{
			FieldHistoryReportPDFID = Guid.Empty;
			FieldHistoryReportID = Guid.Empty;
			_ReportDate = DateTime.UtcNow;
			_FileReferenceID = Guid.Empty;
			_FarmContactID = Guid.Empty;
			_FarmID = Guid.Empty;
			Deleted = false;
		}

		/// <summary>
		/// saves the object.  If the primary key does not exist, a new entry is inserted into the database
		/// </summary>
		public void Save()
		{
			SaveObject(true);
		}

		void SaveObject(bool AddRevision)
		{
			// An unsaved object gets a new key here, so the INSERT never uses Guid.Empty.
			if (this.FieldHistoryReportPDFID == Guid.Empty)
			{
				this.FieldHistoryReportPDFID = Guid.NewGuid();
			}

			// Does this entry exist in the database?
			bool ExistsInDB = false;
			// The local ExistsInDB, not the ExistsInDatabase property, decides between UPDATE and
			// INSERT.
			lock (typeof(DatabaseLocker))
			{
				string Query = "Select fieldhistoryreportpdfid From fieldhistoryreportpdfs WHERE fieldhistoryreportpdfid=@fieldhistoryreportpdfid";
				using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
				{
					using (SQLiteCommand cmd = new SQLiteCommand(Query, conn))
					{
						conn.Open();

						cmd.Parameters.AddWithValue("@fieldhistoryreportpdfid", FieldHistoryReportPDFID);
						using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(cmd, TimingLogger))
						{
							DataTable dt = new DataTable();
							adapter.Fill(dt);
							if (dt != null && dt.Rows.Count > 0)
							{
								ExistsInDB = true;
							}
						}
					}
					conn.Close();
				}
			}

			if (ExistsInDB)
			{
				UpdateSaved(AddRevision);
			}
			else
			{
				InsertNew(AddRevision);
			}
		}


		public void Save(Revision rev)
		{
			// intentionally left blank
		}

		/// <summary>
		/// Every column except deleted is written, so the soft-delete flag changes only through
		/// Delete. ExistsInDatabase is set only after the UPDATE returns.
		/// </summary>
		void UpdateSaved(bool AddRevision)
		{
			if (AddRevision)
			{
				NewRevision();
			}

			lock (typeof(DatabaseLocker))
			{
				string Query = "UPDATE fieldhistoryreportpdfs SET fieldhistoryreportid=@fieldhistoryreportid,reportdate=@reportdate,filereferenceid=@filereferenceid,farmcontactid=@farmcontactid,farmid=@farmid " +
				" WHERE fieldhistoryreportpdfid=@fieldhistoryreportpdfid;";
				using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
				{
					conn.Open();
					using (SQLiteCommand cmd = new SQLiteCommand(Query, conn))
					{
						cmd.Parameters.AddWithValue("@fieldhistoryreportid", this.FieldHistoryReportID);
						// Ticks is a 64-bit count of 100-nanosecond units, which Load reads back
						// as a long.
						cmd.Parameters.AddWithValue("@reportdate", _ReportDate.Ticks);
						cmd.Parameters.AddWithValue("@filereferenceid", this._FileReferenceID);
						cmd.Parameters.AddWithValue("@farmcontactid", this._FarmContactID);
						cmd.Parameters.AddWithValue("@farmid", this._FarmID);
						cmd.Parameters.AddWithValue("@fieldhistoryreportpdfid", this.FieldHistoryReportPDFID);

						cmd.ExecuteNonQuery();
					}
					conn.Close();
				}
			}

			ExistsInDatabase = true;
		}

		void InsertNew(bool AddRevision)
		{
			if (AddRevision)
			{
				NewRevision();
			}

			lock (typeof(DatabaseLocker))
			{
				// Unlike the UPDATE, the INSERT also writes deleted, as 0 or 1 from the Deleted
				// property.
				string Query = "INSERT INTO fieldhistoryreportpdfs (fieldhistoryreportpdfid,deleted,fieldhistoryreportid,reportdate,filereferenceid,farmcontactid,farmid) " +
					" VALUES (@fieldhistoryreportpdfid,@deleted,@fieldhistoryreportid,@reportdate,@filereferenceid,@farmcontactid,@farmid);";
				using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
				{
					conn.Open();
					using (SQLiteCommand cmd = new SQLiteCommand(Query, conn))
					{
						cmd.Parameters.AddWithValue("@fieldhistoryreportpdfid", this.FieldHistoryReportPDFID);
						long longDeleted = (this.Deleted == false) ? 0 : 1;
						cmd.Parameters.AddWithValue("@deleted", longDeleted);
						cmd.Parameters.AddWithValue("@fieldhistoryreportid", this.FieldHistoryReportID);
						cmd.Parameters.AddWithValue("@reportdate", _ReportDate.Ticks);
						cmd.Parameters.AddWithValue("@filereferenceid", this._FileReferenceID);
						cmd.Parameters.AddWithValue("@farmcontactid", this._FarmContactID);
						cmd.Parameters.AddWithValue("@farmid", this._FarmID);

						cmd.ExecuteNonQuery();
					}
					conn.Close();
				}
			}

			ExistsInDatabase = true;
		}

		/// <summary>
		/// Deletes the entry from the database
		/// </summary>
		public void Delete()
		{
			// Passes true, so NewDeletedRevision is called before the row is marked.
			Delete(true);
		}

		/// <summary>
		/// Marks the row with deleted = 1 instead of removing it. With AddRevision true,
		/// NewDeletedRevision runs before the UPDATE.
		/// </summary>
		public void Delete(bool AddRevision)
		{
			if (AddRevision)
			{
				NewDeletedRevision();
			}

			lock (typeof(DatabaseLocker))
			{
				string Query = "Update fieldhistoryreportpdfs set deleted = 1 WHERE fieldhistoryreportpdfid=@fieldhistoryreportpdfid";
				using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
				{
					using (SQLiteCommand cmd = new SQLiteCommand(Query, conn))
					{
						conn.Open();

						cmd.Parameters.AddWithValue("@fieldhistoryreportpdfid", this.FieldHistoryReportPDFID);
						cmd.ExecuteNonQuery();

						this.ClearObject();
					}
					conn.Close();
				}
			}

			Deleted = true;
		}

		#endregion

	}
}
