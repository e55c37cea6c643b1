/*
 * Maps one row of the aircarttemplatemachinecontrollers SQLite table to an object that can be
 * loaded by ID, saved and soft-deleted. The constructor that takes an ID fills the fields through
 * Load, or leaves them cleared when no row matches. SaveObject chooses UPDATE or INSERT by first
 * querying whether the ID already exists. Each write may first record a revision through the base
 * class, and afterwards reports Create, Update or Destroy with the row and template IDs to
 * DBInfo.CREventSource when one is set. Every statement opens its own connection from
 * DBInfo.ConnectionString inside a lock on the DatabaseLocker type, so it is serialized with other
 * code that locks on that type.
 */
using System;
using System.Data;
using System.Data.SQLite;
using CR = CropRecordsPCL;
using SQLiteWrapper = CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;
using CropRecordsPCL.Models;



namespace CropRecordsClientDB
{
    public class AirCartTemplateMachineController : BaseRow, CropRecordsPCL.Models.IAirCartTemplateMachineController
    {
		#region Private Properties

        /// <summary>
        /// Primary key of the row; Guid.Empty means the object has no key yet, and SaveObject then
        /// replaces it with a new Guid before writing.
        /// </summary>
        private Guid _AirCartTemplateMachineControllerID = Guid.Empty;
        private Guid _AirCartTemplateID = Guid.Empty;
        private Guid _MachineControllerTypeID = Guid.Empty;
        private string _Description = "";
        
        private long _SortOrder = 0;
        /// <summary>
        /// Stored in the table as an integer, 1 for true and 0 for false, and converted in Load and
        /// in both writers.
        /// </summary>
        private bool _Obsolete = false;
        #endregion
        #region Public Functions
        /// <summary>
        /// Exposes the primary key as this row's ID; it stays Guid.Empty until the row is loaded or
        /// saved, and becomes empty again after Delete.
        /// </summary>
        public override Guid RowID()
        {
            return _AirCartTemplateMachineControllerID;
        }
        #endregion
        #region Properties
        public Guid AirCartTemplateMachineControllerID
        {
            get
            {
                return _AirCartTemplateMachineControllerID;
            }
            set
            {
                _AirCartTemplateMachineControllerID = value;
            }
        }
        public Guid AirCartTemplateID
        {
            get
            {
                return _AirCartTemplateID;
            }
            set
            {
                _AirCartTemplateID = value;
            }
        }

		public string Description
		{
			get
			{
				return _Description;
			}
			set
			{
				_Description = value;
			}
		}

		public long SortOrder
		{
			get
			{
				return _SortOrder;
			}
			set
			{
				_SortOrder = value;
			}
		}

		public bool Obsolete
		{
			get
			{
				return _Obsolete;
			}
			set
			{
				_Obsolete = value;
			}
		}
        
