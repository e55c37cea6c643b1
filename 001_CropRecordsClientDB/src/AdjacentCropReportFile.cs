/*
 * Maps one row of the adjacentcropreportfiles table, which ties an adjacent crop report ID to a
 * file reference ID, onto a BaseRow with load, save and soft-delete operations. Each operation
 * opens its own SQLite connection from DBInfo.ConnectionString, so DBInfo must be set before any
 * of them runs. Both constructors set it before loading. Save checks whether the key already
 * exists and then runs UpdateSaved or InsertNew, adding a revision only on the parameterless path.
 * Delete sets the deleted column to 1 instead of removing the row, and Load turns that column back
 * into the Deleted flag.
 */
using System;
using CropRecordsPCL.Models;
using System.Data.SQLite;
using System.Data;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
	public class AdjacentCropReportFile : BaseRow, IAdjacentCropReportFile
	{
		//=======================================
		public override Guid RowID()
		{
			// The row's key is AdjacentCropReportFileID, which Load and Clear overwrite, so RowID
			// follows whatever was last loaded or cleared.
			return AdjacentCropReportFileID;
		}
		//=======================================

		#region  // Member Variables
		public Guid AdjacentCropReportFileID { get; set; } = Guid.Empty;
		public Guid AdjacentCropReportID { get; set; } = Guid.Empty;
		public Guid FileReferenceID { get; set; } = Guid.Empty;
		#endregion

		//=======================================
		public FileReference FileReference
		{
			// Each read builds a new FileReference from DBInfo and the stored ID, so changes made
			// to a returned instance are not kept here; the setter copies only the ID and needs a
			// non-null value.
			get { return new FileReference(DBInfo, FileReferenceID); }
			set { FileReferenceID = value.FileReferenceID; }
		}

		#region Constructor and Destructor and Init
		public AdjacentCropReportFile(DBInfo dbinfo)
		{
			// init runs first so TableName and ObjectName are set.
			init();
			DBInfo = dbinfo;
		}

		public AdjacentCropReportFile(DBInfo dbinfo, Guid AdjacentCropReportFileID)
		{
			// DBInfo is assigned before Load because Load reads its connection string.
			init();
			DBInfo = dbinfo;
			Load(AdjacentCropReportFileID);
		}

		void init()
		{
			TableName = "adjacentcropreportfiles";
			ObjectName = "adjacentcropreportfile";
		}
		#endregion

		//=======================================
		
		NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

		public bool Load(Guid AdjacentCropReportFileIDToLoad)
		{
			// The ID is stored before the query; if no row is found, Clear resets it to
			// Guid.Empty.
			AdjacentCropReportFileID = AdjacentCropReportFileIDToLoad;
			bool bOK = false;

			try
			{
				// An empty key skips the query and falls through to Clear, returning false.
				if (AdjacentCropReportFileIDToLoad != Guid.Empty)
				{
					string strsql = "SELECT * FROM adjacentcropreportfiles WHERE adjacentcropreportfileid=@adjacentcropreportfileid";										
					using (var con = new SQLiteConnection(DBInfo.ConnectionString))
					{
						con.Open();
						using (var cmd = new SQLiteCommand(strsql, con))
						{
							cmd.Parameters.AddWithValue("@adjacentcropreportfileid", AdjacentCropReportFileIDToLoad);
							using (DataTable dt = new DataTable())
							{
								using (SQLiteDataAdapter adap = new SQLiteDataAdapter(cmd))
								{
									adap.Fill(dt);
									if (dt != null && dt.Rows.Count > 0)
									{
										DataRow row = dt.Rows[0];

										AdjacentCropReportID = (Guid)row["adjacentcropreportid"];
										FileReferenceID = (Guid)row["filereferenceid"];
											
										// The deleted column is read as a 64-bit integer; any
										// nonzero value means deleted, matching the 1 or 0 written
										// by the save paths.
										long ldeleted = (long)(row["deleted"]);
										Deleted = (ldeleted ==0)?false:true;
										bOK = true;
										ExistsInDatabase = true;
									}
								}
							}
						}
						con.Close();
					}
				}

				if (!bOK)
				{
					Clear();
				}
			}
			catch(Exception ex)
			{
				// A failure is logged and false is returned; Clear is not reached in that case, so
				// fields set before the error stay as they are.
				logger.Error(ex.ToString());
			}
			return bOK;
		}

		private void Clear()
		{			AdjacentCropReportFileID=  Guid.Empty;			AdjacentCropReportID=  Guid.Empty;			FileReferenceID=  Guid.Empty;			Deleted = false;
			ExistsInDatabase = false;
		}

		/// <summary>
		/// Saves without requesting a new revision, unlike Save().
		/// </summary>
		public bool Save(Revision revision)
		{ return SaveObject(false); }

		public bool Save() { return SaveObject(true); }

		bool SaveObject(bool AddRevision)
		{
			bool bOK = false;
			try
			{
				// A fresh object gets its key here, so the existence check below finds nothing and
				// the row is inserted.
				if (AdjacentCropReportFileID == Guid.Empty)
				{
					AdjacentCropReportFileID  = Guid.NewGuid();
				}

				bool Exists = false;

				// Only the key is selected; one or more returned rows means the row exists and is
				// updated rather than inserted.
				string strsql = "Select adjacentcropreportfileid From adjacentcropreportfiles WHERE adjacentcropreportfileid=@adjacentcropreportfileid";
				
				using (var con = new SQLiteConnection(DBInfo.ConnectionString))
				{
					con.Open();
					using (var cmd = new SQLiteCommand(strsql, con))
					{
						cmd.Parameters.AddWithValue("@adjacentcropreportfileid", AdjacentCropReportFileID);
						using (DataTable dt = new DataTable())
						{
							using (SQLiteDataAdapter adap = new SQLiteDataAdapter(cmd))
							{
								adap.Fill(dt);
								if (dt != null && dt.Rows.Count > 0)
								{
									Exists = true;
								}

								// UpdateSaved and InsertNew open a second connection while this
								// one is still open; they catch their own errors and report them
								// through their return value.
								if(Exists){ bOK = UpdateSaved(AddRevision); }
								else { bOK = InsertNew(AddRevision); }
							}
						}
					}
					con.Close();
				}				
			}
			catch (Exception ex)
			{
				logger.Error(ex.ToString());
				bOK = false;
				// Errors from the existence query are logged and rethrown to the caller, while
				// failures inside UpdateSaved or InsertNew come back as false.
				throw;
			}
			return bOK;
		}

		bool UpdateSaved(bool AddRevision)
		{
			bool bOK = false;
			
			try
			{
				if (AddRevision)
				{
					// With AddRevision set, NewRevision is called before the UPDATE is attempted.
					NewRevision();
				}

				string strsql = "UPDATE adjacentcropreportfiles SET adjacentcropreportid=@adjacentcropreportid,filereferenceid=@filereferenceid,deleted=@deleted  WHERE adjacentcropreportfileid=@adjacentcropreportfileid;";
				
				using (var con = new SQLiteConnection(DBInfo.ConnectionString))
				{
					con.Open();
					using (var cmd = new SQLiteCommand(strsql, con))
					{						
						cmd.Parameters.AddWithValue("@adjacentcropreportid",AdjacentCropReportID);
						cmd.Parameters.AddWithValue("@filereferenceid",FileReferenceID);										
						// Deleted is stored as 1 or 0 so Load can read it back as a long.
						long ldeleted = (Deleted)?1L:0L;						
						cmd.Parameters.AddWithValue("@deleted", ldeleted);
						
						cmd.Parameters.AddWithValue("@adjacentcropreportfileid",AdjacentCropReportFileID);
						
						// An UPDATE that matches no row does not throw, so true is returned in
						// that case too.
						cmd.ExecuteNonQuery();
					}
					con.Close();
				}

				ExistsInDatabase = true;
				bOK = true;
			}
			catch (Exception ex)
			{
				logger.Error("AdjacentCropReportFile UpdateSaved Failed: " + ex.ToString());
				bOK = false;
			}
			return bOK;
		}

		bool InsertNew(bool AddRevision)
		{
			bool bOK = false;
			try
			{
				if(AddRevision)
				{
					NewRevision();
				}

				// The column order differs from the order of the AddWithValue calls, but
				// parameters are matched by name, so that order does not matter.
				string strsql = "INSERT INTO adjacentcropreportfiles (adjacentcropreportfileid,deleted,filereferenceid,adjacentcropreportid) VALUES (@adjacentcropreportfileid,@deleted,@filereferenceid,@adjacentcropreportid);";

				using (var con = new SQLiteConnection(DBInfo.ConnectionString))
				{
					con.Open();
					using (var cmd = new SQLiteCommand(strsql, con))
					{
						
						cmd.Parameters.AddWithValue("@adjacentcropreportid",AdjacentCropReportID);
						cmd.Parameters.AddWithValue("@filereferenceid",FileReferenceID);										
						long ldeleted = (Deleted)?1L:0L;						
						cmd.Parameters.AddWithValue("@deleted", ldeleted);
						
						cmd.Parameters.AddWithValue("@adjacentcropreportfileid",AdjacentCropReportFileID);
						
						cmd.ExecuteNonQuery();
					}
					con.Close();
				}
				// ExistsInDatabase is set only after the insert runs without error; an exception
				// skips it and returns false.
				ExistsInDatabase = true;
				bOK = true;
			}
			catch (Exception ex)
			{
				logger.Error("AdjacentCropReportFile InsertNew Failed:" + ex.ToString());
				bOK = false;
			}
			return bOK;
		}

		/// <summary>
		/// Delete() always records a deleted revision through Delete(true).
		/// </summary>
		public bool Delete() { return Delete(true); }

		public bool Delete(bool AddRevision)
		{
			bool bOK = false;
			
			try
			{
				if (AddRevision)
				{
					// The deleted revision is requested before the row is flagged.
					NewDeletedRevision();
				}

				// Soft delete: the row stays in the table with deleted=1, and Load will still find
				// it and report Deleted as true.
				string strsql = "Update adjacentcropreportfiles set deleted=1 WHERE adjacentcropreportfileid=@adjacentcropreportfileid";

				using (var con = new SQLiteConnection(DBInfo.ConnectionString))
				{
					con.Open();
					using (var cmd = new SQLiteCommand(strsql, con))
					{
						cmd.Parameters.AddWithValue("@adjacentcropreportfileid", AdjacentCropReportFileID);
						
						cmd.ExecuteNonQuery();
					}
					con.Close();
				}				
				// The in-memory flag is set only after the statement runs without error.
				Deleted = true;
				bOK = true;
			}
			catch (Exception ex)
			{
				logger.Error("AdjacentCropReportFile Delete Failed: " + ex.ToString());
				bOK = false;
			}
			return bOK;
		}
	}
}
