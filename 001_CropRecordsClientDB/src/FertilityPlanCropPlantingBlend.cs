/*
 * Maps one row of the fertilityplancropplantingblends SQLite table to an object that can load
 * itself, insert or update itself, and soft-delete itself. The file also defines a flat record for
 * batched writes and an event-argument type. Constructing with an ID calls Load, which fills the
 * fields through LoadFromDataRow or resets them through ClearObject. Save first queries whether
 * the ID is already stored, then picks UpdateSaved or InsertNew. Each database step opens its own
 * connection inside a lock on the DatabaseLocker type, and each write reports the change to
 * DBInfo.CREventSource when one is set.
 */
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB;

public class FertilityPlanCropPlantingBlend: BaseRow, CropRecordsPCL.Models.IFertilityPlanCropPlantingBlend, CropRecordsPCL.Models.IFertilityPlanCropPlantingBlendProperties
{
private Guid _FertilityPlanCropPlantingBlendID = System.Guid.Empty;
/// <summary>
/// RowID reports the primary GUID, which stays Guid.Empty until SaveObject assigns one or
/// LoadFromDataRow reads one.
/// </summary>
public override Guid RowID() { return _FertilityPlanCropPlantingBlendID; }
public Guid FertilityPlanCropPlantingBlendID { get { return _FertilityPlanCropPlantingBlendID; } set { _FertilityPlanCropPlantingBlendID = value; } }
private Guid _FertilityPlanCropPlantingID = System.Guid.Empty;
public Guid FertilityPlanCropPlantingID { get { return _FertilityPlanCropPlantingID; } set { _FertilityPlanCropPlantingID = value; } }
private Guid _BlendID = System.Guid.Empty;
public Guid BlendID { get { return _BlendID; } set { _BlendID = value; } }
/// <summary>
/// Each read builds a new Blend from the current BlendID instead of caching one, so a changed
/// BlendID shows on the next read. Assigning null is ignored and leaves BlendID as it was.
/// </summary>
public Blend? Blend { get { return   new Blend(DBInfo, _BlendID); } set { if (value == null) { return; } _BlendID = value.BlendID; ; } }
/// <summary>
/// Same behaviour as Blend above, typed as the shared interface.
/// </summary>
public CropRecordsPCL.Models.IBlend? IBlend { get { return new Blend(DBInfo, _BlendID); } set { if (value == null) { return; } _BlendID = value.BlendID; ; } }
private Guid _FertilizerID = System.Guid.Empty;
public Guid FertilizerID { get { return _FertilizerID; } set { _FertilizerID = value; } }
/// <summary>
/// Each read builds a new Fertilizer from FertilizerID. A null assignment is ignored, so it cannot
/// clear the link.
/// </summary>
public Fertilizer? Fertilizer { get { return   new Fertilizer(DBInfo, _FertilizerID); } set { if (value == null) { return; } _FertilizerID = value.FertilizerID; ; } }
public CropRecordsPCL.Models.IFertilizer? IFertilizer { get { return new Fertilizer(DBInfo, _FertilizerID); } set { if (value == null) { return; } _FertilizerID = value.FertilizerID; ; } }
private string _ApplicationPeriod = "";
public string ApplicationPeriod { get { return _ApplicationPeriod; } set { _ApplicationPeriod = value; } }
private double _Rate = 0;
public double Rate { get { return _Rate; } set { _Rate = value; } }
private string _RateUnit = "";
public string RateUnit { get { return _RateUnit; } set { _RateUnit = value; } }
private double _TotalQuantityOfProduct = 0;
public double TotalQuantityOfProduct { get { return _TotalQuantityOfProduct; } set { _TotalQuantityOfProduct = value; } }
private string _TotalQuantityUnit = "";
public string TotalQuantityUnit { get { return _TotalQuantityUnit; } set { _TotalQuantityUnit = value; } }
private long _SortOrder = 0;
public long SortOrder { get { return _SortOrder; } set { _SortOrder = value; } }
	public FertilityPlanCropPlantingBlend(DBInfo dbinfo)
	{
		_FertilityPlanCropPlantingBlendID = System.Guid.Empty;
		_FertilityPlanCropPlantingID = System.Guid.Empty;
		_BlendID = System.Guid.Empty;
		_FertilizerID = System.Guid.Empty;
		_ApplicationPeriod = "";
		_RateUnit = "";
		_TotalQuantityUnit = "";
		// The default sort order is the current UTC time in ticks, which are 100-nanosecond units,
		// so rows created later sort after earlier ones. Two objects built one millisecond apart
		// differ by 10,000.
		DateTime now = DateTime.Now;
		now = now.ToUniversalTime();
		_SortOrder = now.Ticks;
		init();
		this.DBInfo = dbinfo;
	}
	public FertilityPlanCropPlantingBlend(DBInfo dbinfo, Guid FertilityPlanCropPlantingBlendID)
	{
		_FertilityPlanCropPlantingBlendID = System.Guid.Empty;
		_FertilityPlanCropPlantingID = System.Guid.Empty;
		_BlendID = System.Guid.Empty;
		_FertilizerID = System.Guid.Empty;
		_ApplicationPeriod = "";
		_RateUnit = "";
		_TotalQuantityUnit = "";
		DateTime now = DateTime.Now;
		now = now.ToUniversalTime();
		_SortOrder = now.Ticks;
		init();
		this.DBInfo = dbinfo;
		// DBInfo must be assigned before this call because Load opens its connection from
		// DBInfo.ConnectionString. When the ID is empty or not found, every field is reset,
		// including the ID passed in.
		Load(FertilityPlanCropPlantingBlendID);
	}
	private void init()
	{
		TableName = "fertilityplancropplantingblends";
		ObjectName = "fertilityplancropplantingblend";
	}
	/// <summary>
	/// Writes the row without calling NewRevision, for callers such as the sync factories that have
	/// already built a revision with ToDatabaseRevision.
	/// </summary>
	public void Save(Revision revision)
	{
		SaveObject(false);
	}
	/// <summary>
	/// Writes the row and records a new revision through NewRevision before the write.
	/// </summary>
	public void Save()
	{
		SaveObject(true);
	}
	private void SaveObject(bool AddRevision)
	{
		// A new object gets its GUID here, so the existence check below finds no row and the
		// object is inserted.
		if (_FertilityPlanCropPlantingBlendID == System.Guid.Empty)
		{
			_FertilityPlanCropPlantingBlendID = System.Guid.NewGuid();
		}
		bool exists = false;
		// This lock serialises the section with every other section that locks the same type. It
		// is released before UpdateSaved or InsertNew, which take it again for the write.
		lock (typeof(DatabaseLocker))
		{
			string SQLCommand = "SELECT fertilityplancropplantingblendid FROM fertilityplancropplantingblends WHERE fertilityplancropplantingblendid=@fertilityplancropplantingblendid";
			using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
			{
				using (SQLiteCommand command = new SQLiteCommand(SQLCommand, connection))
				{
					connection.Open();
					command.Parameters.AddWithValue("@fertilityplancropplantingblendid", _FertilityPlanCropPlantingBlendID);
					using (var adapter = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(command, TimingLogger))
					{
						using (var dataTable = new DataTable())
						{
							adapter.Fill(dataTable);
							// Any returned row means the ID is already stored, so the write
							// becomes an UPDATE; no row leads to an INSERT.
							if (dataTable != null && dataTable.Rows.Count > 0)
							{
								exists = true;
							}
						}
					}
				}
				connection.Close();
			}
		}
		if (exists)
		{ 
			UpdateSaved( AddRevision);
		}
		else
		{ 
			InsertNew( AddRevision);
		}
	}
	public bool Load(Guid FertilityPlanCropPlantingBlendIDToLoad)
	{
		bool returnValue = false;
		// An empty GUID skips the query and falls through to ClearObject, returning false.
		if (FertilityPlanCropPlantingBlendIDToLoad != System.Guid.Empty)
		{
			lock (typeof(DatabaseLocker))
			{
				string SQLCommand = $"SELECT fertilityplancropplantingblends.* FROM fertilityplancropplantingblends WHERE fertilityplancropplantingblendid=@fertilityplancropplantingblendid";
				using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
				{
					connection.Open();
					using (SQLiteCommand command = new SQLiteCommand(SQLCommand, connection))
					{
						command.Parameters.AddWithValue("@fertilityplancropplantingblendid", FertilityPlanCropPlantingBlendIDToLoad);
						using (var adapter = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(command, TimingLogger))
						{
							using (var dataTable = new DataTable())
							{
								adapter.Fill(dataTable);
								if (dataTable != null && dataTable.Rows.Count > 0)
								{
									// Only the first returned row is read.
									DataRow dr = dataTable.Rows[0];
									returnValue = LoadFromDataRow(dr);
								}
							}
						}
					}
					connection.Close();
				}
			}
		}
		// On failure the object looks like a fresh unsaved row: the ID is Guid.Empty, SortOrder is
		// new and ExistsInDatabase is false.
		if (returnValue == false)
		{
			ClearObject();
		}
		return returnValue;
	}
	public bool LoadFromDataRow(DataRow dr1)
	{
		// The direct casts need each column present and non-null with the matching .NET type. A
		// DBNull or another type throws InvalidCastException, which Load does not catch.
		_FertilityPlanCropPlantingBlendID=(System.Guid)dr1["fertilityplancropplantingblendid"];
		_FertilityPlanCropPlantingID=(System.Guid)dr1["fertilityplancropplantingid"];
		_BlendID=(System.Guid)dr1["blendid"];
		_FertilizerID=(System.Guid)dr1["fertilizerid"];
		_ApplicationPeriod=dr1["applicationperiod"].ToString();
		_Rate=(double)dr1["rate"];
		_RateUnit=dr1["rateunit"].ToString();
		_TotalQuantityOfProduct=(double)dr1["totalquantityofproduct"];
		_TotalQuantityUnit=dr1["totalquantityunit"].ToString();
		_SortOrder=(long)dr1["sortorder"];
		// Any non-zero stored value counts as deleted; for example, both 1 and 2 give true.
		long deletedlong = (long)dr1["deleted"];
		Deleted = deletedlong != 0;
		bool returnValue = true;
		// Marks the object as backed by a stored row. This method only returns true, and failures
		// surface as exceptions instead.
		ExistsInDatabase = true;
		return returnValue;
	}
	private void UpdateSaved( bool AddRevision)
	{
		if (AddRevision)
		{
			NewRevision();
		}
		lock (typeof(DatabaseLocker))
		{
			// Every column except the key is overwritten from the in-memory values, including
			// sortorder and the deleted flag.
			string SQLCommand = "UPDATE fertilityplancropplantingblends SET fertilityplancropplantingid=@fertilityplancropplantingid,blendid=@blendid,fertilizerid=@fertilizerid,applicationperiod=@applicationperiod,rate=@rate,rateunit=@rateunit,totalquantityofproduct=@totalquantityofproduct,totalquantityunit=@totalquantityunit,sortorder=@sortorder,deleted=@deleted " + " WHERE fertilityplancropplantingblendid=@fertilityplancropplantingblendid;";
			using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
			{
				connection.Open();
				using (SQLiteCommand command = new SQLiteCommand(SQLCommand, connection))
				{
					command.Parameters.AddWithValue("@fertilityplancropplantingid", _FertilityPlanCropPlantingID);
					command.Parameters.AddWithValue("@blendid", _BlendID);
					command.Parameters.AddWithValue("@fertilizerid", _FertilizerID);
					command.Parameters.AddWithValue("@applicationperiod", _ApplicationPeriod);
					command.Parameters.AddWithValue("@rate", _Rate);
					command.Parameters.AddWithValue("@rateunit", _RateUnit);
					command.Parameters.AddWithValue("@totalquantityofproduct", _TotalQuantityOfProduct);
					command.Parameters.AddWithValue("@totalquantityunit", _TotalQuantityUnit);
					command.Parameters.AddWithValue("@sortorder", _SortOrder);
					// Deleted is stored as the integer 1 or 0.
					long deletedlong = 0; if (Deleted) {deletedlong = 1;}; command.Parameters.AddWithValue("@deleted", deletedlong);
					command.Parameters.AddWithValue("@fertilityplancropplantingblendid", _FertilityPlanCropPlantingBlendID);
					command.ExecuteNonQuery();
				}
				connection.Close();
			}
			ExistsInDatabase = true;
			// The Update event fires while the lock is still held, after the write. No event is
			// raised when CREventSource is null.
			if (DBInfo.CREventSource != null)
			{
				DBInfo.CREventSource.FertilityPlanCropPlantingBlend_Changed(FertilityPlanCropPlantingBlendID, FertilityPlanCropPlantingID, BlendID, FertilizerID, ApplicationPeriod, CREventTypeVerb.Update);
			}
		}
	}
	private void InsertNew( bool AddRevision)
	{
		if (AddRevision)
		{
			NewRevision();
		}
		lock (typeof(DatabaseLocker))
		{
			// The column list matches UpdateSaved, with the key column added first.
			string SQLCommand = "INSERT INTO fertilityplancropplantingblends (fertilityplancropplantingblendid,fertilityplancropplantingid,blendid,fertilizerid,applicationperiod,rate,rateunit,totalquantityofproduct,totalquantityunit,sortorder,deleted) VALUES (@fertilityplancropplantingblendid,@fertilityplancropplantingid,@blendid,@fertilizerid,@applicationperiod,@rate,@rateunit,@totalquantityofproduct,@totalquantityunit,@sortorder,@deleted);";
			using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
			{
				connection.Open();
				using (SQLiteCommand command = new SQLiteCommand(SQLCommand, connection))
				{
					command.Parameters.AddWithValue("@fertilityplancropplantingid", _FertilityPlanCropPlantingID);
					command.Parameters.AddWithValue("@blendid", _BlendID);
					command.Parameters.AddWithValue("@fertilizerid", _FertilizerID);
					command.Parameters.AddWithValue("@applicationperiod", _ApplicationPeriod);
					command.Parameters.AddWithValue("@rate", _Rate);
					command.Parameters.AddWithValue("@rateunit", _RateUnit);
					command.Parameters.AddWithValue("@totalquantityofproduct", _TotalQuantityOfProduct);
					command.Parameters.AddWithValue("@totalquantityunit", _TotalQuantityUnit);
					command.Parameters.AddWithValue("@sortorder", _SortOrder);
					long deletedlong = 0; if (Deleted) {deletedlong = 1;}; command.Parameters.AddWithValue("@deleted", deletedlong);
					command.Parameters.AddWithValue("@fertilityplancropplantingblendid", _FertilityPlanCropPlantingBlendID);
					command.ExecuteNonQuery();
				}
				connection.Close();
			}
			ExistsInDatabase = true;
			// Same event as UpdateSaved, but with the Create verb.
			if (DBInfo.CREventSource != null)
			{
				DBInfo.CREventSource.FertilityPlanCropPlantingBlend_Changed(FertilityPlanCropPlantingBlendID, FertilityPlanCropPlantingID, BlendID, FertilizerID, ApplicationPeriod, CREventTypeVerb.Create);
			}
		}
	}
	/// <summary>
	/// Returns the object to the state of a new unsaved row, with a fresh time-based SortOrder.
	/// </summary>
	private void ClearObject()
	{
		_FertilityPlanCropPlantingBlendID = System.Guid.Empty;
		_FertilityPlanCropPlantingID = System.Guid.Empty;
		_BlendID = System.Guid.Empty;
		_FertilizerID = System.Guid.Empty;
		_ApplicationPeriod = "";
		_Rate = 0;
		_RateUnit = "";
		_TotalQuantityOfProduct = 0;
		_TotalQuantityUnit = "";
		DateTime now = DateTime.Now;
		now = now.ToUniversalTime();
		_SortOrder = now.Ticks;
		Deleted = false;
		ExistsInDatabase = false;
	}
	public void Delete()
	{
		Delete(true);
	}
	/// <summary>
	/// Soft-deletes by setting deleted=1 on the stored row instead of removing it, then clears this
	/// object.
	/// </summary>
	public void Delete(bool AddRevision)
	{
		if (AddRevision)
		{
			NewDeletedRevision();
		}
		// To Know what to search for in other after save events
		var FertilityPlanCropPlantingBlendID_old = _FertilityPlanCropPlantingBlendID;
		var FertilityPlanCropPlantingID_old = _FertilityPlanCropPlantingID;
		var BlendID_old = _BlendID;
		var FertilizerID_old = _FertilizerID;
		var ApplicationPeriod_old = _ApplicationPeriod;
		lock (typeof(DatabaseLocker))
		{
			// Only the flag changes, and the other stored columns keep their values. If no row has
			// this ID, nothing is updated, but the object is still cleared and the event still
			// fires.
			string SQLCommand = "Update fertilityplancropplantingblends set deleted=1 WHERE fertilityplancropplantingblendid=@fertilityplancropplantingblendid";
			using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
			{
				using (SQLiteCommand command = new SQLiteCommand(SQLCommand, connection))
				{
					connection.Open();
					command.Parameters.AddWithValue("@fertilityplancropplantingblendid", _FertilityPlanCropPlantingBlendID);
					command.ExecuteNonQuery();
					// ClearObject wipes the ID and the linked IDs, which is why they were copied
					// beforehand for the Destroy event.
					ClearObject();
				}
				connection.Close();
			}
		}
		// Unlike the update and insert paths, this event is raised after the lock is released.
		if (DBInfo.CREventSource != null)
		{
			DBInfo.CREventSource.FertilityPlanCropPlantingBlend_Changed(FertilityPlanCropPlantingBlendID_old, FertilityPlanCropPlantingID_old, BlendID_old, FertilizerID_old, ApplicationPeriod_old, CREventTypeVerb.Destroy);
		}
	}
}

