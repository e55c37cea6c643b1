/*
 * Maps one row of the SQLite table "fieldworkorders" to an object and writes it back. A
 * constructor sets the table names and may call Load, which reads the row through
 * SRSQLiteDataAdapter and copies it in with LoadFromDataRow, or clears the object when no row
 * matches. Save first checks whether the ID is already stored, then calls UpdateSaved or
 * InsertNew, and afterwards saves the priority object that was created lazily. Every query here
 * runs on its own connection inside a lock on typeof(DatabaseLocker), and writes report to
 * DBInfo.CREventSource when one is set. Dates are stored as tick counts, flags as 0/1 longs, and
 * lists and workflow actions are passed on to FieldWorkOrder_Manager.
 */
using CropRecordsClientDB_Standard.Database;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using System.Data;
using System.Data.SQLite;
using System.Linq;

namespace CropRecordsClientDB
{
	/// <summary>
	/// A work order row whose key is FieldWorkOrderID; related crop planting, contact and priority
	/// objects are reached through the ID properties kept here.
	/// </summary>
	public class FieldWorkOrder : BaseRow, CropRecordsPCL.Models.IFieldWorkOrder, CropRecordsPCL.Models.IFieldWorkOrderProperties
	{
		/// <summary>
		/// Exposes the key to BaseRow code so it can identify this row generically.
		/// </summary>
		public override System.Guid RowID()
		{
			return this.FieldWorkOrderID;
		}

		/// <summary>
		/// Stays Empty for a new order until SaveObject gives it a fresh GUID; Clear and a failed
		/// Load set it back to Empty.
		/// </summary>
		public System.Guid FieldWorkOrderID { get; set; } = System.Guid.Empty;
		public System.Guid CropPlantingID { get; set; } = System.Guid.Empty;

		/// <summary>
		/// Each read builds a new CropPlanting from DBInfo and CropPlantingID, so two reads return
		/// two separate objects and edits made on one are not seen through the other.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public CropRecordsClientDB.CropPlanting CropPlanting
		{
			get
			{
				return new CropPlanting(DBInfo, CropPlantingID);
			}
			set
			{
				// Assigning null is ignored and the existing CropPlantingID stays; it cannot be
				// cleared through this property.
				if (value != null)
				{
					CropPlantingID = value.CropPlantingID;
				}
			}
		}

		/// <summary>
		/// Interface view of the same link: the getter builds a fresh CropPlanting and the setter
		/// copies only the ID, skipping null.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public CropRecordsPCL.Models.ICropPlanting ICropPlanting
		{
			get
			{
				return new CropPlanting(DBInfo, CropPlantingID);
			}
			set
			{
				if (value == null)
				{ return; }
				this.CropPlantingID = value.CropPlantingID;
			}
		}

		public System.Guid FarmContactID { get; set; } = System.Guid.Empty;

		/// <summary>
		/// Like CropPlanting, each read constructs a new FarmContact from the stored FarmContactID,
		/// and a null assignment leaves the ID unchanged.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public CropRecordsClientDB.FarmContact FarmContact
		{
			get
			{
				return new FarmContact(DBInfo, FarmContactID);
			}
			set
			{
				if (value != null)
				{
					FarmContactID = value.FarmContactID;
				}
			}
		}

		/// <summary>
		/// Interface form of FarmContact with the same rules: a new object on every read, and the
		/// ID is copied only from a non-null value.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public CropRecordsPCL.Models.IFarmContact IFarmContact
		{
			get
			{
				return new FarmContact(DBInfo, FarmContactID);
			}
			set
			{
				if (value != null)
				{
					FarmContactID = value.FarmContactID;
				}
			}
		}

		/// <summary>
		/// Starts as the UTC time at construction; LoadFromDataRow replaces it with the stored
		/// ticks marked as UTC.
		/// </summary>
		private System.DateTime _WorkOrderDate = System.DateTime.UtcNow;
		public System.DateTime WorkOrderDate
		{
			get { return this._WorkOrderDate; }
			set { this._WorkOrderDate = value; }
		}

		/// <summary>
		/// Converts the UTC value with the machine's current time zone, so the result depends on
		/// where the code runs.
		/// </summary>
		public System.DateTime WorkOrderDateLocal
		{
			get
			{
				return System.TimeZone.CurrentTimeZone.ToLocalTime(_WorkOrderDate);
			}
		}

		/// <summary>
		/// Cached priority for this order; it stays null until the property below is read or set,
		/// and Save(Guid) writes it only when it is not null.
		/// </summary>
		private FieldWorkOrderPriority _FieldWorkOrderPriority;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public FieldWorkOrderPriority FieldWorkOrderPriority
		{
			get
			{
				// Created on first read with the current FieldWorkOrderID. On a new unsaved order
				// that ID is still Empty, and Save(Guid) corrects it before the first insert of
				// the priority.
				if (this._FieldWorkOrderPriority == null)
				{
					this._FieldWorkOrderPriority = new FieldWorkOrderPriority(this.DBInfo, this.FieldWorkOrderID);
					this._FieldWorkOrderPriority.FieldWorkOrderID = this.FieldWorkOrderID;
				}

				return this._FieldWorkOrderPriority;
			}
			set
			{
				this._FieldWorkOrderPriority = value;
			}
		}

		/// <summary>
		/// Read-only interface view that shares the same cached field, so reading either property
		/// creates the single priority object.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public CropRecordsPCL.Models.IFieldWorkOrderPriority IFieldWorkOrderPriority
		{
			get
			{
				if (this._FieldWorkOrderPriority == null)
				{
					this._FieldWorkOrderPriority = new FieldWorkOrderPriority(this.DBInfo, this.FieldWorkOrderID);
					this._FieldWorkOrderPriority.FieldWorkOrderID = this.FieldWorkOrderID;
				}

				return this._FieldWorkOrderPriority;
			}
		}


		public bool ApprovedByConsultant { get; set; }
		public bool ApprovedByFarmer { get; set; }
		public bool Completed { get; set; }

		private bool _CompletedWithChanges;
		/// <summary>
		/// Backing field that Open, LoadFromDataRow, Clear and the save SQL read directly,
		/// bypassing the property.
		/// </summary>
		public bool CompletedWithChanges
		{
			get { return this._CompletedWithChanges; }
			set { this._CompletedWithChanges = value; }
		}

		public bool CancelledByConsultant { get; set; }
		public bool CancelledByFarmer { get; set; }

