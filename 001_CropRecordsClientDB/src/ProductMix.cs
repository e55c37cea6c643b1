/*
 * Represents one row of the local SQLite productmixes table and keeps it in step with a sync
 * revision log. ProductMix loads a row by ID. Saving checks whether the row exists and then
 * updates or inserts it, and deleting sets the deleted flag. Save and delete can record a revision
 * through the base class, and then raise ProductMix_Changed on DBInfo.CREventSource when one is
 * set. All of these database steps take the same lock on typeof(DatabaseLocker).
 * ProductMix_FastUpdate writes the same columns in bulk with INSERT OR REPLACE on a shared
 * command, and ProductMix_EventArgs carries the IDs that an event reports.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    public class ProductMix : BaseRow, IProductMix
    {		
		/// <summary>
		/// RowID is the ProductMixID, so it changes whenever Load, ClearObject or SaveObject change
		/// that ID.
		/// </summary>
		public override Guid RowID()
        {
			return ProductMixID;
		}
    	// -------------- Properties -------------- //
        // references to other Rows
        public Company Company 
		{ 
			get
			{
				// Each read builds a new Company from the current CompanyID. The setter copies
				// only the ID and ignores null, leaving CompanyID as it was.
				return new Company(DBInfo, CompanyID);
			}
			set
			{
				if(value != null)
				{
					this.CompanyID = value.CompanyID;
				}
			}
		}
        public Crop Crop 
		{ 
			get
			{
				// Crop follows the same pattern as Company: a new object on each read, and an
				// ID-only copy on set.
				return new Crop(DBInfo, CropID);
			}
			set
			{
				if(value != null)
				{
					this.CropID = value.CropID;
				}
			}
		}
        
		// Properties
		public Guid ProductMixID  { get; set; } = Guid.Empty;
        public Guid CompanyID  { get; set; } = Guid.Empty;
        public String Description  { get; set; } = "";
        /// <summary>
        /// New mixes sort by creation time: ticks grow with the clock, so a mix created later gets
        /// a larger SortOrder. ClearObject also resets it to the current time.
        /// </summary>
        public Int64 SortOrder  { get; set; } = DateTime.UtcNow.Ticks;
		public Guid CropID  { get; set; } = Guid.Empty;
        public Guid CropVarietyID  { get; set; } = Guid.Empty;
        
        // -------------- Constructors -------------- //
        // base constructor
    	public ProductMix(DBInfo dbinfo) 
        {
            // Both constructors call init first, so every instance gets the same table and object
            // names before anything else runs.
            init();
            this.DBInfo = dbinfo;
        }

   		// load from database constructor
        public ProductMix(DBInfo dbinfo, Guid ProductMixID)
        {
            init();
			this.DBInfo = dbinfo;
            // Loading from the constructor means a missing row still leaves ProductMixID set to
            // the requested ID (see the clear step in Load).
            Load(ProductMixID);
        }

        private void init()
        {
        	TableName = "productmixes";
            ObjectName = "productmix";
        }

        public bool Reload()
        {
            // Re-reads the row for the current ID; if the row is gone, the fields are cleared but
            // the ID stays.
            return Load(ProductMixID);
        }
		public bool Load(Guid ProductMixIDToLoad)
		{	
			bool retVal = false;
            // An empty ID skips the query and falls through to the clear step below, returning
            // false.
            if(ProductMixIDToLoad != Guid.Empty)
			{
                const string cmdText = @"SELECT *
                                         FROM productmixes
                                         WHERE productmixid=@productmixid";
				
				// The lock serializes this class's database work with every other user of
				// typeof(DatabaseLocker) in the process.
				lock (typeof(DatabaseLocker))
                {
                    using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (var cmd = new SQLiteCommand(cmdText, conn))
                        {
                            cmd.Parameters.AddWithValue("@productmixid", ProductMixIDToLoad);
                            using (var da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                using (var dt = new DataTable())
                                {
                                    da.Fill(dt);
                                    if (dt != null && dt.Rows.Count > 0)
                                    {
                                        DataRow dr = dt.Rows[0];
                                        this.ProductMixID = ProductMixIDToLoad;
                                        // Guid columns are read by parsing their string form.
                                        this.CompanyID = new Guid(dr["companyid"].ToString());
                                        
                                        this.Description = dr["description"].ToString();
                                        // sortorder and deleted are cast straight to Int64, so
                                        // those columns must hold integers.
                                        this.SortOrder = (Int64)dr["sortorder"];
                                        this.CropID = new Guid(dr["cropid"].ToString());
                                        this.CropVarietyID = new Guid(dr["cropvarietyid"].ToString());
                                        
                                        Int64 deleteInt = (Int64)dr["deleted"];
                                        // Any nonzero stored value counts as deleted.
                                        this.Deleted = deleteInt == 0 ? false : true;
                                        
                                        // ExistsInDatabase is set only after a successful read.
                                        this.ExistsInDatabase = true;
                                        retVal = true;
                                    }
                                }
                            }
                        }
                        conn.Close();
                    }
                }
			}
            // On a miss the fields are reset but the requested ID is put back, so a later Save
            // inserts under that same ID instead of generating one. For example, Load(X) with no
            // row leaves ProductMixID = X, and Save then runs InsertNew with X.
            if(retVal == false) 
			{
                ClearObject();
                ProductMixID = ProductMixIDToLoad;
			}
			return retVal;
		}
		private void ClearObject()
		{
			this.ProductMixID = Guid.Empty;
			this.CompanyID = Guid.Empty;
			this.Description = "";
			// ClearObject does not touch ExistsInDatabase or DBInfo.
			this.SortOrder = DateTime.UtcNow.Ticks;
			this.CropID = Guid.Empty;
			this.CropVarietyID = Guid.Empty;
			this.Deleted = false;
		}

        public void Save(Revision revision)
        {
            // Writes the row without adding a new revision, unlike Save(), which adds one.
            SaveObject(false);
        }

		public void Save()
		{			
			SaveObject(true);
		}
		private void SaveObject(Boolean AddRevision)
		{
			// An unsaved mix gets its ID here, so callers can read ProductMixID after saving.
			if(this.ProductMixID == Guid.Empty)
			{
				this.ProductMixID = Guid.NewGuid();
			}
			
			bool isSaved = false;
			lock (typeof(DatabaseLocker))
			{
				// The row's presence, not ExistsInDatabase, decides between UPDATE and INSERT. The
				// query has no deleted filter, so a row already marked deleted is updated, not
				// inserted again.
				const string cmdText = @"Select productmixid From productmixes WHERE productmixid = @productmixid";
				using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
				{
					using (var cmd = new SQLiteCommand(cmdText, conn))
					{
						conn.Open();
						cmd.Parameters.AddWithValue("@productmixid", ProductMixID);
						using var da = new SRSQLiteDataAdapter(cmd, TimingLogger);
						using var dt = new DataTable();
						da.Fill(dt);
						if (dt != null && dt.Rows.Count > 0)
						{
							isSaved = true;
						}
					}
					conn.Close();
				}
			}
			if(isSaved == true) 
			{
				UpdateSaved(AddRevision);
			} 
			else 
			{
				InsertNew(AddRevision);
			}
		}
		private void UpdateSaved(Boolean AddRevision)
		{
			if(AddRevision)
			{
				// The revision is recorded before the row is written.
				NewRevision();
			}		
			
			lock (typeof(DatabaseLocker))
			{
                const string cmdText = @"UPDATE productmixes SET
						companyid=@companyid,
						description=@description,
						sortorder=@sortorder,
						cropid=@cropid,
						cropvarietyid=@cropvarietyid,
						deleted=@deleted
						WHERE productmixid=@productmixid;";
				
				using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
				{
					conn.Open();
					using (var cmd = new SQLiteCommand(cmdText, conn))
					{
						cmd.Parameters.AddWithValue("@companyid", CompanyID);
						cmd.Parameters.AddWithValue("@description", Description);
						cmd.Parameters.AddWithValue("@sortorder", SortOrder);
						cmd.Parameters.AddWithValue("@cropid", CropID);
						cmd.Parameters.AddWithValue("@cropvarietyid", CropVarietyID);
						
						cmd.Parameters.AddWithValue("@productmixid", ProductMixID);
                        // Deleted is stored as 1 or 0, matching what Load reads back.
                        Int64 DeletedInt = (Deleted == true ? 1 : 0);
                        cmd.Parameters.AddWithValue("@deleted", DeletedInt);
						
						cmd.ExecuteNonQuery();
					}
					conn.Close();
				}
				this.ExistsInDatabase = true;
				if(this.DBInfo.CREventSource != null)
				{
					// The event fires inside the lock after the write, with the Update verb;
					// InsertNew does the same with Create.
					this.DBInfo.CREventSource.ProductMix_Changed(this.ProductMixID, this.CompanyID, this.CropID, CREventTypeVerb.Update);
				}
			}
			
		}
		private void InsertNew(Boolean AddRevision)
		{
			if(AddRevision)
			{
				NewRevision();
			}			
			
			lock (typeof(DatabaseLocker))
			{
                const string cmdText = @"INSERT INTO productmixes (
						productmixid,
						deleted,
						companyid,
						description,
						sortorder,
						cropid,
						cropvarietyid
						) VALUES ( 
						@productmixid,
						@deleted,
						@companyid,
						@description,
						@sortorder,
						@cropid,
						@cropvarietyid
					);";

				using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
				{
					conn.Open();
					using (var cmd = new SQLiteCommand(cmdText, conn))
					{
						cmd.Parameters.AddWithValue("@companyid", CompanyID);
						cmd.Parameters.AddWithValue("@description", Description);
						cmd.Parameters.AddWithValue("@sortorder", SortOrder);
						cmd.Parameters.AddWithValue("@cropid", CropID);
						cmd.Parameters.AddWithValue("@cropvarietyid", CropVarietyID);
						
						cmd.Parameters.AddWithValue("@productmixid", ProductMixID);
                        Int64 DeletedInt = (Deleted == true ? 1 : 0);
                        cmd.Parameters.AddWithValue("@deleted", DeletedInt);

						cmd.ExecuteNonQuery();
					}
					conn.Close();
				}
				this.ExistsInDatabase = true;
				if(this.DBInfo.CREventSource != null)
				{
					this.DBInfo.CREventSource.ProductMix_Changed(this.ProductMixID, this.CompanyID, this.CropID, CREventTypeVerb.Create);
				}
			}
		}

        public void Delete()
        {
            Delete(true);
        }

        // true = delete and revision
        // false = only delete
        public void Delete(Boolean AddRevision)
        {
            // The deleted revision is recorded before the row is marked, the same order Save uses.
            if(AddRevision)
			{
				NewDeletedRevision();
			}	
            // The IDs are kept because ClearObject below empties them before the Destroy event is
            // raised.
            Guid OldProductMixID = this.ProductMixID;
            Guid OldCompanyID = this.CompanyID;
            Guid OldCropID = this.CropID;
            
			lock (typeof(DatabaseLocker))
			{
                // The row stays in the table with deleted = 1, so Load still finds it and reports
                // Deleted = true.
                const string cmdText = @"Update productmixes set deleted = 1 WHERE productmixid=@productmixid";
				using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
				{
					using (var cmd = new SQLiteCommand(cmdText, conn))
					{
						conn.Open();
						cmd.Parameters.AddWithValue("@productmixid", ProductMixID);
						cmd.ExecuteNonQuery();
						// After ClearObject the ID is empty, and Deleted is then set to true
						// below. A later Save on this object would therefore generate a new ID and
						// insert a new row marked deleted.
						ClearObject();
					}
					conn.Close();
				}
			}
			this.Deleted = true;
			if(this.DBInfo.CREventSource != null)
			{
				this.DBInfo.CREventSource.ProductMix_Changed(OldProductMixID, OldCompanyID, OldCropID, CREventTypeVerb.Destroy);
			}
        }
    }

    /// <summary>
    /// Holds one product mix row's values for batch writes. It has no DBInfo and raises no events.
    /// </summary>
    public class ProductMix_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
    	public Guid ProductMixID = Guid.Empty;
        public Guid CompanyID = Guid.Empty;
        public String Description = "";
        public Int64 SortOrder = DateTime.UtcNow.Ticks;
        public Guid CropID = Guid.Empty;
        public Guid CropVarietyID = Guid.Empty;
        
        public string TableName { get; set; } = "productmixes";
        public bool Deleted;
        
        public Guid UniqueRowID
        {
			get
			{
				return ProductMixID;
			}
        }

        // fast
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
        	CommandWrapperSQLite commandWrapper1 = (CommandWrapperSQLite)commandWrapper;
        	SQLiteCommand command = commandWrapper1.Cmd1;
        	
        	
        	
        	// With ReuseCommand false, the wrapper's Cmd1 is disposed and replaced by a fresh
        	// command with the SQL and seven parameters. With true, Cmd1 must already hold that
        	// command from an earlier call, and only the values are set.
        	if(ReuseCommand == false)
            {
                if (commandWrapper1.Cmd1 == null)
                {
                    commandWrapper1.Cmd1 = commandWrapper1.Connection.CreateCommand();
                }
                else
                {
                    commandWrapper1.Cmd1.Dispose();
                    commandWrapper1.Cmd1 = commandWrapper1.Connection.CreateCommand();
                }
                command = commandWrapper1.Cmd1;
                
				command.Parameters.Clear();
				// INSERT OR REPLACE lets one statement create a row or overwrite one that clashes
				// on a unique key, so no existence check is made first.
				const string cmdText = @"INSERT OR REPLACE INTO productmixes (
						productmixid,
						deleted,
						companyid,
						description,
						sortorder,
						cropid,
						cropvarietyid
						) VALUES ( 
						@productmixid,
						@deleted,
						@companyid,
						@description,
						@sortorder,
						@cropid,
						@cropvarietyid
					);";
					
				command.CommandText = cmdText;
				var productmixidParameter = command.CreateParameter();
				var deletedParameter = command.CreateParameter();
				var companyidParameter = command.CreateParameter();
				var descriptionParameter = command.CreateParameter();
				var sortorderParameter = command.CreateParameter();
				var cropidParameter = command.CreateParameter();
				var cropvarietyidParameter = command.CreateParameter();
					
				productmixidParameter.ParameterName = "@productmixid";
				deletedParameter.ParameterName = "@deleted";
				companyidParameter.ParameterName = "@companyid";
				descriptionParameter.ParameterName = "@description";
				sortorderParameter.ParameterName = "@sortorder";
				cropidParameter.ParameterName = "@cropid";
				cropvarietyidParameter.ParameterName = "@cropvarietyid";
					
				command.Parameters.Add(productmixidParameter);
				command.Parameters.Add(deletedParameter);
				command.Parameters.Add(companyidParameter);
				command.Parameters.Add(descriptionParameter);
				command.Parameters.Add(sortorderParameter);
				command.Parameters.Add(cropidParameter);
				command.Parameters.Add(cropvarietyidParameter);
            }

            // Values are set by index, so indexes 0 to 6 must match the order the parameters were
            // added above.
            command.Parameters[0].Value = ProductMixID;
            Int64 deleteInt = (Deleted == true ? 1 : 0);
            command.Parameters[1].Value = deleteInt;
            command.Parameters[2].Value = CompanyID;
            command.Parameters[3].Value = Description;
            command.Parameters[4].Value = SortOrder;
            command.Parameters[5].Value = CropID;
            command.Parameters[6].Value = CropVarietyID;

            command.ExecuteNonQuery();
        }
        
        
        /// <summary>
        /// Only TableName is compared, so sorting a mixed list groups updates by table, and rows of
        /// one table compare as equal.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }
	
	/// <summary>
	/// Carries the IDs a ProductMix change event reports.
	/// </summary>
	public class ProductMix_EventArgs : CR_EventArgs
    {
    	public Guid ProductMixID = Guid.Empty;
        public Guid CompanyID = Guid.Empty;
        public Guid CropID = Guid.Empty;
    }
}