        public Guid MachineControllerTypeID
		{
			get
			{
				return _MachineControllerTypeID;
			}
			set
			{
				_MachineControllerTypeID = value;
			}
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Creates an unsaved object whose fields keep their defaults until set; the first save
		/// inserts a row with a newly generated ID.
		/// </summary>
		public AirCartTemplateMachineController(DBInfo dbinfo) 
		{
            init();
            this.DBInfo = dbinfo;
		}

        /// <summary>
        /// Loads the row with the given ID; if the ID is empty or no row matches, all fields are
        /// cleared and ExistsInDatabase is false.
        /// </summary>
        public AirCartTemplateMachineController(DBInfo dbinfo, Guid aircarttemplatemachinecontrollerID)
		{
            init();
            // DBInfo must be assigned before Load, because Load reads DBInfo.ConnectionString.
            this.DBInfo = dbinfo;
            Load(aircarttemplatemachinecontrollerID);
        }

        /// <summary>
        /// Sets the table and object names held by the base row.
        /// </summary>
        private void init()
        {
            TableName = "aircarttemplatemachinecontrollers";
            ObjectName = "aircarttemplatemachinecontroller";
        }

		/// <summary>
		/// Reads one row by primary key into the fields and returns true, or clears the object and
		/// returns false when the ID is empty or no row is found. Rows with deleted = 1 are still
		/// loaded, with Deleted set to true.
		/// </summary>
		private bool Load(Guid aircarttemplatemachinecontrollerID)
		{
			bool returnvalue = false;

			if(aircarttemplatemachinecontrollerID != Guid.Empty)
			{
				lock (typeof(DatabaseLocker))
				{
                    string sql = "SELECT * FROM aircarttemplatemachinecontrollers WHERE aircarttemplatemachinecontrollerid=@aircarttemplatemachinecontrollerid";

                    using (SQLiteConnection db = new SQLiteConnection(DBInfo.ConnectionString))
					{
						db.Open();

						using (SQLiteCommand cmd = new SQLiteCommand(sql, db))
						{
							cmd.Parameters.AddWithValue("@aircarttemplatemachinecontrollerid", aircarttemplatemachinecontrollerID);

							using (SQLiteWrapper.SRSQLiteDataAdapter da = new SQLiteWrapper.SRSQLiteDataAdapter(cmd, TimingLogger))
							{
								DataTable dt = new DataTable();

								da.Fill( dt);

								// Only the first returned row is read.
								if(( dt != null) && ( dt.Rows.Count > 0))
								{
									DataRow dr = dt.Rows[0];

									_AirCartTemplateMachineControllerID = aircarttemplatemachinecontrollerID;
									// These casts require non-null columns of exactly these types;
									// a NULL or differently typed value throws
									// InvalidCastException.
									_AirCartTemplateID = (Guid) dr["aircarttemplateid"];
									_Description = dr["description"].ToString();
									_SortOrder = (Int64) dr["sortorder"];
									_MachineControllerTypeID = (Guid) dr["machinecontrollertypeid"];

									// obsolete and deleted are stored as 64-bit integers, and any
									// non-zero value reads as true: 0 gives false, while 1 or 2
									// both give true.
									Int64 tmpobsolete = (Int64) dr["obsolete"];
									_Obsolete = (tmpobsolete != 0);

									Int64 tmpdeleted = (Int64) dr["deleted"];
									Deleted = (tmpdeleted != 0);

									ExistsInDatabase = true;
									returnvalue = true;
								}
							}
						}

						db.Close();
					}
				}
			}

			// Also runs for an empty ID, so a failed load never keeps field values from an earlier
			// state.
			if(returnvalue == false) ClearObject();

			return returnvalue;
		}


        

        /// <summary>
        /// Resets every field to its default, including the ID, and marks the object as neither
        /// stored nor deleted.
        /// </summary>
        private void ClearObject()
        {
            _AirCartTemplateMachineControllerID = Guid.Empty;
            _AirCartTemplateID = Guid.Empty;
            _Description = "";
            _SortOrder = 0;
            _MachineControllerTypeID = Guid.Empty;
            _Obsolete = false;

            ExistsInDatabase = false;
            Deleted = false;
        }

        #endregion

		#region Public Functions

		/// <summary>
		/// Records a new revision before saving.
		/// </summary>
		public void Save()
		{
			SaveObject(true);
		}

        /// <summary>
        /// Called by the V1 factory when applying a received revision; it passes false to
        /// SaveObject, so no further revision is recorded here.
        /// </summary>
        public void Save(Revision rev)
        {
            SaveObject(false);

        }

        /// <summary>
        /// Gives the object a new Guid if it has none, then checks under the lock whether a row
        /// with that ID exists and routes to UpdateSaved or InsertNew. Example: a new object with
        /// an empty ID gets a fresh Guid, the check returns no rows, and InsertNew runs.
        /// </summary>
        public void SaveObject(bool AddRevision)
        {

			if(_AirCartTemplateMachineControllerID == Guid.Empty) _AirCartTemplateMachineControllerID = Guid.NewGuid();

            bool exists = false;



			lock (typeof(DatabaseLocker))
			{
                string existssql = "Select aircarttemplatemachinecontrollerid From aircarttemplatemachinecontrollers WHERE aircarttemplatemachinecontrollerid = @aircarttemplatemachinecontrollerid";
                using (SQLiteConnection existsdb = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(existssql, existsdb))
                    {
                        existsdb.Open();

                        cmd.Parameters.AddWithValue("@aircarttemplatemachinecontrollerid", _AirCartTemplateMachineControllerID);

                        using (SQLiteWrapper.SRSQLiteDataAdapter da = new SQLiteWrapper.SRSQLiteDataAdapter(cmd, TimingLogger))
                        {
                            DataTable dt = new DataTable();
                            da.Fill(dt);

                            if ((dt != null) && (dt.Rows.Count > 0))
                            {
                                exists = true;
                            }
                        }
                    }

                    existsdb.Close();
                }

            }

            if (exists)
            {
                UpdateSaved(AddRevision);
            }
            else
            {
                InsertNew(AddRevision);
            }
        }


