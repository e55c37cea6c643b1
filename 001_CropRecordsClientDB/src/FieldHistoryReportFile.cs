/*
 * Maps one row of the fieldhistoryreportfiles table onto an object that can be loaded, saved and
 * soft-deleted through SQLite; the row links a field history report ID to a file reference ID.
 * Load fills the fields from the row, or clears them when no row is found. Save checks whether the
 * row ID already exists and then calls UpdateSaved or InsertNew. Delete only sets the deleted
 * column to 1. Each database step opens and closes its own connection from
 * DBInfo.ConnectionString, so DBInfo must be set first, as both constructors do.
 */
using System;
using System.Data;
using System.Data.SQLite;
using NLog;

namespace CropRecordsClientDB
{
	public class FieldHistoryReportFile : BaseRow, CropRecordsPCL.Models.IFieldHistoryReportFile
	{
		#region public properties

		/// <summary>
		/// report the object is referring to
		/// </summary>
		/// 
		public Guid FieldHistoryReportFileID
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
		/// Gives the base class the primary key of this row.
		/// </summary>
		public override Guid RowID()
		{
			return FieldHistoryReportFileID;
		}

		public Guid FileReferenceID
		{
			get;
			set;
		} = Guid.Empty;

		/// <summary>
		/// Each read builds a new FileReference from DBInfo and the current FileReferenceID, so
		/// changes made on a returned instance are not held by this object. The setter keeps only
		/// the ID of the given reference.
		/// </summary>
		public FileReference FileReference
		{
			get { return new FileReference(DBInfo, FileReferenceID); }
			set { FileReferenceID = value.FileReferenceID; }
		}

		#endregion


		#region private properties

		NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

		#endregion

		#region functions


		#region Constructors

		public FieldHistoryReportFile(DBInfo dbinfo)
		{
			init();
			DBInfo = dbinfo;
		}

		/// <summary>
		/// Loads at once. If the ID is Guid.Empty or no row matches, the object is left cleared,
		/// with an empty ID and ExistsInDatabase false.
		/// </summary>
		public FieldHistoryReportFile(DBInfo dbinfo, Guid FieldHistoryReportFileID)
		{
			init();
			DBInfo = dbinfo;
			Load(FieldHistoryReportFileID);
		}

		/// <summary>
		/// Sets the table and object names the base class works with. Both constructors call this
		/// before DBInfo is assigned or anything is loaded.
		/// </summary>
		void init()
		{
			TableName = "fieldhistoryreportfiles";
			ObjectName = "fieldhistoryreportfile";
		}

		#endregion

