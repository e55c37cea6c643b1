/*
 * FieldMap is a database-backed record that links a field to a stored file reference, with notes
 * and a creation time. It loads, inserts, updates and soft-deletes its fieldmaps row through
 * short-lived SQLite connections, each opened inside a lock on typeof(DatabaseLocker). Save() and
 * Delete() record a revision first, while Save(Revision) and Delete(false) write without one.
 * FieldMap_FastUpdate writes the same columns with INSERT OR REPLACE through a command wrapper.
 * FieldMap_Manager adds extension methods for attaching an image and for checking write access
 * through the map's field.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using System;
using System.Collections.Concurrent;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using DataTable = System.Data.DataTable;
using SQLiteParameter = System.Data.SQLite.SQLiteParameter;
using CropRecordsPCL.Models;
using CropRecordsClientDB_Standard.Database;
using CropRecordsClientDB;

namespace CropRecordsClientDB
{
    public class FieldMap : BaseRow, IFieldMap
    {
        
        /// <summary>
        /// Supplies FieldMapID as the row key the base class works with.
        /// </summary>
        public override Guid RowID()
        {
            return FieldMapID;
        }

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public Field Field
		{
			// Builds a new Field from DBInfo and FieldID on every get instead of caching one. The
			// setter ignores null and leaves FieldID unchanged.
			get
			{
				return new Field(DBInfo, FieldID);
			}
            set
            {
                if(value != null)
                    FieldID = value.FieldID;
            }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public IField IField
		{
			get
			{
				return Field;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FileReference FileReference
		{
			// Like Field, this builds a new FileReference on every get from the current
			// FileReferenceID.
			get
			{
				return new FileReference(DBInfo, FileReferenceID);
			}
			set
			{
				FileReferenceID = value.FileReferenceID;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public IFileReference IFileReference
		{
			get
			{
				return FileReference;
			}
		}

		public Guid FieldMapID { get; set; } = Guid.Empty;
		public Guid FieldID { get; set; } = Guid.Empty;
		public Guid FileReferenceID { get; set; } = Guid.Empty;
		public string Notes { get; set; } = "";
		/// <summary>
		/// Defaults to the UTC time at construction. Load and Clear set the backing field directly.
		/// </summary>
		private DateTime _DateCreated = DateTime.UtcNow;
		public DateTime DateCreated
		{
			get
			{
				return _DateCreated;
			}
			set
			{
				_DateCreated = value;
			}
		}

		private NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

		#region "Create and Load"
		public FieldMap(DBInfo dbinfo)
		{
			init();
			DBInfo = dbinfo;
		}

		/// <summary>
		/// Loads at construction. If no row matches, the object is cleared, including FieldMapID.
		/// </summary>
		public FieldMap(DBInfo dbinfo, Guid FieldMapID)
		{
			init();
			DBInfo = dbinfo;
			Load(FieldMapID);
		}

		private void init()
		{
			TableName = "fieldmaps";
			ObjectName = "fieldmap";
		}

		/// <summary>
		/// Sets FieldMapID first and then queries for it; an empty id skips the query. When no row
		/// is found, or the id is empty, Clear resets every field, so FieldMapID ends as Guid.Empty
		/// rather than the requested id, and the method returns false.
		/// </summary>
		public bool Load(Guid FieldMapIDToLoad)
		{
			FieldMapID = FieldMapIDToLoad;
			var success = false;
			if (FieldMapIDToLoad != Guid.Empty)
			{
				// Locking on the DatabaseLocker type object serializes this block with every other
				// block in the process that locks the same object.
				lock (typeof(DatabaseLocker))
				{
					var sql = "SELECT * FROM fieldmaps WHERE fieldmapid=@fieldmapid";
					
					using (var connection = new SQLiteConnection(this.DBInfo.ConnectionString))
					{
						connection.Open();
						using (var sqlcmd = new SQLiteCommand(sql, connection))
						{
							sqlcmd.Parameters.AddWithValue("@fieldmapid", FieldMapIDToLoad);
							using (var adapter = new SRSQLiteDataAdapter(sqlcmd,TimingLogger))
							{
								var dt = new DataTable();
								adapter.Fill(dt);
								if (dt != null)
								if (dt.Rows.Count > 0)
								{
									var dr = dt.Rows[0];
									this.FieldID = (System.Guid)dr["fieldid"];
									this.FileReferenceID = (System.Guid)dr["filereferenceid"];
									this.Notes = dr["notes"].ToString();
									// datecreated holds the ticks written by InsertNew and
									// UpdateSaved. It is read back with Kind set to Utc, matching
									// the UtcNow default.
									this._DateCreated = new DateTime((long)dr["datecreated"], DateTimeKind.Utc);
									// Any nonzero value counts as deleted, so both 1 and 2 give
									// true.
									var intdeleted = (Int64)dr["deleted"];
									if (intdeleted != 0)
									{
										Deleted = true;
									}
									else
									{
										Deleted = false;
									}
									ExistsInDatabase = true;
									success = true;
								}
								}//using adapter
							}//using cmd
						connection.Close();
						}//using connection
					}//lock
			}
			if (!success)
			{
				Clear();
			}
			return success;
		}
		/// <summary>
		/// Returns the object to the state of a fresh instance while keeping DBInfo. DateCreated
		/// becomes the current UTC time.
		/// </summary>
		private void Clear()
		{
			this.FieldMapID = Guid.Empty;
			this.FieldID = Guid.Empty;
			this.FileReferenceID = Guid.Empty;
			this.Notes = "";
			this._DateCreated = DateTime.UtcNow;
			this.Deleted = false;
			this.ExistsInDatabase = false;
		}

		/// <summary>
		/// Writes the row without calling NewRevision.
		/// </summary>
		public bool Save(Revision revision)
		{
			return SaveObject(false);
		}
		/// <summary>
		/// Records a new revision and then writes the row.
		/// </summary>
		public bool Save()
		{
			return SaveObject(true);
		}
		/// <summary>
		/// Assigns a new Guid when the id is empty, then queries for that id to choose between
		/// UPDATE and INSERT. An exception from that lookup is logged and rethrown. UpdateSaved and
		/// InsertNew catch their own failures and return false instead.
		/// </summary>
		private bool SaveObject(bool AddRevision)
		{
			var success = false;
			try
			{
				if (this.FieldMapID == Guid.Empty)
				{
					FieldMapID = Guid.NewGuid();
				}

				var alreadyExists = false;
				lock (typeof(DatabaseLocker))
				{
					var sql = "Select fieldmapid From fieldmaps WHERE fieldmapid=@fieldmapid";	
					using (var connection = new SQLiteConnection(this.DBInfo.ConnectionString))
					{
						using (var cmd = new SQLiteCommand(sql, connection))
						{
							connection.Open();
							cmd.Parameters.AddWithValue("@fieldmapid", this.FieldMapID);
							using (var adapter = new SRSQLiteDataAdapter(cmd,TimingLogger))
							{
								var dt = new DataTable();
								adapter.Fill(dt);
								if (dt != null)
								if (dt.Rows.Count > 0)
								{
									alreadyExists = true;
								}
								}//using adapter
							}//using cmd
						connection.Close();
						}//using connection
					}//lock
				
				if (alreadyExists)
				{
					success = UpdateSaved(AddRevision);
				}
				else
				{
					success = InsertNew(AddRevision);
				}
			}
			catch (Exception ex)
			{
				logger.Error("Field SaveObject Failed: " + ex.ToString());
				success = false;
				throw;
			}
			return success;
		}
		private bool UpdateSaved(bool AddRevision)
		{
			var success = false;
			try
			{
				if (AddRevision)
				{
					NewRevision();
				}
				lock (typeof(DatabaseLocker))
				{
					var sql = "UPDATE fieldmaps SET fieldid=@fieldid,datecreated=@datecreated,filereferenceid=@filereferenceid,notes=@notes,deleted=@deleted " +
						" WHERE fieldmapid=@fieldmapid;";
					
					using (var connection = new SQLiteConnection(this.DBInfo.ConnectionString))
					{
						connection.Open();
						using (var cmd = new SQLiteCommand(sql, connection))
						{
							cmd.Parameters.AddWithValue("@fieldid", this.FieldID);
							cmd.Parameters.AddWithValue("@filereferenceid", this.FileReferenceID);
							cmd.Parameters.AddWithValue("@notes", this.Notes);
							// Stored as ticks, which Load turns back into a UTC DateTime.
							cmd.Parameters.AddWithValue("@datecreated", this._DateCreated.Ticks);
							long param_deleted = (Deleted == true) ? 1 : 0;
							cmd.Parameters.AddWithValue("@deleted", param_deleted);

							cmd.Parameters.AddWithValue("@fieldmapid", this.FieldMapID);
							cmd.ExecuteNonQuery();
						}//using cmd
						connection.Close();
						}//using connection
					// ExistsInDatabase becomes true only after ExecuteNonQuery returns without
					// throwing.
					ExistsInDatabase = true;
				}//lock
				success = true;
			}
			catch (Exception ex)
			{
				logger.Error("FieldMap UpdateSaved Failed: " + ex.ToString());
				success = false;
			}
			return success;
		}
		private bool InsertNew(bool AddRevision)
		{
			var success = false;
			try
			{
				if (AddRevision)
				{
					NewRevision();
				}
				lock (typeof(DatabaseLocker))
				{
					// This is a plain INSERT, reached only when SaveObject found no row with this
					// id.
					var sql = "INSERT INTO fieldmaps (fieldmapid,deleted,fieldid,filereferenceid,notes,datecreated) VALUES (@fieldmapid,@deleted,@fieldid,@filereferenceid,@notes,@datecreated);";
					
					using (var connection = new SQLiteConnection(this.DBInfo.ConnectionString))
					{
						connection.Open();
						using (var cmd = new SQLiteCommand(sql, connection))
						{
							cmd.Parameters.AddWithValue("@fieldid", this.FieldID);
							cmd.Parameters.AddWithValue("@filereferenceid", this.FileReferenceID);
							cmd.Parameters.AddWithValue("@notes", this.Notes);
							cmd.Parameters.AddWithValue("@datecreated", this._DateCreated.Ticks);
							long param_deleted = (Deleted == true) ? 1 : 0;
							cmd.Parameters.AddWithValue("@deleted", param_deleted);
							cmd.Parameters.AddWithValue("@fieldmapid", this.FieldMapID);
							cmd.ExecuteNonQuery();
						}//using cmd
						connection.Close();
						}//using connection
					ExistsInDatabase = true;
				}//lock
				success = true;
			}
			catch (Exception ex)
			{
				logger.Error("FieldMap InsertNew Failed:" + ex.ToString());
				success = false;
			}
			return success;
		}
		/// <summary>
		/// Records a deletion revision before marking the row deleted.
		/// </summary>
		public bool Delete()
		{
			return Delete(true);
		}
		/// <summary>
		/// Soft delete: the row stays in the table with deleted=1. After the UPDATE, Clear empties
		/// every field, including FieldMapID, and then Deleted is set back to true. The object ends
		/// as an empty, deleted instance that is not in the database. An id with no matching row
		/// updates nothing and still returns true.
		/// </summary>
		public bool Delete(bool AddRevision)
		{
			var success = false;
			try
			{
				if (AddRevision)
				{
					NewDeletedRevision();
				}
				lock (typeof(DatabaseLocker))
				{
					var sql = "Update fieldmaps set deleted=1 WHERE fieldmapid=@fieldmapid";
					
					using (var connection = new SQLiteConnection(this.DBInfo.ConnectionString))
					{
						using (var cmd = new SQLiteCommand(sql, connection))
						{
							connection.Open();
							cmd.Parameters.AddWithValue("@fieldmapid", FieldMapID);
							cmd.ExecuteNonQuery();
							Clear();
						}//using cmd
						connection.Close();
						}//using connection
					}//lock
				Deleted = true;
				success = true;
			}
			catch (Exception ex)
			{
				logger.Error("Field Delete Failed: " + ex.ToString());
				success = false;
			}
			return success;
		}
		#endregion

	}

	/// <summary>
	/// Carries the same columns as FieldMap for a batched write. DateCreated defaults to the UTC
	/// time at construction.
	/// </summary>
	public class FieldMap_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
	{
		public Guid FieldMapID = Guid.Empty;
		public Guid FieldID = Guid.Empty;
		public Guid FileReferenceID = Guid.Empty;
		public string Notes = "";
		public DateTime DateCreated = DateTime.UtcNow;
		
		public Guid UniqueRowID
		{
			get { return FieldMapID; }
		}

		public bool Deleted;
		public string TableName { get; set; } = "fieldmaps";

		/// <summary>
		/// When ReuseCommand is true, Cmd1 must already hold this statement with its six parameters
		/// in this order from an earlier call with false.
		/// </summary>
		public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
		{
			CommandWrapperSQLite commandSQLiteWrapper = (CommandWrapperSQLite)commandWrapper;


			SQLiteCommand dbcmd = commandSQLiteWrapper.Cmd1;
			if (!ReuseCommand)
			{
				if (commandSQLiteWrapper.Cmd1 == null)
				{
					commandSQLiteWrapper.Cmd1 = commandSQLiteWrapper.Connection.CreateCommand();
				}
				else
				{
					commandSQLiteWrapper.Cmd1.Dispose();
					commandSQLiteWrapper.Cmd1 = commandSQLiteWrapper.Connection.CreateCommand();
				}
				dbcmd = commandSQLiteWrapper.Cmd1;

				dbcmd.Parameters.Clear();
				var cmdText = "INSERT OR REPLACE INTO fieldmaps (fieldmapid,deleted,fieldid,filereferenceid,notes,datecreated) VALUES (@fieldmapid,@deleted,@fieldid,@filereferenceid,@notes,@datecreated);";
				dbcmd.CommandText = cmdText;

				var param01 = dbcmd.CreateParameter();
				var param02 = dbcmd.CreateParameter();
				var param03 = dbcmd.CreateParameter();
				var param04 = dbcmd.CreateParameter();
				var param05 = dbcmd.CreateParameter();
				var param06 = dbcmd.CreateParameter();
				param01.ParameterName = "@fieldmapid";
				param02.ParameterName = "@deleted";
				param03.ParameterName = "@fieldid";
				param04.ParameterName = "@filereferenceid";
				param05.ParameterName = "@notes";
				param06.ParameterName = "@datecreated";
				dbcmd.Parameters.Add(param01);
				dbcmd.Parameters.Add(param02);
				dbcmd.Parameters.Add(param03);
				dbcmd.Parameters.Add(param04);
				dbcmd.Parameters.Add(param05);
				dbcmd.Parameters.Add(param06);
			}

			// Values are bound by position in the order the parameters were created. DateCreated
			// goes in as ticks, matching how FieldMap stores and loads it.
			dbcmd.Parameters[0].Value = FieldMapID;
			long deletedValue = ((this.Deleted) ? 1 : 0);
			dbcmd.Parameters[1].Value = deletedValue;
			dbcmd.Parameters[2].Value = FieldID;
			dbcmd.Parameters[3].Value = FileReferenceID;
			dbcmd.Parameters[4].Value = Notes;
			dbcmd.Parameters[5].Value = DateCreated.Ticks;

			dbcmd.ExecuteNonQuery();


		}
		
		/// <summary>
		/// Orders by table name, so a sorted list groups fieldmaps rows together.
		/// </summary>
		public int CompareTo(IBaseRow_FastUpdate baserow2)
		{
			return StringLogicalComparer.Compare(TableName, baserow2.TableName);
		}
	}


	public static class FieldMap_Manager
	{
		/// <summary>
		/// Succeeds only when the file exists and FileReference_Manager returns a reference that
		/// exists in the database. The map then points at that reference and is saved with a new
		/// revision. Otherwise the map is left unchanged and false is returned.
		/// </summary>
		public static bool SetImage(this FieldMap fieldmap, string ImageFileName)
		{
			var success = false;
			if (File.Exists(ImageFileName))
			{
				var f = new FileInfo(ImageFileName);
				var newFileReference = FileReference_Manager.CreateFromFile(fieldmap.DBInfo, ImageFileName);
				if (newFileReference != null)
				if (newFileReference.ExistsInDatabase)
				{
					fieldmap.FileReferenceID = newFileReference.FileReferenceID;
					fieldmap.Save();
					success = true;
				}
			}
			return success;
		}

		

		/// <summary>
		/// Write access to a map comes entirely from write access to its field, which is built from
		/// the map's DBInfo and FieldID.
		/// </summary>
		public static bool UserHasWriteAccess(this FieldMap fieldmap, Contact contact)
		{
			var success = false;
			if (FieldManager.UserHasWriteAccess(new Field(fieldmap.DBInfo, fieldmap.FieldID), contact))
			{
				success = true;
			}
			return success;
		}
	}
}
