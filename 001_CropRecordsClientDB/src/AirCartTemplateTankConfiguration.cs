/*
 * Maps one row of the aircarttemplatetankconfigurations SQLite table onto an object that holds a
 * parent template ID, a description, five tank sizes with a units string, and obsolete and deleted
 * flags. Constructing the object with an ID loads that row. SaveObject then checks whether the ID
 * is already stored and runs either an UPDATE or an INSERT. Delete only marks the row as deleted.
 * Every database step opens its own connection inside a lock on the DatabaseLocker type object,
 * and each write raises a change event on DBInfo.CREventSource when one is set.
 */
using System;

namespace CropRecordsClientDB;

public class AirCartTemplateTankConfiguration : BaseRow, CropRecordsPCL.Models.IAirCartTemplateTankConfiguration
{
	/// <summary>
	/// Supplies BaseRow with this row's primary key, the same field the tank-configuration ID
	/// property exposes.
	/// </summary>
	public override Guid RowID()
	{
		return _AirCartTemplateTankConfigurationID;
	}

	#region Properties

	public Guid AirCartTemplateTankConfigurationID
	{
		get { return _AirCartTemplateTankConfigurationID; }
		set { _AirCartTemplateTankConfigurationID = value; }
	}

	public Guid AirCartTemplateID
	{
		get { return _AirCartTemplateID; }
		set { _AirCartTemplateID = value; }
	}

	public string Description
	{
		get { return _Description; }
		set { _Description = value; }
	}

	public double Tank1Size
	{
		get { return _Tank1Size; }
		set { _Tank1Size = value; }
	}

	public double Tank2Size
	{
		get { return _Tank2Size; }
		set { _Tank2Size = value; }
	}

	public double Tank3Size
	{
		get { return _Tank3Size; }
		set { _Tank3Size = value; }
	}

	public double Tank4Size
	{
		get { return _Tank4Size; }
		set { _Tank4Size = value; }
	}

	public double Tank5Size
	{
		get { return _Tank5Size; }
		set { _Tank5Size = value; }
	}

	public bool Obsolete
	{
		get { return _Obsolete; }
		set { _Obsolete = value; }
	}

	public string TankSizeUnits
	{
		get { return _TankSizeUnits; }
		set { _TankSizeUnits = value; }
	}

	#endregion

	#region Member Variables

	/// <summary>
	/// Guid.Empty means no ID has been assigned yet; SaveObject swaps it for a fresh Guid before it
	/// probes the table.
	/// </summary>
	private Guid _AirCartTemplateTankConfigurationID = Guid.Empty;
	private Guid _AirCartTemplateID = Guid.Empty;
	private string _Description = "";
	private double _Tank1Size;
	private double _Tank2Size;
	private double _Tank3Size;
	private double _Tank4Size;
	private double _Tank5Size;
	private bool _Obsolete;
	private string _TankSizeUnits = "";

	#endregion
	#region Constructor/Load

	/// <summary>
	/// Leaves every field at its default, so a later save goes down the insert path under a newly
	/// generated ID.
	/// </summary>
	public AirCartTemplateTankConfiguration(DBInfo dbinfo)
	{
		init();
		this.DBInfo = dbinfo;
	}

	/// <summary>
	/// If no row matches, or the ID is Guid.Empty, Load resets the object, so the ID property reads
	/// Guid.Empty rather than the requested value; callers that need the ID must assign it again
	/// afterward.
	/// </summary>
	public AirCartTemplateTankConfiguration(DBInfo dbinfo, Guid aircarttemplatetankconfigurationID)
	{
		init();
		this.DBInfo = dbinfo;

		Load(aircarttemplatetankconfigurationID);
	}

	private void init()
	{
		TableName = "aircarttemplatetankconfigurations";
		ObjectName = "aircarttemplatetankconfiguration";
	}