		public bool Load(Guid FieldHistoryReportFileIDToLoad)
		{
			// The ID is set before the query so that a found row keeps it. Clear sets it back to
			// Guid.Empty when nothing is loaded.
			this.FieldHistoryReportFileID = FieldHistoryReportFileIDToLoad;
			bool IsLoaded = false;
			try
			{
				if (FieldHistoryReportFileIDToLoad != Guid.Empty)
				{

					string Query = "SELECT * FROM fieldhistoryreportfiles WHERE fieldhistoryreportfileid=@fieldhistoryreportfileid";
					using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
					{
						conn.Open();
						using (SQLiteCommand cmd = new SQLiteCommand(Query, conn))
						{
							cmd.Parameters.AddWithValue("@fieldhistoryreportfileid", FieldHistoryReportFileIDToLoad);
							using (DataTable dt = new DataTable())
							{
								using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd))
								{
									adapter.Fill(dt);
									// Only the first row is read; the query filters on the key
									// column.
									if (dt != null && dt.Rows.Count > 0)
									{
										DataRow dr = dt.Rows[0];
										this.FieldHistoryReportID = (Guid)dr["fieldhistoryreportid"];
										this.FileReferenceID = (Guid)dr["filereferenceid"];
										//this.deleted
										long longDeleted = (long)dr["deleted"];
										// Any non-zero value counts as deleted: a stored 1 gives
										// true and 0 gives false.
										this.Deleted = (longDeleted == 0) ? false : true;

										IsLoaded = true;
										ExistsInDatabase = true;
									}
								}
							}
						}
						conn.Close();
					}
				}
				// Reached for an empty ID or a missing row. It is not reached after an exception,
				// because the catch skips it and the fields keep their earlier values.
				if (!IsLoaded)
				{
					// new entry
					Clear();
				}
			}
			catch (Exception e)
			{
				// The error is logged and swallowed, so the caller sees only false and cannot tell
				// a missing row from a database failure.
				logger.Error(e.ToString());
			}
			return IsLoaded;
		}

		/// <summary>
		/// clear all the data in this object
		/// </summary>
		private void Clear()
		{
			//object
			FieldHistoryReportFileID = Guid.Empty;
			FieldHistoryReportID = Guid.Empty;
			FileReferenceID = Guid.Empty;
			Deleted = false;
			ExistsInDatabase = false;
		}

		public bool Save(Revision revision)
		{
			// Saves without calling NewRevision, by passing false to SaveObject.
			return (SaveObject(false));
		}

		/// <summary>
		/// saves the object.  If the primary key does not exist, a new entry is inserted into the database
		/// </summary>
		public bool Save()
		{
			// The parameterless save passes true, so NewRevision runs before the write.
			return (SaveObject(true));
		}

		bool SaveObject(bool AddRevision)
		{
			bool Success = false;
			try
			{
				// An unsaved object gets a fresh Guid here, so it is inserted under a non-empty
				// key and keeps that ID afterwards.
				if (this.FieldHistoryReportFileID == Guid.Empty)
				{
					this.FieldHistoryReportFileID = Guid.NewGuid();
				}

				// Does this entry exist in the database?
				bool ExistsInDB = false;
				string Query = "Select fieldhistoryreportfileid From fieldhistoryreportfiles WHERE fieldhistoryreportfileid=@fieldhistoryreportfileid";
				using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
				{
					conn.Open();
					using (SQLiteCommand cmd = new SQLiteCommand(Query, conn))
					{
						cmd.Parameters.AddWithValue("@fieldhistoryreportfileid", FieldHistoryReportFileID);
						using (DataTable dt = new DataTable())
						{
							using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd))
							{
								adapter.Fill(dt);
								if (dt != null && dt.Rows.Count > 0)
								{
									ExistsInDB = true;
								}

								// The choice between UPDATE and INSERT rests on this SELECT alone,
								// not on the ExistsInDatabase flag.
								if (ExistsInDB)
								{
									Success = UpdateSaved(AddRevision);
								}
								else
								{
									Success = InsertNew(AddRevision);
								}
							}
						}
					}
					conn.Close();
				}
			}
			catch (Exception ex)
			{
				logger.Error(ex.ToString());
				Success = false;
				// UpdateSaved and InsertNew return false on failure, but errors in this existence
				// check are logged and then rethrown to the caller.
				throw;
			}
			return Success;
		}

		bool UpdateSaved(bool AddRevision)
		{
			bool Success = false;
			try
			{
				// NewRevision is called before the UPDATE, so it still runs when the UPDATE then
				// fails.
				if (AddRevision)
				{
					NewRevision();
				}

				string Query = "UPDATE fieldhistoryreportfiles SET fieldhistoryreportid=@fieldhistoryreportid,filereferenceid=@filereferenceid,deleted=@deleted " +
					" WHERE fieldhistoryreportfileid=@fieldhistoryreportfileid;";
				using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
				{
					conn.Open();
					using (SQLiteCommand cmd = new SQLiteCommand(Query, conn))
					{
						cmd.Parameters.AddWithValue("@fieldhistoryreportid", this.FieldHistoryReportID);
						cmd.Parameters.AddWithValue("@filereferenceid", this.FileReferenceID);
						//deleted
						long longDeleted = (this.Deleted == false) ? 0 : 1;
						cmd.Parameters.AddWithValue("@deleted", longDeleted);
						cmd.Parameters.AddWithValue("@fieldhistoryreportfileid", this.FieldHistoryReportFileID);

						cmd.ExecuteNonQuery();
					}
					conn.Close();
				}

				// Set only when ExecuteNonQuery returned without an exception.
				ExistsInDatabase = true;
				Success = true;
			}
			catch (Exception ex)
			{
				logger.Error("FieldHistoryReportFile UpdateSaved Failed: " + ex.ToString());
				Success = false;
			}
			return Success;
		}

		bool InsertNew(bool AddRevision)
		{
			bool Success = false;
			try
			{
				if (AddRevision)
				{
					NewRevision();
				}

				// The column list orders values differently from the order in which parameters are
				// added. Parameters bind by name, so the order does not matter.
				string Query = "INSERT INTO fieldhistoryreportfiles (fieldhistoryreportfileid,deleted,filereferenceid,fieldhistoryreportid) VALUES (@fieldhistoryreportfileid,@deleted,@filereferenceid,@fieldhistoryreportid);";
				using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
				{
					conn.Open();
					using (SQLiteCommand cmd = new SQLiteCommand(Query, conn))
					{
						cmd.Parameters.AddWithValue("@fieldhistoryreportid", this.FieldHistoryReportID);
						cmd.Parameters.AddWithValue("@filereferenceid", this.FileReferenceID);
						//deleted
						long longDeleted = (this.Deleted == false) ? 0 : 1;
						cmd.Parameters.AddWithValue("@deleted", longDeleted);
						cmd.Parameters.AddWithValue("@fieldhistoryreportfileid", this.FieldHistoryReportFileID);

						cmd.ExecuteNonQuery();
					}
					conn.Close();
				}

				ExistsInDatabase = true;
				Success = true;
			}
			catch (Exception ex)
			{
				logger.Error("FieldHistoryReportFile InsertNew Failed:" + ex.ToString());
				Success = false;
			}
			return Success;
		}

		/// <summary>
		/// Deletes the entry from the database
		/// </summary>
		public bool Delete()
		{
			// Passes true, so NewDeletedRevision is called before the row is marked.
			return Delete(true);
		}

		/// <summary>
		/// Marks the row with deleted=1 instead of removing it, so Load still finds it and reports
		/// Deleted as true. Deleted is set on the object only when the UPDATE succeeds. An ID with
		/// no matching row changes nothing and still returns true.
		/// </summary>
		public bool Delete(bool AddRevision)
		{
			bool Success = false;
			try
			{
				if (AddRevision)
				{
					NewDeletedRevision();
				}

				string Query = "Update fieldhistoryreportfiles set deleted=1 WHERE fieldhistoryreportfileid=@fieldhistoryreportfileid";
				using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
				{
					conn.Open();
					using (SQLiteCommand cmd = new SQLiteCommand(Query, conn))
					{
						cmd.Parameters.AddWithValue("@fieldhistoryreportfileid", this.FieldHistoryReportFileID);
						cmd.ExecuteNonQuery();
					}
					conn.Close();
				}

				Deleted = true;
				Success = true;
			}
			catch (Exception ex)
			{
				logger.Error("FieldHistoryReportFile Delete Failed: " + ex.ToString());
				Success = false;
			}
			return Success;
		}

		#endregion

	}
}
