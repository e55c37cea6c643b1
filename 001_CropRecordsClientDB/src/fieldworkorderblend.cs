/*
 * Maps one row of the fieldworkorderblends SQLite table to an object that links a work order to a
 * blend, with a rate, a quantity, their units and a sort order. Constructing with an id calls
 * Load, which fills the fields from the row or resets them through ClearObject when no row
 * matches. Save checks whether the row exists and then goes to UpdateSaved or InsertNew, while
 * Delete only sets the deleted flag on the row. Every database step opens its own connection while
 * holding the lock on typeof(DatabaseLocker). Each write raises FieldWorkOrderBlend_Changed when
 * DBInfo.CREventSource is set.
 */
using System;
using System.Data;
using System.Data.SQLite;

using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;


namespace CropRecordsClientDB
{	
	//database saved object
	public class FieldWorkOrderBlend : BaseRow, IFieldWorkOrderBlend
	{
		//basic properties
		Guid _FieldWorkOrderBlendID;
		Guid _FieldWorkOrderID;
		Guid _BlendID;
		double _Rate;
		string _RateUnit;
		double _TotalQuantityOfProduct;
		string _TotalQuantityUnit;
		Int64 _SortOrder;

		/// <summary>
		/// Reports the row id to BaseRow; it stays Guid.Empty until it is set, loaded, or assigned
		/// by a save.
		/// </summary>
		public override Guid RowID()
		{
			return _FieldWorkOrderBlendID;
		}

		//accessors
		public Guid FieldWorkOrderBlendID
		{
			get { return _FieldWorkOrderBlendID; }
			set
			{
				_FieldWorkOrderBlendID = value;
			}
		}
		
		public Guid FieldWorkOrderID
		{
			get { return _FieldWorkOrderID; }
			set
			{
				_FieldWorkOrderID = value;
			}
		}
		
		public Guid BlendID
		{
			get { return _BlendID; }
			set
			{
				_BlendID = value;
			}
		}
		
		/// <summary>
		/// Builds a new Blend from DBInfo and the stored id on every read, so nothing is cached
		/// here; assigning null is ignored and keeps the current BlendID.
		/// </summary>
		public Blend Blend
		{
			get
			{
				return new Blend(DBInfo, _BlendID);
			}
			set
			{
				if (value != null)
				{
					_BlendID = value.BlendID;
				}
			}
		}
		
		public double Rate
		{
			get { return _Rate; }
			set
			{
				_Rate = value;
			}
		}
		
		public string RateUnit
		{
			get { return _RateUnit; }
			set
			{
				_RateUnit = value;
			}
		}
		
		public double TotalQuantityOfProduct
		{
			get { return _TotalQuantityOfProduct; }
			set
			{
				_TotalQuantityOfProduct = value;
			}
		}
		
		public string TotalQuantityUnit
		{
			get { return _TotalQuantityUnit; }
			set
			{
				_TotalQuantityUnit = value;
			}
		}
		
		public Int64 SortOrder
		{
			get { return _SortOrder; }
			set
			{
				_SortOrder = value;
			}
		}

		

	
		//Constructors
		public FieldWorkOrderBlend(DBInfo dbinfo)
		{
			_FieldWorkOrderBlendID = Guid.Empty;
			_FieldWorkOrderID = Guid.Empty;
			_BlendID = Guid.Empty;
			_RateUnit = "";
			_TotalQuantityUnit = "";
			// Defaults the sort key to the current UTC time in ticks, so a row made later sorts
			// after an earlier one unless a caller sets SortOrder.
			_SortOrder = DateTime.Now.ToUniversalTime().Ticks;
			init();
			this.DBInfo = dbinfo;
		}
		
		public FieldWorkOrderBlend(DBInfo dbinfo, Guid FieldWorkOrderBlendID)
		{
			_FieldWorkOrderBlendID = Guid.Empty;
			_FieldWorkOrderID = Guid.Empty;
			_BlendID = Guid.Empty;
			_RateUnit = "";
			_TotalQuantityUnit = "";
			_SortOrder = DateTime.Now.ToUniversalTime().Ticks;
			init();
			this.DBInfo = dbinfo;
			// Load runs after DBInfo is set because it opens a connection from
			// DBInfo.ConnectionString; if no row has this id, the object ends up cleared with an
			// empty id rather than the id passed in.
			Load(FieldWorkOrderBlendID);
		}
		private void init()
		{
			TableName = "fieldworkorderblends";
			ObjectName = "fieldworkorderblend";
		}
		
		
		
		
		

