/*
 * Maps one row of the companyfarmpermissions SQLite table, which links a company to a farm with a
 * set of role flags, onto an object that can load, save and soft-delete itself. Load reads a row
 * by ID and fills the fields through LoadFromDataRow, or resets everything through ClearObject
 * when nothing is found. Save goes through SaveObject, which checks whether the ID already has a
 * row and then calls UpdateSaved or InsertNew. Every database step opens its own connection inside
 * a lock on the DatabaseLocker type object. Each write reports a Create, Update or Destroy event
 * to DBInfo.CREventSource when one is set, and flags are stored as integers 0 or 1.
 */
using System;
using System.Collections.Concurrent;
using System.Data;
using System.Data.SQLite;
using Newtonsoft.Json;
using CropRecordsPCL.Models;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Helper;
using System.Linq;
using System.Linq.Expressions;
using SQLiteWrapper = CropRecordsClientDB_Standard.Database.SQLiteWrapper;


namespace CropRecordsClientDB
{
[Serializable]
public class CompanyFarmPermission : BaseRow, ICompanyFarmPermission
{
	#region variables

	/// <summary>
	/// RowID reads the same backing field as CompanyFarmPermissionID, so the two always agree.
	/// </summary>
	public override Guid RowID() { return _CompanyFarmPermissionID; }
	public Guid CompanyFarmPermissionID { get => _CompanyFarmPermissionID; set => _CompanyFarmPermissionID = value; }
	private Guid _CompanyFarmPermissionID = Guid.Empty;
	public Guid CompanyID { get; set; } = Guid.Empty;
	
	public Company Company
	{
		// Each get builds a fresh Company from DBInfo and the current CompanyID, so changing the
		// returned instance does not change CompanyID here; setting null stores Guid.Empty.
		get => new Company(DBInfo, CompanyID);
		set => CompanyID = value != null ? value.CompanyID : Guid.Empty;
	}
	
	public Guid FarmID { get; set; } = Guid.Empty;
	
	public Farm_Desktop Farm
	{
		// Like Company, each get builds a new Farm_Desktop from FarmID, and setting null stores
		// Guid.Empty.
		get => new Farm_Desktop(DBInfo, FarmID);
		set => FarmID = value != null ? value.FarmID : Guid.Empty;
	}
	
	public bool IsConsultant { get; set; }
	public bool IsFarmer { get; set; }
	public bool IsSprayOperator { get; set; }
	public bool IsHarvester { get; set; }
	public bool IsVariableRateOperator { get; set; }
	public bool IsOwner { get; set; }
	public bool IsSeederOperator { get; set; }
	public bool IsSoilTestOperator { get; set; }
	public bool IsFieldOperator { get; set; }
	public bool IsFertilizerOperator { get; set; }
	public bool IsFieldScoutingOperator { get; set; }
	public bool WholeFarmPermission { get; set; }
	public bool Active { get; set; }
	#endregion

	#region constructors

	/// <summary>
	/// Creates an empty, unsaved permission; init runs first so that TableName and ObjectName are
	/// set before the object is used.
	/// </summary>
	public CompanyFarmPermission(DBInfo dbinfo)
	{
		init();
		DBInfo = dbinfo;
	}
	/// <summary>
	/// Loads the given ID at once; if no row matches, the object ends up cleared with an Empty ID,
	/// as Load does.
	/// </summary>
	public CompanyFarmPermission(DBInfo dbinfo, Guid CompanyFarmPermissionID)
	{
		init();
		DBInfo = dbinfo;
		Load(CompanyFarmPermissionID);
	}

	private void init()
	{
			
		TableName = "companyfarmpermissions";
		ObjectName = "companyfarmpermission";
	}
	#endregion

	#region data methods