		/// <summary>
		/// The minimum UTC date acts as the "no start" marker; its year 1 meets the year &lt;= 1900
		/// test used by FieldWorkOrderWindowType and WindowText.
		/// </summary>
		private System.DateTime _WindowStart = new System.DateTime(System.DateTime.MinValue.Ticks, System.DateTimeKind.Utc);
		public System.DateTime WindowStart
		{
			get { return this._WindowStart; }
			set { this._WindowStart = value; }
		}

		/// <summary>
		/// The maximum UTC date acts as the "no end" marker; the window tests look only for year
		/// 9999.
		/// </summary>
		private System.DateTime _WindowEnd = new System.DateTime(System.DateTime.MaxValue.Ticks, System.DateTimeKind.Utc);
		public System.DateTime WindowEnd
		{
			get { return this._WindowEnd; }
			set { this._WindowEnd = value; }
		}

		/// <summary>
		/// True only when none of the four finishing flags (Completed, CompletedWithChanges and
		/// both cancellations) is set; the approval flags play no part.
		/// </summary>
		public bool Open
		{
			get
			{
				bool result = false;
				if (this.Completed == false && this._CompletedWithChanges == false && this.CancelledByConsultant == false && this.CancelledByFarmer == false)
				{
					result = true;
				}
				return result;
			}
		}

		/// <summary>
		/// Moves WindowStart and WindowEnd onto the marker pattern that FieldWorkOrderWindowType
		/// reads back for the requested type, and returns true if any date changed. A date that
		/// already fits is kept, so a second call with the same type returns false. Unknown, or any
		/// value not listed, matches no case and returns false with nothing changed.
		/// </summary>
		public bool SetWindowType(CropRecordsClientDB.FieldWorkOrderWindowType WindowType)
		{
			bool result = false;
			var cp = this.CropPlanting;
			System.DateTime dteMin = new System.DateTime(System.DateTime.MinValue.Ticks, System.DateTimeKind.Utc);
			System.DateTime dteMax = new System.DateTime(System.DateTime.MaxValue.Ticks, System.DateTimeKind.Utc);

			switch (WindowType)
			{
				// Ready needs both markers. The start is compared exactly with the minimum date,
				// so a start in, say, 1850 is still replaced, while any end in year 9999 is left
				// as it is.
				case FieldWorkOrderWindowType.Ready:
					if (this.WindowStart != dteMin)
					{
						this.WindowStart = dteMin;
						result = true;
					}
					if (this.WindowEnd.Year != 9999)
					{
						this.WindowEnd = dteMax;
						result = true;
					}
					break;
				// BeforeEndDate clears the start and gives a real end; the end is replaced with
				// the current time only when it is exactly the maximum marker.
				case FieldWorkOrderWindowType.BeforeEndDate:
					if (this.WindowStart != dteMin)
					{
						this.WindowStart = dteMin;
						result = true;
					}
					if (this.WindowEnd == dteMax)
					{
						this.WindowEnd = System.DateTime.UtcNow;
						result = true;
					}
					break;
				// AfterStartDate sets a real start (the current time) only when the start is
				// exactly the minimum marker, and puts the end back on the maximum marker unless
				// it is already in year 9999.
				case FieldWorkOrderWindowType.AfterStartDate:
					if (this.WindowStart == dteMin)
					{
						this.WindowStart = System.DateTime.UtcNow;
						result = true;
					}
					if (this.WindowEnd.Year != 9999)
					{
						this.WindowEnd = dteMax;
						result = true;
					}
					break;
				// DateRange needs two real dates. Each marker found is replaced by its own read of
				// UtcNow, so switching from Ready sets both ends to the current moment, taken
				// separately.
				case FieldWorkOrderWindowType.DateRange:
					if (this.WindowStart == dteMin)
					{
						this.WindowStart = System.DateTime.UtcNow;
						result = true;
					}
					if (this.WindowEnd == dteMax)
					{
						this.WindowEnd = System.DateTime.UtcNow;
						result = true;
					}
					break;
			}
			return result;
		}

		/// <summary>
		/// Works out the window kind from the two dates alone. A start year &lt;= 1900 means no
		/// start and an end year of 9999 means no end. For example, a start in year 1 with an end
		/// in year 9999 gives Ready, a start in year 1 with an end in any year below 9999 gives
		/// BeforeEndDate, and two real years give DateRange. The chain always assigns, so Unknown
		/// is never returned.
		/// </summary>
		public CropRecordsClientDB.FieldWorkOrderWindowType FieldWorkOrderWindowType
		{
			get
			{
				CropRecordsClientDB.FieldWorkOrderWindowType wtype = new CropRecordsClientDB.FieldWorkOrderWindowType();
				wtype = CropRecordsClientDB.FieldWorkOrderWindowType.Unknown;
				var cp = this.CropPlanting;

				if (this.WindowStart.Year <= 1900 && this.WindowEnd.Year == 9999)
				{
					wtype = CropRecordsClientDB.FieldWorkOrderWindowType.Ready;
				}
				else if (this.WindowStart.Year <= 1900)
				{
					wtype = CropRecordsClientDB.FieldWorkOrderWindowType.BeforeEndDate;
				}
				else if (this.WindowEnd.Year == 9999)
				{
					wtype = CropRecordsClientDB.FieldWorkOrderWindowType.AfterStartDate;
				}
				else
				{
					wtype = CropRecordsClientDB.FieldWorkOrderWindowType.DateRange;
				}

				return wtype;
			}
		}

		/// <summary>
		/// Free text stored in the "fieldworkorderwindow" column; WindowText appends it to the date
		/// label.
		/// </summary>
		private System.String _Window = "";
		public System.String Window
		{
			get { return this._Window; }
			set { this._Window = value; }
		}

