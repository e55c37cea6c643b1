/*
 * Maps one row of the fieldoperations SQLite table to an object that loads, inserts, updates and
 * soft-deletes itself. Load fills the fields from a row or clears them when none is found.
 * SaveObject runs a SELECT to see whether the row exists, then calls UpdateSaved or InsertNew.
 * Every database step takes the same process-wide lock on typeof(DatabaseLocker) and opens its own
 * connection from DBInfo.ConnectionString. After each write the object reports the change through
 * DBInfo.CREventSource when one is set, using the Create, Update or Destroy verb.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data.SQLite;
using System.Data;
using System.Diagnostics;
using System.Linq;
using CropRecordsPCL.Models.FieldWorkOrder.FieldOperation;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsClientDB;

namespace CropRecordsClientDB
{
    public class FieldOperation : BaseRow, CropRecordsPCL.Models.IFieldOperation, IFieldOperationProperties
    {
        /// <summary>
        /// Guid.Empty means the object has no identity yet; SaveObject gives it a new GUID on the
        /// first save.
        /// </summary>
        private Guid _FieldOperationID = Guid.Empty;
		private Guid _CropPlantingID = Guid.Empty;
		private string _Notes = "";
		private Guid _FieldWorkOrderID = Guid.Empty;
		private double _Acres = 0;
		/// <summary>
		/// Both timestamps start at the UTC time the object is built and are stored in the database
		/// as tick counts.
		/// </summary>
		private DateTime _StartTimeStamp = DateTime.UtcNow;
		private DateTime _EndTimeStamp = DateTime.UtcNow;
		private Guid _FarmContactID = Guid.Empty;
		private Guid _FieldID = Guid.Empty;
		private Guid _FieldRegionID = Guid.Empty;
		private string _FieldOperationSubType = "";
		/// <summary>
		/// The row's identity is the field operation ID, so it is Guid.Empty until the object is
		/// loaded or saved.
		/// </summary>
		override public Guid RowID() { return _FieldOperationID; }
		public Guid FieldOperationID
        {
            get { return _FieldOperationID; }
            set { _FieldOperationID = value; }
        }
		public Guid CropPlantingID
        {
            get { return _CropPlantingID; }
            set { _CropPlantingID = value; }
        }

		/// <summary>
		/// Each read builds a new CropPlanting from DBInfo and the current ID, with no caching.
		/// Assigning null is ignored and keeps the old ID. The attribute keeps the debugger from
		/// building these objects when the row is inspected.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public CropPlanting CropPlanting
        {
			get { return new CropPlanting(DBInfo, this.CropPlantingID); }
			set { if (value != null) { _CropPlantingID = value.CropPlantingID; } }
		}
        /// <summary>
        /// This is the interface-typed twin of CropPlanting: it reads and writes the same
        /// _CropPlantingID.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public CropRecordsPCL.Models.ICropPlanting ICropPlanting
        {
            get { return new CropPlanting(DBInfo, this.CropPlantingID); }
            set { if (value != null) { _CropPlantingID = value.CropPlantingID; } }
        }

        public string Notes
        {
            get { return _Notes; }
            set { _Notes = value; }
        }
		public Guid FieldWorkOrderID
        {
            get { return _FieldWorkOrderID; }
            set { _FieldWorkOrderID = value; }
        }

		/// <summary>
		/// Like CropPlanting, each read builds a fresh object from the stored ID, and assigning
		/// null leaves _FieldWorkOrderID unchanged.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FieldWorkOrder FieldWorkOrder
        {
			get { return new FieldWorkOrder(DBInfo, _FieldWorkOrderID); }
			set { if (value != null) { _FieldWorkOrderID = value.FieldWorkOrderID; } }
		}
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public CropRecordsPCL.Models.IFieldWorkOrder IFieldWorkOrder
        {
            get { return new FieldWorkOrder(DBInfo, _FieldWorkOrderID); }
            set { if (value != null) { _FieldWorkOrderID = value.FieldWorkOrderID; } }
        }

        public double Acres
        {
            get { return _Acres; }
            set { _Acres = value; }
        }
		public DateTime StartTimeStamp
        {
            get { return _StartTimeStamp; }
            set { _StartTimeStamp = value; }
        }
		public DateTime EndTimeStamp
        {
            get { return _EndTimeStamp; }
            set { _EndTimeStamp = value; }
        }
		public Guid FarmContactID
        {
            get { return _FarmContactID; }
            set { _FarmContactID = value; }
        }

		/// <summary>
		/// Each read builds a fresh FarmContact from _FarmContactID, and assigning null leaves the
		/// ID unchanged.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FarmContact FarmContact
        {
			get { return new FarmContact(DBInfo, _FarmContactID); }
			set { if (value != null) { _FarmContactID = value.FarmContactID; } }
		}
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public CropRecordsPCL.Models.IFarmContact IFarmContact
        {
            get { return new FarmContact(DBInfo, _FarmContactID); }
            set { if (value != null) { _FarmContactID = value.FarmContactID; } }
        }

        public Guid FieldID
        {
            get { return _FieldID; }
            set { _FieldID = value; }
        }
		public Guid FieldRegionID
        {
            get { return _FieldRegionID; }
            set { _FieldRegionID = value; }
        }
		public string FieldOperationSubType
        {
            get { return _FieldOperationSubType; }
            set { _FieldOperationSubType = value; }
        }


        /// <summary>
        /// Builds an unsaved object with default field values and no ID.
        /// </summary>
        public FieldOperation(DBInfo dbinfo)
		{
			init();
			DBInfo = dbinfo;
		}
		/// <summary>
		/// Builds the object and calls Load with the given ID. If no row matches, the fields are
		/// cleared, so FieldOperationID reads back as Guid.Empty.
		/// </summary>
		public FieldOperation(DBInfo dbinfo, Guid FieldOperationID)
		{
			init();
			DBInfo = dbinfo;
			Load(FieldOperationID);
		}

		/// <summary>
		/// BaseRow receives the table and object names here, before DBInfo is set.
		/// </summary>
		private void init()
		{
			TableName = "fieldoperations";
			ObjectName = "fieldoperation";
		}

        /// <summary>
        /// Saves without calling NewRevision, unlike the other two Save overloads.
        /// </summary>
        public void Save(Revision revision)
		{
			SaveObject(false, Guid.Empty);
		}
		public void Save()
		{
			SaveObject(true, Guid.Empty);
		}
		public void Save(Guid sourceScreen)
		{
			SaveObject(true, sourceScreen);
		}
		/// <summary>
		/// The object decides between update and insert by querying for its own ID. A new object
		/// therefore gets an ID first and then falls through to InsertNew.
		/// </summary>
		private void SaveObject( bool AddRevision, Guid sourceScreen)
		{
			// Assign a GUID if not assigned
			if (_FieldOperationID == Guid.Empty)
			{
				_FieldOperationID = Guid.NewGuid();
			}

			bool RowExists = false;

			// The existence check holds the lock on its own. The write that follows acquires it
			// again inside UpdateSaved or InsertNew.
			lock (typeof(DatabaseLocker))
			{
				string CommandText = "SELECT fieldoperationid FROM fieldoperations WHERE fieldoperationid=@fieldoperationid";
				using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
				{
					using (SQLiteCommand cmd = new SQLiteCommand(CommandText, cn))
					{
						cn.Open();
						cmd.Parameters.AddWithValue("@fieldoperationid", _FieldOperationID);
						using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, this.TimingLogger))
						{
							DataTable dt = new DataTable();
							da.Fill(dt);
							// A match needs at least one returned row; an empty DataTable means
							// the row is not in the database yet.
							if (dt != null)  //Row exists in database
							{
								if (dt.Rows.Count > 0)
								{
									RowExists = true;
								}
							}
						}
					}
					cn.Close();
					cn.Dispose();
				}
			}
			if (RowExists)
			{
				UpdateSaved(AddRevision, sourceScreen);
			}
			else
			{
				InsertNew(AddRevision, sourceScreen);
			}
		}

		public bool Reload()
        {
			return Load(_FieldOperationID);
		}

		/// <summary>
		/// Returns true only when a row with this ID exists. Guid.Empty skips the query and counts
		/// as a failure. The row's deleted flag is copied into Deleted; rows marked deleted are
		/// still loaded.
		/// </summary>
		public bool Load(Guid FieldOperationIDToLoad)
		{
			bool LoadSuccessful = false;
			if(FieldOperationIDToLoad != Guid.Empty)
            {
				lock (typeof(DatabaseLocker))
				{
					string CommandText = "SELECT * FROM fieldoperations WHERE fieldoperationid=@fieldoperationid";
					using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
					{
						cn.Open();
						using (SQLiteCommand cmd = new SQLiteCommand(CommandText, cn))
						{
							cmd.Parameters.AddWithValue("@fieldoperationid", FieldOperationIDToLoad);
							using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, this.TimingLogger))
							{
								DataTable dt = new DataTable();
								da.Fill(dt);
								if (dt != null)  //Row exists in database
								{
									if (dt.Rows.Count > 0)
									{
										DataRow dr = dt.Rows[0];
										_FieldOperationID = FieldOperationIDToLoad;
										// These direct casts require every column to hold a value
										// of the matching type, such as a Guid, double or long.
										_CropPlantingID = (Guid)(dr["cropplantingid"]);
										_Notes = (dr["notes"]).ToString();
										_FieldWorkOrderID = (Guid)(dr["fieldworkorderid"]);
										_Acres = (double)(dr["acres"]);
										// Ticks are read back as UTC. For example, a stored value
										// of 36,000,000,000 more than the start value means the
										// end is one hour later, since one second is 10,000,000
										// ticks.
										_StartTimeStamp = new DateTime((long)(dr["starttimestamp"]), DateTimeKind.Utc);
										_EndTimeStamp = new DateTime((long)(dr["endtimestamp"]), DateTimeKind.Utc);
										_FarmContactID = (Guid)(dr["farmcontactid"]);
										long DeletedLong = (long)(dr["deleted"]);
										// Any nonzero value counts as deleted, so a stored 2 loads
										// as Deleted == true.
										Deleted = (DeletedLong == 0 ? false : true);
										_FieldID = (Guid)(dr["fieldid"]);
										_FieldRegionID = (Guid)(dr["fieldregionid"]);
										_FieldOperationSubType = (dr["fieldoperationsubtype"]).ToString();
										LoadSuccessful = true;
										this.ExistsInDatabase = true;
									}
								}
							}
						}
						cn.Close();
						cn.Dispose();
					}
				}
			}
			// After a failed load Clear also empties the ID, so a later Reload returns false as
			// well.
			if(!LoadSuccessful)
            {
				Clear();
			}
			return LoadSuccessful;
		}


		/// <summary>
		/// Writes every column except the ID, matching the row on fieldoperationid. The optional
		/// revision is recorded before the write.
		/// </summary>
		private void UpdateSaved( bool AddRevision, Guid sourceScreen)
		{
			if (AddRevision)
			{
				NewRevision();
			}

			var now = DateTime.Now.ToUniversalTime();
			lock (typeof(DatabaseLocker))
			{
				string CommandText = "UPDATE fieldoperations SET cropplantingid=@cropplantingid,notes=@notes,fieldworkorderid=@fieldworkorderid,acres=@acres,starttimestamp=@starttimestamp,endtimestamp=@endtimestamp,farmcontactid=@farmcontactid,fieldid=@fieldid,fieldregionid=@fieldregionid,fieldoperationsubtype=@fieldoperationsubtype,deleted=@deleted  WHERE fieldoperationid=@fieldoperationid;";
				using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
				{
					cn.Open();
					using (SQLiteCommand cmd = new SQLiteCommand(CommandText, cn))
					{
						cmd.Parameters.AddWithValue("@fieldoperationid", _FieldOperationID);
						cmd.Parameters.AddWithValue("@cropplantingid", _CropPlantingID);
						cmd.Parameters.AddWithValue("@notes", _Notes);
						cmd.Parameters.AddWithValue("@fieldworkorderid", _FieldWorkOrderID);
						cmd.Parameters.AddWithValue("@acres", _Acres);
						// Timestamps are written as raw Ticks, the same encoding Load expects.
						cmd.Parameters.AddWithValue("@starttimestamp", _StartTimeStamp.Ticks);
						cmd.Parameters.AddWithValue("@endtimestamp", _EndTimeStamp.Ticks);
						cmd.Parameters.AddWithValue("@farmcontactid", _FarmContactID);
						cmd.Parameters.AddWithValue("@fieldid", _FieldID);
						cmd.Parameters.AddWithValue("@fieldregionid", _FieldRegionID);
						cmd.Parameters.AddWithValue("@fieldoperationsubtype", _FieldOperationSubType);
						// The flag is stored as 1 or 0.
						long DeletedLong = (Deleted == false ? 0 : 1);
						cmd.Parameters.AddWithValue("@deleted", DeletedLong);
						cmd.ExecuteNonQuery();
					}
					cn.Close();
				}
				this.ExistsInDatabase = true;
				// The change event fires inside the lock, after the write, and carries the
				// caller's sourceScreen so listeners can tell where the change came from.
				var eventSource = this.DBInfo.CREventSource;
				if (eventSource != null)
				{
					eventSource.FieldOperation_Changed(_FieldOperationID, _CropPlantingID, _FieldWorkOrderID, _FieldID, sourceScreen, CREventTypeVerb.Update);
				}
			}
		}
		/// <summary>
		/// Writes all twelve columns in the same encodings as UpdateSaved, then raises a Create
		/// event instead of Update.
		/// </summary>
		private void InsertNew( bool AddRevision, Guid sourceScreen)
		{
			if (AddRevision)
			{
				NewRevision();
			}

			var now = DateTime.Now.ToUniversalTime();
			lock (typeof(DatabaseLocker))
			{
				string CommandText = "INSERT INTO fieldoperations (fieldoperationid,cropplantingid,notes,fieldworkorderid,acres,starttimestamp,endtimestamp,farmcontactid,fieldid,fieldregionid,fieldoperationsubtype,deleted) VALUES (@fieldoperationid,@cropplantingid,@notes,@fieldworkorderid,@acres,@starttimestamp,@endtimestamp,@farmcontactid,@fieldid,@fieldregionid,@fieldoperationsubtype,@deleted);";
				using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
				{
					cn.Open();
					using (SQLiteCommand cmd = new SQLiteCommand(CommandText, cn))
					{
						cmd.Parameters.AddWithValue("@fieldoperationid", _FieldOperationID);
						cmd.Parameters.AddWithValue("@cropplantingid", _CropPlantingID);
						cmd.Parameters.AddWithValue("@notes", _Notes);
						cmd.Parameters.AddWithValue("@fieldworkorderid", _FieldWorkOrderID);
						cmd.Parameters.AddWithValue("@acres", _Acres);
						cmd.Parameters.AddWithValue("@starttimestamp", _StartTimeStamp.Ticks);
						cmd.Parameters.AddWithValue("@endtimestamp", _EndTimeStamp.Ticks);
						cmd.Parameters.AddWithValue("@farmcontactid", _FarmContactID);
						cmd.Parameters.AddWithValue("@fieldid", _FieldID);
						cmd.Parameters.AddWithValue("@fieldregionid", _FieldRegionID);
						cmd.Parameters.AddWithValue("@fieldoperationsubtype", _FieldOperationSubType);
						long DeletedLong = (Deleted == false ? 0 : 1);
						cmd.Parameters.AddWithValue("@deleted", DeletedLong);
						cmd.ExecuteNonQuery();
					}
					cn.Close();
				}
				this.ExistsInDatabase = true;
				var eventSource = this.DBInfo.CREventSource;
				if (eventSource != null)
				{
					eventSource.FieldOperation_Changed(_FieldOperationID, _CropPlantingID, _FieldWorkOrderID, _FieldID, sourceScreen, CREventTypeVerb.Create);
				}
			}
		}

		/// <summary>
		/// Returns every field to its constructor default and marks the object as not in the
		/// database. StartTimeStamp and EndTimeStamp take the current time.
		/// </summary>
		private void Clear()
		{
			_FieldOperationID = Guid.Empty;
			_CropPlantingID = Guid.Empty;
			_Notes = "";
			_FieldWorkOrderID = Guid.Empty;
			_Acres = 0;
			_StartTimeStamp = DateTime.UtcNow;
			_EndTimeStamp = DateTime.UtcNow;
			_FarmContactID = Guid.Empty;
			_FieldID = Guid.Empty;
			_FieldRegionID = Guid.Empty;
			_FieldOperationSubType = "";

			Deleted = false;
			this.ExistsInDatabase = false;
		}

		public void Delete()
		{
			Delete(true, Guid.Empty);
		}

		public void Delete(Guid sourceScreen)
		{
			Delete(true, sourceScreen);
		}

		/// <summary>
		/// Marks the row as deleted rather than removing it. Afterwards the in-memory object has
		/// its fields cleared but Deleted set to true. Because its ID is now empty, a later Save
		/// would insert a new row with a new GUID.
		/// </summary>
		public void Delete(bool AddRevision, Guid sourceScreen)
		{
			if (AddRevision)
			{
				NewDeletedRevision();
			}

			// Clear runs before the event is raised and wipes these fields, so their values are
			// copied first for the Destroy event.
			Guid _FieldOperationID_temp = _FieldOperationID;
			Guid _FieldID_temp = _FieldID;
			Guid _CropPlantingID_temp = _CropPlantingID;
			Guid _FieldWorkOrderID_temp = _FieldWorkOrderID;

			lock (typeof(DatabaseLocker))
			{
				// The UPDATE changes only the flag, so the row stays readable through Load with
				// Deleted true.
				string CommandText = "Update fieldoperations set deleted=1 WHERE fieldoperationid=@fieldoperationid";
				using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
				{
					using (SQLiteCommand cmd = new SQLiteCommand(CommandText, cn))
					{
						cn.Open();
						cmd.Parameters.AddWithValue("@fieldoperationid", _FieldOperationID);
						cmd.ExecuteNonQuery();
						Clear();
					}
					cn.Close();
				}
			}
			// This runs after Clear, which had set Deleted to false.
			this.Deleted = true;
			var eventSource = this.DBInfo.CREventSource;
			if (eventSource != null)
			{
				eventSource.FieldOperation_Changed(_FieldOperationID_temp, _CropPlantingID_temp, _FieldWorkOrderID_temp, _FieldID_temp, sourceScreen, CREventTypeVerb.Destroy);
			}
		}

        ////////////////////////////////////////////////////////////////////
        // Interface
        public List<CropRecordsPCL.Models.IFieldOperationProduct> IFieldOperationProducts()
        {
            // The list comes from FieldOperation_Manager for this operation and is recast to the
            // interface type.
            return FieldOperation_Manager.FieldOperationProducts(this).Cast<CropRecordsPCL.Models.IFieldOperationProduct>().ToList();
        }

        public bool IsJobDeleted()
        {
            return this.Deleted;
        }

        public CropRecordsPCL.Models.IFieldOperationMappingData FieldOperationMappingData()
        {
            // The object initializer runs after the constructor, so the returned object always
            // carries this operation's ID.
            return new FieldOperationMappingData(this.DBInfo, this._FieldOperationID) { FieldOperationID = this._FieldOperationID };
        }
        public CropRecordsPCL.Models.IFieldOperationSwatMapsData FieldOperationSwatMapsData()
        {
            return new FieldOperationSwatMapsData(this.DBInfo, this._FieldOperationID) { FieldOperationID = this._FieldOperationID };
        }

        public CropRecordsPCL.Models.IFieldOperationGroundTruthData FieldOperationGroundTruthData()
        {
            return new FieldOperationGroundTruthData(this.DBInfo, this._FieldOperationID) { FieldOperationID = this._FieldOperationID };
        }

    }
}