	/// <summary>
	///  Loads values from a database row into this object
	/// 
	/// This is to be customized for each object
	/// </summary>
	/// <param name="CompanyFarmPermissionIDToLoad">the Guid of the CompanyFarmPermission to load into this object</param>
	public bool Load(Guid CompanyFarmPermissionIDToLoad)
	{
		// The ID is set before the query, and ClearObject below resets it to Empty if nothing
		// loads.
		CompanyFarmPermissionID = CompanyFarmPermissionIDToLoad;
		bool ret = false;
		
		// An Empty ID skips the query entirely, so ret stays false and the object is cleared.
		if (CompanyFarmPermissionIDToLoad != Guid.Empty)
		{
			// Locking the DatabaseLocker type object serializes this read with every other block
			// that takes the same lock.
			lock (typeof(DatabaseLocker))
			{
				string sql;
				sql = "SELECT * FROM companyfarmpermissions WHERE companyfarmpermissionid=@companyfarmpermissionid";
				using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
				using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
				{
					cn.Open();
					cmd.Parameters.AddWithValue("@companyfarmpermissionid", CompanyFarmPermissionIDToLoad);
					using (var adap = new SQLiteWrapper.SRSQLiteDataAdapter(cmd, TimingLogger))
					{
						DataTable dt = new DataTable();
						adap.Fill(dt);
						if (dt != null && dt.Rows.Count > 0)
						{
							// Only the first row is used; when no row matches, ret stays false.
							DataRow dr1 = dt.Rows[0];
							ret = LoadFromDataRow(dr1);
						}
					}
					cn.Close();
				}
			}
		}
		
		// Example: Load with an ID that has no row returns false and leaves every field false or
		// Empty, including CompanyFarmPermissionID and ExistsInDatabase.
		if (!ret)
		{
			ClearObject();
		}
		return ret;
	}