		/// <summary>
		/// Builds a display label from the same marker tests as FieldWorkOrderWindowType,
		/// converting real dates to local time first. A range inside one local month prints the
		/// month once, for example "June 3 - 17", and otherwise prints both months. Month names
		/// follow the current culture. A non-empty Window is added after " - ", so Ready with
		/// Window "East" reads "Ready - East".
		/// </summary>
		public System.String WindowText
		{
			get
			{
				System.String ret = "";

				int year = this.CropPlanting.CropYear;

				if ((this._WindowStart.Year <= 1900) && (9999 == this._WindowEnd.Year))
				{
					ret = "Ready";
				}
				else if (this._WindowStart.Year <= 1900) //Before End Date
				{
					ret = "Before " + this._WindowEnd.ToLocalTime().ToString("MMMM d");
				}
				else if (9999 == this._WindowEnd.Year) //After Start Date
				{
					ret = "After " + this._WindowStart.ToLocalTime().ToString("MMMM d");
				}
				else if (this._WindowStart == this._WindowEnd) //Single Day
				{
					ret = this._WindowStart.ToLocalTime().ToString("MMMM d");
				}
				else if (this._WindowStart.ToLocalTime().Month == this._WindowEnd.ToLocalTime().Month) //Same Month
				{
					// "%d" is the day without a leading zero; the % is needed because a lone "d"
					// would be read as the standard short-date format.
					ret = this._WindowStart.ToLocalTime().ToString("MMMM d") + " - " + this._WindowEnd.ToLocalTime().ToString("%d");
				}
				else
				{
					ret = this._WindowStart.ToLocalTime().ToString("MMMM d") + " - " + this._WindowEnd.ToLocalTime().ToString("MMMM d");
				}

				if (this._Window != "")
				{
					if (ret != "")
					{
						ret = ret + " - ";
					}
					ret = ret + this._Window;
				}

				return ret;
			}
		}

		public System.String Notes { get; set; } = "";

		public System.String Description { get; set; } = "";

		public double Acres { get; set; }
		public bool IsFertilizerWorkOrder { get; set; }
		public bool IsSeedWorkOrder { get; set; }
		public bool IsFieldWorkWorkOrder { get; set; }
		public bool IsVariableRateWorkOrder { get; set; }
		public bool IsSprayWorkOrder { get; set; }
		public bool IsHarvestWorkOrder { get; set; }
		public bool IsSoilTestWorkOrder { get; set; }
		public bool IsWeedObservationWorkOrder { get; set; }

		public System.Guid FieldID { get; set; } = System.Guid.Empty;
		public System.Guid FieldRegionID { get; set; } = System.Guid.Empty;


		/// <summary>
		/// Both accessors go through FieldWorkOrderPriority, so even a read creates the cached
		/// priority. Save(Guid) saves an already stored priority again only when Priority,
		/// SortOrder or PriorityDescription differs from the database copy.
		/// </summary>
		public string PriorityString
		{
			get
			{
				return this.FieldWorkOrderPriority.PriorityString;
			}
			set
			{
				var priority = FieldWorkOrderPriority;
				if (priority.PriorityString != value)
				{
					priority.PriorityString = value;
				}
			}
		}
		public bool IsMappingWorkOrder { get; set; }
		public bool IsReportingWorkOrder { get; set; }
		public System.String Season { get; set; } = "";
		public System.String WorkOrderSubType { get; set; } = "";
		public System.Guid CompanyID { get; set; } = System.Guid.Empty;
		public System.Guid WorkOrderSubTypeID1 { get; set; } = System.Guid.Empty;
		public bool IsSwatMapsWorkOrder { get; set; } = false;
		public bool IsGroundTruthWorkOrder { get; set; } = false;

		/// <summary>
		/// FieldWorkOrder
		/// </summary>
		/// <param name="dbinfo"></param>
		public FieldWorkOrder(DBInfo dbinfo)
		{
			// init runs first so TableName and ObjectName are set before anything else uses this
			// object.
			init();
			DBInfo = dbinfo;
		}

		/// <summary>
		/// Load needs DBInfo for its connection string, hence the order here. If no row matches,
		/// the object is cleared and its ID becomes Empty, not the ID that was asked for.
		/// </summary>
		public FieldWorkOrder(DBInfo dbinfo, System.Guid FieldWorkOrderID)
		{
			init();
			DBInfo = dbinfo;
			Load(FieldWorkOrderID);
		}

		/// <summary>
		/// Names the table and object kind for BaseRow's shared logic.
		/// </summary>
		private void init()
		{
			this.TableName = "fieldworkorders";
			this.ObjectName = "fieldworkorder";
		}

		#region save

		/// <summary>
		/// Writes the row with no new revision and an empty source screen; unlike Save(Guid), the
		/// cached priority is not written.
		/// </summary>
		public void Save(CropRecordsClientDB.Revision revision)
		{
			SaveObject(false, System.Guid.Empty);
		}

		/// <summary>
		/// Same as Save(Guid) with an empty source screen, so a revision is added and the priority
		/// is saved as well.
		/// </summary>
		public void Save()
		{
			Save(System.Guid.Empty);
		}

		/// <summary>
		/// The row is saved first so that a new order already has its GUID when the priority is
		/// given its FieldWorkOrderID below.
		/// </summary>
		public void Save(System.Guid sourceScreen)
		{
			SaveObject(true, sourceScreen);
			//now save the field work priority with calls to the other tables.
			if (this._FieldWorkOrderPriority != null)
			{
				// A priority not yet stored is inserted with the order's current ID; a stored one
				// is compared against a fresh copy loaded by its own FieldWorkOrderID.
				if (this._FieldWorkOrderPriority.ExistsInDatabase == false)
				{
					//Make sure we have the correct ID for the work order priority.
					this._FieldWorkOrderPriority.FieldWorkOrderID = this.FieldWorkOrderID;
					this._FieldWorkOrderPriority.Save();
				}
				else
				{
					//Check to see if an update is desired
					FieldWorkOrderPriority dbPriority = new FieldWorkOrderPriority(DBInfo, this._FieldWorkOrderPriority.FieldWorkOrderID);
					if (dbPriority.Priority != this._FieldWorkOrderPriority.Priority ||
						dbPriority.SortOrder != this._FieldWorkOrderPriority.SortOrder ||
						dbPriority.PriorityDescription != this._FieldWorkOrderPriority.PriorityDescription)
					{
						this._FieldWorkOrderPriority.Save();
					}
				}
			}
		}

		/// <summary>
		/// Checks to see if this row matching the object exists in the database.
		/// Calls UpdateSaved, if ExistsInDatabase is true, otherwise calls
		/// InsertNew to save the object to the database.
		/// </summary>
		private void SaveObject(bool AddRevision, System.Guid sourceScreen)
		{
			if (this.FieldWorkOrderID == System.Guid.Empty)
			{
				this.FieldWorkOrderID = System.Guid.NewGuid();
			}

			bool ExistsInDatabase = false;

			// Serializes this query with every other block in the class that locks the same type
			// object.
			lock (typeof(DatabaseLocker))
			{
				string strSQL = "SELECT fieldworkorderid FROM fieldworkorders WHERE fieldworkorderid=@fieldworkorderid";


				using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
				{
					using (SQLiteCommand cmd = new SQLiteCommand(strSQL, conn))
					{
						conn.Open();
						cmd.Parameters.AddWithValue("@fieldworkorderid", this.FieldWorkOrderID);
						using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, this.TimingLogger))
						{
							var dt = new DataTable();
							da.Fill(dt);

							// Any matching row counts, including one marked deleted=1, so a
							// soft-deleted order is updated in place and never inserted a second
							// time.
							if ((dt != null) && (dt.Rows.Count > 0))
							{
								ExistsInDatabase = true;
							}
						}
					}
					conn.Close();
				}
			}