		//transaction functions
		///<summary>
		///Checks database and either inserts or updates as necessary
		///</summary>
		public void Save(Revision revision)
		{
			//call SaveObject
			SaveObject(false);
		}
		/// <summary>
		/// Passes true, so UpdateSaved or InsertNew call NewRevision before writing; the overload
		/// taking a Revision passes false and writes without calling NewRevision.
		/// </summary>
		public void Save()
		{
			//call SaveObject
			SaveObject(true);
		}
		
		/// <summary>
		/// Decides between UPDATE and INSERT by querying for the current id, so one Save call
		/// serves both new and loaded objects.
		/// </summary>
		private void SaveObject(bool AddRevision)
		{
			//generate a new id if none is set
			if (_FieldWorkOrderBlendID == Guid.Empty)
			{
				// A fresh id is assigned before the lookup, so a new object finds no row and goes
				// to InsertNew.
				_FieldWorkOrderBlendID = Guid.NewGuid();
			}

			//see if we need to do an insert or an update
			string CommandText = "SELECT fieldworkorderblendid FROM fieldworkorderblends WHERE fieldworkorderblendid=@fieldworkorderblendid";

			bool RowExists = false;
			// Locking on the DatabaseLocker type serialises this block with every other block that
			// locks on the same type.
			lock (typeof(DatabaseLocker))
			{
				using (SQLiteConnection sqlcon = new SQLiteConnection(DBInfo.ConnectionString))
				{
					using (SQLiteCommand cmd = new SQLiteCommand(CommandText, sqlcon))
					{
						sqlcon.Open();
						cmd.Parameters.AddWithValue("@fieldworkorderblendid", _FieldWorkOrderBlendID);
						using (var sqladapter = new SRSQLiteDataAdapter(cmd, TimingLogger))
						{
							var dataTable = new DataTable();
							sqladapter.Fill(dataTable);
							if (dataTable != null && dataTable.Rows.Count > 0)
							{
								RowExists = true;
							}
						}
					}
					sqlcon.Close();
				}
			}
			if (RowExists)
			{
				UpdateSaved(AddRevision);
			}
			else
			{
				InsertNew(AddRevision);
			}
		}
		
		public bool Reload()
		{
			//Load specified FieldWorkOrderBlend, clear if none specified
			return Load(_FieldWorkOrderBlendID);
		}
		
		/// <summary>
		/// Returns true only when a row with the given id is found; an empty id or a missing row
		/// clears the object and returns false.
		/// </summary>
		public bool Load(Guid FieldWorkOrderBlendIDToLoad)
		{
			//Load specified FieldWorkOrderBlend, clear if none specified
			bool RetVal = false;

			if (FieldWorkOrderBlendIDToLoad != Guid.Empty)
			{
				lock (typeof(DatabaseLocker))
				{
					string CommandText = "SELECT * FROM fieldworkorderblends WHERE fieldworkorderblendid=@fieldworkorderblendid";
					using (SQLiteConnection sqlcon = new SQLiteConnection(DBInfo.ConnectionString))
					{
						sqlcon.Open();
						using (SQLiteCommand sqlcom = new SQLiteCommand(CommandText, sqlcon))
						{
							//add parameters and values
							sqlcom.Parameters.AddWithValue("@fieldworkorderblendid", FieldWorkOrderBlendIDToLoad);
							using (var sqladapter = new SRSQLiteDataAdapter(sqlcom, TimingLogger))
							{
								var dataTable = new DataTable();
								sqladapter.Fill(dataTable);
								if (dataTable != null && dataTable.Rows.Count > 0)
								{
									DataRow dr = dataTable.Rows[0];

									_FieldWorkOrderBlendID = FieldWorkOrderBlendIDToLoad;
									// The casts expect the column values as Guid, double and
									// Int64; a value stored as another type throws
									// InvalidCastException here.
									_FieldWorkOrderID = (Guid)dr["fieldworkorderid"];
									_BlendID = (Guid)dr["blendid"];
									_Rate = (double)dr["rate"];
									_RateUnit = dr["rateunit"].ToString();
									_TotalQuantityOfProduct = (double)dr["totalquantityofproduct"];
									_TotalQuantityUnit = dr["totalquantityunit"].ToString();
									_SortOrder = (Int64)dr["sortorder"];
									// The deleted column holds an integer: 0 means live, and any
									// other value marks the row deleted.
									Int64 TempDeleted = (Int64)dr["deleted"];
									if (TempDeleted == 0)
									{
										Deleted = false;
									}
									else
									{
										Deleted = true;
									}
									ExistsInDatabase = true;
									RetVal = true;
								}
							}
						}
						sqlcon.Close();
					}
				}
			}

			if (RetVal == false)
			{
				ClearObject();

			}
			return RetVal;
		}