	/// <summary>
	/// Copies each column straight from the row, so each column must hold a non-null value of the
	/// cast type (Guid or long), or the cast throws. Integer flags become true for any nonzero
	/// value: 1 or 2 give true and 0 gives false. It always returns true and marks the object as
	/// present in the database.
	/// </summary>
	public bool LoadFromDataRow(DataRow dr1)
	{
		_CompanyFarmPermissionID = (Guid)dr1["companyfarmpermissionid"];
		CompanyID = (Guid)dr1["companyid"];
		FarmID = (Guid)dr1["farmid"];
		IsConsultant = (long)dr1["isconsultant"] != 0;
		IsFarmer = (long)dr1["isfarmer"] != 0;
		IsSprayOperator = (long)dr1["issprayoperator"] != 0;
		IsHarvester = (long)dr1["isharvester"] != 0;
		IsVariableRateOperator = (long)dr1["isvariablerateoperator"] != 0;
		IsSeederOperator = (long)dr1["isseederoperator"] != 0;
		IsSoilTestOperator = (long)dr1["issoiltestoperator"] != 0;
		IsFieldOperator = (long)dr1["isfieldoperator"] != 0;
		IsFertilizerOperator = (long)dr1["isfertilizeroperator"] != 0;
		IsFieldScoutingOperator = (long)dr1["isfieldscoutingoperator"] != 0;
		IsOwner = (long)dr1["isowner"] != 0;
		WholeFarmPermission = (long)dr1["wholefarmpermission"] != 0;
		Deleted = (long)dr1["deleted"] != 0;
		Active = (long)dr1["active"] != 0;
		ExistsInDatabase = true;
		return true;
		
	}
	/// <summary>
	/// Resets every field to its empty value, including the ID, Deleted and ExistsInDatabase; Load
	/// uses it on failure and Delete uses it after writing.
	/// </summary>
	private void ClearObject()
	{
			
		_CompanyFarmPermissionID = Guid.Empty;
		CompanyID = Guid.Empty;
		FarmID = Guid.Empty;
		IsConsultant = false;
		IsFarmer = false;
		IsSprayOperator = false;
		IsHarvester = false;
		IsVariableRateOperator = false;
		IsSeederOperator = false;
		IsSoilTestOperator = false;
		IsFieldOperator = false;
		IsFertilizerOperator = false;
		IsFieldScoutingOperator = false;
		IsOwner = false;
		WholeFarmPermission = false;
		Deleted = false;
		ExistsInDatabase = false;
		Active = false;
	}
	/// <summary>
	/// Saves without creating a new revision.
	/// </summary>
	public void Save(Revision revision)
	{
		
		SaveObject(false);
	}
	/// <summary>
	///  Saves the values in this object into the database
	/// 
	/// this is to be customized for each object.
	/// 
	/// It inserts if new (Guid is Empty), or updates in the object already has a Guid
	/// </summary>
	public void Save()
	{
		
		// Saves and records a new revision before the write.
		SaveObject(true);
	}
	/// <summary>
	///  Saves the values in this object into the database
	/// 
	/// this is to be customized for each object.
	/// 
	/// It inserts if new (Guid is Empty), or updates in the object already has a Guid
	/// </summary>
	private void SaveObject(bool AddRevision)
	{
		// A new object gets a fresh Guid here, so the existence check below finds no row and the
		// path goes to InsertNew.
		if (_CompanyFarmPermissionID == Guid.Empty)
		{
			_CompanyFarmPermissionID = Guid.NewGuid();
		}
		
		bool existsindb = false;
		lock (typeof(DatabaseLocker))
		{
			string sql;
			// Only the ID column is selected, because the check just decides between update and
			// insert; the check and the later write each take the lock separately.
			sql = "Select companyfarmpermissionid From companyfarmpermissions WHERE companyfarmpermissionid=@companyfarmpermissionid";
			using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
			using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
			{
				cn.Open();
				cmd.Parameters.AddWithValue("@companyfarmpermissionid", _CompanyFarmPermissionID);
				using (var adap = new SQLiteWrapper.SRSQLiteDataAdapter(cmd, TimingLogger))
				{
					DataTable dt = new DataTable();
					adap.Fill(dt);
					if (dt != null && dt.Rows.Count > 0)
					{
						existsindb = true;
					}
				}
				cn.Close();
			}
		}
		if (existsindb)
		{
			UpdateSaved(AddRevision);
		}
		else
		{
			InsertNew(AddRevision);
		}
	}
	private void UpdateSaved(bool AddRevision)
	{
		
		// NewRevision runs before the write, so the revision is recorded first.
		if (AddRevision) { NewRevision(); }
		lock (typeof(DatabaseLocker))
		{
			string sql;
			// Writes every column except the ID, which only selects the row; Deleted is written
			// too, so saving an object whose Deleted is true keeps the row soft-deleted.
			sql = "UPDATE companyfarmpermissions SET companyid=@companyid,farmid=@farmid,isconsultant=@isconsultant,isfarmer=@isfarmer,issprayoperator=@issprayoperator,isharvester=@isharvester,isvariablerateoperator=@isvariablerateoperator,isseederoperator=@isseederoperator,issoiltestoperator=@issoiltestoperator,isfieldoperator=@isfieldoperator,isfertilizeroperator=@isfertilizeroperator,isfieldscoutingoperator=@isfieldscoutingoperator,isowner=@isowner,wholefarmpermission=@wholefarmpermission,deleted=@deleted,active=@active " +
					" WHERE companyfarmpermissionid=@companyfarmpermissionid;";
			using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
			using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
			{
				cn.Open();
				cmd.Parameters.AddWithValue("@companyid", CompanyID);
				cmd.Parameters.AddWithValue("@farmid", FarmID);
				cmd.Parameters.AddWithValue("@isconsultant", IsConsultant ? 1 : 0);
				cmd.Parameters.AddWithValue("@isfarmer", IsFarmer ? 1 : 0);
				cmd.Parameters.AddWithValue("@issprayoperator", IsSprayOperator ? 1 : 0);
				cmd.Parameters.AddWithValue("@isharvester", IsHarvester ? 1 : 0);
				cmd.Parameters.AddWithValue("@isvariablerateoperator", IsVariableRateOperator ? 1 : 0);
				cmd.Parameters.AddWithValue("@isseederoperator", IsSeederOperator ? 1 : 0);
				cmd.Parameters.AddWithValue("@issoiltestoperator", IsSoilTestOperator ? 1 : 0);
				cmd.Parameters.AddWithValue("@isfieldoperator", IsFieldOperator ? 1 : 0);
				cmd.Parameters.AddWithValue("@isfertilizeroperator", IsFertilizerOperator ? 1 : 0);
				cmd.Parameters.AddWithValue("@isfieldscoutingoperator", IsFieldScoutingOperator ? 1 : 0);
				cmd.Parameters.AddWithValue("@isowner", IsOwner ? 1 : 0);
				cmd.Parameters.AddWithValue("@wholefarmpermission", WholeFarmPermission ? 1 : 0);
				cmd.Parameters.AddWithValue("@companyfarmpermissionid", _CompanyFarmPermissionID);
				cmd.Parameters.AddWithValue("@deleted", Deleted ? 1 : 0);
				cmd.Parameters.AddWithValue("@active", Active ? 1 : 0);
				cmd.ExecuteNonQuery();
				
			}
		
			ExistsInDatabase = true;
			// The event is raised inside the lock with the values just written, and only when an
			// event source is set.
			if (DBInfo.CREventSource != null)
				DBInfo.CREventSource.CompanyFarmPermission_Changed(_CompanyFarmPermissionID, CompanyID, FarmID, Active, CREventTypeVerb.Update);
		}

	}
	private void InsertNew(bool AddRevision)
	{
		
		// InsertNew is reached only when SaveObject found no row with this ID, and it writes all
		// seventeen columns, including that ID.
		if (AddRevision) { NewRevision(); }
		lock (typeof(DatabaseLocker))
		{
			string sql;
			sql = "INSERT INTO companyfarmpermissions (companyfarmpermissionid,companyid,farmid,isconsultant,isfarmer,issprayoperator,isharvester,isvariablerateoperator,isseederoperator,issoiltestoperator,isfieldoperator,isfertilizeroperator,isfieldscoutingoperator,isowner,wholefarmpermission,deleted,active) " +
		 "VALUES (@companyfarmpermissionid,@companyid,@farmid,@isconsultant,@isfarmer,@issprayoperator,@isharvester,@isvariablerateoperator,@isseederoperator,@issoiltestoperator,@isfieldoperator,@isfertilizeroperator,@isfieldscoutingoperator,@isowner,@wholefarmpermission,@deleted,@active);";
			using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
			using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
			{
				cn.Open();
				cmd.Parameters.AddWithValue("@companyid", CompanyID);
				cmd.Parameters.AddWithValue("@farmid", FarmID);
				cmd.Parameters.AddWithValue("@isconsultant", IsConsultant ? 1 : 0);
				cmd.Parameters.AddWithValue("@isfarmer", IsFarmer ? 1 : 0);
				cmd.Parameters.AddWithValue("@issprayoperator", IsSprayOperator ? 1 : 0);
				cmd.Parameters.AddWithValue("@isharvester", IsHarvester ? 1 : 0);
				cmd.Parameters.AddWithValue("@isvariablerateoperator", IsVariableRateOperator ? 1 : 0);
				cmd.Parameters.AddWithValue("@isseederoperator", IsSeederOperator ? 1 : 0);
				cmd.Parameters.AddWithValue("@issoiltestoperator", IsSoilTestOperator ? 1 : 0);
				cmd.Parameters.AddWithValue("@isfieldoperator", IsFieldOperator ? 1 : 0);
				cmd.Parameters.AddWithValue("@isfertilizeroperator", IsFertilizerOperator ? 1 : 0);
				cmd.Parameters.AddWithValue("@isfieldscoutingoperator", IsFieldScoutingOperator ? 1 : 0);
				cmd.Parameters.AddWithValue("@isowner", IsOwner ? 1 : 0);
				cmd.Parameters.AddWithValue("@wholefarmpermission", WholeFarmPermission ? 1 : 0);
				cmd.Parameters.AddWithValue("@companyfarmpermissionid", _CompanyFarmPermissionID);
				cmd.Parameters.AddWithValue("@deleted", Deleted ? 1 : 0);
				cmd.Parameters.AddWithValue("@active", Active ? 1 : 0);
				cmd.ExecuteNonQuery();
				
			}
		
			ExistsInDatabase = true;
			// The same notification as an update, but with the Create verb.
			if (DBInfo.CREventSource != null)
				DBInfo.CREventSource.CompanyFarmPermission_Changed(_CompanyFarmPermissionID, CompanyID, FarmID, Active, CREventTypeVerb.Create);
		}

	}
	///<summary>
	/// Sets Deleted=true, and adds to Revisions
	/// </summary>
	public void Delete() { Delete(true); }
	