        /// <summary>
        /// Rewrites every column except the key from the fields, then sends an Update event.
        /// </summary>
        private void UpdateSaved(bool AddRevision)
        {
            if (AddRevision)
            {
                // The revision is recorded before the row is changed.
                NewRevision();
            }

            lock (typeof(DatabaseLocker))
            {
                string sql = "UPDATE aircarttemplatemachinecontrollers SET aircarttemplateid=@aircarttemplateid,description=@description,sortorder=@sortorder,machinecontrollertypeid=@machinecontrollertypeid,obsolete=@obsolete,deleted=@deleted " +
                             " WHERE aircarttemplatemachinecontrollerid=@aircarttemplatemachinecontrollerid;";

                using (SQLiteConnection db = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    db.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, db))
                    {
                        cmd.Parameters.AddWithValue("@aircarttemplateid", _AirCartTemplateID);
                        cmd.Parameters.AddWithValue("@description", _Description);
                        cmd.Parameters.AddWithValue("@sortorder", _SortOrder);
                        cmd.Parameters.AddWithValue("@machinecontrollertypeid", _MachineControllerTypeID);
                        
                        
                        cmd.Parameters.AddWithValue("@aircarttemplatemachinecontrollerid", _AirCartTemplateMachineControllerID);                   						
						// Booleans are written as 1 or 0, which is how Load reads them back.
						Int64 iobsolete = (_Obsolete ? 1 : 0);
						cmd.Parameters.AddWithValue("@obsolete", iobsolete);
						Int64 ideleted = (Deleted ? 1 : 0);
						cmd.Parameters.AddWithValue("@deleted", ideleted);
						cmd.ExecuteNonQuery();
                    }

                    db.Close();
                }

                // Set only after ExecuteNonQuery returns; if the write throws, this flag and the
                // event are both skipped.
                this.ExistsInDatabase = true;
            }

            if (DBInfo.CREventSource != null)
			{
                this.DBInfo.CREventSource.AirCartTemplateMachineController_Changed(this._AirCartTemplateMachineControllerID, this._AirCartTemplateID, CREventTypeVerb.Update);
            }
        }
        /// <summary>
        /// Writes all seven columns from the fields and then sends a Create event; SaveObject calls
        /// it only when no row with this ID was found.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {

            if (AddRevision)
            {
                NewRevision();
            }
            lock (typeof(DatabaseLocker))
            {
                
                string sql = "INSERT INTO aircarttemplatemachinecontrollers (aircarttemplatemachinecontrollerid,obsolete,aircarttemplateid,description,sortorder,machinecontrollertypeid,deleted) VALUES (@aircarttemplatemachinecontrollerid,@obsolete,@aircarttemplateid,@description,@sortorder,@machinecontrollertypeid,@deleted);";

                using (SQLiteConnection db = new SQLiteConnection(DBInfo.ConnectionString))
				{
					db.Open();
					using (SQLiteCommand cmd = new SQLiteCommand(sql, db))
					{
						cmd.Parameters.AddWithValue("@aircarttemplateid", _AirCartTemplateID);
						cmd.Parameters.AddWithValue("@description", _Description);
						cmd.Parameters.AddWithValue("@sortorder", _SortOrder);
						cmd.Parameters.AddWithValue("@machinecontrollertypeid", _MachineControllerTypeID);

						cmd.Parameters.AddWithValue("@aircarttemplatemachinecontrollerid", _AirCartTemplateMachineControllerID);
						Int64 iobsolete = (_Obsolete ? 1 : 0);
						cmd.Parameters.AddWithValue("@obsolete", iobsolete);
						Int64 ideleted = (Deleted ? 1 : 0);
						cmd.Parameters.AddWithValue("@deleted", ideleted);
						cmd.ExecuteNonQuery();
					}

					db.Close();
				}

				this.ExistsInDatabase = true;
			}

			if(DBInfo.CREventSource != null)
			{
                this.DBInfo.CREventSource.AirCartTemplateMachineController_Changed(this._AirCartTemplateMachineControllerID, this._AirCartTemplateID, CREventTypeVerb.Create);
            }
        }

        /// <summary>
        /// Soft delete that also records a deleted revision.
        /// </summary>
        public void Delete()
        {

            Delete(true);
            
        }

        /// <summary>
        /// Sets deleted = 1 on the row instead of removing it, clears the object and sends a
        /// Destroy event.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            
            if (AddRevision)
            {
                //CreateRevision
                NewDeletedRevision();
            }

            // The IDs are copied first because ClearObject below empties the fields, and the event
            // still needs them.
            Guid fk1 = this._AirCartTemplateID;
            Guid thisObject = this._AirCartTemplateMachineControllerID;


            lock (typeof(DatabaseLocker))
            {
                string sql = "Update aircarttemplatemachinecontrollers set deleted = 1 WHERE aircarttemplatemachinecontrollerid=@aircarttemplatemachinecontrollerid";

                using (SQLiteConnection db = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, db))
                    {
                        db.Open();
                        cmd.Parameters.AddWithValue("@aircarttemplatemachinecontrollerid", _AirCartTemplateMachineControllerID);
                        cmd.ExecuteNonQuery();
                        // This clears the ID as well, so after Delete the object no longer refers
                        // to its row.
                        ClearObject();
                    }

                    db.Close();
                }
            }

            // Set after ClearObject, which resets Deleted to false.
            Deleted = true;

            if (DBInfo.CREventSource != null)
			{
                this.DBInfo.CREventSource.AirCartTemplateMachineController_Changed(thisObject, fk1, CREventTypeVerb.Destroy);
            }
        }

        #endregion

    }
}
