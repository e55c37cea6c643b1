/*
 * Holds one fuel entry for a piece of equipment and maps it to and from the equipmentfuel table in
 * SQLite. Load reads a row by key into the properties, or clears them when no row exists. Save and
 * Save(Revision) both go through SaveObject, which checks whether the key already exists and then
 * runs UpdateSaved or InsertNew. Delete only sets the deleted flag on the row and does not remove
 * it. Every database step opens its own connection and runs inside a lock on
 * typeof(DatabaseLocker), which serialises access with other code taking the same lock.
 */
using CropRecordsPCL.Models;
using System;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
	public class EquipmentFuel : BaseRow, IEquipmentFuel
	{
        // Gets and returns the RowID of the row
        public override Guid RowID()
        {
            return this.EquipmentFuelID;
        }
        public Guid EquipmentFuelID { get; set; }  = Guid.Empty;

		public Guid EquipmentID { get; set; }  = Guid.Empty;
		/// <summary>
		/// Defaults to UTC. It is persisted as DateTime.Ticks in the fueltimestamp column and read
		/// back with DateTimeKind.Utc, so assigned values should already be UTC to round-trip with
		/// the same meaning.
		/// </summary>
		private DateTime _FuelTimeStamp = DateTime.UtcNow;
		public DateTime FuelTimeStamp
		{
			get
			{
				return this._FuelTimeStamp;
			}
			set
			{
				this._FuelTimeStamp = value;
			}
		}
		public double Quantity { get; set; }  = 0;

	    public string QuantityUnit { get; set; }  = "";

		public double Price { get; set; }  = 0;

	    public string PriceUnit { get; set; }  = "";

		public double MachineHours { get; set; }  = 0;

	    public string Vendor { get; set; }  = "";

	    public string FilledBy { get; set; }  = "";

		public Guid FarmContactID { get; set; }  = Guid.Empty;

	    public string FuelType { get; set; }  = "";

	    public string Notes { get; set; }  = "";

	    public string Description { get; set; }  = "";

	    public string TransactionNumber { get; set; }  = "";

		/// <summary>
		/// TotalCost, Tax1 and Tax2 have no initialiser and start at 0 like any double property.
		/// </summary>
		public double TotalCost { get; set; }

		public double Tax1 { get; set; }

		public double Tax2 { get; set; }

		/// <summary>
		/// Creates an empty, unsaved object; Save later assigns a new Guid if EquipmentFuelID is
		/// still empty.
		/// </summary>
		public EquipmentFuel(DBInfo dbinfo)
		{
			init();
			this.DBInfo = dbinfo;
		}
		/// <summary>
		/// Loads the row at once. If none is found, the object keeps the requested ID with default
		/// values, so a following Save inserts a row under that ID.
		/// </summary>
		public EquipmentFuel(DBInfo dbinfo, Guid EquipmentFuelID)
		{
			init();
			this.DBInfo = dbinfo;
			Load(EquipmentFuelID);
		}
		private void init()
		{
			TableName = "equipmentfuel";
			ObjectName = "equipmentfuel";
		}		
		/// <summary>
		/// Re-reads the row under the current EquipmentFuelID, discarding unsaved property changes.
		/// </summary>
		public bool Reload()
		{
			return Load(EquipmentFuelID);
		}
		/// <summary>
		/// Returns true only when a row with the given key was found. An empty Guid skips the query
		/// and counts as not found.
		/// </summary>
		public bool Load(Guid EquipmentFuelIDToLoad)
		{
			bool ObjectLoaded = false;
			if (EquipmentFuelIDToLoad != Guid.Empty)
			{
				lock (typeof(DatabaseLocker)) //CAREFUL: LOCK
				{
					var selectStatement = "SELECT * FROM equipmentfuel WHERE equipmentfuelid=@equipmentfuelid";
					using (var connection = new SQLiteConnection(DBInfo.ConnectionString)) //CAREFUL: USING
					{
						connection.Open();
						using (var command = new SQLiteCommand(selectStatement, connection)) //CAREFUL: USING
						{
							command.Parameters.AddWithValue("@equipmentfuelid", EquipmentFuelIDToLoad);
							using (var da = new SRSQLiteDataAdapter(command, this.TimingLogger)) //CAREFUL: USING
							{
								DataTable dt = new DataTable();
								da.Fill(dt);
								if (dt != null && dt.Rows.Count > 0)
								{
									var row = dt.Rows[0];
									this.EquipmentFuelID = EquipmentFuelIDToLoad;
									// The casts assume the column types the writers use: Guid for
									// IDs, long ticks for the timestamp, double for amounts and
									// long for deleted. A NULL or differently typed value throws
									// InvalidCastException.
									this.EquipmentID = (Guid)row["equipmentid"];
									this._FuelTimeStamp = new DateTime((long)row["fueltimestamp"], DateTimeKind.Utc);
									this.Quantity = (double)row["quantity"];
									this.QuantityUnit = row["quantityunit"].ToString();
									this.Price = (double)row["price"];
									this.PriceUnit = row["priceunit"].ToString();
									this.MachineHours = (double)row["machinehours"];
									this.Vendor = row["vendor"].ToString();
									this.FilledBy = row["filledby"].ToString();
									this.FarmContactID = (Guid)row["farmcontactid"];
									this.FuelType = row["fueltype"].ToString();
									this.Notes = row["notes"].ToString();
									this.Description = row["description"].ToString();
									this.TransactionNumber = row["transactionnumber"].ToString();
									this.TotalCost = (double)row["totalcost"];
									this.Tax1 = (double)row["tax1"];
									this.Tax2 = (double)row["tax2"];
									// deleted is stored as an integer, where any non-zero value
									// means deleted.
									long tempDeleted = (long)row["deleted"];
									this.Deleted = (tempDeleted != 0);
									// Marks the object as backed by a stored row; ClearObject
									// resets this.
									this.ExistsInDatabase = true;
									ObjectLoaded = true;
								}
							}
						}
						connection.Close();
					}
				}
			}
			// On a miss, the ID is put back after ClearObject blanks it, so the object still
			// refers to the requested key. For example, Load(x) on a missing x leaves
			// EquipmentFuelID == x with ExistsInDatabase false.
			if (ObjectLoaded == false)
			{
				ClearObject();
				this.EquipmentFuelID = EquipmentFuelIDToLoad;
			}
			return ObjectLoaded;
		}
		/// <summary>
		/// Restores each persisted field to its initial default, with the timestamp set to the
		/// current UTC time and not the construction time.
		/// </summary>
		private void ClearObject()
		{
			this.EquipmentFuelID = Guid.Empty;
			this.EquipmentID = Guid.Empty;
			this._FuelTimeStamp = DateTime.UtcNow;
			this.Quantity = 0;
			this.QuantityUnit = "";
			this.Price = 0;
			this.PriceUnit = "";
			this.MachineHours = 0;
			this.Vendor = "";
			this.FilledBy = "";
			this.FarmContactID = Guid.Empty;
			this.FuelType = "";
			this.Notes = "";
			this.Description = "";
			this.TransactionNumber = "";
			this.TotalCost = 0;
			this.Tax1 = 0;
			this.Tax2 = 0;
			this.Deleted = false;
			this.ExistsInDatabase = false;
		}
		/// <summary>
		/// Writes the row with AddRevision false, so no new revision is recorded.
		/// </summary>
		public void Save(Revision revision)
		{
			SaveObject(false);
		}
		/// <summary>
		/// Writes the row and records a revision for it through NewRevision before the write.
		/// </summary>
		public void Save()
		{
			SaveObject(true);
		}
		/// <summary>
		/// Upserts the row. A missing key is first given a fresh Guid, then a lookup by key decides
		/// between UPDATE and INSERT. The lookup and the write happen under one held lock, and
		/// because C# locks are re-entrant, the nested locks in UpdateSaved and InsertNew do not
		/// block the same thread.
		/// </summary>
		private void SaveObject(bool AddRevision)
		{
			if (this.EquipmentFuelID == Guid.Empty)
			{
				this.EquipmentFuelID = Guid.NewGuid();
			}
			bool IsNewObject = true;
			lock (typeof(DatabaseLocker)) //CAREFUL: LOCK
			{
				var selectStatement = "Select equipmentfuelid From equipmentfuel WHERE equipmentfuelid = @equipmentfuelid";
				// The connection is opened and closed per call, and the using blocks dispose the
				// command, adapter and connection even when a query throws.
				using (var connection = new SQLiteConnection(DBInfo.ConnectionString)) //CAREFUL: USING
				{ 
					using (var command = new SQLiteCommand(selectStatement, connection)) //CAREFUL: USING
					{
						connection.Open();
						command.Parameters.AddWithValue("@equipmentfuelid", this.EquipmentFuelID);
						using (var da = new SRSQLiteDataAdapter(command, this.TimingLogger)) //CAREFUL: USING
						{
							DataTable dt = new DataTable();
							da.Fill(dt);
							if (dt != null && dt.Rows.Count > 0)
							{
								IsNewObject = false;
							}
						}
					}
					connection.Close();
				}
				if (IsNewObject == false)
				{
					UpdateSaved(AddRevision);
				}
				else
				{	
					InsertNew(AddRevision);
				}
			}
		}
		private void UpdateSaved(bool AddRevision)
		{
			if (AddRevision)
			{
				NewRevision();
			}
			lock (typeof(DatabaseLocker)) //CAREFUL: LOCK
			{

				//CAREFUL: Dont forget the last parameter "equipmentfuelid=@equipmentfuelid;"
				var updateStatement = "UPDATE equipmentfuel SET equipmentid=@equipmentid,fueltimestamp=@fueltimestamp,quantity=@quantity,quantityunit=@quantityunit,price=@price,priceunit=@priceunit,machinehours=@machinehours,vendor=@vendor,filledby=@filledby,farmcontactid=@farmcontactid,fueltype=@fueltype,notes=@notes,description=@description,transactionnumber=@transactionnumber,totalcost=@totalcost,tax1=@tax1,tax2=@tax2,deleted=@deleted WHERE equipmentfuelid=@equipmentfuelid;";
				using (var connection = new SQLiteConnection(DBInfo.ConnectionString)) //CAREFUL: USING
				{ 
					connection.Open();
					using (var command = new SQLiteCommand(updateStatement, connection)) //CAREFUL: USING
					{
						command.Parameters.AddWithValue("@equipmentid", this.EquipmentID);
						// The timestamp goes out as Ticks, the same long form that Load converts
						// back.
						command.Parameters.AddWithValue("@fueltimestamp", this._FuelTimeStamp.Ticks);
						command.Parameters.AddWithValue("@quantity", this.Quantity);
						command.Parameters.AddWithValue("@quantityunit", this.QuantityUnit);
						command.Parameters.AddWithValue("@price", this.Price);
						command.Parameters.AddWithValue("@priceunit", this.PriceUnit);
						command.Parameters.AddWithValue("@machinehours", this.MachineHours);
						command.Parameters.AddWithValue("@vendor", this.Vendor);
						command.Parameters.AddWithValue("@filledby", this.FilledBy);
						command.Parameters.AddWithValue("@farmcontactid", this.FarmContactID);
						command.Parameters.AddWithValue("@fueltype", this.FuelType);
						command.Parameters.AddWithValue("@notes", this.Notes);
						command.Parameters.AddWithValue("@description", this.Description);
						command.Parameters.AddWithValue("@transactionnumber", this.TransactionNumber);
						command.Parameters.AddWithValue("@totalcost", this.TotalCost);
						command.Parameters.AddWithValue("@tax1", this.Tax1);
						command.Parameters.AddWithValue("@tax2", this.Tax2);
						command.Parameters.AddWithValue("@equipmentfuelid", this.EquipmentFuelID);
						// Booleans are stored as 1 or 0 in the deleted column.
						long tempDeleted = this.Deleted ? 1 : 0;
						command.Parameters.AddWithValue("@deleted", tempDeleted);
						command.ExecuteNonQuery(); 
					}
					connection.Close();
				}
				this.ExistsInDatabase = true;
			}
		}
		private void InsertNew(bool AddRevision)
		{
			if (AddRevision)
			{
				NewRevision();
			}
			lock (typeof(DatabaseLocker)) //CAREFUL: LOCK
			{
				//CAREFUL: if you have a column named "order" it must be wrapped in brackets like so "[order]"
				var insertStatement = "INSERT INTO equipmentfuel (equipmentfuelid,deleted,equipmentid,fueltimestamp,quantity,quantityunit,price,priceunit,machinehours,vendor,filledby,farmcontactid,fueltype,notes,description,transactionnumber,totalcost,tax1,tax2) VALUES (@equipmentfuelid,@deleted,@equipmentid,@fueltimestamp,@quantity,@quantityunit,@price,@priceunit,@machinehours,@vendor,@filledby,@farmcontactid,@fueltype,@notes,@description,@transactionnumber,@totalcost,@tax1,@tax2);";
				using (var connection = new SQLiteConnection(DBInfo.ConnectionString)) //CAREFUL: USING
				{ 
					connection.Open();
					using (var command = new SQLiteCommand(insertStatement, connection)) //CAREFUL: USING
					{
						command.Parameters.AddWithValue("@equipmentid", this.EquipmentID);
						command.Parameters.AddWithValue("@fueltimestamp", this._FuelTimeStamp.Ticks);
						command.Parameters.AddWithValue("@quantity", this.Quantity);
						command.Parameters.AddWithValue("@quantityunit", this.QuantityUnit);
						command.Parameters.AddWithValue("@price", this.Price);
						command.Parameters.AddWithValue("@priceunit", this.PriceUnit);
						command.Parameters.AddWithValue("@machinehours", this.MachineHours);
						command.Parameters.AddWithValue("@vendor", this.Vendor);
						command.Parameters.AddWithValue("@filledby", this.FilledBy);
						command.Parameters.AddWithValue("@farmcontactid", this.FarmContactID);
						command.Parameters.AddWithValue("@fueltype", this.FuelType);
						command.Parameters.AddWithValue("@notes", this.Notes);
						command.Parameters.AddWithValue("@description", this.Description);
						command.Parameters.AddWithValue("@transactionnumber", this.TransactionNumber);
						command.Parameters.AddWithValue("@totalcost", this.TotalCost);
						command.Parameters.AddWithValue("@tax1", this.Tax1);
						command.Parameters.AddWithValue("@tax2", this.Tax2);
						// Parameters are bound by name, so the order they are added in need not
						// match the column list.
						command.Parameters.AddWithValue("@equipmentfuelid", this.EquipmentFuelID);
						long tempDeleted = this.Deleted ? 1 : 0;
						command.Parameters.AddWithValue("@deleted", tempDeleted);
						command.ExecuteNonQuery(); 
					}
					connection.Close();
				}
				this.ExistsInDatabase = true;
			}
		}
		/// <summary>
		/// Soft-deletes the row and records a deletion revision.
		/// </summary>
		public void Delete()
		{
            Delete(true);
		}
        /// <summary>
        /// Marks the stored row with deleted = 1 and does not remove it; passing false for
        /// AddRevision skips NewDeletedRevision.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            if (AddRevision)
            {
                NewDeletedRevision();
            }
            lock (typeof(DatabaseLocker)) //CAREFUL: LOCK
			{
				var updateStatement = "Update equipmentfuel set deleted = 1 WHERE equipmentfuelid=@equipmentfuelid";
				using (var connection = new SQLiteConnection(DBInfo.ConnectionString)) //CAREFUL: USING
				{ 
					using (var command = new SQLiteCommand(updateStatement, connection)) //CAREFUL: USING
					{
						connection.Open();
						command.Parameters.AddWithValue("@equipmentfuelid", this.EquipmentFuelID);
						command.ExecuteNonQuery();
						// ClearObject blanks the in-memory fields, including EquipmentFuelID, so
						// after Delete the object no longer refers to the row; only Deleted is set
						// back to true below.
						this.ClearObject();
					}
					connection.Close();
				}
			}
			this.Deleted = true;
		}
	}
}