	/// <summary>
	/// Reads only the first matching row. Deleted rows are returned too, because the query does not
	/// filter on the deleted column.
	/// </summary>
	private bool Load(Guid aircarttemplatetankconfigurationID)
	{
		bool ret = false;

		if (aircarttemplatetankconfigurationID != Guid.Empty)
		{
			// Locking on the shared type object serializes this read with every other block in the
			// process that locks the same object.
			lock (typeof(DatabaseLocker))
			{
				var strSQL = "SELECT * FROM aircarttemplatetankconfigurations WHERE aircarttemplatetankconfigurationid=@aircarttemplatetankconfigurationid";
				using (var con = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
				{
					con.Open();
					using (var cmd = new System.Data.SQLite.SQLiteCommand(strSQL, con))
					{
						cmd.Parameters.AddWithValue("@aircarttemplatetankconfigurationid", aircarttemplatetankconfigurationID);
						using (var adapter = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, TimingLogger))
						{
							var data = new System.Data.DataTable();
							adapter.Fill(data);
							if ((data != null) && (data.Rows.Count > 0))
							{
								var row = data.Rows[0];
								// The ID is taken from the argument rather than the row, since the
								// WHERE clause already guarantees the two match.
								_AirCartTemplateTankConfigurationID = aircarttemplatetankconfigurationID;
								_AirCartTemplateID = (Guid)row["aircarttemplateid"];
								_Description = row["description"].ToString();
								// These unboxing casts require the columns to hold REAL values; a
								// NULL arrives as DBNull and the cast throws InvalidCastException.
								_Tank1Size = (double)row["tank1size"];
								_Tank2Size = (double)row["tank2size"];
								_Tank3Size = (double)row["tank3size"];
								_Tank4Size = (double)row["tank4size"];
								_Tank5Size = (double)row["tank5size"];
								_TankSizeUnits = row["tanksizeunits"].ToString();

								// Flags are stored as 64-bit integers, and any nonzero value
								// counts as true (for example 2 gives true).
								var nObsolete = (Int64)row["obsolete"];
								_Obsolete = nObsolete != 0;

								var d = (Int64)row["deleted"];
								this.Deleted = d != 0;

								ret = true;
								ExistsInDatabase = true;
							}
						}
					}
					con.Close();
				}
			}
		}

		// Covers both an empty ID and a missing row, so a failed load never leaves values from an
		// earlier state behind.
		if (ret == false)
		{
			ClearObject();
		}

		return ret;
	}

	/// <summary>
	/// Also resets ExistsInDatabase and Deleted, putting the object back in its freshly constructed
	/// state.
	/// </summary>
	private void ClearObject()
	{
		_AirCartTemplateTankConfigurationID = Guid.Empty;
		_AirCartTemplateID = Guid.Empty;
		_Description = "";
		_Tank1Size = 0;
		_Tank2Size = 0;
		_Tank3Size = 0;
		_Tank4Size = 0;
		_Tank5Size = 0;
		_TankSizeUnits = "";
		_Obsolete = false;

		ExistsInDatabase = false;
		Deleted = false;
	}

	#endregion

	#region Save/Update

	/// <summary>
	/// Records a new local revision before writing; the overload below writes without calling
	/// NewRevision.
	/// </summary>
	public void Save()
	{
		this.SaveObject(true);
	}

	public void Save(Revision rev)
	{
		this.SaveObject(false);
	}