		/// <summary>
		/// Writes all fields over the row with the current id, then raises an Update change event;
		/// NewRevision runs first when a revision is requested.
		/// </summary>
		private void UpdateSaved(bool AddRevision)
		{
			if (AddRevision == true)
			{
				NewRevision();
			}

			string CommandText = "" +
				"UPDATE fieldworkorderblends SET fieldworkorderid=@fieldworkorderid,blendid=@blendid,rate=@rate,rateunit=@rateunit,totalquantityofproduct=@totalquantityofproduct,totalquantityunit=@totalquantityunit,sortorder=@sortorder,deleted=@deleted " +
				" WHERE fieldworkorderblendid=@fieldworkorderblendid;";
			lock (typeof(DatabaseLocker))
			{
				using (SQLiteConnection sqlcon = new SQLiteConnection(DBInfo.ConnectionString))
				{
					sqlcon.Open();
					using (SQLiteCommand sqlcom = new SQLiteCommand(CommandText, sqlcon))
					{
						//add parameters and values
						sqlcom.Parameters.AddWithValue("@fieldworkorderid", _FieldWorkOrderID);
						sqlcom.Parameters.AddWithValue("@blendid", _BlendID);
						sqlcom.Parameters.AddWithValue("@rate", _Rate);
						sqlcom.Parameters.AddWithValue("@rateunit", _RateUnit);
						sqlcom.Parameters.AddWithValue("@totalquantityofproduct", _TotalQuantityOfProduct);
						sqlcom.Parameters.AddWithValue("@totalquantityunit", _TotalQuantityUnit);
						sqlcom.Parameters.AddWithValue("@sortorder", _SortOrder);
						Int64 TempDeleted;
						if (Deleted)
						{
							TempDeleted = 1;
						}
						else
						{
							TempDeleted = 0;
						}
						sqlcom.Parameters.AddWithValue("@deleted", TempDeleted);
						sqlcom.Parameters.AddWithValue("@fieldworkorderblendid", _FieldWorkOrderBlendID);
						sqlcom.ExecuteNonQuery();
					}
					sqlcon.Close();
				}
				// Reached only after the statement ran, so an exception from ExecuteNonQuery
				// leaves ExistsInDatabase unchanged and raises no event.
				ExistsInDatabase = true;
				if (DBInfo.CREventSource != null)
				{
					DBInfo.CREventSource.FieldWorkOrderBlend_Changed(_FieldWorkOrderID, _BlendID, _FieldWorkOrderBlendID, CREventTypeVerb.Update);
				}
			}
		}

