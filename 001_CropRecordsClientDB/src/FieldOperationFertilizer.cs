/*
 * Maps one row of the fieldoperationfertilizers SQLite table to an object that loads, saves and
 * soft-deletes itself; each row links a field operation to a fertilizer with a rate, unit and sort
 * order. Save decides between INSERT and UPDATE by first selecting the key. Each database call in
 * FieldOperationFertilizer opens its own connection inside a lock on typeof(DatabaseLocker).
 * Writes and deletes notify DBInfo.CREventSource when it is set.
 * FieldOperationFertilizer_FastUpdate carries the same columns for batched INSERT OR REPLACE
 * through a shared command, and FieldOperationFertilizer_EventArgs holds the IDs that identify a
 * change.
 */
using System;
using System.Data;
using System.Data.SQLite;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.Fertilizer.FieldOperationFertilizer;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
	/// <summary>
	/// Private fields mirror the table columns; Deleted, ExistsInDatabase, DBInfo, TableName,
	/// ObjectName and the revision and logging helpers are inherited from BaseRow.
	/// </summary>
	public class FieldOperationFertilizer : BaseRow, IFieldOperationFertilizer, IFieldOperationFertilizerProperties
	{
		#region Properties
		/// <summary>
		/// Primary key; Guid.Empty means the row is not yet saved or was not found, and SaveObject
		/// replaces it with a new Guid.
		/// </summary>
		private System.Guid _FieldOperationFertilizerID;
        private System.Guid _FieldOperationID;
        private System.Guid _FertilizerID;
        private double _Rate;
        private String _RateUnit;
        /// <summary>
        /// Defaults to the UTC tick count at construction, so a row created later gets a larger
        /// value unless a caller sets it.
        /// </summary>
        private long _SortOrder;
        private System.Guid _FieldWorkOrderFertilizerID;
        #endregion

        /// <summary>
        /// Hands the primary key to BaseRow as the row identity.
        /// </summary>
        public override System.Guid RowID()
		{
			return _FieldOperationFertilizerID;
		}
        public System.Guid FieldOperationFertilizerID
        {
            get
            {
                return _FieldOperationFertilizerID;
            }
            set
            {
                _FieldOperationFertilizerID = value;
            }
        }
        public System.Guid FieldOperationID
        {
            get
            {
                return _FieldOperationID;
            }
            set
            {
                _FieldOperationID = value;
            }
        }
        /// <summary>
        /// Every read constructs a new FieldOperation from DBInfo and the stored ID, so nothing is
        /// cached; assigning null leaves the ID unchanged.
        /// </summary>
        public FieldOperation FieldOperation
        {
            get
            {
                return new FieldOperation(this.DBInfo, _FieldOperationID);
            }
            set
            {
                if (value != null)
                {
                    _FieldOperationID = value.FieldOperationID;
                }
            }
        }
        public System.Guid FertilizerID
        {
            get
            {
                return _FertilizerID;
            }
            set
            {
                _FertilizerID = value;
            }
        }
        /// <summary>
        /// Built anew on each read from FertilizerID; a null assignment is ignored.
        /// </summary>
        public Fertilizer Fertilizer
        {
            get
            {
                return new Fertilizer(this.DBInfo, FertilizerID);
            }
            set
            {
                if (value != null)
                {
                    _FertilizerID = value.FertilizerID;
                }
            }
        }
        public System.Guid FieldWorkOrderFertilizerID
        {
            get
            {
                return _FieldWorkOrderFertilizerID;
            }
            set
            {
                _FieldWorkOrderFertilizerID = value;
            }
        }
        /// <summary>
        /// Built anew on each read from the stored ID; a null assignment is ignored.
        /// </summary>
        public FieldWorkOrderFertilizer FieldWorkOrderFertilizer
        {
            get
            {
                return new FieldWorkOrderFertilizer(this.DBInfo, _FieldWorkOrderFertilizerID);
            }
            set
            {
                if (value != null)
                {
                    _FieldWorkOrderFertilizerID = value.FieldWorkOrderFertilizerID;
                }
            }
        }
        public double Rate
        {
            get
            {
                return _Rate;
            }
            set
            {
                _Rate = value;
            }
        }
        public String RateUnit
        {
            get
            {
                return _RateUnit;
            }
            set
            {
                _RateUnit = value;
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
        
        /// <summary>
        /// Creates an unsaved row with empty IDs and an empty unit; no database access happens
        /// here.
        /// </summary>
        public FieldOperationFertilizer(DBInfo dbinfo)
		{
			_FieldOperationFertilizerID = System.Guid.Empty;
            _FieldOperationID = System.Guid.Empty;
            _FertilizerID = System.Guid.Empty;
            _RateUnit = "";
            _SortOrder = DateTime.Now.ToUniversalTime().Ticks;
            _FieldWorkOrderFertilizerID = System.Guid.Empty;
            init();
			this.DBInfo = dbinfo;
		}
        /// <summary>
        /// DBInfo must be assigned before Load, which opens DBInfo.ConnectionString. If no row
        /// matches, Load clears the object, so the key ends up Guid.Empty rather than the requested
        /// ID.
        /// </summary>
        public FieldOperationFertilizer(DBInfo dbinfo, System.Guid FieldOperationFertilizerID)
        {
            _FieldOperationFertilizerID = System.Guid.Empty;
            _FieldOperationID = System.Guid.Empty;
            _FertilizerID = System.Guid.Empty;
            _RateUnit = "";
            _SortOrder = DateTime.Now.ToUniversalTime().Ticks;
            _FieldWorkOrderFertilizerID = System.Guid.Empty;
            init();
            this.DBInfo = dbinfo;
			Load(FieldOperationFertilizerID);
        }
		private void init()
		{
			TableName = "fieldoperationfertilizers";
			ObjectName = "fieldoperationfertilizer";
		}
        /// <summary>
        /// Writes the row without calling NewRevision; the sync factory calls this overload after
        /// building its own revision.
        /// </summary>
        public void Save(Revision revision)
        {
            SaveObject(false);
        }

        /// <summary>
        /// Writes the row and calls NewRevision first.
        /// </summary>
        public void Save()
		{
			SaveObject(true);
		}

		void SaveObject(bool AddRevision)
        {
            // A row never saved gets its key here, so the INSERT below never writes an empty key
            // from this path.
            if (_FieldOperationFertilizerID == System.Guid.Empty)
            {
                _FieldOperationFertilizerID = Guid.NewGuid();
            }
            bool isUpdate = false;
            lock (typeof(DatabaseLocker))
            {
                // The lookup does not filter on deleted, so a soft-deleted row counts as existing
                // and is updated, not inserted again.
                String cmdText = "SELECT fieldoperationfertilizerid FROM fieldoperationfertilizers WHERE fieldoperationfertilizerid=@fieldoperationfertilizerid";
                using (SQLiteConnection myConnection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(cmdText, myConnection))
                    {
                        myConnection.Open();
						cmd.Parameters.AddWithValue("@fieldoperationfertilizerid", _FieldOperationFertilizerID);
						using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger))
						{
							DataTable dbdataset = new DataTable();
							da.Fill(dbdataset);
							
							if ((dbdataset != null) && (dbdataset.Rows.Count > 0))
							{
								isUpdate = true;
							}
						}
                    }
                    myConnection.Close();
                }
            }
            if (isUpdate)
            {
                UpdateSaved(AddRevision);
            }
            else
            {
                InsertNew(AddRevision);
            }
        }
        /// <summary>
        /// Re-reads by the current key; when that key is Guid.Empty, Load returns false and clears
        /// the object.
        /// </summary>
        public bool Reload()
        {
            return Load(_FieldOperationFertilizerID);
        }
		public bool Load(System.Guid FieldOperationFertilizerIDToLoad)
        {
            bool success = false;
            // An empty ID skips the query and falls through to ClearObject.
            if (FieldOperationFertilizerIDToLoad != System.Guid.Empty)
            {
                lock (typeof(DatabaseLocker))
                {
                    String cmdText = "SELECT * FROM fieldoperationfertilizers WHERE fieldoperationfertilizerid=@fieldoperationfertilizerid";
                    using (SQLiteConnection myConnection = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        myConnection.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(cmdText, myConnection))
                        {
                            cmd.Parameters.AddWithValue("@fieldoperationfertilizerid", FieldOperationFertilizerIDToLoad);
							using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger))
							{
								DataTable dbdataset = new DataTable();
								da.Fill(dbdataset);

								if ((dbdataset != null) && (dbdataset.Rows.Count > 0))
								{
									DataRow dbrow = dbdataset.Rows[0];
									_FieldOperationFertilizerID = FieldOperationFertilizerIDToLoad;
									// Direct casts throw if a column holds NULL or another storage
									// type, and the exception leaves fields already assigned above
									// changed.
									_FieldOperationID = (System.Guid)dbrow["fieldoperationid"];
                                    _FertilizerID = (System.Guid)dbrow["fertilizerid"];
                                    _FieldWorkOrderFertilizerID = (System.Guid)dbrow["fieldworkorderfertilizerid"];
                                    _Rate = (double)dbrow["rate"];
                                    _RateUnit = dbrow["rateunit"].ToString();
                                    _SortOrder = (long)dbrow["sortorder"];
                                    // deleted is stored as an integer: 1 gives true, 0 gives
                                    // false, any other nonzero value also gives true.
                                    long i_Deleted = (long)(dbrow["deleted"]);
									Deleted = (i_Deleted != 0);
									ExistsInDatabase = true;
									success = true;
								}
							}
                        }
                        myConnection.Close();
                    }
                }
            }
            // On a miss every field is reset, including the key and a fresh SortOrder.
            if (!success)
            {
                ClearObject();
            }
            return success;
        }
        private void UpdateSaved(bool AddRevision)
        {
            // NewRevision is called before the write and outside the lock.
            if (AddRevision)
            {
                NewRevision();
            }
            lock (typeof(DatabaseLocker))
			{
                // Writes every column except the key, deleted included, so saving with Deleted
                // false brings a soft-deleted row back.
                String cmdText = "UPDATE fieldoperationfertilizers SET fieldoperationid=@fieldoperationid,fertilizerid=@fertilizerid,fieldworkorderfertilizerid=@fieldworkorderfertilizerid,rate=@rate,rateunit=@rateunit,sortorder=@sortorder,deleted=@deleted " +
									" WHERE fieldoperationfertilizerid=@fieldoperationfertilizerid;";
				using (SQLiteConnection myConnection = new SQLiteConnection(DBInfo.ConnectionString))
				{
					myConnection.Open();
					using (SQLiteCommand cmd = new SQLiteCommand(cmdText, myConnection))
					{
						cmd.Parameters.AddWithValue("@fieldoperationid", _FieldOperationID);
                        cmd.Parameters.AddWithValue("@fertilizerid", _FertilizerID);
                        cmd.Parameters.AddWithValue("@fieldworkorderfertilizerid", _FieldWorkOrderFertilizerID);
                        cmd.Parameters.AddWithValue("@rate", _Rate);
                        cmd.Parameters.AddWithValue("@rateunit", _RateUnit);
                        cmd.Parameters.AddWithValue("@sortorder", _SortOrder);
                        long i_Deleted = Deleted ? 1 : 0;
						cmd.Parameters.AddWithValue("@deleted", i_Deleted);
						cmd.Parameters.AddWithValue("@fieldoperationfertilizerid", _FieldOperationFertilizerID);

						cmd.ExecuteNonQuery();
					}
					myConnection.Close();
				}
				ExistsInDatabase = true;
                // The Update event fires inside the lock after the write and is skipped when no
                // event source is set.
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.FieldOperationFertilizer_Changed(_FieldOperationID, _FertilizerID, _FieldOperationFertilizerID, CREventTypeVerb.Update);
                }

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
				// Parameters are added in a different order than the column list; they are bound
				// by name, so the order does not matter.
				String cmdText = "INSERT INTO fieldoperationfertilizers (fieldoperationfertilizerid,fieldoperationid,fertilizerid,fieldworkorderfertilizerid,rate,rateunit,sortorder,deleted) VALUES " +
								" (@fieldoperationfertilizerid,@fieldoperationid,@fertilizerid,@fieldworkorderfertilizerid,@rate,@rateunit,@sortorder,@deleted);";
				using (SQLiteConnection myConnection = new SQLiteConnection(DBInfo.ConnectionString))
				{
					myConnection.Open();
					using (SQLiteCommand cmd = new SQLiteCommand(cmdText, myConnection))
					{
						cmd.Parameters.AddWithValue("@fieldoperationid", _FieldOperationID);
                        cmd.Parameters.AddWithValue("@fertilizerid", _FertilizerID);
                        cmd.Parameters.AddWithValue("@fieldworkorderfertilizerid", _FieldWorkOrderFertilizerID);
                        cmd.Parameters.AddWithValue("@rate", _Rate);
                        cmd.Parameters.AddWithValue("@rateunit", _RateUnit);
                        cmd.Parameters.AddWithValue("@sortorder", _SortOrder);
                        long i_Deleted = Deleted ? 1 : 0;
						cmd.Parameters.AddWithValue("@deleted", i_Deleted);
						cmd.Parameters.AddWithValue("@fieldoperationfertilizerid", _FieldOperationFertilizerID);

						cmd.ExecuteNonQuery();
					}
					myConnection.Close();
				}
				ExistsInDatabase = true;
				if (DBInfo.CREventSource != null)
				{
					// Reported as Create, matching the INSERT path.
					DBInfo.CREventSource.FieldOperationFertilizer_Changed(_FieldOperationID, _FertilizerID, _FieldOperationFertilizerID, CREventTypeVerb.Create);
				}
			}
        }
		/// <summary>
		/// Returns the object to the state of a freshly constructed one, with Deleted and
		/// ExistsInDatabase false; DBInfo is kept.
		/// </summary>
		void ClearObject()
		{
			_FieldOperationFertilizerID = System.Guid.Empty;
			_FieldOperationID = System.Guid.Empty;
            _FertilizerID = System.Guid.Empty;
            _FieldWorkOrderFertilizerID = System.Guid.Empty;
            _Rate = 0;
            _RateUnit = "";
            _SortOrder = DateTime.Now.ToUniversalTime().Ticks;
            Deleted = false;
			ExistsInDatabase = false;
		}

		/// <summary>
		/// Soft-deletes the row and records a deleted revision.
		/// </summary>
		public void Delete()
		{
			Delete(true);
		}

		public void Delete(bool AddRevision)
		{
			// NewDeletedRevision runs while the object still holds its key, before ClearObject
			// empties it.
			if (AddRevision)
			{
				NewDeletedRevision();
			}
			// The IDs are copied because ClearObject below empties the fields, and the Destroy
			// event must report the original IDs.
			System.Guid T_FieldOperationID = _FieldOperationID;
            System.Guid T_FertilizerID = _FertilizerID;
            System.Guid T_FieldOperationFertilizerID = _FieldOperationFertilizerID;
            lock (typeof(DatabaseLocker))
			{
				// The row stays in the table with deleted=1, so a later Save with the same key
				// finds it and updates it.
				String cmdText = "Update fieldoperationfertilizers set deleted=1 WHERE fieldoperationfertilizerid=@fieldoperationfertilizerid";
				using (SQLiteConnection myConnection = new SQLiteConnection(DBInfo.ConnectionString))
				{
					using (SQLiteCommand cmd = new SQLiteCommand(cmdText, myConnection))
					{
						myConnection.Open();
						cmd.Parameters.AddWithValue("@fieldoperationfertilizerid", _FieldOperationFertilizerID);
						cmd.ExecuteNonQuery();
                        // Clearing happens only after ExecuteNonQuery returns; if it throws, the
                        // object keeps its values.
                        ClearObject();
					}
					myConnection.Close();
				}
			}
            // Set after ClearObject, which resets Deleted to false; the object ends with an empty
            // key and Deleted true.
            Deleted = true;

            if (DBInfo.CREventSource != null)
            {

                DBInfo.CREventSource.FieldOperationFertilizer_Changed(T_FieldOperationID, T_FertilizerID, T_FieldOperationFertilizerID, CREventTypeVerb.Destroy);
            }
        }
	}

    /// <summary>
    /// Plain data for one row that is written in bulk through a shared command instead of through
    /// BaseRow; the public fields map one-to-one onto the table columns.
    /// </summary>
    public class FieldOperationFertilizer_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        public System.Guid FieldOperationFertilizerID;
        public System.Guid FieldOperationID;
        public System.Guid FertilizerID;
        public System.Guid FieldWorkOrderFertilizerID;
        public double Rate;
        public String RateUnit;
        public long SortOrder;
        public bool Deleted;
        public Guid UniqueRowID
        {
            get
            {
                return FieldOperationFertilizerID;
            }
        }
        public string TableName { get; set; } = "fieldoperationfertilizers";

        /// <summary>
        /// With ReuseCommand false it disposes any previous Cmd1, creates a command on the
        /// wrapper's connection and adds eight parameters. With ReuseCommand true it only rewrites
        /// values, so Cmd1 must already hold this INSERT from an earlier call.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // The cast throws InvalidCastException for a wrapper of another type.
            CommandWrapperSQLite cws = (CommandWrapperSQLite)commandWrapper;

            SQLiteCommand cmd = cws.Cmd1;
            if (!ReuseCommand)
            {
                //Re-create the command objects
                if(cws.Cmd1 == null)
                {
                    cws.Cmd1 = cws.Connection.CreateCommand();
                }
                else
                {
                    cws.Cmd1.Dispose();
                    cws.Cmd1 = cws.Connection.CreateCommand();
                }
                cmd = cws.Cmd1;


                cmd.Parameters.Clear();
                // INSERT OR REPLACE deletes any row that conflicts on a unique or primary key
                // before inserting, so the batch needs no existence check.
                String cmdText2 = "INSERT OR REPLACE INTO fieldoperationfertilizers (fieldoperationfertilizerid,fieldoperationid,fertilizerid,fieldworkorderfertilizerid,rate,rateunit,sortorder,deleted) VALUES " +
                        " (@fieldoperationfertilizerid,@fieldoperationid,@fertilizerid,@fieldworkorderfertilizerid,@rate,@rateunit,@sortorder,@deleted);";

                cmd.CommandText = cmdText2;

                SQLiteParameter paramfieldoperationfertilizerid = cmd.CreateParameter();
                SQLiteParameter paramfieldoperationid = cmd.CreateParameter();
                SQLiteParameter paramfertilizerid = cmd.CreateParameter();
                SQLiteParameter paramfieldworkorderfertilizerid = cmd.CreateParameter();
                SQLiteParameter paramrate = cmd.CreateParameter();
                SQLiteParameter paramrateunit = cmd.CreateParameter();
                SQLiteParameter paramsortorder = cmd.CreateParameter();
                SQLiteParameter paramdeleted = cmd.CreateParameter();

                

                paramfieldoperationfertilizerid.ParameterName = "@fieldoperationfertilizerid";
                paramfieldoperationid.ParameterName = "@fieldoperationid";
                paramfertilizerid.ParameterName = "@fertilizerid";
                paramfieldworkorderfertilizerid.ParameterName = "@fieldworkorderfertilizerid";
                paramrate.ParameterName = "@rate";
                paramrateunit.ParameterName = "@rateunit";
                paramsortorder.ParameterName = "@sortorder";
                paramdeleted.ParameterName = "@deleted";

                cmd.Parameters.Add(paramfieldoperationfertilizerid);
                cmd.Parameters.Add(paramfieldoperationid);
                cmd.Parameters.Add(paramfertilizerid);
                cmd.Parameters.Add(paramfieldworkorderfertilizerid);
                cmd.Parameters.Add(paramrate);
                cmd.Parameters.Add(paramrateunit);
                cmd.Parameters.Add(paramsortorder);
                cmd.Parameters.Add(paramdeleted);
            }


            
            // Indexes 0 to 7 follow the Add order above; reordering either list would put values
            // into the wrong columns.
            cmd.Parameters[ 0].Value = FieldOperationFertilizerID;
            cmd.Parameters[ 1].Value = FieldOperationID;
            cmd.Parameters[ 2].Value = FertilizerID;
            cmd.Parameters[ 3].Value = FieldWorkOrderFertilizerID;
            cmd.Parameters[ 4].Value = Rate;
            cmd.Parameters[ 5].Value = RateUnit;
            cmd.Parameters[ 6].Value = SortOrder;
            // Stored as 1 or 0, the same encoding Load reads back.
            long i_Deleted = Deleted ? 1 : 0;
            cmd.Parameters[7].Value = i_Deleted;

            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Compares only table names with a logical string compare, so rows of the same table
        /// compare equal and sorting a mixed list groups rows by table.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }

    public class FieldOperationFertilizer_EventArgs : CR_EventArgs
    {
        /// <summary>
        /// Each ID stays Guid.Empty until set.
        /// </summary>
        public System.Guid FieldOperationFertilizerID = System.Guid.Empty;
        public System.Guid FieldOperationID = System.Guid.Empty;
        public System.Guid FertilizerID = System.Guid.Empty;
    }
}