	/// <summary>
	/// Flow: ensure an ID exists, probe for that ID inside the lock, release the lock, then take
	/// the update or insert path. Each path takes the lock again for its own write.
	/// </summary>
	public void SaveObject(bool AddRevision)
	{
		if (_AirCartTemplateTankConfigurationID == Guid.Empty)
		{
			_AirCartTemplateTankConfigurationID = Guid.NewGuid();
		}

		bool DoUpdate = false;
		lock (typeof(DatabaseLocker))
		{
			var strSQL = "Select aircarttemplatetankconfigurationid From aircarttemplatetankconfigurations WHERE aircarttemplatetankconfigurationid = @aircarttemplatetankconfigurationid";
			using (var con = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
			{
				using (var cmd = new System.Data.SQLite.SQLiteCommand(strSQL, con))
				{
					con.Open();
					cmd.Parameters.AddWithValue("@aircarttemplatetankconfigurationid", _AirCartTemplateTankConfigurationID);
					using (var adapter = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, TimingLogger))
					{
						var data = new System.Data.DataTable();
						adapter.Fill(data);
						if ((data != null) && (data.Rows.Count > 0))
						{
							DoUpdate = true;
						}
					}
				}
				con.Close();
			}
		}
		if (DoUpdate)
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
		// The revision is recorded before the row is written, so it is present even if the write
		// then throws.
		if (AddRevision == true)
		{
			NewRevision();
		}

		lock (typeof(DatabaseLocker))
		{
			var strSQL = "UPDATE aircarttemplatetankconfigurations SET aircarttemplateid=@aircarttemplateid,description=@description,tank1size=@tank1size,tank2size=@tank2size,tank3size=@tank3size,tank4size=@tank4size,tank5size=@tank5size,tanksizeunits=@tanksizeunits,obsolete=@obsolete,deleted=@deleted  WHERE aircarttemplatetankconfigurationid=@aircarttemplatetankconfigurationid;";
			using (var con = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
			{
				con.Open();
				using (var cmd = new System.Data.SQLite.SQLiteCommand(strSQL, con))
				{
					cmd.Parameters.AddWithValue("@aircarttemplateid", _AirCartTemplateID);
					cmd.Parameters.AddWithValue("@description", _Description);
					cmd.Parameters.AddWithValue("@tank1size", _Tank1Size);
					cmd.Parameters.AddWithValue("@tank2size", _Tank2Size);
					cmd.Parameters.AddWithValue("@tank3size", _Tank3Size);
					cmd.Parameters.AddWithValue("@tank4size", _Tank4Size);
					cmd.Parameters.AddWithValue("@tank5size", _Tank5Size);
					cmd.Parameters.AddWithValue("@tanksizeunits", _TankSizeUnits);
					cmd.Parameters.AddWithValue("@aircarttemplatetankconfigurationid", _AirCartTemplateTankConfigurationID);

					// Stores the flags as 0/1 integers, the encoding Load reads back.
					Int64 xx = _Obsolete == true ? 1 : 0;
					cmd.Parameters.AddWithValue("@obsolete", xx);

					Int64 xy = this.Deleted == true ? 1 : 0;
					cmd.Parameters.AddWithValue("@deleted", xy);

					cmd.ExecuteNonQuery();
				}
				con.Close();
			}

			ExistsInDatabase = true;
		}

		if (DBInfo.CREventSource != null)
		{
			// Subscribers receive both the row ID and its parent template ID with the Update verb.
			DBInfo.CREventSource.AirCartTemplateTankConfiguration_Changed(_AirCartTemplateTankConfigurationID, _AirCartTemplateID, CREventTypeVerb.Update);
		}
		ExistsInDatabase = true;
	}

	private void InsertNew(bool AddRevision)
	{
		if (AddRevision == true)
		{
			NewRevision();
		}

		lock (typeof(DatabaseLocker))
		{
			// Parameters are bound by name, so the order of the column list does not need to match
			// the order of the AddWithValue calls.
			var strSQL = "INSERT INTO aircarttemplatetankconfigurations (aircarttemplatetankconfigurationid,obsolete,aircarttemplateid,description,tank1size,tank2size,tank3size,tank4size,tank5size,tanksizeunits,deleted) VALUES (@aircarttemplatetankconfigurationid,@obsolete,@aircarttemplateid,@description,@tank1size,@tank2size,@tank3size,@tank4size,@tank5size,@tanksizeunits,@deleted);";
			using (var con = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
			{
				con.Open();
				using (var cmd = new System.Data.SQLite.SQLiteCommand(strSQL, con))
				{
					cmd.Parameters.AddWithValue("@aircarttemplateid", _AirCartTemplateID);
					cmd.Parameters.AddWithValue("@description", _Description);
					cmd.Parameters.AddWithValue("@tank1size", _Tank1Size);
					cmd.Parameters.AddWithValue("@tank2size", _Tank2Size);
					cmd.Parameters.AddWithValue("@tank3size", _Tank3Size);
					cmd.Parameters.AddWithValue("@tank4size", _Tank4Size);
					cmd.Parameters.AddWithValue("@tank5size", _Tank5Size);
					cmd.Parameters.AddWithValue("@tanksizeunits", _TankSizeUnits);
					cmd.Parameters.AddWithValue("@aircarttemplatetankconfigurationid", _AirCartTemplateTankConfigurationID);

					Int64 xx = _Obsolete == true ? 1 : 0;
					cmd.Parameters.AddWithValue("@obsolete", xx);

					Int64 xy = this.Deleted == true ? 1 : 0;
					cmd.Parameters.AddWithValue("@deleted", xy);

					cmd.ExecuteNonQuery();
				}
				con.Close();
			}

			ExistsInDatabase = true;
		}

		if (DBInfo.CREventSource != null)
		{
			// Reports the new row with the Create verb, using the ID that SaveObject may just have
			// generated.
			DBInfo.CREventSource.AirCartTemplateTankConfiguration_Changed(_AirCartTemplateTankConfigurationID, _AirCartTemplateID, CREventTypeVerb.Create);
		}
	}
	#endregion
	#region Delete
	/// <summary>
	/// Records a deleted revision before soft-deleting; Delete(false) skips that step.
	/// </summary>
	public void Delete()
	{
		Delete(true);
	}

	public void Delete(bool AddRevision)
	{
		if (AddRevision == true)
		{
			NewDeletedRevision();
		}

		// The IDs are captured here because ClearObject below wipes them, and the Destroy event
		// still needs the original values.
		var _OriginalParentID = _AirCartTemplateID;
		var _OriginalID = _AirCartTemplateTankConfigurationID;

		lock (typeof(DatabaseLocker))
		{
			// A soft delete: the row stays in the table with deleted = 1, and Load still returns
			// it.
			var strSQL = "Update aircarttemplatetankconfigurations set deleted = 1 WHERE aircarttemplatetankconfigurationid=@aircarttemplatetankconfigurationid";
			using (var con = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
			{
				using (System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand(strSQL, con))
				{
					con.Open();
					cmd.Parameters.AddWithValue("@aircarttemplatetankconfigurationid", _AirCartTemplateTankConfigurationID);
					cmd.ExecuteNonQuery();

					ClearObject();
				}
				con.Close();
			}
		}
		// Must come after ClearObject, which resets Deleted to false. The object ends with a
		// Guid.Empty ID and Deleted set to true.
		this.Deleted = true;
		if (DBInfo.CREventSource != null)
		{
			DBInfo.CREventSource.AirCartTemplateTankConfiguration_Changed(_OriginalID, _OriginalParentID, CREventTypeVerb.Destroy);
		}
	}

	#endregion
}