		/// <summary>
		/// Follows the same parameters and flow as UpdateSaved, but inserts a new row and reports
		/// the change as Create.
		/// </summary>
		private void InsertNew(bool AddRevision)
		{
			if (AddRevision == true)
			{
				NewRevision();
			}

			string CommandText = "" +
				"INSERT INTO fieldworkorderblends (fieldworkorderblendid,fieldworkorderid,blendid,rate,rateunit,totalquantityofproduct,totalquantityunit,sortorder,deleted) " +
				" VALUES (@fieldworkorderblendid,@fieldworkorderid,@blendid,@rate,@rateunit,@totalquantityofproduct,@totalquantityunit,@sortorder,@deleted);";
			lock (typeof(DatabaseLocker))
			{
				using (SQLiteConnection sqlcon = new SQLiteConnection(DBInfo.ConnectionString))
				{
					sqlcon.Open();

					using (SQLiteCommand sqlcom = new SQLiteCommand(CommandText, sqlcon))
					{

						//add parameters and values
						sqlcom.Parameters.AddWithValue("@fieldworkorderid", _FieldWorkOrderID);
						sqlcom.Parameters.AddWithValue("@blendid", _BlendID);
						sqlcom.Parameters.AddWithValue("@rate", _Rate);
						sqlcom.Parameters.AddWithValue("@rateunit", _RateUnit);
						sqlcom.Parameters.AddWithValue("@totalquantityofproduct", _TotalQuantityOfProduct);
						sqlcom.Parameters.AddWithValue("@totalquantityunit", _TotalQuantityUnit);
						sqlcom.Parameters.AddWithValue("@sortorder", _SortOrder);
						Int64 TempDeleted;
						if (Deleted)
						{
							TempDeleted = 1;
						}
						else
						{
							TempDeleted = 0;
						}
						sqlcom.Parameters.AddWithValue("@deleted", TempDeleted);
						sqlcom.Parameters.AddWithValue("@fieldworkorderblendid", _FieldWorkOrderBlendID);
						sqlcom.ExecuteNonQuery();

					}
					sqlcon.Close();
				}
				ExistsInDatabase = true;
				if (DBInfo.CREventSource != null)
				{
					DBInfo.CREventSource.FieldWorkOrderBlend_Changed(_FieldWorkOrderID, _BlendID, _FieldWorkOrderBlendID, CREventTypeVerb.Create);
				}
			}
		}
		
		/// <summary>
		/// Resets every field of this class to the values a fresh object gets, including a new
		/// tick-based SortOrder, and marks the object as not stored.
		/// </summary>
		private void ClearObject()
		{
			//clear member data

			//basic properties
			_FieldWorkOrderBlendID = Guid.Empty;
			_FieldWorkOrderID = Guid.Empty;
			_BlendID = Guid.Empty;
			_Rate = 0;
			_RateUnit = "";
			_TotalQuantityOfProduct = 0;
			_TotalQuantityUnit = "";
			_SortOrder = DateTime.Now.ToUniversalTime().Ticks;
			Deleted = false;

			//tracking
			ExistsInDatabase = false;
		}
		public void Delete()
		{
			Delete(true);
		}
		/// <summary>
		/// Soft-deletes: the row stays in the table with deleted set to 1, which Load later reports
		/// through Deleted.
		/// </summary>
		public void Delete(bool AddRevision)
		{
			if (AddRevision == true)
			{
				NewDeletedRevision();
			}

			// The ids are copied first because ClearObject below empties them, and the Destroy
			// event still needs the values the row had.
			var tempFieldWorkOrderID = _FieldWorkOrderID;
			var tempBlendID = _BlendID;
			var tempFieldWorkOrderBlendID = _FieldWorkOrderBlendID;

			lock (typeof(DatabaseLocker))
			{

				string CommandText = "Update fieldworkorderblends set deleted=1 WHERE fieldworkorderblendid=@fieldworkorderblendid";
				using (SQLiteConnection sqlcon = new SQLiteConnection(DBInfo.ConnectionString))
				{
					using (SQLiteCommand sqlcom = new SQLiteCommand(CommandText, sqlcon))
					{
						sqlcon.Open();

						sqlcom.Parameters.AddWithValue("@fieldworkorderblendid", _FieldWorkOrderBlendID);
						sqlcom.ExecuteNonQuery();
						// After clearing, the object holds no id, so a later Save would assign a
						// new one and insert a new row.
						ClearObject();
					}
					sqlcon.Close();
				}
			}
			// Set after ClearObject, which resets Deleted to false, so the cleared object still
			// reports itself deleted.
			Deleted = true;
			if (DBInfo.CREventSource != null)
			{
				DBInfo.CREventSource.FieldWorkOrderBlend_Changed(tempFieldWorkOrderID, tempBlendID, tempFieldWorkOrderBlendID, CREventTypeVerb.Destroy);
			}
		}
	}
}
