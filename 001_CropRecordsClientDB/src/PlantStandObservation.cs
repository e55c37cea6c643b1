/*
 * Maps one row of the SQLite table plantstandobservations onto properties, and loads, inserts,
 * updates and soft-deletes that row. The constructors set the table names through init, and the
 * second one calls Load. Load fills every property from the row, or calls Clear when no row is
 * found. Both Save overloads go through SaveObject, which gives the row a Guid if it has none,
 * checks with a SELECT whether the row exists, and then calls UpdateSaved or InsertNew. Each of
 * those writes every column and reports an Update or Create event. Every database step locks
 * typeof(DatabaseLocker) and opens its own connection from DBInfo.ConnectionString.
 */
using System;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
	public class PlantStandObservation : BaseRow, IPlantStandObservation
	{
		/// <summary>
		/// Guid.Empty marks a row that has no key yet. SaveObject replaces it with a new Guid on
		/// the first save.
		/// </summary>
		public Guid PlantStandObservationID { get; set; } = System.Guid.Empty;
		public Guid CropPlantingID { get; set; } = System.Guid.Empty;
		public Guid FieldID { get; set; } = System.Guid.Empty;
		public string PlantStandUnit { get; set; } = "";
		public Guid FileReferenceIDZone1 { get; set; } = System.Guid.Empty;
		public Guid FileReferenceIDZone2 { get; set; } = System.Guid.Empty;
		public Guid FileReferenceIDZone3 { get; set; } = System.Guid.Empty;
		/// <summary>
		/// The zone 4 and zone 5 file reference ids are held in explicit backing fields. Load,
		/// Clear and both SQL writers read and write these fields directly, not the
		/// FileReferenceIDZone4 and FileReferenceIDZone5 properties.
		/// </summary>
		private Guid _FileReferenceIDZone4 = System.Guid.Empty;
		private Guid _FileReferenceIDZone5 = System.Guid.Empty;
		public string Notes { get; set; } = "";
		public Guid FileReferenceIDField { get; set; } = System.Guid.Empty;
		public Guid FarmContactID { get; set; } = System.Guid.Empty;
		/// <summary>
		/// Defaults to the UTC time at construction. Clear resets it to the UTC time of clearing,
		/// not to zero.
		/// </summary>
		public long ObservationDateTicks { get; set; } = DateTime.UtcNow.Ticks;
		public Guid FieldWorkOrderID { get; set; } = System.Guid.Empty;
		public Guid FieldOperationID { get; set; } = System.Guid.Empty;
		public Guid GPSLocationID { get; set; } = System.Guid.Empty;
		/// <summary>
		/// The zone count strings are stored and loaded verbatim. Nothing here parses them or
		/// derives PlantStandZone1 to PlantStandZone5 from them.
		/// </summary>
		public string PlantStandCountsZone1 { get; set; } = "";
		public string PlantStandCountsZone2 { get; set; } = "";
		public string PlantStandCountsZone3 { get; set; } = "";
		public string PlantStandCountsZone4 { get; set; } = "";
		public string PlantStandCountsZone5 { get; set; } = "";
		/// <summary>
		/// Expected in the form "number unit", for example "30 inches". RowSpacingAndUnit splits
		/// it.
		/// </summary>
		public string RowSpacing { get; set; } = "";
		public string RowSpacingUnit { get; set; } = "";
		/// <summary>
		/// Same "number unit" form as RowSpacing, read back through PlantStandCountLengthAndUnit.
		/// </summary>
		public string PlantStandCountLength { get; set; } = "";

		/// <summary>
		/// Returns the primary key, so code that works on the base row can identify this record.
		/// </summary>
		public override Guid RowID()
		{
			return PlantStandObservationID;
		}
		public CropPlanting CropPlanting
		{
			// Each read builds a new CropPlanting from DBInfo and the stored id, even when that id
			// is Guid.Empty. Edits to the returned object do not change CropPlantingID.
			get { return new CropPlanting(this.DBInfo, this.CropPlantingID); }
			set
			{
				// A null value is ignored and the old id is kept. To unlink the planting, set
				// CropPlantingID to Guid.Empty directly.
				if (value == null) { return; }
					this.CropPlantingID = value.CropPlantingID; 
			}
		}
		/// <summary>
		/// Hidden from debugger variable windows. It returns the same kind of freshly built object
		/// as CropPlanting.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public ICropPlanting ICropPlanting { get { return this.CropPlanting; } }


		public Field Field
		{
			// Like CropPlanting, this builds a new Field from FieldID on every read. A null
			// assignment leaves FieldID unchanged.
			get { return new Field(this.DBInfo, this.FieldID); }
			set
			{
				if (value == null) { return; }
				this.FieldID = value.FieldID; 
			}
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public IField IField { get { return this.Field; } }

		/// <summary>
		/// Zone stand values and the average are plain stored doubles. This class does not compute
		/// PlantStandAvg from the zones, so callers must keep them consistent.
		/// </summary>
		public double PlantStandZone1 { get; set; }
		public double PlantStandZone2 { get; set; }
		public double PlantStandZone3 { get; set; }
		public double PlantStandZone4 { get; set; }
		public double PlantStandZone5 { get; set; }
		public double PlantStandAvg { get; set; }

		public FileReference FileReferenceZone1
		{
			// Builds a new FileReference from the stored id on every read.
			get { return new FileReference(this.DBInfo, this.FileReferenceIDZone1); }
			// Only the id is copied from the assigned object. A null value is dereferenced and
			// throws NullReferenceException, so clear the link by setting FileReferenceIDZone1 to
			// Guid.Empty.
			set { FileReferenceIDZone1 = value.FileReferenceID; }
		}

		/// <summary>
		/// Interface-typed view of the same zone 1 id. Getting or setting it reads or changes
		/// FileReferenceIDZone1 exactly as FileReferenceZone1 does.
		/// </summary>
		public IFileReference IFileReferenceZone1
		{
			get { return new FileReference(this.DBInfo, this.FileReferenceIDZone1); }
			set { this.FileReferenceIDZone1 = value.FileReferenceID; }
		}


		public FileReference FileReferenceZone2
		{
			get { return new FileReference(this.DBInfo, this.FileReferenceIDZone2); }
			set { FileReferenceIDZone2 = value.FileReferenceID; }
		}

		public IFileReference IFileReferenceZone2
		{
			get { return new FileReference(this.DBInfo, this.FileReferenceIDZone2); }
			set { this.FileReferenceIDZone2 = value.FileReferenceID; }
		}

		public FileReference FileReferenceZone3
		{
			get { return new FileReference(this.DBInfo, this.FileReferenceIDZone3); }
			set { FileReferenceIDZone3 = value.FileReferenceID; }
		}

		public IFileReference IFileReferenceZone3
		{
			get { return new FileReference(this.DBInfo, this.FileReferenceIDZone3); }
			set { this.FileReferenceIDZone3 = value.FileReferenceID; }
		}

		/// <summary>
		/// Wraps _FileReferenceIDZone4, so the id, object and interface views of zone 4 all act on
		/// one field.
		/// </summary>
		public Guid FileReferenceIDZone4
		{
			get { return _FileReferenceIDZone4; }
			set { _FileReferenceIDZone4 = value; }
		}

		public FileReference FileReferenceZone4
		{
			get { return new FileReference(this.DBInfo, this._FileReferenceIDZone4); }
			set { _FileReferenceIDZone4 = value.FileReferenceID; }
		}

		public IFileReference IFileReferenceZone4
		{
			get { return new FileReference(this.DBInfo, this._FileReferenceIDZone4); }
			set { _FileReferenceIDZone4 = value.FileReferenceID; }
		}

		/// <summary>
		/// Wraps _FileReferenceIDZone5 in the same way as zone 4.
		/// </summary>
		public Guid FileReferenceIDZone5
		{
			get { return _FileReferenceIDZone5; }
			set { _FileReferenceIDZone5 = value; }
		}

		public FileReference FileReferenceZone5
		{
			get { return new FileReference(this.DBInfo, this._FileReferenceIDZone5); }
			set { _FileReferenceIDZone5 = value.FileReferenceID; }
		}

		public IFileReference IFileReferenceZone5
		{
			get { return new FileReference(this.DBInfo, this._FileReferenceIDZone5); }
			set { _FileReferenceIDZone5 = value.FileReferenceID; }
		}

		/// <summary>
		/// A file reference for the field as a whole, kept separate from the five zone references.
		/// It is stored in the filereferenceidfield column.
		/// </summary>
		public FileReference FieldFileReference
		{
			get { return new FileReference(this.DBInfo, this.FileReferenceIDField); }
			set { FileReferenceIDField = value.FileReferenceID; }
		}

		public IFileReference IFieldFileReference
		{
			get { return new FileReference(this.DBInfo, this.FileReferenceIDField); }
			set { this.FileReferenceIDField = value.FileReferenceID; }
		}

		/// <summary>
		/// Builds a new FarmContact from FarmContactID on each read. A null assignment keeps the
		/// current id.
		/// </summary>
		public FarmContact FarmContact
		{
			get { return new FarmContact(this.DBInfo, this.FarmContactID); }
			set
			{
				if (value == null) { return; }
					this.FarmContactID = value.FarmContactID; 
			}
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public IFarmContact IFarmContact { get { return this.FarmContact; } }

		public GPSLocation GPSLocation
		{
			get { return new GPSLocation(this.DBInfo, this.GPSLocationID); }
			// Only the id is stored. A null value is dereferenced when assigned.
			set { GPSLocationID = value.GPSLocationID; }
		}

		/// <summary>
		/// Stored in the complete column as the integer 1 or 0 and read back as nonzero or zero.
		/// </summary>
		public bool Complete { get; set; }

		/// <summary>
		/// One rotation value per zone image plus one for the field image. These are stored and
		/// loaded as plain doubles without any conversion here.
		/// </summary>
		public double FileRefRotZone1 { get; set; }
		public double FileRefRotZone2 { get; set; }
		public double FileRefRotZone3 { get; set; }
		public double FileRefRotZone4 { get; set; }
		public double FileRefRotZone5 { get; set; }
		public double FileRefRotField { get; set; }

		//These handle parsing the individual pieces of the the data saved to RowSpacing and PlantStandCountLength above

		//Row Spacing and Units
		public Tuple<double, string> RowSpacingAndUnit
		{
			get
			{
				// Fallbacks used when RowSpacing does not split into exactly two parts. For
				// example "", "10" or "10 in ches" all give (10.0, "inches").
				double val = 10.0;
				string unitOfMeasure = "inches";
				var splitString = this.RowSpacing.Split(' ');
				if (splitString.Length == 2)
				{
					// A failed TryParse sets val to 0, not to the default, so "abc cm" gives (0,
					// "cm"). Parsing uses the current culture, so "7.5 cm" gives (7.5, "cm") only
					// where '.' is the decimal separator.
					double.TryParse(splitString[0], out val);
					unitOfMeasure = splitString[1];
				}
                return new Tuple<double, string>(val, unitOfMeasure);
			}
		}

		//Plant Stands and Units
		public Tuple<double, string> PlantStandCountLengthAndUnit
		{
			get
			{
				// Default count length of 24 inches, used when the stored text is not exactly two
				// space-separated parts.
				double val = 24.0;
				string unitOfMeasure = "inches";
				// Split uses single spaces, so "24  inches" with two spaces gives three parts and
				// falls back to (24.0, "inches").
				var splitString = PlantStandCountLength.Split(' ');
				if (splitString.Length == 2)
				{
					// Just as in RowSpacingAndUnit, unparsable numeric text yields 0 with the
					// stored unit, not the 24.0 default.
					double.TryParse(splitString[0], out val);
					unitOfMeasure = splitString[1];
				}
				return new Tuple<double, string>(val, unitOfMeasure);
			}
		}


		/// <summary>
		/// Creates an unsaved object with the initializer defaults. A later Save inserts it with a
		/// new Guid.
		/// </summary>
		public PlantStandObservation(DBInfo? dbinfo)
		{
			init();
			this.DBInfo = dbinfo;
		}
		/// <summary>
		/// Loads immediately. If no row matches, the object is cleared but keeps the requested id,
		/// so a later Save inserts a row with that id.
		/// </summary>
		public PlantStandObservation(DBInfo? dbinfo, Guid PlantStandObservationID)
		{
			init();
			this.DBInfo = dbinfo;
			Load(PlantStandObservationID);

		}
		private void init()
		{
			// The SQL in this class spells the table name literally, so renaming the table means
			// changing the SQL strings as well as TableName.
			TableName = "plantstandobservations";
			ObjectName = "plantstandobservation";

		}

		/// <summary>
		/// Re-reads the row for the current id and discards any unsaved property changes. If the
		/// row is gone, the object is cleared but keeps its id.
		/// </summary>
		public bool Reload()
		{
			return Load(PlantStandObservationID);
		}

		public bool Load(Guid PlantStandObservationIDToLoad)
		{
			// The id is assigned first so that it is set even when the load fails.
			this.PlantStandObservationID = PlantStandObservationIDToLoad;
			bool returnVal = false;
			// An empty id skips the database and goes straight to Clear, which returns false.
			if (PlantStandObservationIDToLoad != Guid.Empty)
			{
				// The lock on the DatabaseLocker type object serializes database access in this
				// class for the whole process. Each step opens its own connection inside it.
				lock (typeof(DatabaseLocker))
				{
					string sql = "SELECT * FROM plantstandobservations WHERE plantstandobservationid=@plantstandobservationid";

					using (var Connection = new SQLiteConnection(this.DBInfo.ConnectionString))
					{
						Connection.Open();
						using (var Command = new SQLiteCommand(sql, Connection))
						{
							Command.Parameters.AddWithValue("@plantstandobservationid", PlantStandObservationIDToLoad);
							using (var apt = new SRSQLiteDataAdapter(Command, TimingLogger))
							{
								var dataSet = new System.Data.DataTable();
								// Fills a DataTable through the adapter. Only the first row is
								// used, since the primary key should match at most one.
								apt.Fill(dataSet);
								if (dataSet != null && dataSet.Rows.Count > 0)
								{
									var irow = dataSet.Rows[0];
									// Direct casts assume the stored column types. A DBNull or a
									// different type throws InvalidCastException partway through,
									// leaving earlier properties already overwritten.
									this.CropPlantingID = (Guid)irow["cropplantingid"];
									this.FieldID = (Guid)irow["fieldid"];
									this.PlantStandUnit = irow["plantstandunit"].ToString();
									this.PlantStandZone1 = (double)irow["plantstandzone1"];
									this.PlantStandZone2 = (double)irow["plantstandzone2"];
									this.PlantStandZone3 = (double)irow["plantstandzone3"];
									this.PlantStandZone4 = (double)irow["plantstandzone4"];
									this.PlantStandZone5 = (double)irow["plantstandzone5"];
									this.PlantStandAvg = (double)irow["plantstandavg"];
									this.FileReferenceIDZone1 = (Guid)irow["filereferenceidzone1"];
									this.FileReferenceIDZone2 = (Guid)irow["filereferenceidzone2"];
									this.FileReferenceIDZone3 = (Guid)irow["filereferenceidzone3"];
									this._FileReferenceIDZone4 = (Guid)irow["filereferenceidzone4"];
									this._FileReferenceIDZone5 = (Guid)irow["filereferenceidzone5"];
									this.Notes = irow["notes"].ToString();
									this.FileReferenceIDField = (Guid)irow["filereferenceidfield"];
									this.FarmContactID = (Guid)irow["farmcontactid"];
									this.ObservationDateTicks = (long)irow["observationdateticks"];
									this.FieldWorkOrderID = (Guid)irow["fieldworkorderid"];
									this.FieldOperationID = (Guid)irow["fieldoperationid"];
									this.GPSLocationID = (Guid)irow["gpslocationid"];
									// Flags are stored as integers, and any nonzero value counts
									// as true. For example a stored 2 loads as Complete = true.
									var tmpBoolA = (Int64)irow["complete"];
									this.Complete = (tmpBoolA != 0) ? true : false;
									var tmpBoolB = (Int64)irow["deleted"];
									this.Deleted = (tmpBoolB != 0) ? true : false;
									this.FileRefRotZone1 = (double)irow["filerefrotzone1"];
									this.FileRefRotZone2 = (double)irow["filerefrotzone2"];
									this.FileRefRotZone3 = (double)irow["filerefrotzone3"];
									this.FileRefRotZone4 = (double)irow["filerefrotzone4"];
									this.FileRefRotZone5 = (double)irow["filerefrotzone5"];
									this.FileRefRotField = (double)irow["filerefrotfield"];
									this.PlantStandCountsZone1 = irow["plantstandcountszone1"].ToString();
									this.PlantStandCountsZone2 = irow["plantstandcountszone2"].ToString();
									this.PlantStandCountsZone3 = irow["plantstandcountszone3"].ToString();
									this.PlantStandCountsZone4 = irow["plantstandcountszone4"].ToString();
									this.PlantStandCountsZone5 = irow["plantstandcountszone5"].ToString();
									this.RowSpacing = irow["rowspacing"].ToString();
									this.PlantStandCountLength = irow["plantstandcountlength"].ToString();
									returnVal = true;
									// ExistsInDatabase is set only after every column has been
									// read. On a failed load, Clear sets it to false.
									this.ExistsInDatabase = true;
								}
							}
						}
						Connection.Close();
					}
				}
			}
			if (returnVal == false)
			{
				// Clear also wipes PlantStandObservationID, so the requested id is restored on the
				// next line.
				Clear();
				this.PlantStandObservationID = PlantStandObservationIDToLoad;
			}
			return returnVal;
		}

		/// <summary>
		/// Resets every persisted property, plus Deleted and ExistsInDatabase, to the same defaults
		/// the initializers use.
		/// </summary>
		private void Clear()
		{
			this.PlantStandObservationID = System.Guid.Empty;
			this.CropPlantingID = System.Guid.Empty;
			this.FieldID = System.Guid.Empty;
			this.PlantStandUnit = "";
			this.PlantStandZone1 = 0.0;
			this.PlantStandZone2 = 0.0;
			this.PlantStandZone3 = 0.0;
			this.PlantStandZone4 = 0.0;
			this.PlantStandZone5 = 0.0;
			this.PlantStandAvg = 0.0;
			this.FileReferenceIDZone1 = System.Guid.Empty;
            this.FileReferenceIDZone2 = System.Guid.Empty;
			this.FileReferenceIDZone3 = System.Guid.Empty;
			this._FileReferenceIDZone4 = System.Guid.Empty;
			this._FileReferenceIDZone5 = System.Guid.Empty;
			this.Notes = "";
			this.FileReferenceIDField = System.Guid.Empty;
			this.FarmContactID = System.Guid.Empty;
			// Resets to the current UTC time, matching the initializer, so a cleared object is not
			// dated at tick zero.
			this.ObservationDateTicks = DateTime.UtcNow.Ticks;
			this.FieldWorkOrderID = System.Guid.Empty;
			this.FieldOperationID = System.Guid.Empty;
			this.GPSLocationID = System.Guid.Empty;
			this.Complete = false;
			this.Deleted = false;
			this.ExistsInDatabase = false;
			this.FileRefRotZone1 = 0.0;
			this.FileRefRotZone2 = 0.0;
			this.FileRefRotZone3 = 0.0;
			this.FileRefRotZone4 = 0.0;
			this.FileRefRotZone5 = 0.0;
			this.FileRefRotField = 0.0;
			this.PlantStandCountsZone1 = "";
			this.PlantStandCountsZone2 = "";
			this.PlantStandCountsZone3 = "";
			this.PlantStandCountsZone4 = "";
			this.PlantStandCountsZone5 = "";
			this.RowSpacing = "";
			this.PlantStandCountLength = "";
		}


		/// <summary>
		/// Saves with AddRevision false, so NewRevision is not called. The revision argument is not
		/// read.
		/// </summary>
		public void Save(Revision revision)
		{
			SaveObject(false);
		}
		/// <summary>
		/// The ordinary save, which records a revision through NewRevision before writing.
		/// </summary>
		public void Save()
		{
			SaveObject(true);
		}
		/// <summary>
		/// Chooses between UPDATE and INSERT by looking up the id first, then hands off with the
		/// same AddRevision flag.
		/// </summary>
		private void SaveObject(Boolean AddRevision)
		{
			//Check to see if it's new, and if it is, assign an id
			if (this.PlantStandObservationID == System.Guid.Empty)
			{
			   // The id is assigned before the existence check, so a brand-new object reaches
			   // InsertNew already carrying its key.
			   this.PlantStandObservationID = System.Guid.NewGuid();
			}
			bool doesExist = false;
			lock (typeof(DatabaseLocker))
			{
				string sql = "Select plantstandobservationid From plantstandobservations WHERE plantstandobservationid=@plantstandobservationid";
				using (var Connection = new SQLiteConnection(this.DBInfo.ConnectionString))
				{
					using (var Command = new SQLiteCommand(sql, Connection))
					{
						Connection.Open();
						Command.Parameters.AddWithValue("@plantstandobservationid", this.PlantStandObservationID);
						using (var apt = new SRSQLiteDataAdapter(Command, TimingLogger))
						{
							var dataSet = new System.Data.DataTable();
							apt.Fill(dataSet);
							if (dataSet != null && dataSet.Rows.Count > 0)
							{
								// Any matching row counts, including soft-deleted ones. A
								// deleted=1 row is therefore updated, and Deleted is written from
								// the current property.
								doesExist = true;
							}
						}
					}
					Connection.Close();
				}
			}
			if (doesExist)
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
			if (AddRevision)
			{
				// The revision is created before the row is written. Callers passing false skip
				// it.
				NewRevision();
			}
			lock (typeof(DatabaseLocker))
			{
				// Overwrites every column except the key. Properties never loaded or set are
				// written back as their current defaults.
				string tmpSQL = "UPDATE plantstandobservations SET cropplantingid=@cropplantingid,fieldid=@fieldid,plantstandunit=@plantstandunit,plantstandzone1=@plantstandzone1,plantstandzone2=@plantstandzone2,plantstandzone3=@plantstandzone3,plantstandzone4=@plantstandzone4,plantstandzone5=@plantstandzone5,plantstandavg=@plantstandavg,filereferenceidzone1=@filereferenceidzone1,filereferenceidzone2=@filereferenceidzone2,filereferenceidzone3=@filereferenceidzone3,filereferenceidzone4=@filereferenceidzone4,filereferenceidzone5=@filereferenceidzone5,notes=@notes,filereferenceidfield=@filereferenceidfield,farmcontactid=@farmcontactid,observationdateticks=@observationdateticks,fieldworkorderid=@fieldworkorderid,fieldoperationid=@fieldoperationid,gpslocationid=@gpslocationid,complete=@complete,deleted=@deleted,filerefrotzone1=@filerefrotzone1,filerefrotzone2=@filerefrotzone2,filerefrotzone3=@filerefrotzone3,filerefrotzone4=@filerefrotzone4,filerefrotzone5=@filerefrotzone5,filerefrotfield=@filerefrotfield,plantstandcountszone1=@plantstandcountszone1,plantstandcountszone2=@plantstandcountszone2,plantstandcountszone3=@plantstandcountszone3,plantstandcountszone4=@plantstandcountszone4,plantstandcountszone5=@plantstandcountszone5,rowspacing=@rowspacing,plantstandcountlength=@plantstandcountlength " +
				" WHERE plantstandobservationid=@plantstandobservationid;";

				using (var Connection = new SQLiteConnection(this.DBInfo.ConnectionString))
				{
					Connection.Open();
					using (var Command = new SQLiteCommand(tmpSQL, Connection))
					{
						Command.Parameters.AddWithValue("@cropplantingid", this.CropPlantingID);
						Command.Parameters.AddWithValue("@fieldid", this.FieldID);
						Command.Parameters.AddWithValue("@plantstandunit", this.PlantStandUnit);
						Command.Parameters.AddWithValue("@plantstandzone1", this.PlantStandZone1);
						Command.Parameters.AddWithValue("@plantstandzone2", this.PlantStandZone2);
						Command.Parameters.AddWithValue("@plantstandzone3", this.PlantStandZone3);
						Command.Parameters.AddWithValue("@plantstandzone4", this.PlantStandZone4);
						Command.Parameters.AddWithValue("@plantstandzone5", this.PlantStandZone5);
						Command.Parameters.AddWithValue("@plantstandavg", this.PlantStandAvg);
						Command.Parameters.AddWithValue("@filereferenceidzone1", this.FileReferenceIDZone1);
						Command.Parameters.AddWithValue("@filereferenceidzone2", this.FileReferenceIDZone2);
						Command.Parameters.AddWithValue("@filereferenceidzone3", this.FileReferenceIDZone3);
						Command.Parameters.AddWithValue("@filereferenceidzone4", this._FileReferenceIDZone4);
						Command.Parameters.AddWithValue("@filereferenceidzone5", this._FileReferenceIDZone5);
						Command.Parameters.AddWithValue("@notes", this.Notes);
						Command.Parameters.AddWithValue("@filereferenceidfield", this.FileReferenceIDField);
						Command.Parameters.AddWithValue("@farmcontactid", this.FarmContactID);
						Command.Parameters.AddWithValue("@observationdateticks", this.ObservationDateTicks);
						Command.Parameters.AddWithValue("@fieldworkorderid", this.FieldWorkOrderID);
						Command.Parameters.AddWithValue("@fieldoperationid", this.FieldOperationID);
						Command.Parameters.AddWithValue("@gpslocationid", this.GPSLocationID);
						// Booleans are written as 1 or 0 to match Load, which reads these columns
						// as Int64.
						var tmpBoolA = (this.Complete) ? 1 : 0;
						Command.Parameters.AddWithValue("@complete", tmpBoolA);
						var tmpBoolB = (this.Deleted) ? 1 : 0;
						Command.Parameters.AddWithValue("@deleted", tmpBoolB);
						Command.Parameters.AddWithValue("@filerefrotzone1", this.FileRefRotZone1);
						Command.Parameters.AddWithValue("@filerefrotzone2", this.FileRefRotZone2);
						Command.Parameters.AddWithValue("@filerefrotzone3", this.FileRefRotZone3);
						Command.Parameters.AddWithValue("@filerefrotzone4", this.FileRefRotZone4);
						Command.Parameters.AddWithValue("@filerefrotzone5", this.FileRefRotZone5);
						Command.Parameters.AddWithValue("@filerefrotfield", this.FileRefRotField);
						Command.Parameters.AddWithValue("@plantstandcountszone1", this.PlantStandCountsZone1);
						Command.Parameters.AddWithValue("@plantstandcountszone2", this.PlantStandCountsZone2);
						Command.Parameters.AddWithValue("@plantstandcountszone3", this.PlantStandCountsZone3);
						Command.Parameters.AddWithValue("@plantstandcountszone4", this.PlantStandCountsZone4);
						Command.Parameters.AddWithValue("@plantstandcountszone5", this.PlantStandCountsZone5);
						Command.Parameters.AddWithValue("@rowspacing", this.RowSpacing);
						Command.Parameters.AddWithValue("@plantstandcountlength", this.PlantStandCountLength);
						// The WHERE parameter is added last. Parameters are bound by name, so
						// their order does not have to follow the SQL.
						Command.Parameters.AddWithValue("@plantstandobservationid", this.PlantStandObservationID);
						Command.ExecuteNonQuery();
					}
					Connection.Close();
				}
				// Marked as persisted before the change event is raised, while the lock is still
				// held.
				this.ExistsInDatabase = true;
				// The Update event is raised only when DBInfo has an event source, and it reports
				// the field id and the row id.
				if (this.DBInfo.CREventSource != null)
				{
					this.DBInfo.CREventSource.PlantStandObservation_Changed(FieldID, PlantStandObservationID, CREventTypeVerb.Update);
				}
			}
		}

		/// <summary>
		/// Mirrors UpdateSaved but uses INSERT. The named parameter set is identical, so a column
		/// added to one statement must be added to both.
		/// </summary>
		private void InsertNew(Boolean AddRevision)
		{
			if (AddRevision)
			{
				NewRevision();
			}
			lock (typeof(DatabaseLocker))
			{
				// Every column is listed explicitly, so the insert does not depend on the table's
				// column order.
				string tmpSQL = "INSERT INTO plantstandobservations (plantstandobservationid,deleted,cropplantingid,fieldid,plantstandunit,plantstandzone1,plantstandzone2,plantstandzone3,plantstandzone4,plantstandzone5,plantstandavg,filereferenceidzone1,filereferenceidzone2,filereferenceidzone3,filereferenceidzone4,filereferenceidzone5,notes,filereferenceidfield,farmcontactid,observationdateticks,fieldworkorderid,fieldoperationid,gpslocationid,complete,filerefrotzone1,filerefrotzone2,filerefrotzone3,filerefrotzone4,filerefrotzone5,filerefrotfield,plantstandcountszone1,plantstandcountszone2,plantstandcountszone3,plantstandcountszone4,plantstandcountszone5,rowspacing,plantstandcountlength) VALUES (@plantstandobservationid,@deleted,@cropplantingid,@fieldid,@plantstandunit,@plantstandzone1,@plantstandzone2,@plantstandzone3,@plantstandzone4,@plantstandzone5,@plantstandavg,@filereferenceidzone1,@filereferenceidzone2,@filereferenceidzone3,@filereferenceidzone4,@filereferenceidzone5,@notes,@filereferenceidfield,@farmcontactid,@observationdateticks,@fieldworkorderid,@fieldoperationid,@gpslocationid,@complete,@filerefrotzone1,@filerefrotzone2,@filerefrotzone3,@filerefrotzone4,@filerefrotzone5,@filerefrotfield,@plantstandcountszone1,@plantstandcountszone2,@plantstandcountszone3,@plantstandcountszone4,@plantstandcountszone5,@rowspacing,@plantstandcountlength);";

				using (var Connection = new SQLiteConnection(this.DBInfo.ConnectionString))
				{
					Connection.Open();
					using (var Command = new SQLiteCommand(tmpSQL, Connection))
					{
						Command.Parameters.AddWithValue("@cropplantingid", this.CropPlantingID);
						Command.Parameters.AddWithValue("@fieldid", this.FieldID);
						Command.Parameters.AddWithValue("@plantstandunit", this.PlantStandUnit);
						Command.Parameters.AddWithValue("@plantstandzone1", this.PlantStandZone1);
						Command.Parameters.AddWithValue("@plantstandzone2", this.PlantStandZone2);
						Command.Parameters.AddWithValue("@plantstandzone3", this.PlantStandZone3);
						Command.Parameters.AddWithValue("@plantstandzone4", this.PlantStandZone4);
						Command.Parameters.AddWithValue("@plantstandzone5", this.PlantStandZone5);
						Command.Parameters.AddWithValue("@plantstandavg", this.PlantStandAvg);
						Command.Parameters.AddWithValue("@filereferenceidzone1", this.FileReferenceIDZone1);
						Command.Parameters.AddWithValue("@filereferenceidzone2", this.FileReferenceIDZone2);
						Command.Parameters.AddWithValue("@filereferenceidzone3", this.FileReferenceIDZone3);
						Command.Parameters.AddWithValue("@filereferenceidzone4", this._FileReferenceIDZone4);
						Command.Parameters.AddWithValue("@filereferenceidzone5", this._FileReferenceIDZone5);
						Command.Parameters.AddWithValue("@notes", this.Notes);
						Command.Parameters.AddWithValue("@filereferenceidfield", this.FileReferenceIDField);
						Command.Parameters.AddWithValue("@farmcontactid", this.FarmContactID);
						Command.Parameters.AddWithValue("@observationdateticks", this.ObservationDateTicks);
						Command.Parameters.AddWithValue("@fieldworkorderid", this.FieldWorkOrderID);
						Command.Parameters.AddWithValue("@fieldoperationid", this.FieldOperationID);
						Command.Parameters.AddWithValue("@gpslocationid", this.GPSLocationID);
						// Booleans are written as 1 or 0 here as well, so inserted rows load back
						// the same way as updated ones.
						var tmpBoolA = (this.Complete) ? 1 : 0;
						Command.Parameters.AddWithValue("@complete", tmpBoolA);
						var tmpBoolB = (this.Deleted) ? 1 : 0;
						Command.Parameters.AddWithValue("@deleted", tmpBoolB);
						Command.Parameters.AddWithValue("@filerefrotzone1", this.FileRefRotZone1);
						Command.Parameters.AddWithValue("@filerefrotzone2", this.FileRefRotZone2);
						Command.Parameters.AddWithValue("@filerefrotzone3", this.FileRefRotZone3);
						Command.Parameters.AddWithValue("@filerefrotzone4", this.FileRefRotZone4);
						Command.Parameters.AddWithValue("@filerefrotzone5", this.FileRefRotZone5);
						Command.Parameters.AddWithValue("@filerefrotfield", this.FileRefRotField);
						Command.Parameters.AddWithValue("@plantstandcountszone1", this.PlantStandCountsZone1);
						Command.Parameters.AddWithValue("@plantstandcountszone2", this.PlantStandCountsZone2);
						Command.Parameters.AddWithValue("@plantstandcountszone3", this.PlantStandCountsZone3);
						Command.Parameters.AddWithValue("@plantstandcountszone4", this.PlantStandCountsZone4);
						Command.Parameters.AddWithValue("@plantstandcountszone5", this.PlantStandCountsZone5);
						Command.Parameters.AddWithValue("@rowspacing", this.RowSpacing);
						Command.Parameters.AddWithValue("@plantstandcountlength", this.PlantStandCountLength);
						Command.Parameters.AddWithValue("@plantstandobservationid", this.PlantStandObservationID);
						Command.ExecuteNonQuery();
					}
					Connection.Close();

				}
				// After the insert the object counts as persisted, so its next save takes the
				// UpdateSaved path.
				this.ExistsInDatabase = true;
				if (this.DBInfo.CREventSource != null)
				{
					// Reports Create, not Update, so listeners can tell a new observation from an
					// edited one.
					DBInfo.CREventSource.PlantStandObservation_Changed(FieldID, PlantStandObservationID, CREventTypeVerb.Create);
				}
			}
		}

		/// <summary>
		/// The default delete records a deleted revision before soft-deleting.
		/// </summary>
		public void Delete()
		{
			Delete(true);
		}

		/// <summary>
		/// Soft-deletes the row by setting its deleted flag, records a deleted revision when asked,
		/// then resets this object.
		/// </summary>
		public void Delete(Boolean AddRevision)
		{
			if (AddRevision)
			{
				this.NewDeletedRevision();
			}
			// The ids are captured before Clear wipes them, so the Destroy event still carries the
			// original field id and observation id.
			var fieldID = this.FieldID;
			var entryID = this.PlantStandObservationID;
			lock (typeof(DatabaseLocker))
			{
				// Only the deleted flag changes. All other column values stay in the row, and Load
				// still returns it.
				string sql = "Update plantstandobservations set deleted = 1 WHERE plantstandobservationid=@plantstandobservationid";

				using (var Connection = new SQLiteConnection(this.DBInfo.ConnectionString))
				{
					using (var Command = new SQLiteCommand(sql, Connection))
					{
						Connection.Open();
						Command.Parameters.AddWithValue("@plantstandobservationid", this.PlantStandObservationID);
						Command.ExecuteNonQuery();
						// Clear runs after the UPDATE and sets the id to Guid.Empty. A later Save
						// on this object would insert a new row with a new Guid.
						Clear();
					}
					Connection.Close();
				}
			}

			//Ok, object has been deleted, now notify
			if (this.DBInfo.CREventSource != null)
			{
				// The event is raised outside the database lock, using the ids captured before
				// Clear.
				this.DBInfo.CREventSource.PlantStandObservation_Changed(fieldID, entryID, CREventTypeVerb.Destroy);
			}
			// Set after Clear, which had reset Deleted to false. The object ends with Deleted
			// true, ExistsInDatabase false and an empty id.
			this.Deleted = true;
		}



	}
}