/// <summary>
/// Plain field holder for one row, written in bulk through a shared command wrapper. It carries no
/// DBInfo, performs no existence check and raises no change event.
/// </summary>
public class FertilityPlanCropPlantingBlend_FastUpdate: CropRecordsPCL.Models.IBaseRow_FastUpdate, IComparable<CropRecordsPCL.Models.IBaseRow_FastUpdate>
{
    public Guid FertilityPlanCropPlantingBlendID = System.Guid.Empty;
    public Guid FertilityPlanCropPlantingID = System.Guid.Empty;
    public Guid BlendID = System.Guid.Empty;
    public Guid FertilizerID = System.Guid.Empty;
    public string ApplicationPeriod = "";
    public double Rate = 0;
    public string RateUnit = "";
    public double TotalQuantityOfProduct = 0;
    public string TotalQuantityUnit = "";
    public long SortOrder = 0;
    public bool Deleted;
	public Guid UniqueRowID { get { return FertilityPlanCropPlantingBlendID; } }
	/// <summary>
	/// CompareTo reads this name to order mixed batches.
	/// </summary>
	public string TableName { get; set; } = "fertilityplancropplantingblends";
    
    public void FastInsert2(CropRecordsPCL.Models.ICommandWrapper commandWrapper, bool ReuseCommand)
    {
        // The wrapper must be the SQLite implementation; any other ICommandWrapper makes this cast
        // throw InvalidCastException.
        var w = (CommandWrapperSQLite)commandWrapper;
        var cmd = w.Cmd1; // Use cmd1 by default
        long deletedlong;
        // With ReuseCommand true, Cmd1 must already hold the command built by an earlier non-reuse
        // call for this table, because only the parameter values are replaced below.
        if (!ReuseCommand)
        {
            if (w.Cmd1 == null) { w.Cmd1 = w.Connection.CreateCommand(); }
            else { w.Cmd1.Dispose(); w.Cmd1 = w.Connection.CreateCommand(); }
            cmd = w.Cmd1;
            cmd.Parameters.Clear();
            // INSERT OR REPLACE makes the write an upsert: a stored row that conflicts on a unique
            // key is replaced, so no existence query is needed.
            string SQLCommand = "INSERT OR REPLACE INTO fertilityplancropplantingblends (fertilityplancropplantingblendid,fertilityplancropplantingid,blendid,fertilizerid,applicationperiod,rate,rateunit,totalquantityofproduct,totalquantityunit,sortorder,deleted) VALUES (@fertilityplancropplantingblendid,@fertilityplancropplantingid,@blendid,@fertilizerid,@applicationperiod,@rate,@rateunit,@totalquantityofproduct,@totalquantityunit,@sortorder,@deleted);";
            cmd.CommandText = SQLCommand;
            var pfertilityplancropplantingblendid = cmd.CreateParameter();
            var pfertilityplancropplantingid = cmd.CreateParameter();
            var pblendid = cmd.CreateParameter();
            var pfertilizerid = cmd.CreateParameter();
            var papplicationperiod = cmd.CreateParameter();
            var prate = cmd.CreateParameter();
            var prateunit = cmd.CreateParameter();
            var ptotalquantityofproduct = cmd.CreateParameter();
            var ptotalquantityunit = cmd.CreateParameter();
            var psortorder = cmd.CreateParameter();
            var pdeleted = cmd.CreateParameter();
            pfertilityplancropplantingblendid.ParameterName = "@fertilityplancropplantingblendid";
            pfertilityplancropplantingid.ParameterName = "@fertilityplancropplantingid";
            pblendid.ParameterName = "@blendid";
            pfertilizerid.ParameterName = "@fertilizerid";
            papplicationperiod.ParameterName = "@applicationperiod";
            prate.ParameterName = "@rate";
            prateunit.ParameterName = "@rateunit";
            ptotalquantityofproduct.ParameterName = "@totalquantityofproduct";
            ptotalquantityunit.ParameterName = "@totalquantityunit";
            psortorder.ParameterName = "@sortorder";
            pdeleted.ParameterName = "@deleted";
            // The parameters are added in this order because the values below are assigned by
            // index, from 0 for the ID to 10 for deleted. Reordering these adds would put values
            // into the wrong columns.
            cmd.Parameters.Add(pfertilityplancropplantingblendid);
            cmd.Parameters.Add(pfertilityplancropplantingid);
            cmd.Parameters.Add(pblendid);
            cmd.Parameters.Add(pfertilizerid);
            cmd.Parameters.Add(papplicationperiod);
            cmd.Parameters.Add(prate);
            cmd.Parameters.Add(prateunit);
            cmd.Parameters.Add(ptotalquantityofproduct);
            cmd.Parameters.Add(ptotalquantityunit);
            cmd.Parameters.Add(psortorder);
            cmd.Parameters.Add(pdeleted);
        }
        cmd.Parameters[0].Value = FertilityPlanCropPlantingBlendID; 
        cmd.Parameters[1].Value = FertilityPlanCropPlantingID; 
        cmd.Parameters[2].Value = BlendID; 
        cmd.Parameters[3].Value = FertilizerID; 
        cmd.Parameters[4].Value = ApplicationPeriod; 
        cmd.Parameters[5].Value = Rate; 
        cmd.Parameters[6].Value = RateUnit; 
        cmd.Parameters[7].Value = TotalQuantityOfProduct; 
        cmd.Parameters[8].Value = TotalQuantityUnit; 
        cmd.Parameters[9].Value = SortOrder; 
        deletedlong = 0; if (Deleted) { deletedlong = 1; }; cmd.Parameters[10].Value = deletedlong; 

        // Each call writes one row on the wrapper's existing connection; this method neither opens
        // nor closes it.
        cmd.ExecuteNonQuery();
    }

    public int CompareTo(CropRecordsPCL.Models.IBaseRow_FastUpdate? baserow2)
    {
        // Orders only by table name with a logical string compare, so sorting a mixed list groups
        // rows of one table together. Rows of the same table compare as equal.
        return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
    }
}

/// <summary>
/// Carries the identifying values that the change events report. The rate, unit and quantity fields
/// are not included.
/// </summary>
public class FertilityPlanCropPlantingBlend_EventArgs : CR_EventArgs
{
	public System.Guid FertilityPlanCropPlantingBlendID = System.Guid.Empty;
	public System.Guid FertilityPlanCropPlantingID = System.Guid.Empty;
	public System.Guid BlendID = System.Guid.Empty;
	public System.Guid FertilizerID = System.Guid.Empty;
	public string ApplicationPeriod = "";
} // End of Class FertilityPlanCropPlantingBlend_EventArgs 
