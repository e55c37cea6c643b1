/*
 * Keeps part categories in the local SQLite table partcategories and applies received part
 * category revisions to it. Obj_PartCategory_Factory sends every revision to the single version 1
 * factory. That factory deserializes ObjectData and either saves a PartCategory directly or queues
 * a PartCategory_FastUpdate plus a revision record on a shared list. PartCategory loads, inserts,
 * updates and soft-deletes one row per call, opening its own connection each time. It logs
 * failures through NLog and raises PartCategory_Changed events when DBInfo.CREventSource is set.
 * PartCategory_FastUpdate writes a queued row through a shared, reusable command using INSERT OR
 * REPLACE.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Collections.Generic;
using System.IO;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsClientDB_Standard;
using CropRecordsPCL;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
//GeneratedCode
[Attribute_SyncObjectName_Received("partcategory")]
[SRDISingleton]
internal class Obj_PartCategory_Factory : IObj_Factory
{
	private Obj_PartCategory_V1_Factory _Obj_PartCategory_V1_Factory;

	public Obj_PartCategory_Factory(Obj_PartCategory_V1_Factory obj_PartCategory_V1_Factory)
	{
		_Obj_PartCategory_V1_Factory = obj_PartCategory_V1_Factory;
	}

	/// <summary>
	/// There is only one version, so ObjectVersion is not checked and every revision goes to the
	/// version 1 fast path.
	/// </summary>
	public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
	{
		
		return _Obj_PartCategory_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
		
	}
}
#region Versions

    [SRDISingleton]
	internal class Obj_PartCategory_V1_Factory
    {
		/// <summary>
		/// Loads the existing row for the received ID and overwrites its fields unless the revision
		/// is a deletion. It then saves with the revision built from the received one.
		/// Save(Revision) calls SaveObject(false), so no second revision is created.
		/// </summary>
		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
		{
			ProcessRevisionResult result = new ProcessRevisionResult();
			CropRecordsPCL.Sync.Obj_PartCategory_V1 obj = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_PartCategory_V1>(revision.ObjectData);

			PartCategory partcategory = new PartCategory(revision.DBInfo, obj.PartCategoryID);

			partcategory.PartCategoryID = obj.PartCategoryID;

			if (!revision.Deleted)
			{
						partcategory.Category = obj.Category;
				// SortOrder arrives as text. TryParse leaves 0 when it fails, so "12" gives 12
				// while "abc" or null give 0 instead of throwing.
				long tmpSortOrder = 0;
				Int64.TryParse(obj.SortOrder, out tmpSortOrder);
				partcategory.SortOrder = tmpSortOrder;
				partcategory.SortOrder = tmpSortOrder;
				partcategory.Obsolete = obj.Obsolete;
							
			}


			partcategory.Deleted = revision.Deleted;

			Revision rev = revision.ToDatabaseRevision (obj.PartCategoryID, partcategory);

			partcategory.Save(rev);

			return result;
		}

		/// <summary>
		/// Fast path: builds a fresh PartCategory_FastUpdate without reading the database, then
		/// appends it to FastUpdates followed by its revision record.
		/// </summary>
		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
		{
			ProcessRevisionResult result = new ProcessRevisionResult();
			CropRecordsPCL.Sync.Obj_PartCategory_V1 obj = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_PartCategory_V1>(revision.ObjectData);

			PartCategory_FastUpdate partcategory = new PartCategory_FastUpdate();

			partcategory.PartCategoryID = obj.PartCategoryID;


			if (!revision.Deleted)
			{
						partcategory.Category = obj.Category;
				long tmpSortOrder = 0;
				Int64.TryParse(obj.SortOrder, out tmpSortOrder);
				partcategory.SortOrder = tmpSortOrder;
				partcategory.SortOrder = tmpSortOrder;
				partcategory.Obsolete = obj.Obsolete;
							
			}


			partcategory.Deleted = revision.Deleted;

			Revision_FastUpdate rev = revision.ToDatabaseRevisionFast(obj.PartCategoryID, partcategory.TableName);

			FastUpdates.Add(partcategory);
			FastUpdates.Add(rev);

			return result;
		}

    }
    #endregion
//GeneratedCodeEnd  
}


namespace CropRecordsClientDB
{
  public class PartCategory : BaseRow, CropRecordsPCL.Models.IPartCategory
  {
    public override Guid RowID()
    {
      return this.PartCategoryID;
    }    
    

public PartCategory (DBInfo dbinfo)
{
init();
this.DBInfo = dbinfo;

}
/// <summary>
/// If no stored row matches, Load calls Clear, so the object starts as a new row with an empty ID.
/// </summary>
public PartCategory(DBInfo dbinfo, Guid PartCategoryID)
{
init();
this.DBInfo = dbinfo;
Load (PartCategoryID);
}

private void init()
	{
		TableName = "partcategories";
		ObjectName = "partcategory";
	}

  /// <summary>
  /// For local edits, this overload creates a new revision. The Save(Revision) overload below is
  /// for rows whose revision was already built from received data, and it skips NewRevision.
  /// </summary>
  public bool Save ()
  {
    return SaveObject(true);
  }

  public bool Save (Revision rev)
  {
  	return SaveObject(false);
  }

  /// <summary>
  /// Acts as an upsert. An empty ID first gets a fresh Guid, then a SELECT on partcategoryid
  /// decides between UpdateSaved and InsertNew. Any exception, including one from the existence
  /// check, is logged and returns false.
  /// </summary>
  public bool SaveObject (bool AddRevision)
  {
    bool result = false;
    try
    {
	    if(this.PartCategoryID == Guid.Empty)
	    {
	      this.PartCategoryID = Guid.NewGuid();
	    }

			bool foundExisting = false;
			var sql = "SELECT partcategoryid FROM partcategories WHERE partcategoryid=@partcategoryid";
			using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
			{
				conn.Open();
				using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
				{
					cmd.Parameters.AddWithValue("@partcategoryid",this.PartCategoryID);

					using (DataTable dt = new DataTable())
					{
						using (var da = new SRSQLiteDataAdapter(cmd, TimingLogger))
						{
					    da.Fill(dt);
					    if (dt != null && dt.Rows.Count > 0)//Record exists in db
					    {
								foundExisting = true;
							}
						}
					}
				}
				conn.Close();
			}

			if (foundExisting)
			{
				result = this.UpdateSaved(AddRevision);
			}
			else
			{
				result = this.InsertNew(AddRevision);
			}
    }
    catch(Exception ex)
    {
      NLog.LogManager.GetCurrentClassLogger().Error(ex.ToString());
      result = false;
    }

    return result;
  }

  /// <summary>
  /// Reads one row by ID into the properties. The deleted and obsolete columns are integers, where
  /// 0 is false and any other value is true. The sortorder value must be an integer, or the cast
  /// throws. When the ID is empty or no row matches, Clear resets the fields. If an exception is
  /// thrown, Clear is skipped, the error is logged and false is returned.
  /// </summary>
  public bool Load(Guid PartCategoryIDToLoad)
  {
    bool result = false;
    try
    {
      if (PartCategoryIDToLoad != Guid.Empty)
      {

				var sql = "SELECT * FROM partcategories WHERE partcategoryid=@partcategoryid";
				using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
				{
				    conn.Open();
					using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
					{
						cmd.Parameters.AddWithValue("@partcategoryid",PartCategoryIDToLoad);
						using (DataTable dt = new DataTable())
						{
							using (var da = new SRSQLiteDataAdapter(cmd, TimingLogger))
							{
								da.Fill(dt);
								if (dt != null && dt.Rows.Count > 0)//Record exists in db
								{
									System.Data.DataRow dr = dt.Rows[0];

			this.PartCategoryID= PartCategoryIDToLoad;
			this.Category= dr["category"].ToString();
			this.SortOrder=  (Int64)dr["sortorder"];
			long tmpDeleted = (long)dr["deleted"];
			this.Deleted = tmpDeleted == 0 ? false : true;
			long tmpObsolete = (long)dr["obsolete"];
			this.Obsolete = tmpObsolete == 0 ? false : true;

					          result = true;
					          this.ExistsInDatabase = true;
				        }
						  }
						}
					}
					conn.Close();
				}
      }
      if (result == false)
      {
      	this.Clear();
      }

    }
    catch(Exception ex)
    {
      NLog.LogManager.GetCurrentClassLogger().Error(ex.ToString());
      result = false;
    }

    return result;
  }

  /// <summary>
  /// Writes all mutable columns for the current ID, creating a new revision first when AddRevision
  /// is true. It then marks the object as stored and raises an Update event if an event source is
  /// attached.
  /// </summary>
  private bool UpdateSaved(bool AddRevision)
  {
    bool result = false;
    try
    {
    	if (AddRevision)
    	{
      	this.NewRevision();
      }

	var sql = "UPDATE partcategories SET category=@category,sortorder=@sortorder,deleted=@deleted,obsolete=@obsolete " +
 " WHERE partcategoryid=@partcategoryid;";
			using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
			{
			    conn.Open();
				using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
				{
					cmd.Parameters.AddWithValue("@category",this.Category);
					cmd.Parameters.AddWithValue("@sortorder",this.SortOrder);
					cmd.Parameters.AddWithValue("@partcategoryid",this.PartCategoryID);

					// Booleans are stored as 1 or 0, the same encoding Load reads back.
					long tmpDeleted = this.Deleted ? 1 : 0; 
					cmd.Parameters.AddWithValue("@deleted", tmpDeleted);

					long tmpObsolete = this.Obsolete ? 1 : 0; 
					cmd.Parameters.AddWithValue("@obsolete", tmpObsolete);
		
					cmd.ExecuteNonQuery();
				}
				conn.Close();
			}

      this.ExistsInDatabase = true;

      if (this.DBInfo.CREventSource != null)
      {
				this.DBInfo.CREventSource.PartCategory_Changed(this.PartCategoryID, CREventTypeVerb.Update);
			}

      result = true;
    }
    catch(Exception ex)
    {
      NLog.LogManager.GetCurrentClassLogger().Error(ex.ToString());
      result = false;
    }

    return result;
  }

/// <summary>
/// Follows the same flow as UpdateSaved but inserts and raises a Create event. SaveObject only
/// calls it after its SELECT found no row for the ID.
/// </summary>
private bool InsertNew(bool AddRevision)
  {
    bool result = false;
    try
    {
      
      if (AddRevision)
      {
      	this.NewRevision();
      }

	var sql = "INSERT INTO partcategories (partcategoryid," +
	 "category,deleted,obsolete,sortorder) " +
	 "VALUES (@partcategoryid,"+
	 "@category,@deleted,@obsolete,@sortorder);";

			using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
			{
			    conn.Open();
				using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
				{
					cmd.Parameters.AddWithValue("@partcategoryid",this.PartCategoryID);
								
					long tmpDeleted = this.Deleted ? 1 : 0; 
					cmd.Parameters.AddWithValue("@deleted", tmpDeleted);
					cmd.Parameters.AddWithValue("@category",this.Category);
							
					long tmpObsolete = this.Obsolete ? 1 : 0; 
					cmd.Parameters.AddWithValue("@obsolete", tmpObsolete);

					cmd.Parameters.AddWithValue("@sortorder",this.SortOrder);
		
					cmd.ExecuteNonQuery();
				}
				conn.Close();
			}

      this.ExistsInDatabase = true;

			if (this.DBInfo.CREventSource != null)
      {
				this.DBInfo.CREventSource.PartCategory_Changed(this.PartCategoryID, CREventTypeVerb.Create);
			}

      return true;
    }
    catch(Exception ex)
    {
      NLog.LogManager.GetCurrentClassLogger().Error(ex.ToString());
      result = false;
    }

    return result;
  }

  /// <summary>
  /// Resets to the state of a fresh object: empty ID, empty category, SortOrder set to the current
  /// UTC tick count and Obsolete false. Deleted is not touched.
  /// </summary>
  private void Clear()
  {
    this.PartCategoryID = Guid.Empty;
			this.Category = "";
			this.SortOrder = System.DateTime.UtcNow.Ticks;
			this.Obsolete = false;
  }

  public bool Delete()
  {
  	return Delete(true);
  }

  /// <summary>
  /// Soft delete: the row stays in the table with deleted=1. Passing AddRevision true records a
  /// deleted revision before the update runs.
  /// </summary>
  public bool Delete(bool AddRevision)
  {
    bool result = false;
    try
    {
      if (AddRevision)
      {
				this.NewDeletedRevision();
      }

			var sql = "Update partcategories set deleted=1 WHERE partcategoryid=@partcategoryid";

			using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
			{
			    conn.Open();
				using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
				{
					cmd.Parameters.AddWithValue("@partcategoryid",this.PartCategoryID);
					cmd.ExecuteNonQuery();
				}
				conn.Close();
			}

      // Clear sets PartCategoryID to Guid.Empty, so the ID is kept before this call for the
      // Destroy event below.
      Guid deletedPartCategoryID = this.PartCategoryID;
      Clear();
      // The object is left cleared but still flagged as deleted.
      this.Deleted = true;

      if (this.DBInfo.CREventSource != null)
      {
				this.DBInfo.CREventSource.PartCategory_Changed(deletedPartCategoryID, CREventTypeVerb.Destroy);
			}

      result = true;
    }
    catch(Exception ex)
    {
      NLog.LogManager.GetCurrentClassLogger().Error(ex.ToString());
      result = false;
    }

    return result;
  }

  public bool Obsolete { get; set; }
  public System.Guid PartCategoryID { get; set; } = System.Guid.Empty;
  public string Category { get; set; } = "";
  /// <summary>
  /// A new row defaults to the current UTC tick count, so rows created later get larger values; one
  /// second later adds 10,000,000 ticks.
  /// </summary>
  public Int64 SortOrder { get; set; } = System.DateTime.UtcNow.Ticks;
    
//GeneratedCodeEnd  
}


//Fast Update class
	public class PartCategory_FastUpdate : CropRecordsPCL.Models.IBaseRow_FastUpdate, IComparable<CropRecordsPCL.Models.IBaseRow_FastUpdate>
  {	
    /// <summary>
    /// Fast-update rows are keyed by PartCategoryID.
    /// </summary>
    public Guid UniqueRowID
    {
      get { return this.PartCategoryID; }
    }
    
    public string TableName
    {
    	get { return _TableName;}
    	set { _TableName = value;}
    }

    
	//Manual Code
	//ManualCodeEnd  

    public System.Guid PartCategoryID = System.Guid.Empty;
    public string Category = "";
    public Int64 SortOrder = System.DateTime.UtcNow.Ticks;
    public bool Obsolete;
    public bool Deleted;
		    
		private string _TableName = "partcategories";

    
//GeneratedCodeEnd


    
//GeneratedCode
    public void FastInsert2(CropRecordsPCL.Models.ICommandWrapper commandWrapper, bool ReuseCommand)
    {
      // Writes this row through the wrapper's shared Cmd1, and the wrapper must be a
      // CommandWrapperSQLite or the cast throws. With ReuseCommand false, any old command is
      // disposed and a new one is built with the SQL and five parameters. With ReuseCommand true,
      // Cmd1 is used as it is, so the first call in a batch must pass false. A command prepared
      // for another table must not be reused.
      var c = (CommandWrapperSQLite)commandWrapper;
      var Command = c.Cmd1;

      if (ReuseCommand == false)
      {
        if (c.Cmd1 == null)
        {
          c.Cmd1 = c.Connection.CreateCommand();
        }
        else
        {
          c.Cmd1.Dispose();
          c.Cmd1 = c.Connection.CreateCommand();
        }
        Command = c.Cmd1;

        Command.Parameters.Clear();

        // INSERT OR REPLACE lets one statement add new categories and also overwrite a row that
        // conflicts on a unique key, so no existence check is needed.
        var sql = "INSERT OR REPLACE INTO partcategories (partcategoryid," +
 "category,deleted,obsolete,sortorder) " +
 "VALUES (@partcategoryid,"+
 "@category,@deleted,@obsolete,@sortorder);";

        Command.CommandText = sql;
        var P1 = Command.CreateParameter();
        var P2 = Command.CreateParameter();
        var P3 = Command.CreateParameter();
        var P4 = Command.CreateParameter();
        var P5 = Command.CreateParameter();

        P1.ParameterName = "@partcategoryid";
        P2.ParameterName = "@category";
        P3.ParameterName = "@deleted";
        P4.ParameterName = "@obsolete";
        P5.ParameterName = "@sortorder";

        Command.Parameters.Add(P1);
        Command.Parameters.Add(P2);
        Command.Parameters.Add(P3);
        Command.Parameters.Add(P4);
        Command.Parameters.Add(P5);
      }

			// Values are set by index, so positions 0 to 4 must stay in the order the parameters
			// were added above.
			Command.Parameters[0].Value = this.PartCategoryID;
			Command.Parameters[1].Value = this.Category;
						
			long tmpDeleted = this.Deleted ? 1 : 0; 
			Command.Parameters[2].Value = tmpDeleted;
						
			long tmpObsolete = this.Obsolete ? 1 : 0; 
			Command.Parameters[3].Value = tmpObsolete;
			Command.Parameters[4].Value = this.SortOrder;
			Command.ExecuteNonQuery();
    }

  //GeneratedCodeEnd
   

    	public int CompareTo(CropRecordsPCL.Models.IBaseRow_FastUpdate baserow2)
		{
			// Orders fast-update rows by TableName only, so sorting a list places rows of the same
			// table next to each other.
			return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
		}
	}
}


namespace CropRecordsClientDB
{
  public class PartCategory_EventArgs : CR_EventArgs
  {
	  
    /// <summary>
    /// Holds the changed category's ID, and stays Guid.Empty until whoever raises the event sets
    /// it.
    /// </summary>
    public Guid PartCategoryID = Guid.Empty;
  }
}
