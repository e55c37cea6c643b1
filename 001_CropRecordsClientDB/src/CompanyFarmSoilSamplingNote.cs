/*
 * Keeps soil sampling notes in the SQLite table companyfarmsoilsamplingnotes and moves them
 * through sync, with each note tied to a company, a farm and a season. The row class loads a note
 * by GUID, saves it as an insert or an update chosen by a prior existence query, and soft-deletes
 * it. It takes a shared lock around each of those database steps and reports changes through the
 * event source on DBInfo. An extension method finds the live note for a company, farm and season.
 * For sync, outgoing rows become V1 transfer objects, and incoming V1 revisions are read from JSON
 * and either saved through the row class or queued as lightweight rows that a batch writer inserts
 * later.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using Newtonsoft.Json;
using NLog;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsClientDB.Sync;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
	/// <summary>
	/// Mutable row object; DBInfo must be set before Load or Save, because every query opens a
	/// fresh connection from its connection string.
	/// </summary>
	public class CompanyFarmSoilSamplingNote : BaseRow, CropRecordsPCL.Models.ICompanyFarmSoilSamplingNote
	{
		// This class ALWAYS uses which fields for unique identification?
		// CompanyFarmSoilSamplingNoteID

		public override System.Guid RowID()
		{
			return CompanyFarmSoilSamplingNoteID;
		}

		#region "Public Variables"
		///<summary>
		/// CompanyFarmSoilSamplingNoteID is a System.Guid. Default value is System.Guid.Empty
		///</summary>
		public System.Guid CompanyFarmSoilSamplingNoteID { get; set; } = System.Guid.Empty;
		///<summary>
		/// CompanyID is a System.Guid. Default value is System.Guid.Empty
		///</summary>
		public System.Guid CompanyID { get; set; } = System.Guid.Empty;
		///<summary>
		/// FarmID is a System.Guid. Default value is System.Guid.Empty
		///</summary>
		public System.Guid FarmID { get; set; } = System.Guid.Empty;
		///<summary>
		/// DefaultSampleType is a System.String. Default value is ""
		///</summary>
		public System.String DefaultSampleType { get; set; } = "";
		///<summary>
		/// Season is a System.String. Default value is ""
		///</summary>
		public System.String Season { get; set; } = "";
		///<summary>
		/// Note is a System.String. Default value is ""
		///</summary>
		public System.String Note { get; set; } = "";
		#endregion

		#region "Reference Object Variables"
		/// <summary>
		/// Each read builds a new Company from DBInfo and the current CompanyID, so two reads give
		/// two separate objects; assigning null is ignored and leaves CompanyID unchanged.
		/// </summary>
		public Company Company // Company_CompanyID
		{
			get
			{
				return new Company(DBInfo, CompanyID);
			}
			set
			{
				if (value != null)
				{
					CompanyID = value.CompanyID;
				}
			}
		}
		/// <summary>
		/// Works like Company above, but with FarmID and Farm_Desktop.
		/// </summary>
		public Farm_Desktop Farm // Farm_FarmID
		{
			get
			{
				return new Farm_Desktop(DBInfo, FarmID);
			}
			set
			{
				if (value != null)
				{
					FarmID = value.FarmID;
				}
			}
		}
		#endregion

		#region "Constructor"
		// This function is only called externally, and when it is, it should always be with a DBInfo
		public CompanyFarmSoilSamplingNote(DBInfo dbinfo)
		{
			// init sets the table and object names before DBInfo is assigned or any query runs.
			init();

			DBInfo = dbinfo;
		}
		// This function is only called externally, and when it is, it should always be with a DBInfo
		public CompanyFarmSoilSamplingNote(DBInfo dbinfo, System.Guid CompanyFarmSoilSamplingNoteID)
		{
			init();

			DBInfo = dbinfo;
			// Loads right away; if no row matches, the object is left cleared but keeps the
			// requested ID, so a later Save inserts a row under that ID.
			Load(CompanyFarmSoilSamplingNoteID);
		}
		private void init()
		{
			TableName = "companyfarmsoilsamplingnotes";
			ObjectName = "companyfarmsoilsamplingnote";
		}
		#endregion

		#region "ReloadLoad"
		/// <summary>
		/// Re-reads the row for the current ID and discards unsaved edits; with an empty ID it
		/// clears the object and returns false.
		/// </summary>
		public bool Reload()
		{
			return Load(CompanyFarmSoilSamplingNoteID);
		}
		public bool Load(System.Guid CompanyFarmSoilSamplingNoteIDToLoad)
		{
			bool ret = false;
			// An empty GUID skips the query and goes straight to the not-found branch below.
			if (CompanyFarmSoilSamplingNoteIDToLoad != System.Guid.Empty)
			{
				string CommandText = "SELECT * FROM companyfarmsoilsamplingnotes WHERE companyfarmsoilsamplingnoteid=@companyfarmsoilsamplingnoteid";
				// Load, save and delete all lock on the DatabaseLocker type, so these reads and
				// writes from any instance in the process run one at a time.
				lock (typeof(DatabaseLocker))
				{
					using (var cn = new SQLiteConnection(DBInfo.ConnectionString))
					{
						cn.Open();
						using (var cmd = new SQLiteCommand(CommandText, cn))
						{
							cmd.Parameters.AddWithValue("@companyfarmsoilsamplingnoteid", CompanyFarmSoilSamplingNoteIDToLoad);
							using (var da = new SRSQLiteDataAdapter(cmd, TimingLogger))
							{
								DataTable dt = new DataTable();
								da.Fill(dt);
								if (dt != null)
								{
									if (dt.Rows.Count > 0)
									{
										DataRow dr = dt.Rows[0];
										CompanyFarmSoilSamplingNoteID = CompanyFarmSoilSamplingNoteIDToLoad; // Set the value to what was passed in since we have loaded this
										// Guid columns are read through their text form, so a
										// stored value whose text is not a GUID makes the Guid
										// constructor throw here.
										CompanyID = new Guid(dr["companyid"].ToString());
										FarmID = new Guid(dr["farmid"].ToString());
										DefaultSampleType = dr["defaultsampletype"].ToString();
										Season = dr["season"].ToString();
										Note = dr["note"].ToString();
										// SQLite returns integers as a 64-bit long, so deleted is
										// unboxed as long, and any nonzero value counts as
										// deleted.
										long ldeleted = (long)dr["deleted"];
										Deleted = ldeleted != 0;
										ExistsInDatabase = true;
										ret = true;
									}
								}
							}
						}
						cn.Close();
					}
				}
			}
			// Not found: fields go back to their defaults, yet the ID is restored to the one asked
			// for; ExistsInDatabase is not changed here.
			if (!ret)
			{
				ClearObject();
				CompanyFarmSoilSamplingNoteID = CompanyFarmSoilSamplingNoteIDToLoad;
			}
			return ret;
		}
		#endregion

		/// <summary>
		/// Resets every column field to its default, including the ID; callers that need the ID
		/// afterwards must restore it, as Load does.
		/// </summary>
		private void ClearObject()
		{			CompanyFarmSoilSamplingNoteID = System.Guid.Empty;
			CompanyID = System.Guid.Empty;
			FarmID = System.Guid.Empty;
			DefaultSampleType = "";
			Season = "";
			Note = "";
			Deleted = false;
		}

		#region "Save"
		// Since Save is such a basic function that depends on security and such, we will not eliminate duplicate code and instead duplicate it with every instance.
		/// <summary>
		/// To use this function the objectname_changed function in dbinfo must be accessible to this module.
		/// If it is not accessible, use the AddRevision version of save and compare the objects
		/// </summary>
		public void Save(Revision revision)
		{
			// Passing false skips NewRevision, so writing a change that arrived with a revision
			// does not create another one.
			SaveObject(false, System.Guid.Empty);
			//no need to process revision for the calling process as it is already processed, otherwise this function would
			//not be getting called.
		}
		/// <summary>
		/// Same as Save with an empty source screen.
		/// </summary>
		public void Save()
		{
			Save(System.Guid.Empty);
		}
		/// <summary>
		/// Records a new revision and then writes; sourceScreen is passed on to the change event.
		/// </summary>
		public void Save(System.Guid sourceScreen)
		{
			SaveObject(true, sourceScreen);
		}
		private void SaveObject(bool AddRevision, System.Guid sourceScreen)
		{
			// A note that never had an ID gets a fresh GUID here, so the existence check below
			// finds nothing and the note is inserted. For example, new
			// CompanyFarmSoilSamplingNote(dbinfo) with its fields set and Save() called ends in
			// InsertNew and a Create event.
			if (CompanyFarmSoilSamplingNoteID == System.Guid.Empty)
			{
				CompanyFarmSoilSamplingNoteID = System.Guid.NewGuid();
			}
			bool exists = false;
			// The existence check and the write take the lock separately, so the lock is released
			// between them.
			lock (typeof(DatabaseLocker))
			{
				string CommandText = "Select companyfarmsoilsamplingnoteid From companyfarmsoilsamplingnotes WHERE companyfarmsoilsamplingnoteid = @companyfarmsoilsamplingnoteid";
				using (var cn = new SQLiteConnection(DBInfo.ConnectionString))
				{
					using (var cmd = new SQLiteCommand(CommandText, cn))
					{
						cn.Open();
						cmd.Parameters.AddWithValue("@companyfarmsoilsamplingnoteid", CompanyFarmSoilSamplingNoteID);
						using (var da = new SRSQLiteDataAdapter(cmd, TimingLogger))
						{
							DataTable dt = new DataTable();
							da.Fill(dt);
							if (dt != null)
							{
								if (dt.Rows.Count > 0)
								{
									exists = true;
								}
							}
						}
					}
					cn.Close();
				}
			}
			if (exists)
			{
				// The row is matched by ID whether or not it is soft-deleted, so saving a deleted
				// note updates it and writes this object's Deleted flag back.
				UpdateSaved(AddRevision, sourceScreen);
			}
			else
			{
				InsertNew(AddRevision, sourceScreen);
			}
		}
		private void UpdateSaved(bool AddRevision, System.Guid sourceScreen)
		{
			if (AddRevision)
			{
				// The revision is recorded before the row is written, using the current field
				// values.
				NewRevision();
			}
			lock (typeof(DatabaseLocker))
			{
				//save
				string CommandText = "UPDATE companyfarmsoilsamplingnotes SET companyid=@companyid,farmid=@farmid,defaultsampletype=@defaultsampletype,season=@season,note=@note,deleted=@deleted WHERE companyfarmsoilsamplingnoteid=@companyfarmsoilsamplingnoteid;";
				using (var cn = new SQLiteConnection(DBInfo.ConnectionString))
				{
					cn.Open();
					using (var cmd = new SQLiteCommand(CommandText, cn))
					{
						cmd.Parameters.AddWithValue("@companyid", CompanyID);
						cmd.Parameters.AddWithValue("@farmid", FarmID);
						cmd.Parameters.AddWithValue("@defaultsampletype", DefaultSampleType);
						cmd.Parameters.AddWithValue("@season", Season);
						cmd.Parameters.AddWithValue("@note", Note);
						cmd.Parameters.AddWithValue("@companyfarmsoilsamplingnoteid", CompanyFarmSoilSamplingNoteID);
						// Deleted is stored as 1 or 0, the form Load reads back.
						long ldeleted = Deleted ? 1 : 0;
						cmd.Parameters.AddWithValue("@deleted", ldeleted);
						cmd.ExecuteNonQuery();
					}
					cn.Close();
				}
				ExistsInDatabase = true;
				// The change event is raised inside the lock, with the Update verb and the saved
				// values; if no event source is set, the save raises nothing.
				if (DBInfo.CREventSource != null)
				{
					DBInfo.CREventSource.CompanyFarmSoilSamplingNote_Changed(CompanyFarmSoilSamplingNoteID, CompanyID, FarmID, DefaultSampleType, Season, Note, sourceScreen, CREventTypeVerb.Update);
				}
			}
		}
		/// <summary>
		/// Same steps as UpdateSaved but with an INSERT and the Create verb; it is reached through
		/// SaveObject after the existence check has found no row.
		/// </summary>
		private void InsertNew(bool AddRevision, System.Guid sourceScreen)
		{
			if (AddRevision)
			{
				NewRevision();
			}

			lock (typeof(DatabaseLocker))
			{
				//save
				string CommandText = "INSERT INTO companyfarmsoilsamplingnotes (companyfarmsoilsamplingnoteid,deleted,companyid,farmid,defaultsampletype,season,note) VALUES (@companyfarmsoilsamplingnoteid,@deleted,@companyid,@farmid,@defaultsampletype,@season,@note);";
				using (var cn = new SQLiteConnection(DBInfo.ConnectionString))
				{
					cn.Open();
					using (var cmd = new SQLiteCommand(CommandText, cn))
					{
						cmd.Parameters.AddWithValue("@companyfarmsoilsamplingnoteid", CompanyFarmSoilSamplingNoteID);
						cmd.Parameters.AddWithValue("@companyid", CompanyID);
						cmd.Parameters.AddWithValue("@farmid", FarmID);
						cmd.Parameters.AddWithValue("@defaultsampletype", DefaultSampleType);
						cmd.Parameters.AddWithValue("@season", Season);
						cmd.Parameters.AddWithValue("@note", Note);
						long ldeleted = Deleted ? 1 : 0;
						cmd.Parameters.AddWithValue("@deleted", ldeleted);
						cmd.ExecuteNonQuery();
					}
					cn.Close();
				}
				ExistsInDatabase = true;
				if (DBInfo.CREventSource != null)
				{
					DBInfo.CREventSource.CompanyFarmSoilSamplingNote_Changed(CompanyFarmSoilSamplingNoteID, CompanyID, FarmID, DefaultSampleType, Season, Note, sourceScreen, CREventTypeVerb.Create);
				}
			}
		}
		#endregion

		#region "Delete"
		/// <summary>
		/// Soft-deletes and records a new deleted revision.
		/// </summary>
		public void Delete(System.Guid sourceScreen)
		{
			Delete(true, sourceScreen);
		}
		public void Delete(bool AddRevision, System.Guid sourceScreen)
		{
			if (AddRevision)
			{
				// The deleted revision is recorded before the fields are cleared below.
				NewDeletedRevision();
			}
			// Copies are taken because ClearObject wipes the fields before the Destroy event is
			// raised.
			System.Guid origValueCompanyFarmSoilSamplingNoteID = CompanyFarmSoilSamplingNoteID; // Keep it to broadcast the deleted object
			System.Guid origValueCompanyID = CompanyID; // Keep it to broadcast the deleted object
			System.Guid origValueFarmID = FarmID; // Keep it to broadcast the deleted object
			System.String origValueDefaultSampleType = DefaultSampleType; // Keep it to broadcast the deleted object
			System.String origValueSeason = Season; // Keep it to broadcast the deleted object
			System.String origValueNote = Note; // Keep it to broadcast the deleted object
			lock (typeof(DatabaseLocker))
			{
				// Only the deleted flag changes; the other columns stay in the table.
				string CommandText = "Update companyfarmsoilsamplingnotes set deleted = 1 WHERE companyfarmsoilsamplingnoteid=@companyfarmsoilsamplingnoteid";
				using (var cn = new SQLiteConnection(DBInfo.ConnectionString))
				{
					using (var cmd = new SQLiteCommand(CommandText, cn))
					{
						cn.Open();
						cmd.Parameters.AddWithValue("@companyfarmsoilsamplingnoteid", CompanyFarmSoilSamplingNoteID);
						cmd.ExecuteNonQuery();
						// From here the object holds default values, including an empty ID, and
						// only Deleted is set back to true below.
						ClearObject();
					}
					cn.Close();
				}
			}
			Deleted = true;
			if (DBInfo.CREventSource != null)
			{
				DBInfo.CREventSource.CompanyFarmSoilSamplingNote_Changed(origValueCompanyFarmSoilSamplingNoteID, origValueCompanyID, origValueFarmID, origValueDefaultSampleType, origValueSeason, origValueNote, sourceScreen, CREventTypeVerb.Destroy);
			}
		}
		#endregion
	}

		/// <summary>
		/// Plain row for batched sync writes: the V1 factory builds it and FastInsert2 writes it
		/// later, without loading the existing row.
		/// </summary>
		public class CompanyFarmSoilSamplingNote_FastUpdate : CropRecordsPCL.Models.IBaseRow_FastUpdate, IComparable<CropRecordsPCL.Models.IBaseRow_FastUpdate>
		{
			public System.Guid CompanyFarmSoilSamplingNoteID = System.Guid.Empty;
			public System.Guid CompanyID = System.Guid.Empty;
			public System.Guid FarmID = System.Guid.Empty;
			public System.String DefaultSampleType = "";
			public System.String Season = "";
			/// <summary>
			/// Holds the note text, which is written to the note column.
			/// </summary>
			public System.String SoilSamplingNote = "";
			public bool Deleted;
			public System.Guid UniqueRowID { get { return CompanyFarmSoilSamplingNoteID; } }
			/// <summary>
			/// Set to the construction time in UTC ticks, so a row built later gets a larger or
			/// equal value.
			/// </summary>
			public long SortOrder = DateTime.UtcNow.Ticks;
			private string _TableName = "companyfarmsoilsamplingnotes";
			public string TableName { get { return _TableName; } set { _TableName = value; } }
			/// <summary>
			/// Writes this row with INSERT OR REPLACE through Cmd1 of the shared command wrapper;
			/// the wrapper must be a CommandWrapperSQLite or the cast throws.
			/// </summary>
			public void FastInsert2(CropRecordsPCL.Models.ICommandWrapper commandWrapper, bool ReuseCommand)
			{
				CommandWrapperSQLite commandWrapperSQLite = (CommandWrapperSQLite)commandWrapper;
				SQLiteCommand? cmd = commandWrapperSQLite.Cmd1; // no need to create a new command unless we are not reusing and we have not already created one.
				// With ReuseCommand false, any earlier Cmd1 is disposed and a new command with
				// seven named parameters is built; with true, the existing Cmd1 is used as an
				// earlier call prepared it.
				if (ReuseCommand == false)
				{
					if (commandWrapperSQLite.Cmd1 == null)
					{
						commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
					}
					else
					{
						commandWrapperSQLite.Cmd1.Dispose();
						commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
					}
					cmd = commandWrapperSQLite.Cmd1;
					cmd.Parameters.Clear();
					string CommandText = "INSERT OR REPLACE INTO companyfarmsoilsamplingnotes (companyfarmsoilsamplingnoteid,deleted,companyid,farmid,defaultsampletype,season,note) VALUES (@companyfarmsoilsamplingnoteid,@deleted,@companyid,@farmid,@defaultsampletype,@season,@note);";
					cmd.CommandText = CommandText;
					var pcompanyfarmsoilsamplingnoteid = cmd.CreateParameter();
					var pdeleted = cmd.CreateParameter();
					var pcompanyid = cmd.CreateParameter();
					var pfarmid = cmd.CreateParameter();
					var pdefaultsampletype = cmd.CreateParameter();
					var pseason = cmd.CreateParameter();
					var pnote = cmd.CreateParameter();
					pcompanyfarmsoilsamplingnoteid.ParameterName = "@companyfarmsoilsamplingnoteid";
					pdeleted.ParameterName = "@deleted";
					pcompanyid.ParameterName = "@companyid";
					pfarmid.ParameterName = "@farmid";
					pdefaultsampletype.ParameterName = "@defaultsampletype";
					pseason.ParameterName = "@season";
					pnote.ParameterName = "@note";
					// The order of these adds fixes the indexes used below: 0 id, 1 deleted, 2
					// company, 3 farm, 4 sample type, 5 season, 6 note. Reordering one list
					// without the other puts values into the wrong columns.
					cmd.Parameters.Add(pcompanyfarmsoilsamplingnoteid);
					cmd.Parameters.Add(pdeleted);
					cmd.Parameters.Add(pcompanyid);
					cmd.Parameters.Add(pfarmid);
					cmd.Parameters.Add(pdefaultsampletype);
					cmd.Parameters.Add(pseason);
					cmd.Parameters.Add(pnote);
				}
				// Needed for both, may as well do for both
				cmd.Parameters[0].Value = CompanyFarmSoilSamplingNoteID;
				long ldeleted = Deleted ? 1 : 0;
				// Deleted goes in as 1 or 0, the same form the row class writes.
				cmd.Parameters[1].Value = ldeleted;
				cmd.Parameters[2].Value = CompanyID;
				cmd.Parameters[3].Value = FarmID;
				cmd.Parameters[4].Value = DefaultSampleType;
				cmd.Parameters[5].Value = Season;
				cmd.Parameters[6].Value = SoilSamplingNote;
				cmd.ExecuteNonQuery();
			}
			/// <summary>
			/// Orders rows by TableName using a logical string comparison, so sorting a mixed list
			/// of fast updates groups rows of the same table together; two rows of this class
			/// compare equal while TableName keeps its default.
			/// </summary>
			public int CompareTo(CropRecordsPCL.Models.IBaseRow_FastUpdate baserow2)
			{
				return CropRecordsPCL.Helper.StringLogicalComparer.Compare(TableName, baserow2.TableName);
			}
		}

		public class CompanyFarmSoilSamplingNote_EventArgs : CR_EventArgs
	{
		public System.Guid CompanyFarmSoilSamplingNoteID = System.Guid.Empty;
		public System.Guid CompanyID = System.Guid.Empty;
		public System.Guid FarmID = System.Guid.Empty;
		public System.String DefaultSampleType = "";
		public System.String Season = "";
		public System.String Note = "";
	}

	public static class CompanyFarmSoilSamplingNote_Manager
	{
		/// <summary>
		/// Extension on Company that returns the first non-deleted note matching the company, farm
		/// and season, or null when none matches. If several rows match, only the first returned
		/// row is used, and the query gives no order.
		/// </summary>
		public static CompanyFarmSoilSamplingNote GetCompanyFarmSoilSamplingNotes(this Company company, Farm_Desktop farm, string season)
		{
			CompanyFarmSoilSamplingNote ret = null;
			System.Guid CompanyFarmSoilSamplingNoteID = System.Guid.Empty;
			string CommandText = "SELECT companyfarmsoilsamplingnoteid FROM companyfarmsoilsamplingnotes " +
			"WHERE (deleted = 0) and companyid=@companyid and farmid=@farmid and season=@season ";
			using (var cn = new SQLiteConnection(company.DBInfo.ConnectionString))
			{
				cn.Open();
				using (var cmd = new SQLiteCommand(CommandText, cn))
				{
					cmd.Parameters.AddWithValue("@companyid", company.CompanyID);
					cmd.Parameters.AddWithValue("@farmid", farm.FarmID);
					cmd.Parameters.AddWithValue("@season", season);
					using (DataTable dt = new DataTable())
					{
                        using (var da = new SRSQLiteDataAdapter(cmd, company.TimingLogger))
                        {
							da.Fill(dt);
							if (dt != null)
							{
								if (dt.Rows.Count > 0)
								{
									// The ID column is cast straight to Guid, so the provider must
									// return it as a Guid value.
									CompanyFarmSoilSamplingNoteID = (Guid)dt.Rows[0]["companyfarmsoilsamplingnoteid"];
								}
							}
						}
					}
				}
				cn.Close();
			}
			if (CompanyFarmSoilSamplingNoteID != System.Guid.Empty)
			{
				// Builds the result through the loading constructor, which runs a second query for
				// the full row.
				ret = new CompanyFarmSoilSamplingNote(company.DBInfo, CompanyFarmSoilSamplingNoteID);
			}
			return ret;
		}
	}

	[Attribute_SyncObjectName_Revision("companyfarmsoilsamplingnotes")]
	public class CompanyFarmSoilSamplingNote_Sync : IObj_Sync
	{
		/// <summary>
		/// Names the sync layer uses for this object; version 1 goes with the V1 transfer object
		/// built below.
		/// </summary>
		public CompanyFarmSoilSamplingNote_Sync()
		{
			ObjectName = "companyfarmsoilsamplingnote";
			ObjectNamePlural = "companyfarmsoilsamplingnotes";
			LatestVersion = 1;
		}

		/// <summary>
		/// Loads the row named by the revision; if it is not found, the object keeps that ID with
		/// default fields, so ToSyncObject still yields an object that carries the ID.
		/// </summary>
		protected override object? GetSyncObject(Revision revision)
		{
			CompanyFarmSoilSamplingNote companyfarmsoilsamplingnote = new CompanyFarmSoilSamplingNote(revision.DBInfo, revision.RowID);
			companyfarmsoilsamplingnote.CompanyFarmSoilSamplingNoteID = revision.RowID;
			return ToSyncObject(companyfarmsoilsamplingnote, revision);
		}

		public object ToSyncObject(CompanyFarmSoilSamplingNote companyfarmsoilsamplingnote, Revision revision)
		{
			object? ret = null;
			try
			{
				var syncObject = new CropRecordsPCL.Sync.Obj_CompanyFarmSoilSamplingNote_V1();
				syncObject.CompanyFarmSoilSamplingNoteID = companyfarmsoilsamplingnote.CompanyFarmSoilSamplingNoteID;
				// For a deleted row or a deleted revision only the ID is sent, and the other
				// fields keep the transfer object's defaults.
				if (companyfarmsoilsamplingnote.Deleted == false && revision.Deleted == false)
				{
					syncObject.CompanyID = companyfarmsoilsamplingnote.CompanyID;
					syncObject.FarmID = companyfarmsoilsamplingnote.FarmID;
					syncObject.DefaultSampleType = companyfarmsoilsamplingnote.DefaultSampleType;
					syncObject.Season = companyfarmsoilsamplingnote.Season;
					syncObject.Note = companyfarmsoilsamplingnote.Note;
				}
				ret = syncObject;
			}
			catch { }
			// Any exception while building is swallowed, and null is returned instead of a
			// transfer object.
			return ret;
		}
	}

	/// <summary>
	/// Entry point for received revisions with this object name; all the work goes to the V1
	/// factory's batching overload.
	/// </summary>
	[Attribute_SyncObjectName_Received("companyfarmsoilsamplingnote")]
	[CropRecordsPCL.SRDISingleton]
	class Obj_CompanyFarmSoilSamplingNote_Factory : IObj_Factory
	{
		Obj_CompanyFarmSoilSamplingNote_V1_Factory v1Factory;
		public Obj_CompanyFarmSoilSamplingNote_Factory(Obj_CompanyFarmSoilSamplingNote_V1_Factory obj_CompanyFarmSoilSamplingNote_V1_Factory)
		{
			this.v1Factory = obj_CompanyFarmSoilSamplingNote_V1_Factory;
		}
		/// <summary>
		/// Returns the V1 result unchanged and passes the list by reference, so the queued rows
		/// reach the caller.
		/// </summary>
		public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
		{
			return v1Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
		}
	}

	[CropRecordsPCL.SRDISingleton]
	class Obj_CompanyFarmSoilSamplingNote_V1_Factory
	{
		/// <summary>
		/// Applies one revision directly: it loads any existing row by the incoming ID, overwrites
		/// every field with the received values and the revision's deleted flag, and saves without
		/// making a new revision.
		/// </summary>
		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
		{
			ProcessRevisionResult ret = new ProcessRevisionResult();
			try
			{
				// A JSON parse failure, or a null result, ends in the catch below with the
				// exception text in ErrorMessage.
				var syncObject = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_CompanyFarmSoilSamplingNote_V1>(revision.ObjectData);
				CompanyFarmSoilSamplingNote companyfarmsoilsamplingnote = new CompanyFarmSoilSamplingNote(revision.DBInfo, syncObject.CompanyFarmSoilSamplingNoteID);
					companyfarmsoilsamplingnote.CompanyFarmSoilSamplingNoteID = syncObject.CompanyFarmSoilSamplingNoteID;
					companyfarmsoilsamplingnote.CompanyID = syncObject.CompanyID;
					companyfarmsoilsamplingnote.FarmID = syncObject.FarmID;
					companyfarmsoilsamplingnote.DefaultSampleType = syncObject.DefaultSampleType;
					companyfarmsoilsamplingnote.Season = syncObject.Season;
					companyfarmsoilsamplingnote.Note = syncObject.Note;
					companyfarmsoilsamplingnote.Deleted = revision.Deleted;
				// The revision is converted before the save, and the save uses the overload that
				// skips NewRevision.
				Revision convertedRevision = revision.ToDatabaseRevision(syncObject.CompanyFarmSoilSamplingNoteID, companyfarmsoilsamplingnote);
				companyfarmsoilsamplingnote.Save(convertedRevision);
				ret.Success = true;
			}
			catch (Exception ex)
			{
				ret.Success = false;
				ret.ErrorMessage = "Obj_CompanyFarmSoilSamplingNote_V1_Factory.ProcessRevision Failed: " + ex.ToString();
			}
			return ret;
		}
		/// <summary>
		/// Batching path: nothing is written here; the row and then its converted revision are
		/// appended to FastUpdates for a later bulk write.
		/// </summary>
		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
		{
			ProcessRevisionResult ret = new ProcessRevisionResult();
			try
			{
				var syncObject = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_CompanyFarmSoilSamplingNote_V1>(revision.ObjectData);
				var companyfarmsoilsamplingnote = new CompanyFarmSoilSamplingNote_FastUpdate();
				companyfarmsoilsamplingnote.CompanyFarmSoilSamplingNoteID = syncObject.CompanyFarmSoilSamplingNoteID;
				companyfarmsoilsamplingnote.CompanyID = syncObject.CompanyID;
				companyfarmsoilsamplingnote.FarmID = syncObject.FarmID;
				companyfarmsoilsamplingnote.DefaultSampleType = syncObject.DefaultSampleType;
				companyfarmsoilsamplingnote.Season = syncObject.Season;
				// The transfer object's Note goes into SoilSamplingNote, which FastInsert2 writes
				// to the note column.
				companyfarmsoilsamplingnote.SoilSamplingNote = syncObject.Note;
				companyfarmsoilsamplingnote.Deleted = revision.Deleted;
				// Only the ID and the table name go into the converted revision, not the row
				// itself.
				var convertedRevision = revision.ToDatabaseRevisionFast(syncObject.CompanyFarmSoilSamplingNoteID, companyfarmsoilsamplingnote.TableName);
				FastUpdates.Add(companyfarmsoilsamplingnote);
				FastUpdates.Add(convertedRevision);
				ret.Success = true;
			}
			catch (Exception ex)
			{
				ret.Success = false;
				ret.ErrorMessage = "Obj_CompanyFarmSoilSamplingNote_V1_Factory.ProcessRevision Failed: " + ex.ToString();
			}
			return ret;
		}
	}
}