	/// <summary>
	/// Soft-deletes the row by setting deleted=1; no other column changes in the database.
	/// </summary>
	public void Delete(bool AddRevision)
	{
		if (AddRevision) { NewDeletedRevision(); }
		// The ID, the two foreign keys and Active are copied before ClearObject wipes them, so the
		// Destroy event still reports the row that was deleted.
		Guid id = _CompanyFarmPermissionID;
		Guid fk1_id = CompanyID;
		Guid fk2_id = FarmID;
		bool active = Active;
		lock (typeof(DatabaseLocker))
		{
			string sql;
			sql = "UPDATE companyfarmpermissions SET deleted=1 WHERE companyfarmpermissionid=@companyfarmpermissionid";
			using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
			using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
			{
				cn.Open();
				cmd.Parameters.AddWithValue("@companyfarmpermissionid", _CompanyFarmPermissionID);
				cmd.ExecuteNonQuery();
				// After this, the object holds an Empty ID and ExistsInDatabase is false.
				ClearObject();
			}
		}
		// Deleted is set to true only on this in-memory object, after the clear has reset it.
		Deleted = true;
		if (DBInfo.CREventSource != null)
			DBInfo.CREventSource.CompanyFarmPermission_Changed(id, fk1_id, fk2_id, active, CREventTypeVerb.Destroy);

	}

	#endregion



}
}