			if (ExistsInDatabase)
				UpdateSaved(AddRevision, sourceScreen);
			else
				InsertNew(AddRevision, sourceScreen);
		}

		#endregion //save

		/// <summary>
		/// Reloads by the current ID; with an Empty ID, Load skips the query, clears the object and
		/// returns false.
		/// </summary>
		public bool Reload()
		{
			return Load(this.FieldWorkOrderID);
		}

		/// <summary>
		/// Loads an object from the "fieldworkorders" table.
		/// If a matching row is found, all the properties are
		/// loaded, and true is returned.  If no matching row is
		/// found, the objects properties are cleared and it
		/// returns false.
		/// </summary>
		/// <param name="FieldWorkOrderIDToLoad">
		/// (System.Guid) FieldWorkOrderID
		/// </param>
		/// <returns>
		/// bool
		/// </returns>
		public bool Load(System.Guid FieldWorkOrderIDToLoad)
		{
			bool load_ok = false;

			// An Empty ID skips the database entirely and goes straight to the clearing step
			// below.
			if (FieldWorkOrderIDToLoad != System.Guid.Empty)
			{
				lock (typeof(DatabaseLocker))
				{
					string strSQL = "SELECT * FROM fieldworkorders WHERE fieldworkorderid=@fieldworkorderid";


					using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
					{
						conn.Open();
						using (SQLiteCommand cmd = new SQLiteCommand(strSQL, conn))
						{
							cmd.Parameters.AddWithValue("@fieldworkorderid", FieldWorkOrderIDToLoad);
							using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, this.TimingLogger))
							{
								var dt = new DataTable();
								da.Fill(dt);

								// Only the first returned row is used.
								if ((dt != null) && (dt.Rows.Count > 0))
								{
									DataRow dr = dt.Rows[0];
									load_ok = LoadFromDataRow(dr);
								}
							}
						}
						conn.Close();
					}
				}
			}

			// Any failed load resets every column-backed field to its default, so the caller
			// cannot tell the requested ID from the object afterwards.
			if (load_ok == false)
			{
				this.Clear();
			}

			return load_ok;
		}

		/// <summary>
		/// The direct casts expect GUID columns to return System.Guid, integer columns long and
		/// acres double; a DBNull or any other stored type throws InvalidCastException. Text
		/// columns go through ToString, so a DBNull becomes "".
		/// </summary>
		public bool LoadFromDataRow(System.Data.DataRow dr1)
		{
			this.FieldWorkOrderID = (System.Guid)dr1["fieldworkorderid"];
			CropPlantingID = (System.Guid)dr1["cropplantingid"];
			FarmContactID = (System.Guid)dr1["farmcontactid"];
			// Ticks are read back with the UTC kind set, matching UpdateSaved and InsertNew, which
			// store _WorkOrderDate.Ticks.
			this._WorkOrderDate = new System.DateTime((long)dr1["workorderdate"], System.DateTimeKind.Utc);
			long n_ApprovedByConsultant = (long)dr1["approvedbyconsultant"];
			this.ApprovedByConsultant = n_ApprovedByConsultant != 0;
			long n_ApprovedByFarmer = (long)dr1["approvedbyfarmer"];
			this.ApprovedByFarmer = n_ApprovedByFarmer != 0;
			long n_Completed = (long)dr1["completed"];
			this.Completed = n_Completed != 0;
			long n_CompletedWithChanges = (long)dr1["completedwithchanges"];
			this._CompletedWithChanges = n_CompletedWithChanges != 0;
			long n_CancelledByConsultant = (long)dr1["cancelledbyconsultant"];
			this.CancelledByConsultant = n_CancelledByConsultant != 0;
			long n_CancelledByFarmer = (long)dr1["cancelledbyfarmer"];
			this.CancelledByFarmer = n_CancelledByFarmer != 0;
			this._WindowStart = new System.DateTime((long)dr1["windowstart"], System.DateTimeKind.Utc);
			this._WindowEnd = new System.DateTime((long)dr1["windowend"], System.DateTimeKind.Utc);
			this._Window = dr1["fieldworkorderwindow"].ToString();
			Notes = dr1["notes"].ToString();
			Description = dr1["description"].ToString();
			long n_Deleted = (long)dr1["deleted"];
			this.Deleted = n_Deleted != 0;
			Acres = (double)dr1["acres"];
			long n_IsFertilizerWorkOrder = (long)dr1["isfertilizerworkorder"];
			this.IsFertilizerWorkOrder = n_IsFertilizerWorkOrder != 0;
			long n_IsSeedWorkOrder = (long)dr1["isseedworkorder"];
			this.IsSeedWorkOrder = n_IsSeedWorkOrder != 0;
			long n_IsFieldWorkWorkOrder = (long)dr1["isfieldworkworkorder"];
			this.IsFieldWorkWorkOrder = n_IsFieldWorkWorkOrder != 0;
			long n_IsVariableRateWorkOrder = (long)dr1["isvariablerateworkorder"];
			this.IsVariableRateWorkOrder = n_IsVariableRateWorkOrder != 0;
			long n_IsSprayWorkOrder = (long)dr1["issprayworkorder"];
			this.IsSprayWorkOrder = n_IsSprayWorkOrder != 0;
			long n_IsHarvestWorkOrder = (long)dr1["isharvestworkorder"];
			this.IsHarvestWorkOrder = n_IsHarvestWorkOrder != 0;
			long n_IsSoilTestWorkOrder = (long)dr1["issoiltestworkorder"];
			this.IsSoilTestWorkOrder = n_IsSoilTestWorkOrder != 0;
			long n_IsWeedObservationWorkOrder = (long)dr1["isweedobservationworkorder"];
			this.IsWeedObservationWorkOrder = n_IsWeedObservationWorkOrder != 0;
			FieldID = (System.Guid)dr1["fieldid"];
			FieldRegionID = (System.Guid)dr1["fieldregionid"];
			long n_IsMappingWorkOrder = (long)dr1["ismappingworkorder"];
			this.IsMappingWorkOrder = n_IsMappingWorkOrder != 0;
			long n_IsReportingWorkOrder = (long)dr1["isreportingworkorder"];
			this.IsReportingWorkOrder = n_IsReportingWorkOrder != 0;
			Season = dr1["season"].ToString();
			WorkOrderSubType = dr1["workordersubtype"].ToString();
			CompanyID = (System.Guid)dr1["companyid"];
			WorkOrderSubTypeID1 = (System.Guid)dr1["workordersubtypeid1"];
			long n_IsSwatMapsWorkOrder = (long)dr1["isswatmapsworkorder"];
			this.IsSwatMapsWorkOrder = n_IsSwatMapsWorkOrder != 0;
			long n_IsGroundTruthWorkOrder = (long)dr1["isgroundtruthworkorder"];
			this.IsGroundTruthWorkOrder = n_IsGroundTruthWorkOrder != 0;

			// Marks the object as stored even when the row was supplied by a caller and not
			// fetched through Load.
			ExistsInDatabase = true;

			return true;
		}

		/// <summary>
		/// When AddRevision is set, the revision is created before the UPDATE. The change event is
		/// raised inside the lock once the command has run.
		/// </summary>
		private void UpdateSaved(bool AddRevision, System.Guid sourceScreen)
		{
			if (AddRevision)
				NewRevision();

			lock (typeof(DatabaseLocker))
			{
				// Every column except the key is overwritten from the current values, so a stale
				// object saved here replaces newer data in all of them.
				string strSQL = "UPDATE fieldworkorders SET cropplantingid=@cropplantingid,farmcontactid=@farmcontactid,workorderdate=@workorderdate,approvedbyconsultant=@approvedbyconsultant,approvedbyfarmer=@approvedbyfarmer,completed=@completed,completedwithchanges=@completedwithchanges,cancelledbyconsultant=@cancelledbyconsultant,cancelledbyfarmer=@cancelledbyfarmer,windowstart=@windowstart,windowend=@windowend,fieldworkorderwindow=@fieldworkorderwindow,notes=@notes,description=@description,acres=@acres,isfertilizerworkorder=@isfertilizerworkorder,isseedworkorder=@isseedworkorder,isfieldworkworkorder=@isfieldworkworkorder,isvariablerateworkorder=@isvariablerateworkorder,issprayworkorder=@issprayworkorder,isharvestworkorder=@isharvestworkorder,issoiltestworkorder=@issoiltestworkorder,isweedobservationworkorder=@isweedobservationworkorder,fieldid=@fieldid,fieldregionid=@fieldregionid,deleted=@deleted,ismappingworkorder=@ismappingworkorder,isreportingworkorder=@isreportingworkorder,season=@season,workordersubtype=@workordersubtype,companyid=@companyid,workordersubtypeid1=@workordersubtypeid1,isswatmapsworkorder=@isswatmapsworkorder,isgroundtruthworkorder=@isgroundtruthworkorder  WHERE fieldworkorderid=@fieldworkorderid;";


				using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
				{
					conn.Open();
					using (SQLiteCommand cmd = new SQLiteCommand(strSQL, conn))
					{
						cmd.Parameters.AddWithValue("@fieldworkorderid", this.FieldWorkOrderID);
						cmd.Parameters.AddWithValue("@cropplantingid", this.CropPlantingID);
						cmd.Parameters.AddWithValue("@farmcontactid", this.FarmContactID);
						cmd.Parameters.AddWithValue("@workorderdate", this._WorkOrderDate.Ticks);
						// Flags are written as 1 or 0 longs, the same form that LoadFromDataRow
						// reads back with "!= 0".
						long n_ApprovedByConsultant = this.ApprovedByConsultant ? 1 : 0;
						cmd.Parameters.AddWithValue("@approvedbyconsultant", n_ApprovedByConsultant);
						long n_ApprovedByFarmer = this.ApprovedByFarmer ? 1 : 0;
						cmd.Parameters.AddWithValue("@approvedbyfarmer", n_ApprovedByFarmer);
						long n_Completed = this.Completed ? 1 : 0;
						cmd.Parameters.AddWithValue("@completed", n_Completed);
						long n_CompletedWithChanges = this._CompletedWithChanges ? 1 : 0;
						cmd.Parameters.AddWithValue("@completedwithchanges", n_CompletedWithChanges);
						long n_CancelledByConsultant = this.CancelledByConsultant ? 1 : 0;
						cmd.Parameters.AddWithValue("@cancelledbyconsultant", n_CancelledByConsultant);
						long n_CancelledByFarmer = this.CancelledByFarmer ? 1 : 0;
						cmd.Parameters.AddWithValue("@cancelledbyfarmer", n_CancelledByFarmer);
						cmd.Parameters.AddWithValue("@windowstart", this._WindowStart.Ticks);
						cmd.Parameters.AddWithValue("@windowend", this._WindowEnd.Ticks);
						cmd.Parameters.AddWithValue("@fieldworkorderwindow", this._Window);
						cmd.Parameters.AddWithValue("@notes", this.Notes);
						cmd.Parameters.AddWithValue("@description", this.Description);
						cmd.Parameters.AddWithValue("@acres", this.Acres);
						long n_IsFertilizerWorkOrder = this.IsFertilizerWorkOrder ? 1 : 0;
						cmd.Parameters.AddWithValue("@isfertilizerworkorder", n_IsFertilizerWorkOrder);
						long n_IsSeedWorkOrder = this.IsSeedWorkOrder ? 1 : 0;
						cmd.Parameters.AddWithValue("@isseedworkorder", n_IsSeedWorkOrder);
						long n_IsFieldWorkWorkOrder = this.IsFieldWorkWorkOrder ? 1 : 0;
						cmd.Parameters.AddWithValue("@isfieldworkworkorder", n_IsFieldWorkWorkOrder);
						long n_IsVariableRateWorkOrder = this.IsVariableRateWorkOrder ? 1 : 0;
						cmd.Parameters.AddWithValue("@isvariablerateworkorder", n_IsVariableRateWorkOrder);
						long n_IsSprayWorkOrder = this.IsSprayWorkOrder ? 1 : 0;
						cmd.Parameters.AddWithValue("@issprayworkorder", n_IsSprayWorkOrder);
						long n_IsHarvestWorkOrder = this.IsHarvestWorkOrder ? 1 : 0;
						cmd.Parameters.AddWithValue("@isharvestworkorder", n_IsHarvestWorkOrder);
						long n_IsSoilTestWorkOrder = this.IsSoilTestWorkOrder ? 1 : 0;
						cmd.Parameters.AddWithValue("@issoiltestworkorder", n_IsSoilTestWorkOrder);
						long n_IsWeedObservationWorkOrder = this.IsWeedObservationWorkOrder ? 1 : 0;
						cmd.Parameters.AddWithValue("@isweedobservationworkorder", n_IsWeedObservationWorkOrder);
						cmd.Parameters.AddWithValue("@fieldid", this.FieldID);
						cmd.Parameters.AddWithValue("@fieldregionid", this.FieldRegionID);
						long n_Deleted = this.Deleted ? 1 : 0;
						cmd.Parameters.AddWithValue("@deleted", n_Deleted);
						long n_IsMappingWorkOrder = this.IsMappingWorkOrder ? 1 : 0;
						cmd.Parameters.AddWithValue("@ismappingworkorder", n_IsMappingWorkOrder);
						long n_IsReportingWorkOrder = this.IsReportingWorkOrder ? 1 : 0;
						cmd.Parameters.AddWithValue("@isreportingworkorder", n_IsReportingWorkOrder);
						cmd.Parameters.AddWithValue("@season", this.Season);
						cmd.Parameters.AddWithValue("@workordersubtype", this.WorkOrderSubType);
						cmd.Parameters.AddWithValue("@companyid", this.CompanyID);
						cmd.Parameters.AddWithValue("@workordersubtypeid1", this.WorkOrderSubTypeID1);
						long n_IsSwatMapsWorkOrder = this.IsSwatMapsWorkOrder ? 1 : 0;
						cmd.Parameters.AddWithValue("@isswatmapsworkorder", n_IsSwatMapsWorkOrder);
						long n_IsGroundTruthWorkOrder = this.IsGroundTruthWorkOrder ? 1 : 0;
						cmd.Parameters.AddWithValue("@isgroundtruthworkorder", n_IsGroundTruthWorkOrder);
						cmd.ExecuteNonQuery();
					}

					conn.Close();
				}
				ExistsInDatabase = true;

				// Notification is optional; with no CREventSource the write still succeeds
				// silently.
				if (this.DBInfo.CREventSource != null)
				{
					this.DBInfo.CREventSource.FieldWorkOrder_Changed(this.FieldWorkOrderID, this.CropPlantingID, this.FieldID, this.FarmContactID, sourceScreen, CREventTypeVerb.Update);
				}
			}
		}

		/// <summary>
		/// Follows the same steps as UpdateSaved but runs an INSERT and reports
		/// CREventTypeVerb.Create.
		/// </summary>
		private void InsertNew(bool AddRevision, System.Guid sourceScreen)
		{
			if (AddRevision)
				NewRevision();

			lock (typeof(DatabaseLocker))
			{
				// The column list and the VALUES list must stay in the same order, and each
				// parameter below must be added under the matching name.
				string strSQL = "INSERT INTO fieldworkorders (fieldworkorderid,cropplantingid,farmcontactid,workorderdate,approvedbyconsultant,approvedbyfarmer,completed,completedwithchanges,cancelledbyconsultant,cancelledbyfarmer,windowstart,windowend,fieldworkorderwindow,notes,description,acres,isfertilizerworkorder,isseedworkorder,isfieldworkworkorder,isvariablerateworkorder,issprayworkorder,isharvestworkorder,issoiltestworkorder,isweedobservationworkorder,fieldid,fieldregionid,deleted,ismappingworkorder,isreportingworkorder,season,workordersubtype,companyid,workordersubtypeid1,isswatmapsworkorder,isgroundtruthworkorder) VALUES (@fieldworkorderid,@cropplantingid,@farmcontactid,@workorderdate,@approvedbyconsultant,@approvedbyfarmer,@completed,@completedwithchanges,@cancelledbyconsultant,@cancelledbyfarmer,@windowstart,@windowend,@fieldworkorderwindow,@notes,@description,@acres,@isfertilizerworkorder,@isseedworkorder,@isfieldworkworkorder,@isvariablerateworkorder,@issprayworkorder,@isharvestworkorder,@issoiltestworkorder,@isweedobservationworkorder,@fieldid,@fieldregionid,@deleted,@ismappingworkorder,@isreportingworkorder,@season,@workordersubtype,@companyid,@workordersubtypeid1,@isswatmapsworkorder,@isgroundtruthworkorder);";


				using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
				{
					conn.Open();
					using (SQLiteCommand cmd = new SQLiteCommand(strSQL, conn))
					{
						cmd.Parameters.AddWithValue("@fieldworkorderid", this.FieldWorkOrderID);
						cmd.Parameters.AddWithValue("@cropplantingid", this.CropPlantingID);
						cmd.Parameters.AddWithValue("@farmcontactid", this.FarmContactID);
						cmd.Parameters.AddWithValue("@workorderdate", this._WorkOrderDate.Ticks);
						long n_ApprovedByConsultant = this.ApprovedByConsultant ? 1 : 0;
						cmd.Parameters.AddWithValue("@approvedbyconsultant", n_ApprovedByConsultant);
						long n_ApprovedByFarmer = this.ApprovedByFarmer ? 1 : 0;
						cmd.Parameters.AddWithValue("@approvedbyfarmer", n_ApprovedByFarmer);
						long n_Completed = this.Completed ? 1 : 0;
						cmd.Parameters.AddWithValue("@completed", n_Completed);
						long n_CompletedWithChanges = this._CompletedWithChanges ? 1 : 0;
						cmd.Parameters.AddWithValue("@completedwithchanges", n_CompletedWithChanges);
						long n_CancelledByConsultant = this.CancelledByConsultant ? 1 : 0;
						cmd.Parameters.AddWithValue("@cancelledbyconsultant", n_CancelledByConsultant);
						long n_CancelledByFarmer = this.CancelledByFarmer ? 1 : 0;
						cmd.Parameters.AddWithValue("@cancelledbyfarmer", n_CancelledByFarmer);
						cmd.Parameters.AddWithValue("@windowstart", this._WindowStart.Ticks);
						cmd.Parameters.AddWithValue("@windowend", this._WindowEnd.Ticks);
						cmd.Parameters.AddWithValue("@fieldworkorderwindow", this._Window);
						cmd.Parameters.AddWithValue("@notes", this.Notes);
						cmd.Parameters.AddWithValue("@description", this.Description);
						cmd.Parameters.AddWithValue("@acres", this.Acres);
						long n_IsFertilizerWorkOrder = this.IsFertilizerWorkOrder ? 1 : 0;
						cmd.Parameters.AddWithValue("@isfertilizerworkorder", n_IsFertilizerWorkOrder);
						long n_IsSeedWorkOrder = this.IsSeedWorkOrder ? 1 : 0;
						cmd.Parameters.AddWithValue("@isseedworkorder", n_IsSeedWorkOrder);
						long n_IsFieldWorkWorkOrder = this.IsFieldWorkWorkOrder ? 1 : 0;
						cmd.Parameters.AddWithValue("@isfieldworkworkorder", n_IsFieldWorkWorkOrder);
						long n_IsVariableRateWorkOrder = this.IsVariableRateWorkOrder ? 1 : 0;
						cmd.Parameters.AddWithValue("@isvariablerateworkorder", n_IsVariableRateWorkOrder);
						long n_IsSprayWorkOrder = this.IsSprayWorkOrder ? 1 : 0;
						cmd.Parameters.AddWithValue("@issprayworkorder", n_IsSprayWorkOrder);
						long n_IsHarvestWorkOrder = this.IsHarvestWorkOrder ? 1 : 0;
						cmd.Parameters.AddWithValue("@isharvestworkorder", n_IsHarvestWorkOrder);
						long n_IsSoilTestWorkOrder = this.IsSoilTestWorkOrder ? 1 : 0;
						cmd.Parameters.AddWithValue("@issoiltestworkorder", n_IsSoilTestWorkOrder);
						long n_IsWeedObservationWorkOrder = this.IsWeedObservationWorkOrder ? 1 : 0;
						cmd.Parameters.AddWithValue("@isweedobservationworkorder", n_IsWeedObservationWorkOrder);
						cmd.Parameters.AddWithValue("@fieldid", this.FieldID);
						cmd.Parameters.AddWithValue("@fieldregionid", this.FieldRegionID);
						long n_Deleted = this.Deleted ? 1 : 0;
						cmd.Parameters.AddWithValue("@deleted", n_Deleted);
						long n_IsMappingWorkOrder = this.IsMappingWorkOrder ? 1 : 0;
						cmd.Parameters.AddWithValue("@ismappingworkorder", n_IsMappingWorkOrder);
						long n_IsReportingWorkOrder = this.IsReportingWorkOrder ? 1 : 0;
						cmd.Parameters.AddWithValue("@isreportingworkorder", n_IsReportingWorkOrder);
						cmd.Parameters.AddWithValue("@season", this.Season);
						cmd.Parameters.AddWithValue("@workordersubtype", this.WorkOrderSubType);
						cmd.Parameters.AddWithValue("@companyid", this.CompanyID);
						cmd.Parameters.AddWithValue("@workordersubtypeid1", this.WorkOrderSubTypeID1);
						long n_IsSwatMapsWorkOrder = this.IsSwatMapsWorkOrder ? 1 : 0;
						cmd.Parameters.AddWithValue("@isswatmapsworkorder", n_IsSwatMapsWorkOrder);
						long n_IsGroundTruthWorkOrder = this.IsGroundTruthWorkOrder ? 1 : 0;
						cmd.Parameters.AddWithValue("@isgroundtruthworkorder", n_IsGroundTruthWorkOrder);
						cmd.ExecuteNonQuery();
					}

					conn.Close();
				}

				ExistsInDatabase = true;

				if (this.DBInfo.CREventSource != null)
				{
					this.DBInfo.CREventSource.FieldWorkOrder_Changed(this.FieldWorkOrderID, this.CropPlantingID, this.FieldID, this.FarmContactID, sourceScreen, CREventTypeVerb.Create);
				}
			}
		}

		/// <summary>
		/// Puts every column-backed field back to the defaults set by the initializers, including a
		/// fresh UtcNow work order date and both window markers, and marks the object as not
		/// stored.
		/// </summary>
		private void Clear()
		{
			FieldWorkOrderID = System.Guid.Empty;
			CropPlantingID = System.Guid.Empty;
			FarmContactID = System.Guid.Empty;
			this._WorkOrderDate = System.DateTime.UtcNow;
			ApprovedByConsultant = false;
			ApprovedByFarmer = false;
			Completed = false;
			this._CompletedWithChanges = false;
			CancelledByConsultant = false;
			CancelledByFarmer = false;
			this._WindowStart = new System.DateTime(System.DateTime.MinValue.Ticks, System.DateTimeKind.Utc);
			this._WindowEnd = new System.DateTime(System.DateTime.MaxValue.Ticks, System.DateTimeKind.Utc);
			this._Window = "";
			Notes = "";
			Description = "";
			Deleted = false;
			Acres = 0.0;
			IsFertilizerWorkOrder = false;
			IsSeedWorkOrder = false;
			IsFieldWorkWorkOrder = false;
			IsVariableRateWorkOrder = false;
			IsSprayWorkOrder = false;
			IsHarvestWorkOrder = false;
			IsSoilTestWorkOrder = false;
			IsWeedObservationWorkOrder = false;
			FieldID = System.Guid.Empty;
			FieldRegionID = System.Guid.Empty;
			ExistsInDatabase = false;
			IsMappingWorkOrder = false;
			IsReportingWorkOrder = false;
			Season = "";
			WorkOrderSubType = "";
			CompanyID = System.Guid.Empty;
			WorkOrderSubTypeID1 = System.Guid.Empty;
			IsSwatMapsWorkOrder = false;
			IsGroundTruthWorkOrder = false;
		}

		#region delete

		/// <summary>
		/// Delete with a revision and an empty source screen.
		/// </summary>
		public void Delete()
		{
			Delete(true, System.Guid.Empty);
		}

		public void Delete(System.Guid sourceScreen)
		{
			Delete(true, sourceScreen);
		}

		/// <summary>
		/// Soft delete: the row stays in the table with deleted=1, so Load can still find it and
		/// SaveObject will still treat it as existing.
		/// </summary>
		public void Delete(bool AddRevision, System.Guid SourceScreen)
		{
			if (AddRevision)
			{
				base.NewDeletedRevision();
			}

			
			// The IDs are copied here because Clear, called inside the lock, empties them before
			// the Destroy event needs them.
			System.Guid deleteFieldWorkOrderID = this.FieldWorkOrderID;
			System.Guid deleteCropPlantingID = this.CropPlantingID;
			System.Guid deleteFieldID = this.FieldID;
			System.Guid deleteFarmContactID = this.FarmContactID;

			lock (typeof(DatabaseLocker))
			{
				string strSQL = "Update fieldworkorders set deleted=1 WHERE fieldworkorderid=@fieldworkorderid";
				using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
				{
					using (SQLiteCommand cmd = new SQLiteCommand(strSQL, conn))
					{
						conn.Open();
						cmd.Parameters.AddWithValue("@fieldworkorderid", this.FieldWorkOrderID);
						cmd.ExecuteNonQuery();

						Clear();
					}
					conn.Close();
				}
			}
			// Set after Clear, which would otherwise leave Deleted false; the object ends up with
			// Empty IDs and Deleted true.
			this.Deleted = true;

			// Unlike insert and update, the Destroy event is raised after the lock has been
			// released.
			if (this.DBInfo.CREventSource != null)
			{
				this.DBInfo.CREventSource.FieldWorkOrder_Changed(deleteFieldWorkOrderID, deleteCropPlantingID, deleteFieldID, deleteFarmContactID, SourceScreen, CREventTypeVerb.Destroy);
			}
		}

		#endregion //delete

		/// <summary>
		/// Delegates to FieldWorkOrder_Manager, which does the work for this order.
		/// </summary>
		public System.Collections.Generic.List<System.String> IGetChangesList()
		{
			return CropRecordsClientDB.FieldWorkOrder_Manager.GetChangesList(this);
		}

		/// <summary>
		/// The methods that follow get typed lists from FieldWorkOrder_Manager and cast each
		/// element to the interface type into a new list; an element that cannot be cast throws
		/// InvalidCastException.
		/// </summary>
		public System.Collections.Generic.List<CropRecordsPCL.Models.IFieldOperation> IFieldOperations()
		{
			return CropRecordsClientDB.FieldWorkOrder_Manager.FieldOperations(this).Cast<CropRecordsPCL.Models.IFieldOperation>().ToList();
		}

		public System.Collections.Generic.List<CropRecordsPCL.Models.IFieldWorkOrderProduct> IFieldWorkOrderProducts()
		{
			return CropRecordsClientDB.FieldWorkOrder_Manager.FieldWorkOrderProducts(this).Cast<CropRecordsPCL.Models.IFieldWorkOrderProduct>().ToList();
		}

		public System.Collections.Generic.List<CropRecordsPCL.Models.IFieldWorkOrderFertilizer> IFieldWorkOrderFertilizers()
		{
			return CropRecordsClientDB.FieldWorkOrder_Manager.FieldWorkOrderFertilizers(this).Cast<CropRecordsPCL.Models.IFieldWorkOrderFertilizer>().ToList();
		}

		public System.Collections.Generic.List<CropRecordsPCL.Models.IFieldWorkOrderFieldWork> IFieldWorkOrderFieldWork()
		{
			return CropRecordsClientDB.FieldWorkOrder_Manager.FieldWorkOrderFieldWork(this).Cast<CropRecordsPCL.Models.IFieldWorkOrderFieldWork>().ToList();
		}

		/// <summary>
		/// Elements come from the manager's soil test query but are cast to
		/// IFieldWorkOrderFieldWork.
		/// </summary>
		public System.Collections.Generic.List<CropRecordsPCL.Models.IFieldWorkOrderFieldWork> IFieldWorkOrderSoillTests()
		{
			return CropRecordsClientDB.FieldWorkOrder_Manager.FieldWorkOrderSoilTests(this).Cast<CropRecordsPCL.Models.IFieldWorkOrderFieldWork>().ToList();
		}

		public System.Collections.Generic.List<CropRecordsPCL.Models.IWeedObservation> IWeedObservations()
		{
			return CropRecordsClientDB.FieldWorkOrder_Manager.WeedObservations(this).Cast<CropRecordsPCL.Models.IWeedObservation>().ToList();
		}

		/// <summary>
		/// Every action method from here on passes this order and its arguments to
		/// FieldWorkOrder_Manager and returns that method's result unchanged.
		/// </summary>
		public CropRecordsPCL.Models.IFieldOperation CompletedWorkOrderAsRecommended(System.Guid farmContactId, System.Guid sourceScreen)
		{
			return CropRecordsClientDB.FieldWorkOrder_Manager.CompletedWorkOrderAsRecommended(this, farmContactId, sourceScreen);
		}

		public CropRecordsPCL.Models.IFieldOperation AddFieldOperation_SwatMaps(System.Guid farmContactId, System.Guid sourceScreen, System.String operation)
		{
			return CropRecordsClientDB.FieldWorkOrder_Manager.AddFieldOperation_SwatMaps(this, farmContactId, sourceScreen, operation);
		}

		public CropRecordsPCL.Models.IFieldWorkOrderRole AddWorkOrderRole(System.Guid contactId, System.String roleName)
		{
			return CropRecordsClientDB.FieldWorkOrder_Manager.AddWorkOrderRole(this, contactId, roleName);
		}

		public CropRecordsPCL.Models.IFieldOperation AddFieldOperation_GroundTruthing(System.Guid farmContactID, System.Guid sourceScreen, System.String operation)
		{
			return CropRecordsClientDB.FieldWorkOrder_Manager.AddFieldOperation_GroundTruthing(this, farmContactID, sourceScreen, operation);
		}
		public CropRecordsPCL.Models.IFieldOperation AddFieldOperation_Reporting(System.Guid farmContactID, System.Guid sourceScreen, System.String fieldOperationSubType)
		{
			return CropRecordsClientDB.FieldWorkOrder_Manager.AddFieldOperation_Reporting(this, farmContactID, sourceScreen, fieldOperationSubType);
		}

		public CropRecordsPCL.Models.IFieldOperation AddFieldOperation_SoilSampling(System.Guid FarmContactID, System.Guid sourceScreen, System.String fieldOperationSubType)
		{
			return FieldWorkOrder_Manager.AddFieldOperation_SoilSampling(this, FarmContactID, sourceScreen, fieldOperationSubType);
		}

		/// <summary>
		/// Explicit interface member, reachable only through an IFieldWorkOrder reference; it
		/// returns the manager's list as it is, without casting.
		/// </summary>
		System.Collections.Generic.List<IFieldWorkOrderSoilTest> IFieldWorkOrder.IFieldWorkOrderSoilTests()
		{
			return FieldWorkOrder_Manager.FieldWorkOrderSoilTests(this);
		}

		/// <summary>
		/// Explicit interface member; the cancelling is done entirely by
		/// FieldWorkOrder_Manager.CancelCompleted.
		/// </summary>
		void IFieldWorkOrder.CancelCompleted(System.Guid sourceScreen)
		{
			FieldWorkOrder_Manager.CancelCompleted(this, sourceScreen);
		}
	}
}
