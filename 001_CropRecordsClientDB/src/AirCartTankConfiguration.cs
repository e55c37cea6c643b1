/*
 * Maps one row of the aircarttankconfigurations table to an object that holds an air cart's
 * settings for five tanks, with size, operation, product, percentage, fertilizer placement and
 * rate for each tank. A constructor sets the table names and, if given an ID, loads the row; a row
 * that is missing or an empty ID leaves the object in its cleared default state. Saving first
 * looks up the ID, then runs an UPDATE or an INSERT and may record a revision first. Deleting
 * marks the row deleted rather than removing it. Every database step takes a lock on the
 * DatabaseLocker type and opens its own connection from DBInfo, and each write ends by raising a
 * change event when an event source is set.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System;
using System.Data;
using System.Data.SQLite;
using System.Text.Json;
using System.Threading.Tasks.Sources;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
	public class AirCartTankConfiguration : BaseRow, IAirCartTankConfiguration
	{
		/// <summary>
		/// Returns the primary key that BaseRow uses to identify this row; it stays Guid.Empty
		/// until a load succeeds or SaveObject creates one.
		/// </summary>
		public override Guid RowID() { return _AirCartTankConfigurationID; }
		
		/// <summary>
		/// Guid.Empty means no row has been chosen yet, and SaveObject uses that as the signal to
		/// create a new ID before it writes.
		/// </summary>
		private Guid _AirCartTankConfigurationID = Guid.Empty;
		public Guid AirCartTankConfigurationID
		{
			get { return _AirCartTankConfigurationID; }
			set { _AirCartTankConfigurationID = value; }
		}

		private Guid _AirCartID = Guid.Empty;
		public Guid AirCartID
		{
			get { return _AirCartID;}
			set { _AirCartID = value;}
		}

		private string _Description = "";
		public string Description
		{
			get { return _Description;}
			set { _Description = value;}
		}

		/// <summary>
		/// Five slots, where index 0 holds column tank1size and index 4 holds tank5size. The getter
		/// returns the live array and there is no setter, so callers edit entries in place and Load
		/// or ClearObject overwrite them the same way.
		/// </summary>
		private double[] tankSizes = new double[5];
		public double[] TankSizes
		{
			get { return tankSizes; }
		}

		private string _TankSizeUnits = "";
		public string TankSizeUnits
		{
			get { return _TankSizeUnits; }
			set { _TankSizeUnits = value; }
		}

		private Guid _AirCartTemplateTankConfigurationID = Guid.Empty;
		public Guid AirCartTemplateTankConfigurationID
		{
			get { return _AirCartTemplateTankConfigurationID;}
			set { _AirCartTemplateTankConfigurationID = value;}
		}

		/// <summary>
		/// Like the other per-tank arrays, this one always has exactly five entries that are
		/// updated in place; index i holds column tank(i+1)operation.
		/// </summary>
		private string[] tankOperations = { "", "", "", "", "" };
		public string[] TankOperations
		{
			get { return tankOperations; }
		}
		private string[] tankProducts = { "", "", "", "", "" };
		public string[] TankProducts
		{
			get { return tankProducts; }
		}
		/// <summary>
		/// Per-tank percentages start at 100 here and in ClearObject, while the other numeric
		/// arrays start at 0.
		/// </summary>
		private double[] tankPcts = { 100, 100, 100, 100, 100 };
		public double[] TankPcts
		{
			get { return tankPcts; }
		}
		private string[] tankFertPlacements = { "", "", "", "", "" };
		public string[] TankFertPlacements
		{
			get { return tankFertPlacements; }
		}
		private double[] tankRates = { 0, 0, 0, 0, 0 };
		public double[] TankRates
		{
			get { return tankRates; }
		}

		private string _ConfigurationType = "";
		public string ConfigurationType
		{
			get { return _ConfigurationType; }
			set { _ConfigurationType = value; }
		}
		private Guid _AirCartMachineControllerID = Guid.Empty;
		public Guid AirCartMachineControllerID
		{
			get { return _AirCartMachineControllerID; }
			set { _AirCartMachineControllerID = value; }
		}

		/// <summary>
		/// Builds an empty object bound to a database. init must run first so TableName and
		/// ObjectName are set before BaseRow members use them.
		/// </summary>
		public AirCartTankConfiguration(DBInfo dbinfo)
		{
			init();
			this.DBInfo = dbinfo;
		}

		/// <summary>
		/// Sets DBInfo before calling Load because Load reads the connection string from it. If no
		/// matching row exists, the object is left cleared and its ID is Guid.Empty, not the
		/// requested ID.
		/// </summary>
		public AirCartTankConfiguration(DBInfo dbinfo, Guid aircarttankconfigurationID)
		{
			init();
			this.DBInfo = dbinfo;
			Load(aircarttankconfigurationID);
		}

		/// <summary>
		/// Sets the table and object names on BaseRow, which both constructors need before any
		/// other member is used.
		/// </summary>
		private void init()
		{
			this.TableName = "aircarttankconfigurations";
			this.ObjectName = "aircarttankconfiguration";
		}

		/// <summary>
		/// Reads one row by ID and fills every field from it, returning true on success. When the
		/// ID is empty or no row matches, it clears the object and returns false, so stale values
		/// from an earlier load never remain.
		/// </summary>
		private bool Load(Guid aircarttankconfigurationID)
		{
			bool ret = false;
			// An empty ID skips the query entirely and goes straight to clearing the object.
			if (aircarttankconfigurationID != Guid.Empty)
			{
				string sql = "SELECT * FROM aircarttankconfigurations WHERE aircarttankconfigurationid=@aircarttankconfigurationid";
				// Locking on the DatabaseLocker type makes this read wait on every other block in
				// this class that locks the same type.
				lock(typeof(DatabaseLocker)) { 
				using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
				{
					conn.Open();
					using (var command = new SQLiteCommand(sql, conn))
					{
						command.Parameters.AddWithValue("@aircarttankconfigurationid", aircarttankconfigurationID);
							using (var dataadapter = new SRSQLiteDataAdapter(command, TimingLogger))
							{
								DataTable dataTable = new DataTable();
								dataadapter.Fill(dataTable);
								// Only the first row is used; the ID is the WHERE key, so at most
								// one row is expected.
								if (dataTable != null && dataTable.Rows.Count > 0)
								{
									DataRow row = dataTable.Rows[0];
									_AirCartTankConfigurationID = aircarttankconfigurationID;
									// The direct casts assume these columns come back as Guid and
									// double values. A DBNull or a value of another type would
									// raise InvalidCastException here, before ret is set to true.
									_AirCartID = (Guid)row["aircartid"];
									_AirCartMachineControllerID = (Guid)row["aircartmachinecontrollerid"];
									_Description = row["description"].ToString();
									tankSizes[0] = (double)row["tank1size"];
									tankSizes[1] = (double)row["tank2size"];
									tankSizes[2] = (double)row["tank3size"];
									tankSizes[3] = (double)row["tank4size"];
									tankSizes[4] = (double)row["tank5size"];
									_TankSizeUnits = row["tanksizeunits"].ToString();
									_AirCartTemplateTankConfigurationID = (Guid)row["aircarttemplatetankconfigurationid"];
									_ConfigurationType = row["configurationtype"].ToString();
									tankOperations[0] = row["tank1operation"].ToString();
									tankOperations[1] = row["tank2operation"].ToString();
									tankOperations[2] = row["tank3operation"].ToString();
									tankOperations[3] = row["tank4operation"].ToString();
									tankOperations[4] = row["tank5operation"].ToString();
									tankProducts[0] = row["tank1product"].ToString();
									tankProducts[1] = row["tank2product"].ToString();
									tankProducts[2] = row["tank3product"].ToString();
									tankProducts[3] = row["tank4product"].ToString();
									tankProducts[4] = row["tank5product"].ToString();
									tankPcts[0] = (double)row["tank1pct"];
									tankPcts[1] = (double)row["tank2pct"];
									tankPcts[2] = (double)row["tank3pct"];
									tankPcts[3] = (double)row["tank4pct"];
									tankPcts[4] = (double)row["tank5pct"];
									tankFertPlacements[0] = row["tank1fertplacement"].ToString();
									tankFertPlacements[1] = row["tank2fertplacement"].ToString();
									tankFertPlacements[2] = row["tank3fertplacement"].ToString();
									tankFertPlacements[3] = row["tank4fertplacement"].ToString();
									tankFertPlacements[4] = row["tank5fertplacement"].ToString();
									tankRates[0] = (double)row["tank1rate"];
									tankRates[1] = (double)row["tank2rate"];
									tankRates[2] = (double)row["tank3rate"];
									tankRates[3] = (double)row["tank4rate"];
									tankRates[4] = (double)row["tank5rate"];
									// The deleted column is read as an integer. For example, 0
									// gives Deleted = false and 1, or any other nonzero value,
									// gives Deleted = true.
									long deleted = (long)row["deleted"];
									Deleted = (deleted == 0 ? false : true);
									// Sets ExistsInDatabase only after every column has been
									// copied, so a row that fails partway through never marks the
									// object as stored.
									ExistsInDatabase = true;
									ret = true;
								}
							}
						}
					conn.Close();
				}
				}
			}
			// Reached both when the ID was empty and when the query found no row.
			if (!ret)
			{
				ClearObject();
			}
			return ret;
		}
		/// <summary>
		/// Resets every field to the state of an unsaved object and clears ExistsInDatabase and
		/// Deleted. TankSizeUnits becomes "Bushels" here, while a newly built object starts with
		/// "".
		/// </summary>
		private void ClearObject()
		{
			_AirCartTankConfigurationID = Guid.Empty;
			_AirCartID = Guid.Empty;
			_AirCartTemplateTankConfigurationID = Guid.Empty;
			_AirCartMachineControllerID = Guid.Empty;
			_Description = "";
			tankSizes[0] = 0;
			tankSizes[1] = 0;
			tankSizes[2] = 0;
			tankSizes[3] = 0;
			tankSizes[4] = 0;
			// Differs from the field initializer, so a failed Load leaves "Bushels" where a new
			// object built with the one-argument constructor holds "".
			_TankSizeUnits = "Bushels";
			_ConfigurationType = "";
			tankOperations[0] = "";
			tankOperations[1] = "";
			tankOperations[2] = "";
			tankOperations[3] = "";
			tankOperations[4] = "";
			tankProducts[0] = "";
			tankProducts[1] = "";
			tankProducts[2] = "";
			tankProducts[3] = "";
			tankProducts[4] = "";
			tankPcts[0] = 100;
			tankPcts[1] = 100;
			tankPcts[2] = 100;
			tankPcts[3] = 100;
			tankPcts[4] = 100;
			tankFertPlacements[0] = "";
			tankFertPlacements[1] = "";
			tankFertPlacements[2] = "";
			tankFertPlacements[3] = "";
			tankFertPlacements[4] = "";
			tankRates[0] = 0;
			tankRates[1] = 0;
			tankRates[2] = 0;
			tankRates[3] = 0;
			tankRates[4] = 0;
			ExistsInDatabase = false;
			this.Deleted = false;
		}

		/// <summary>
		/// Saves and records a revision through SaveObject(true).
		/// </summary>
		public void Save()
		{
			SaveObject(true);
		}
	
		/// <summary>
		/// Saves through SaveObject(false), so no revision is recorded; the rev argument is not
		/// read.
		/// </summary>
		public void Save(Revision rev)
		{
			SaveObject(false);
		}

		/// <summary>
		/// Performs an upsert. It makes sure there is an ID, checks whether a row with that ID
		/// exists, then calls UpdateSaved if one does or InsertNew if not. Both paths pass
		/// AddRevision on and set ExistsInDatabase.
		/// </summary>
		public void SaveObject(bool AddRevision)
		{
			// A new object gets a fresh GUID here, and the field keeps it after the insert so
			// later saves find the row and take the update path.
			if (_AirCartTankConfigurationID == Guid.Empty)
			{
				_AirCartTankConfigurationID = Guid.NewGuid();
			}
			bool FoundRecord = false;
			// This lookup uses its own lock block. The UPDATE or INSERT that follows takes the
			// lock again separately inside its own method.
			lock(typeof(DatabaseLocker)) {
				string sqlFind = "Select aircarttankconfigurationid From aircarttankconfigurations WHERE aircarttankconfigurationid = @aircarttankconfigurationid";
				using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
				{
					using (var command = new SQLiteCommand(sqlFind, conn))
					{
						conn.Open();
						command.Parameters.AddWithValue("@aircarttankconfigurationid", _AirCartTankConfigurationID);
						using (var dataadapter = new SRSQLiteDataAdapter(command, TimingLogger))
						{
							DataTable dataTable = new DataTable();
							dataadapter.Fill(dataTable);
							// Any returned row counts as found, whether or not that row is marked
							// deleted, so saving a soft-deleted ID updates it and writes the
							// current Deleted flag.
							if (dataTable != null && dataTable.Rows.Count > 0)
							{
								FoundRecord = true;
							}
						}
					}
					conn.Close();
				}
			}
			if (FoundRecord)
			{
				UpdateSaved(AddRevision);
			}
			else
			{
				InsertNew(AddRevision);
			}
		}

		/// <summary>
		/// Writes every column of the existing row from the current fields and then raises an
		/// Update event. NewRevision runs before the lock, so any database work it does happens
		/// outside this lock.
		/// </summary>
		private void UpdateSaved(bool AddRevision)
		{
			if (AddRevision) { NewRevision(); }
			lock(typeof(DatabaseLocker)) { 
			string SQLUpdate = "UPDATE aircarttankconfigurations SET " +
				"aircartid=@aircartid," +
				"aircarttemplatetankconfigurationid=@aircarttemplatetankconfigurationid," +
				"aircartmachinecontrollerid=@aircartmachinecontrollerid," +
				"description=@description," +
				"tank1size=@tank1size," +
				"tank2size=@tank2size," +
				"tank3size=@tank3size," +
				"tank4size=@tank4size," +
				"tank5size=@tank5size," +
				"tanksizeunits=@tanksizeunits," +
				"configurationtype=@configurationtype," +
				"tank1operation=@tank1operation," +
				"tank2operation=@tank2operation," +
				"tank3operation=@tank3operation," +
				"tank4operation=@tank4operation," +
				"tank5operation=@tank5operation," +
				"tank1product=@tank1product," +
				"tank2product=@tank2product," +
				"tank3product=@tank3product," +
				"tank4product=@tank4product," +
				"tank5product=@tank5product," +
				"tank1pct=@tank1pct," +
				"tank2pct=@tank2pct," +
				"tank3pct=@tank3pct," +
				"tank4pct=@tank4pct," +
				"tank5pct=@tank5pct," +
				"tank1fertplacement=@tank1fertplacement," +
				"tank2fertplacement=@tank2fertplacement," +
				"tank3fertplacement=@tank3fertplacement," +
				"tank4fertplacement=@tank4fertplacement," +
				"tank5fertplacement=@tank5fertplacement," +
				"tank1rate=@tank1rate," +
				"tank2rate=@tank2rate," +
				"tank3rate=@tank3rate," +
				"tank4rate=@tank4rate," +
				"tank5rate=@tank5rate," +
				"deleted=@deleted " +
				" WHERE aircarttankconfigurationid=@aircarttankconfigurationid;";
				using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
				{
					conn.Open();
					using (var command = new SQLiteCommand(SQLUpdate, conn))
					{
						command.Parameters.AddWithValue("@aircartid",_AirCartID);
						command.Parameters.AddWithValue("@aircarttemplatetankconfigurationid", _AirCartTemplateTankConfigurationID);
						command.Parameters.AddWithValue("@aircartmachinecontrollerid", _AirCartMachineControllerID);
						command.Parameters.AddWithValue("@description", _Description);
						command.Parameters.AddWithValue("@tank1size", tankSizes[0]);
						command.Parameters.AddWithValue("@tank2size", tankSizes[1]);
						command.Parameters.AddWithValue("@tank3size", tankSizes[2]);
						command.Parameters.AddWithValue("@tank4size", tankSizes[3]);
						command.Parameters.AddWithValue("@tank5size", tankSizes[4]);
						command.Parameters.AddWithValue("@tanksizeunits", _TankSizeUnits);
						command.Parameters.AddWithValue("@configurationtype", _ConfigurationType);
						command.Parameters.AddWithValue("@tank1operation", tankOperations[0]);
						command.Parameters.AddWithValue("@tank2operation", tankOperations[1]);
						command.Parameters.AddWithValue("@tank3operation", tankOperations[2]);
						command.Parameters.AddWithValue("@tank4operation", tankOperations[3]);
						command.Parameters.AddWithValue("@tank5operation", tankOperations[4]);
						command.Parameters.AddWithValue("@tank1product", tankProducts[0]);
						command.Parameters.AddWithValue("@tank2product", tankProducts[1]);
						command.Parameters.AddWithValue("@tank3product", tankProducts[2]);
						command.Parameters.AddWithValue("@tank4product", tankProducts[3]);
						command.Parameters.AddWithValue("@tank5product", tankProducts[4]);
						command.Parameters.AddWithValue("@tank1pct", tankPcts[0]);
						command.Parameters.AddWithValue("@tank2pct", tankPcts[1]);
						command.Parameters.AddWithValue("@tank3pct", tankPcts[2]);
						command.Parameters.AddWithValue("@tank4pct", tankPcts[3]);
						command.Parameters.AddWithValue("@tank5pct", tankPcts[4]);
						command.Parameters.AddWithValue("@tank1fertplacement", tankFertPlacements[0]);
						command.Parameters.AddWithValue("@tank2fertplacement", tankFertPlacements[1]);
						command.Parameters.AddWithValue("@tank3fertplacement", tankFertPlacements[2]);
						command.Parameters.AddWithValue("@tank4fertplacement", tankFertPlacements[3]);
						command.Parameters.AddWithValue("@tank5fertplacement", tankFertPlacements[4]);
						// Parameters are bound by name, so the order of these AddWithValue calls
						// does not have to match the order of the placeholders in the SQL text.
						command.Parameters.AddWithValue("@aircarttankconfigurationid", _AirCartTankConfigurationID);
						// Booleans are stored as an integer, where true gives 1 and false gives 0,
						// which matches how Load reads the deleted column back.
						long deleted = this.Deleted ? 1 : 0;
						command.Parameters.AddWithValue("@deleted", deleted);
						command.Parameters.AddWithValue("@tank1rate", tankRates[0]);
						command.Parameters.AddWithValue("@tank2rate", tankRates[1]);
						command.Parameters.AddWithValue("@tank3rate", tankRates[2]);
						command.Parameters.AddWithValue("@tank4rate", tankRates[3]);
						command.Parameters.AddWithValue("@tank5rate", tankRates[4]);
						command.ExecuteNonQuery();
					}
					conn.Close();
				}
				// Set only after ExecuteNonQuery returns, so the flag is not reached if the
				// command throws.
				ExistsInDatabase = true;
			}

			// The event is raised after the lock is released, and only when an event source is
			// configured; without one the save happens with no notification.
			if (DBInfo.CREventSource != null)
			{
				DBInfo.CREventSource.AirCartTankConfiguration_Changed(_AirCartTankConfigurationID, _AirCartID, CREventTypeVerb.Update);
			}
		}

		/// <summary>
		/// Inserts a full row using the ID that SaveObject assigned, then raises a Create event.
		/// Its column list and parameters mirror UpdateSaved, so a new column has to be added in
		/// Load, ClearObject, UpdateSaved and InsertNew together.
		/// </summary>
		private void InsertNew(bool AddRevision)
		{
			if (AddRevision) { NewRevision(); }
			lock(typeof(DatabaseLocker)) { 
			string SQLInsert = "INSERT INTO aircarttankconfigurations (" +
				"aircarttankconfigurationid," +
				"aircartid," +
				"aircarttemplatetankconfigurationid," +
				"aircartmachinecontrollerid," +
				"description," +
				 "tank1size," +
                 "tank2size," +
                 "tank3size," +
                 "tank4size," +
                 "tank5size," +
				 "tanksizeunits," +
				 "configurationtype," +
				 "tank1operation," +
                 "tank2operation," +
                 "tank3operation," +
                 "tank4operation," +
                 "tank5operation," +
                 "tank1product," +
                 "tank2product," +
                 "tank3product," +
                 "tank4product," +
                 "tank5product," +
                 "tank1pct," +
                 "tank2pct," +
                 "tank3pct," +
                 "tank4pct," +
                 "tank5pct," +
				 "tank1fertplacement," +
                 "tank2fertplacement," +
                 "tank3fertplacement," +
                 "tank4fertplacement," +
                 "tank5fertplacement," +
				 "deleted," +
				 "tank1rate," +
				 "tank2rate," +
				 "tank3rate," +
				 "tank4rate," +
				 "tank5rate" +
				") VALUES (" +
				"@aircarttankconfigurationid," +
				"@aircartid," +
				"@aircarttemplatetankconfigurationid," +
				"@aircartmachinecontrollerid," +
				"@description," +
                "@tank1size," +
                "@tank2size," +
                "@tank3size," +
                "@tank4size," +
                "@tank5size," +
                "@tanksizeunits," +
				"@configurationtype," +
				"@tank1operation," +
                "@tank2operation," +
                "@tank3operation," +
                "@tank4operation," +
                "@tank5operation," +
                "@tank1product," +
                "@tank2product," +
                "@tank3product," +
                "@tank4product," +
                "@tank5product," +
                "@tank1pct," +
                "@tank2pct," +
                "@tank3pct," +
                "@tank4pct," +
                "@tank5pct," +
				"@tank1fertplacement," +
                "@tank2fertplacement," +
                "@tank3fertplacement," +
                "@tank4fertplacement," +
                "@tank5fertplacement," +
				"@deleted," +
				"@tank1rate," +
				"@tank2rate," +
				"@tank3rate," +
				"@tank4rate," +
				"@tank5rate" +");";

				using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
				{
					conn.Open();
					using (var command = new SQLiteCommand(SQLInsert, conn))
					{
						command.Parameters.AddWithValue("@aircartid", _AirCartID);
						command.Parameters.AddWithValue("@aircartmachinecontrollerid", _AirCartMachineControllerID);
						command.Parameters.AddWithValue("@description", _Description);
						command.Parameters.AddWithValue("@tank1size", tankSizes[0]);
						command.Parameters.AddWithValue("@tank2size", tankSizes[1]);
						command.Parameters.AddWithValue("@tank3size", tankSizes[2]);
						command.Parameters.AddWithValue("@tank4size", tankSizes[3]);
						command.Parameters.AddWithValue("@tank5size", tankSizes[4]);
						command.Parameters.AddWithValue("@tanksizeunits", _TankSizeUnits);
						command.Parameters.AddWithValue("@aircarttemplatetankconfigurationid", _AirCartTemplateTankConfigurationID);
						command.Parameters.AddWithValue("@configurationtype", _ConfigurationType);
						command.Parameters.AddWithValue("@tank1operation", tankOperations[0]);
						command.Parameters.AddWithValue("@tank2operation", tankOperations[1]);
						command.Parameters.AddWithValue("@tank3operation", tankOperations[2]);
						command.Parameters.AddWithValue("@tank4operation", tankOperations[3]);
						command.Parameters.AddWithValue("@tank5operation", tankOperations[4]);
						command.Parameters.AddWithValue("@tank1product", tankProducts[0]);
						command.Parameters.AddWithValue("@tank2product", tankProducts[1]);
						command.Parameters.AddWithValue("@tank3product", tankProducts[2]);
						command.Parameters.AddWithValue("@tank4product", tankProducts[3]);
						command.Parameters.AddWithValue("@tank5product", tankProducts[4]);
						command.Parameters.AddWithValue("@tank1pct", tankPcts[0]);
						command.Parameters.AddWithValue("@tank2pct", tankPcts[1]);
						command.Parameters.AddWithValue("@tank3pct", tankPcts[2]);
						command.Parameters.AddWithValue("@tank4pct", tankPcts[3]);
						command.Parameters.AddWithValue("@tank5pct", tankPcts[4]);
						command.Parameters.AddWithValue("@tank1fertplacement", tankFertPlacements[0]);
						command.Parameters.AddWithValue("@tank2fertplacement", tankFertPlacements[1]);
						command.Parameters.AddWithValue("@tank3fertplacement", tankFertPlacements[2]);
						command.Parameters.AddWithValue("@tank4fertplacement", tankFertPlacements[3]);
						command.Parameters.AddWithValue("@tank5fertplacement", tankFertPlacements[4]);
						command.Parameters.AddWithValue("@aircarttankconfigurationid", _AirCartTankConfigurationID);
						long deleted = this.Deleted ? 1 : 0;
						command.Parameters.AddWithValue("@deleted", deleted);
						command.Parameters.AddWithValue("@tank1rate", tankRates[0]);
						command.Parameters.AddWithValue("@tank2rate", tankRates[1]);
						command.Parameters.AddWithValue("@tank3rate", tankRates[2]);
						command.Parameters.AddWithValue("@tank4rate", tankRates[3]);
						command.Parameters.AddWithValue("@tank5rate", tankRates[4]);
						command.ExecuteNonQuery();
					}
					conn.Close();
				}
				ExistsInDatabase = true;
			}
			if (DBInfo.CREventSource != null)
			{
				DBInfo.CREventSource.AirCartTankConfiguration_Changed(_AirCartTankConfigurationID, _AirCartID, CREventTypeVerb.Create);
			}
		}

		/// <summary>
		/// Soft-deletes the row and records a deleted revision.
		/// </summary>
		public void Delete()
		{
			Delete(true);
		}
		
		/// <summary>
		/// Marks the row deleted = 1 instead of removing it, clears the object in memory, and
		/// raises a Destroy event for the former IDs.
		/// </summary>
		public void Delete(bool AddRevision) 
		{
			if (AddRevision) { NewDeletedRevision(); }
			
			// Both IDs are copied here because ClearObject, called inside the lock, resets them to
			// Guid.Empty before the event is raised.
			var destroyID = _AirCartTankConfigurationID;
			var destroyIDAircartID = _AirCartID;

			lock(typeof(DatabaseLocker)) { 
				// The row stays in the table. Load on this ID still finds it and reports Deleted =
				// true.
				string sql = "Update aircarttankconfigurations set deleted = 1 WHERE aircarttankconfigurationid=@aircarttankconfigurationid";
				using (var conn = new SQLiteConnection(DBInfo.ConnectionString))
				{
					using (var command = new SQLiteCommand(sql, conn))
					{
						conn.Open();
						command.Parameters.AddWithValue("@aircarttankconfigurationid", _AirCartTankConfigurationID);
						command.ExecuteNonQuery();
						// After this call the object holds no ID, so calling Save later would
						// create a new row with a new GUID instead of restoring the deleted one.
						ClearObject();
					}
					conn.Close();
				}
			}
			// Must follow ClearObject, which resets Deleted to false; without this line the
			// cleared object would report that it is not deleted.
			Deleted = true;
			if (DBInfo.CREventSource != null)
			{
				// Passes the captured IDs because the fields have already been cleared.
				DBInfo.CREventSource.AirCartTankConfiguration_Changed(destroyID, destroyIDAircartID, CREventTypeVerb.Destroy);
			}
		}
	}
}
