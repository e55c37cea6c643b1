/*
 * Maps one row of the fieldworkorderfertilizers table, which links a field work order to a
 * fertilizer with an application rate, a total product quantity, their unit strings and a sort
 * key. Load reads a row by ID into the private fields. Save first queries for the ID and then
 * chooses UPDATE or INSERT. Delete only sets the deleted flag in the table and then clears the
 * object. Each database step opens its own SQLite connection inside a lock on
 * typeof(DatabaseLocker), and each write reports the change through DBInfo.CREventSource when that
 * is set.
 */
using System;
using System.Data;
using System.Data.SQLite;
using CropRecordsPCL;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public class FieldWorkOrderFertilizer : BaseRow, IFieldWorkOrderFertilizer
    {

		private Guid _FieldWorkOrderFertilizerID;
		private Guid _FieldWorkOrderID;
		private Guid _FertilizerID;
		private double _Rate;
		private string _RateUnit;
		private double _TotalQuantityOfProduct;
		private string _TotalQuantityUnit;
		/// <summary>
		/// Defaults to the current UTC time in ticks, so a row created later gets a larger value
		/// and sorts after earlier ones.
		/// </summary>
		private Int64 _SortOrder;


        public override Guid RowID()
        {
            return _FieldWorkOrderFertilizerID;
        }

		public Guid FieldWorkOrderFertilizerID
		{
			get { return _FieldWorkOrderFertilizerID; }
			set { _FieldWorkOrderFertilizerID = value; }
		}
		public Guid FieldWorkOrderID
		{
			get { return _FieldWorkOrderID; }
			set { _FieldWorkOrderID = value; }
		}
		public Guid FertilizerID
		{
			get { return _FertilizerID; }
			set { _FertilizerID = value; }

		}

		/// <summary>
		/// Each read builds a new Fertilizer from DBInfo and the stored ID, so callers get a fresh
		/// object every time. Setting null leaves FertilizerID unchanged.
		/// </summary>
		public Fertilizer Fertilizer
		{
			get
			{
				return new Fertilizer(DBInfo, _FertilizerID);
			}

			set
			{
				if (value != null)
				{
					_FertilizerID = value.FertilizerID;
				}
			}
		}

		public double Rate
		{
			get { return _Rate; }
			set { _Rate = value; }
		}
		public string RateUnit
		{
			get { return _RateUnit; }
			set { _RateUnit = value; }
		}
		public double TotalQuantityOfProduct
		{
			get { return _TotalQuantityOfProduct; }
			set { _TotalQuantityOfProduct = value; }
		}
		public string TotalQuantityUnit
		{
			get { return _TotalQuantityUnit; }
			set { _TotalQuantityUnit = value; }
		}
		public Int64 SortOrder
		{
			get { return _SortOrder; }
			set { _SortOrder = value; }
		}

		/// <summary>
		/// Creates an unsaved row with empty IDs and empty unit strings; SaveObject assigns a real
		/// ID on the first save.
		/// </summary>
		public FieldWorkOrderFertilizer(DBInfo dbinfo)
		{
			_FieldWorkOrderFertilizerID = Guid.Empty;
			_FieldWorkOrderID = Guid.Empty;
			_FertilizerID = Guid.Empty;
			_RateUnit = "";
			_TotalQuantityUnit = "";
			DateTime d = System.DateTime.Now;
			d = d.ToUniversalTime();
			_SortOrder = d.Ticks;
			init();
			DBInfo = dbinfo;
		}
		/// <summary>
		/// DBInfo is assigned before Load because Load opens its connection from
		/// DBInfo.ConnectionString. If no row matches, Load clears the fields, so
		/// FieldWorkOrderFertilizerID ends up Guid.Empty rather than the requested ID.
		/// </summary>
		public FieldWorkOrderFertilizer(DBInfo dbinfo, Guid FieldWorkOrderFertilizerID)
		{
			_FieldWorkOrderFertilizerID = Guid.Empty;
			_FieldWorkOrderID = Guid.Empty;
			_FertilizerID = Guid.Empty;
			_RateUnit = "";
			_TotalQuantityUnit = "";
			DateTime d = System.DateTime.Now;
			d = d.ToUniversalTime();
			_SortOrder = d.Ticks;
			init();

			DBInfo = dbinfo;
			Load(FieldWorkOrderFertilizerID);
		}

		private void init()
		{
			TableName = "fieldworkorderfertilizers";
			ObjectName = "fieldworkorderfertilizer";

		}
		/// <summary>
		/// Writes the row without calling NewRevision, unlike the parameterless Save.
		/// </summary>
		public void Save(Revision revision)
		{
			SaveObject(false);
		}


		public void Save()
		{
			SaveObject(true);
		}

		/// <summary>
		/// A new object with an empty ID gets a fresh Guid here, so the existence check normally
		/// finds nothing and the first save inserts. The lock is released after the query, and
		/// UpdateSaved or InsertNew takes it again.
		/// </summary>
		private void SaveObject(bool AddRevision)
		{

			if (_FieldWorkOrderFertilizerID == Guid.Empty)
			{
				_FieldWorkOrderFertilizerID = Guid.NewGuid();
			}
			bool recordExists = false;
			lock (typeof(DatabaseLocker))
			{
				string sql
					= "SELECT fieldworkorderfertilizerid FROM fieldworkorderfertilizers WHERE fieldworkorderfertilizerid=@fieldworkorderfertilizerid";
				using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
				{
					using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
					{
						conn.Open();
						cmd.Parameters.AddWithValue("@fieldworkorderfertilizerid", _FieldWorkOrderFertilizerID);

						using (SRSQLiteDataAdapter dt = new SRSQLiteDataAdapter(cmd, TimingLogger))
						{
							DataTable tble = new DataTable();
							dt.Fill(tble);
							if (tble != null && tble.Rows.Count > 0)
							{
								recordExists = true;
							}
						}
					}
					conn.Close();
				}
			}

			// A matching row means UPDATE; otherwise the row is inserted under the current ID.
			if (recordExists)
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
			return Load(_FieldWorkOrderFertilizerID);
		}
		/// <summary>
		/// Returns true only when a row with that ID exists, and an empty ID skips the query
		/// altogether. Rows marked deleted still load, with Deleted set true, so callers have to
		/// check Deleted themselves.
		/// </summary>
		public bool Load(Guid FieldWorkOrderFertilizerIDToLoad)
		{
			bool returnValue = false;


			if (FieldWorkOrderFertilizerIDToLoad != Guid.Empty)
			{
				lock (typeof(DatabaseLocker))
				{
					string sql
						= "SELECT * FROM fieldworkorderfertilizers WHERE fieldworkorderfertilizerid=@fieldworkorderfertilizerid";

					using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
					{
						conn.Open();
						using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
						{
							cmd.Parameters.AddWithValue("@fieldworkorderfertilizerid", FieldWorkOrderFertilizerIDToLoad);

							using (SRSQLiteDataAdapter dt = new SRSQLiteDataAdapter(cmd, TimingLogger))
							{
								DataTable tble = new DataTable();
								dt.Fill(tble);
								if (tble != null && tble.Rows.Count > 0)
								{
									System.Data.DataRow row = tble.Rows[0];

									_FieldWorkOrderFertilizerID = FieldWorkOrderFertilizerIDToLoad;
									// These unboxing casts need non-null values of exactly these
									// types in the row. A NULL column (DBNull) or a different
									// stored type throws InvalidCastException.
									_FieldWorkOrderID = (System.Guid)row["fieldworkorderid"];
									_FertilizerID = (System.Guid)row["fertilizerid"];
									_Rate = (double)row["rate"];
									_RateUnit = row["rateunit"].ToString();
									_TotalQuantityOfProduct = (double)row["totalquantityofproduct"];
									_TotalQuantityUnit = row["totalquantityunit"].ToString();
									_SortOrder = (Int64)row["sortorder"];
									// The deleted flag is stored as an integer, and any nonzero
									// value, not just 1, counts as deleted.
									long j = (Int64)row["deleted"];
									Deleted = (j != 0);


									returnValue = true;
									ExistsInDatabase = true;
								}
							}
						}
						conn.Close();
					}
				}
			}
			// On a miss the object is reset, including its ID, so no stale values from an earlier
			// load remain.
			if (returnValue == false)
			{
				ClearObject();
			}
			return returnValue;
		}


		/// <summary>
		/// Overwrites every column except the ID for the row matching FieldWorkOrderFertilizerID.
		/// When requested, the revision is recorded before the table write, and the Update event
		/// fires while the lock is still held.
		/// </summary>
		private void UpdateSaved(bool AddRevision)
		{

			if (AddRevision)
			{
				NewRevision();
			}
			lock (typeof(DatabaseLocker))
			{

				string sql = "";
				sql += "UPDATE fieldworkorderfertilizers SET ";
				sql += "fieldworkorderid=@fieldworkorderid,";
				sql += "fertilizerid=@fertilizerid,";
				sql += "rate=@rate,";
				sql += "rateunit=@rateunit,";
				sql += "totalquantityofproduct=@totalquantityofproduct,";
				sql += "totalquantityunit=@totalquantityunit,";
				sql += "sortorder=@sortorder,";
				sql += "deleted=@deleted " +
						" ";
				sql += " WHERE fieldworkorderfertilizerid=@fieldworkorderfertilizerid;";

				using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
				{
					conn.Open();
					using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
					{

						cmd.Parameters.AddWithValue("@fieldworkorderid", _FieldWorkOrderID);
						cmd.Parameters.AddWithValue("@fertilizerid", _FertilizerID);
						cmd.Parameters.AddWithValue("@rate", _Rate);
						cmd.Parameters.AddWithValue("@rateunit", _RateUnit);
						cmd.Parameters.AddWithValue("@totalquantityofproduct", _TotalQuantityOfProduct);
						cmd.Parameters.AddWithValue("@totalquantityunit", _TotalQuantityUnit);
						cmd.Parameters.AddWithValue("@sortorder", _SortOrder);
						Int64 intDeleted;
						// Booleans are written as 0 or 1, matching how Load reads the deleted
						// column.
						if (Deleted) { intDeleted = 1; }
						else { intDeleted = 0; }
						cmd.Parameters.AddWithValue("@deleted", intDeleted);

						cmd.Parameters.AddWithValue("@fieldworkorderfertilizerid", _FieldWorkOrderFertilizerID);

						cmd.ExecuteNonQuery();
					}
					conn.Close();
				}
				ExistsInDatabase = true;

				if (DBInfo.CREventSource != null)
				{
					DBInfo.CREventSource.FieldWorkOrderFertilizer_Changed(_FieldWorkOrderID, _FertilizerID, _FieldWorkOrderFertilizerID, CREventTypeVerb.Update);
				}
				
			}
		}



		/// <summary>
		/// Uses the same columns in the same order as UpdateSaved, but creates the row and reports
		/// it with the Create verb.
		/// </summary>
		private void InsertNew(bool AddRevision)
		{

			if (AddRevision)
			{
				NewRevision();
			}

			lock (typeof(DatabaseLocker))
			{

				string sql = "";
				sql += "INSERT INTO fieldworkorderfertilizers (";
				sql += "fieldworkorderfertilizerid,";
				sql += "fieldworkorderid,";
				sql += "fertilizerid,";
				sql += "rate,";
				sql += "rateunit,";
				sql += "totalquantityofproduct,";
				sql += "totalquantityunit,";
				sql += "sortorder,";
				sql += "deleted " +
						") ";
				sql += "VALUES " +
						"( " +
						"@fieldworkorderfertilizerid," +
						"@fieldworkorderid," +
						"@fertilizerid," +
						"@rate," +
						"@rateunit," +
						"@totalquantityofproduct," +
						"@totalquantityunit," +
						"@sortorder," +
						"@deleted" +
						" );";

				using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
				{
					conn.Open();
					using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
					{

						cmd.Parameters.AddWithValue("@fieldworkorderid", _FieldWorkOrderID);
						cmd.Parameters.AddWithValue("@fertilizerid", _FertilizerID);
						cmd.Parameters.AddWithValue("@rate", _Rate);
						cmd.Parameters.AddWithValue("@rateunit", _RateUnit);
						cmd.Parameters.AddWithValue("@totalquantityofproduct", _TotalQuantityOfProduct);
						cmd.Parameters.AddWithValue("@totalquantityunit", _TotalQuantityUnit);
						cmd.Parameters.AddWithValue("@sortorder", _SortOrder);
						Int64 intDeleted;
						if (Deleted) { intDeleted = 1; }
						else { intDeleted = 0; }
						cmd.Parameters.AddWithValue("@deleted", intDeleted);

						cmd.Parameters.AddWithValue("@fieldworkorderfertilizerid", _FieldWorkOrderFertilizerID);

						cmd.ExecuteNonQuery();

					}
					conn.Close();
				}
				ExistsInDatabase = true;

				if (DBInfo.CREventSource != null)
				{
					DBInfo.CREventSource.FieldWorkOrderFertilizer_Changed(_FieldWorkOrderID, _FertilizerID, _FieldWorkOrderFertilizerID, CREventTypeVerb.Create);
				}

			}

		}

		/// <summary>
		/// Resets to the same state as a fresh constructor, with a new UTC-ticks sort key, and
		/// marks the object as not stored.
		/// </summary>
		private void ClearObject()
		{
			_FieldWorkOrderFertilizerID = Guid.Empty;
			_FieldWorkOrderID = Guid.Empty;
			_FertilizerID = Guid.Empty;
			_Rate = 0;
			_RateUnit = "";
			_TotalQuantityOfProduct = 0;
			_TotalQuantityUnit = "";
			DateTime d = System.DateTime.Now;
			d = d.ToUniversalTime();
			_SortOrder = d.Ticks;
			Deleted = false;
			ExistsInDatabase = false;
		}

		public void Delete()
		{
			Delete(true);
		}
		/// <summary>
		/// Soft delete: the row stays in the table with deleted=1. The three IDs are copied first
		/// because ClearObject empties them, and the Destroy event needs the values the row had.
		/// </summary>
		public void Delete(bool AddRevision)
		{
			if (AddRevision)
			{
				NewDeletedRevision();
			}
			Guid savedFieldWorkOrderID = _FieldWorkOrderID;
			Guid savedFertilizerID = _FertilizerID;
			Guid savedFieldWorkOrderFertilizerID = _FieldWorkOrderFertilizerID;

			lock (typeof(DatabaseLocker))
			{
				string sql
					= "Update fieldworkorderfertilizers set deleted=1 WHERE fieldworkorderfertilizerid=@fieldworkorderfertilizerid";

				using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
				{
					using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
					{
						conn.Open();
						cmd.Parameters.AddWithValue("@fieldworkorderfertilizerid", _FieldWorkOrderFertilizerID);
						cmd.ExecuteNonQuery();
						// From here on the object holds empty IDs. Deleted is set true afterwards,
						// so the cleared object still reports as deleted.
						ClearObject();
					}
					conn.Close();
				}

			}
			Deleted = true;

			if (DBInfo.CREventSource != null)
			{
				DBInfo.CREventSource.FieldWorkOrderFertilizer_Changed(savedFieldWorkOrderID, savedFertilizerID, savedFieldWorkOrderFertilizerID, CREventTypeVerb.Destroy);
			}
		}




	}
}
