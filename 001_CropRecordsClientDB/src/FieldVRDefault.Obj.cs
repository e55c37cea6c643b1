/*
 * Stores the variable-rate defaults for one field in the fieldvrdefaults table, keyed by the
 * field's ID rather than an ID of its own. FieldVRDefault loads, saves and soft-deletes that row
 * through short-lived SQLite connections, each under the DatabaseLocker lock. It raises change
 * events through DBInfo.CREventSource. Save() and Delete() also record a revision, while
 * Save(Revision) and Delete(false) skip it. FieldVRDefault_FastUpdate writes the same columns with
 * one reusable INSERT OR REPLACE command.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.Field.FieldVRDefault;
using NLog;
using System;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
	public class FieldVRDefault : BaseRow, IFieldVRDefault, IFieldVRDefaultProperties
	{
        /// <summary>
        /// The row has no ID of its own: FieldID is its key for loading, saving and deleting.
        /// </summary>
        public override Guid RowID()
		{
			return FieldID;
		}

		private Guid _MapFileReferenceID = Guid.Empty;
		private string _PrescriptionJson = "";
		private string _PrescriptionFormat = "";
		private NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

		/// <summary>
		/// Each read builds a new Field for FieldID; assigning null leaves FieldID unchanged.
		/// </summary>
		public Field Field
		{
			get
			{
				return new Field(DBInfo, FieldID);
			}
			set
			{
				if (value != null)
				{
					FieldID = value.FieldID;
				}
			}
		}

		public Guid FieldID { get; set; } = Guid.Empty;

		public Guid MapFileReferenceID
		{
			get
			{
				return _MapFileReferenceID;
			}
			set
			{
				_MapFileReferenceID = value;
			}
		}

        /// <summary>
        /// The getter builds a new FileReference on every read. The setter reads
        /// value.FileReferenceID, so it expects a non-null reference.
        /// </summary>
        public FileReference MapFileReference
		{
			get
			{
				return new FileReference(DBInfo, _MapFileReferenceID);
			}
			set
			{
				_MapFileReferenceID = value.FileReferenceID;
			}
		}

		public string PrescriptionJson
		{
			get
			{
				return _PrescriptionJson;
			}
			set
			{
				_PrescriptionJson = value;
			}
		}

		public string PrescriptionFormat
		{
			get
			{
				return _PrescriptionFormat;
			}
			set
			{
				_PrescriptionFormat = value;
			}
		}

		private string _FieldAbbrev = "";
		public string FieldAbbrev
		{
			get
			{
				return _FieldAbbrev;
			}
			set
			{
				_FieldAbbrev = value;
			}
		}

		public FieldVRDefault(DBInfo dbinfo)
		{
			init();
			DBInfo = dbinfo;
		}

		/// <summary>
		/// The second argument is a field ID, since Load looks rows up by fieldid.
		/// </summary>
		public FieldVRDefault(DBInfo dbinfo, Guid FieldVRDefaultID)
		{
			init();
			DBInfo = dbinfo;
			Load(FieldVRDefaultID);
		}

		private void init()
		{
			TableName = "fieldvrdefaults";
			ObjectName = "fieldvrdefault";
		}

		public bool Reload()
		{
			return Load(FieldID);
		}

		/// <summary>
		/// Sets FieldID first, queries only for a non-empty ID, and returns true when a row is
		/// found. Deleted rows are not filtered out, so they load with Deleted=true. On any miss
		/// Clear() runs and resets FieldID to Guid.Empty too, so a Reload after a failed Load also
		/// fails.
		/// </summary>
		public bool Load(Guid FieldIDToLoad)
		{
			FieldID = FieldIDToLoad;
			bool bRetVal = false;
			if (FieldIDToLoad != Guid.Empty)
			{
				lock (typeof(DatabaseLocker))
				{
					string sql = "SELECT * FROM fieldvrdefaults WHERE fieldid=@fieldid";
					using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
					{
						cn.Open();

						using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
						{
							// The Guid is bound directly, the same way SaveObject and the write
							// methods bind it.
							cmd.Parameters.AddWithValue("@fieldid", FieldIDToLoad);
							using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger))
							{
								DataTable dt = new DataTable();
								da.Fill(dt);
								if (dt != null && dt.Rows.Count > 0)
								{
									DataRow row = dt.Rows[0];

									FieldID = FieldIDToLoad;

									// The direct (Guid) cast requires the column to read back as a
									// Guid; a value of another type throws InvalidCastException.
									_MapFileReferenceID = (Guid)row["mapfilereferenceid"];
									_PrescriptionJson = row["prescriptionjson"].ToString();
									_PrescriptionFormat = row["prescriptionformat"].ToString();
									_FieldAbbrev = row["fieldabbrev"].ToString();

									// deleted is stored as an integer and read back as a long, so
									// 1 gives Deleted=true and 0 gives false.
									long d = (long)row["deleted"];
									Deleted = d != 0;

									ExistsInDatabase = true;
									bRetVal = true;
								}
							}
						}
						cn.Close();
					}
				}
			}
			if (!bRetVal) Clear();
			return bRetVal;
		}

		/// <summary>
		/// Resets every field, including FieldID, to its empty default and marks the row as not
		/// stored.
		/// </summary>
		private void Clear()
		{
			FieldID = Guid.Empty;
			_MapFileReferenceID = Guid.Empty;
			_PrescriptionJson = "";
			_PrescriptionFormat = "";
			_FieldAbbrev = "";
			Deleted = false;
			ExistsInDatabase = false;
		}

        /// <summary>
        /// The revision argument is not read; this only saves without recording a new revision.
        /// </summary>
        public bool Save(Revision revision)
        {
			return SaveObject(false);
        }

        public bool Save()
        {
			return SaveObject(true);
        }

        public IFileReference IMapFileReference()
        {
			return MapFileReference;
        }

        /// <summary>
        /// An empty FieldID gets a new GUID first, and a separate locked query then chooses between
        /// UPDATE and INSERT. UpdateSaved and InsertNew catch their own errors and return false.
        /// The log-and-rethrow here therefore covers failures of the existence check.
        /// </summary>
        private bool SaveObject(bool AddRevision)
		{
			bool retVal = false;
			try
			{
				if (FieldID == Guid.Empty)
				{
					FieldID = Guid.NewGuid();
				}

				bool UpdateVsInsert = false;
				lock (typeof(DatabaseLocker))
				{
					string sql = "Select fieldid From fieldvrdefaults WHERE fieldid=@fieldid";
					using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
					{
						using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
						{
							cn.Open();
							cmd.Parameters.AddWithValue("@fieldid", FieldID);
							using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger))
							{
								DataTable dt = new DataTable();
								da.Fill(dt);
								if (dt != null && dt.Rows.Count > 0)
								{
									UpdateVsInsert = true;
								}
							}
						}
						cn.Close();
					}
				}

				// If a row with this fieldid exists, even one marked deleted, it is updated;
				// otherwise a new row is inserted.
				if (UpdateVsInsert)
				{
					retVal = UpdateSaved(AddRevision);
				}
				else
				{
					retVal = InsertNew(AddRevision);
				}
			}
			catch (Exception ex)
			{
				logger.Error("FieldVRDefault SaveObject Failed: " + ex.ToString());
				retVal = false;
				throw;
			}

			return retVal;
		}

		private bool UpdateSaved(bool AddRevision)
		{
			bool retVal = false;
			try
			{
				if (AddRevision) NewRevision();

				lock (typeof(DatabaseLocker))
				{
					string sql = "UPDATE fieldvrdefaults SET mapfilereferenceid=@mapfilereferenceid,prescriptionjson=@prescriptionjson,prescriptionformat=@prescriptionformat,fieldabbrev=@fieldabbrev,deleted=@deleted  WHERE fieldid=@fieldid;";
					using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
					{
						cn.Open();
						using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
						{
							cmd.Parameters.AddWithValue("@fieldid", FieldID);
							cmd.Parameters.AddWithValue("@mapfilereferenceid", _MapFileReferenceID);
							cmd.Parameters.AddWithValue("@prescriptionjson", _PrescriptionJson);
							cmd.Parameters.AddWithValue("@prescriptionformat", _PrescriptionFormat);
							cmd.Parameters.AddWithValue("@fieldabbrev", _FieldAbbrev);

							long d = Deleted ? 1 : 0;
							cmd.Parameters.AddWithValue("@deleted", d);

							cmd.ExecuteNonQuery();
						}
						cn.Close();
					}

					// After a successful write the object is marked as stored and listeners get an
					// Update event; InsertNew sends Create instead.
					ExistsInDatabase = true;

					// The event is raised only when DBInfo has a CREventSource; otherwise the
					// write goes unannounced.
					if (DBInfo.CREventSource != null)
					{
						DBInfo.CREventSource.FieldVRDefault_Changed(FieldID, CREventTypeVerb.Update);
					}
				}

				retVal = true;
			}
			catch (Exception ex)
			{
				logger.Error("FieldVRDefault UpdateSaved Failed: " + ex.ToString());
				retVal = false;
			}

			return retVal;
		}

		private bool InsertNew(bool AddRevision)
		{
			bool retVal = false;
			try
			{
				if (AddRevision) NewRevision();

				lock (typeof(DatabaseLocker))
				{
					string sql = "INSERT INTO fieldvrdefaults (fieldid,deleted,mapfilereferenceid,prescriptionjson,prescriptionformat,fieldabbrev) VALUES (@fieldid,@deleted,@mapfilereferenceid,@prescriptionjson,@prescriptionformat,@fieldabbrev);";
					using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
					{
						cn.Open();
						using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
						{
							cmd.Parameters.AddWithValue("@fieldid", FieldID);
							cmd.Parameters.AddWithValue("@mapfilereferenceid", _MapFileReferenceID);
							cmd.Parameters.AddWithValue("@prescriptionjson", _PrescriptionJson);
							cmd.Parameters.AddWithValue("@prescriptionformat", _PrescriptionFormat);
							cmd.Parameters.AddWithValue("@fieldabbrev", _FieldAbbrev);
							long d = Deleted ? 1 : 0;
							cmd.Parameters.AddWithValue("@deleted", d);
							cmd.ExecuteNonQuery();
						}
						cn.Close();
					}

					ExistsInDatabase = true;

					if (DBInfo.CREventSource != null)
					{
						DBInfo.CREventSource.FieldVRDefault_Changed(FieldID, CREventTypeVerb.Create);
					}
				}

				retVal = true;
			}
			catch (Exception ex)
			{
				logger.Error("FieldVRDefault InsertNew Failed:" + ex.ToString());
				retVal = false;
			}

			return retVal;
		}

		public bool Delete()
		{
			return Delete(true);
		}

		/// <summary>
		/// Soft delete: the row stays in the table with deleted=1. With AddRevision true, a deleted
		/// revision is recorded first.
		/// </summary>
		public bool Delete(bool AddRevision)
		{
			bool retVal = false;
			try
			{
				if (AddRevision)
				{
					NewDeletedRevision();
				}

				// FieldID is captured before Clear() resets it to Guid.Empty, so the Destroy event
				// below still names the deleted field.
				Guid deletedFieldID = FieldID;

				lock (typeof(DatabaseLocker))
				{
					string sql = "Update fieldvrdefaults set deleted=1 WHERE fieldid=@fieldid";
					using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
					{
						using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
						{
							cn.Open();
							cmd.Parameters.AddWithValue("@fieldid", FieldID);
							cmd.ExecuteNonQuery();

							Clear();
						}
						cn.Close();
					}
				}

				// After Clear(), the object keeps Deleted=true but has an empty FieldID and
				// ExistsInDatabase=false.
				Deleted = true;
				retVal = true;

				if (DBInfo.CREventSource != null)
				{
					DBInfo.CREventSource.FieldVRDefault_Changed(deletedFieldID, CREventTypeVerb.Destroy);
				}
			}
			catch (Exception ex)
			{
				logger.Error("Field Delete Failed: " + ex.ToString());
				retVal = false;
			}

			return retVal;
		}
	}
	/// <summary>
	/// Carries one fieldvrdefaults row as public fields for a batch write; UniqueRowID is its
	/// FieldID.
	/// </summary>
	public class FieldVRDefault_FastUpdate : IBaseRow_FastUpdate
	{
		public Guid UniqueRowID
		{
			get
			{
				return FieldID;
			}
		}

		public string TableName { get; set; } = "fieldvrdefaults";
		public Guid FieldID = Guid.Empty;
		public Guid MapFileReferenceID = Guid.Empty;
		public string PrescriptionJson = "";
		public string PrescriptionFormat = "";
		public string FieldAbbrev = "";

		public bool Deleted;

		/// <summary>
		/// With ReuseCommand false, the command is rebuilt on Cmd1 and its six parameters are added
		/// in order. With ReuseCommand true, Cmd1 is used as it is. It must then already exist and
		/// have been built by this class, since values are set by position.
		/// </summary>
		public void FastInsert2(CropRecordsPCL.Models.ICommandWrapper commandWrapper, bool ReuseCommand)
		{
			CommandWrapperSQLite cmdWrapper = (CommandWrapperSQLite)commandWrapper;
			SQLiteCommand cmd = cmdWrapper.Cmd1;
			if (!ReuseCommand)
			{
				if (cmdWrapper.Cmd1 == null)
				{
					cmdWrapper.Cmd1 = cmdWrapper.Connection.CreateCommand();
				}
				else
				{
					cmdWrapper.Cmd1.Dispose();
					cmdWrapper.Cmd1 = cmdWrapper.Connection.CreateCommand();
				}
				cmd = cmdWrapper.Cmd1;

				cmd.Parameters.Clear();
				cmd.CommandText = "INSERT OR REPLACE INTO fieldvrdefaults (fieldid,deleted,mapfilereferenceid,prescriptionjson,prescriptionformat,fieldabbrev) VALUES (@fieldid,@deleted,@mapfilereferenceid,@prescriptionjson,@prescriptionformat,@fieldabbrev);";

				SQLiteParameter sqlFieldID = cmd.CreateParameter();
				SQLiteParameter sqlDeleted = cmd.CreateParameter();
				SQLiteParameter sqlMapFileReferenceID = cmd.CreateParameter();
				SQLiteParameter sqlPrescriptionJson = cmd.CreateParameter();
				SQLiteParameter sqlPrescriptionFormat = cmd.CreateParameter();
				SQLiteParameter sqlFieldAbbrev = cmd.CreateParameter();

				sqlFieldID.ParameterName = "@fieldid";
				sqlDeleted.ParameterName = "@deleted";
				sqlMapFileReferenceID.ParameterName = "@mapfilereferenceid";
				sqlPrescriptionJson.ParameterName = "@prescriptionjson";
				sqlPrescriptionFormat.ParameterName = "@prescriptionformat";
				sqlFieldAbbrev.ParameterName = "@fieldabbrev";

				cmd.Parameters.Add(sqlFieldID);
				cmd.Parameters.Add(sqlDeleted);
				cmd.Parameters.Add(sqlMapFileReferenceID);
				cmd.Parameters.Add(sqlPrescriptionJson);
				cmd.Parameters.Add(sqlPrescriptionFormat);
				cmd.Parameters.Add(sqlFieldAbbrev);
			}

			// Positions follow the order in which the parameters were added: 0 fieldid, 1 deleted,
			// 2 mapfilereferenceid, 3 prescriptionjson, 4 prescriptionformat, 5 fieldabbrev.
			cmd.Parameters[0].Value = FieldID;
			// Deleted is written as 1 or 0, matching how Load reads it back as a long.
			long deletedAsInt = Deleted ? 1 : 0;
			cmd.Parameters[1].Value = deletedAsInt;
			cmd.Parameters[2].Value = MapFileReferenceID;
			cmd.Parameters[3].Value = PrescriptionJson;
			cmd.Parameters[4].Value = PrescriptionFormat;
			cmd.Parameters[5].Value = FieldAbbrev;

			cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Same ordering rule as the other fast-update rows: by TableName only, using a logical
		/// string comparison.
		/// </summary>
		public int CompareTo(IBaseRow_FastUpdate baserow2)
		{
			return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
		}
	}

    /// <summary>
    /// Event data naming the field whose defaults changed.
    /// </summary>
    public class FieldVRDefault_EventArgs : CR_EventArgs
    {
        public Guid FieldID = Guid.Empty;
    }
}
