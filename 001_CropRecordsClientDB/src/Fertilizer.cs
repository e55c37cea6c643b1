/*
 * Maps one row of the fertilizers SQLite table onto an object and back. A constructor given an ID
 * loads the row at once. Load copies every column into properties, or on a miss clears the object
 * and keeps only the requested ID. SaveObject checks whether the ID is already stored and routes
 * to UpdateSaved or InsertNew. Delete marks the row deleted rather than removing it. Every
 * database step opens its own connection inside a lock on typeof(DatabaseLocker), and each write
 * reports a Create, Update or Destroy change through DBInfo.CREventSource when one is set.
 */
using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;

namespace CropRecordsClientDB
{
	public class Fertilizer
		: BaseRow
		, IFertilizer
		, IFertilizerProperties
	{
		/// <summary>
		/// Exposes FertilizerID as the row identity, so an unsaved object reports Guid.Empty until
		/// SaveObject assigns one.
		/// </summary>
		public override Guid RowID()
		{
			return FertilizerID;
		}

		public Guid FertilizerID { get; set; } = Guid.Empty;
		public string FertilizerName { get; set; } = "";
		public string Description { get; set; } = "";
		public double GallonsUSPerTonne { get; set; }
		public bool Obsolete { get; set; }
		public bool Liquid { get; set; }
		/// <summary>
		/// N, P, K and S are stored as integer columns; the trace elements below are doubles.
		/// </summary>
		public int N { get; set; }
		public int P { get; set; }
		public int K { get; set; }
		public int S { get; set; }
		public double Cu { get; set; }
		public double B { get; set; }
		public double Zn { get; set; }
		public double Mn { get; set; }
		public double Fe { get; set; }
		public double Mg { get; set; }
		public double Ca { get; set; }
		public string ColDescLine1 { get; set; } = "";
		public string ColDescLine2 { get; set; } = "";
		public string DefaultUnits { get; set; } = "";
		public string DefaultUnitsMetric { get; set; } = "";
		public string VRShortName { get; set; } = "";
		public string Packaging { get; set; } = "";

		/// <summary>
		/// Builds an empty, unsaved object bound to the given database; no query runs.
		/// </summary>
		public Fertilizer(DBInfo dbinfo)
		{
			Init();
			this.DBInfo = dbinfo;
		}

		/// <param name="fertilizerID">Load the Fertilizer with this ID.</param>
		public Fertilizer(DBInfo dbinfo, Guid fertilizerID)
		{
			// Init runs before Load so the names are set, and DBInfo must be assigned before Load
			// because Load reads its connection string.
			Init();
			this.DBInfo = dbinfo;
			Load(fertilizerID);
		}

		/// <summary>
		/// Sets the table and object names for this row type; both constructors call it first.
		/// </summary>
		private new void Init()
		{
			TableName = "fertilizers";
			ObjectName = "fertilizer";
		}

		/// <summary>
		/// Re-reads the row for the current FertilizerID, discarding unsaved edits. After a failed
		/// Load the ID is still set, so a later Reload can find the row once it exists.
		/// </summary>
		public bool Reload()
		{
			return Load(FertilizerID);
		}

		/// <summary>
		/// Returns true only when a row with this ID was found. Example: Guid.Empty skips the query
		/// entirely, the object is cleared and false is returned.
		/// </summary>
		private bool Load(Guid fertilizerID)
		{
			bool ReturnValue = false;
			if (fertilizerID != Guid.Empty)
			{
				string query = "SELECT * FROM fertilizers WHERE fertilizerid=@fertilizerid";
				// The static lock on typeof(DatabaseLocker) serializes this query with every other
				// locked database step in the process.
				lock (typeof(DatabaseLocker))
				{
					using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
					{
						connection.Open();
						using (SQLiteCommand command = new SQLiteCommand(query, connection))
						{
							command.Parameters.AddWithValue("@fertilizerid", fertilizerID);
							using (CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter adapter = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(command, TimingLogger))
							{
								DataTable tbl = new DataTable();
								adapter.Fill(tbl);
								// Only the first row is read. Zero rows leaves ReturnValue false
								// and falls through to the clearing step.
								if (tbl != null && tbl.Rows.Count > 0)
								{
									DataRow row = tbl.Rows[0];

									FertilizerID = fertilizerID;
									FertilizerName = row["fertilizer"].ToString();
									Description = row["description"].ToString();
									// These unboxing casts need each column value to be exactly a
									// double or long. A NULL comes back as DBNull, and the cast
									// throws InvalidCastException.
									GallonsUSPerTonne = (double)row["gallonsuspertonne"];
									long lN = (long)row["n"];
									// Convert.ToInt16 throws OverflowException for a stored value
									// outside -32768 to 32767, even though the property is an int.
									N = Convert.ToInt16(lN);
									long lP = (long)row["p"];
									P = Convert.ToInt16(lP);
									long lK = (long)row["k"];
									K = Convert.ToInt16(lK);
									long lS = (long)row["s"];
									S = Convert.ToInt16(lS);
									Cu = (double)row["cu"];
									B = (double)row["b"];
									Zn = (double)row["zn"];
									Mn = (double)row["mn"];
									Fe = (double)row["fe"];
									Mg = (double)row["mg"];
									Ca = (double)row["ca"];

									// Flags are stored as 0/1 integers, and any non-zero value
									// reads as true.
									long lObsolete = (long)row["obsolete"];
									Obsolete = lObsolete != 0;

									long lDeleted = (long)row["deleted"];
									Deleted = lDeleted != 0;

									long lLiquid = (long)row["liquid"];
									Liquid = lLiquid != 0;
									ColDescLine1 = row["coldescline1"].ToString();
									ColDescLine2 = row["coldescline2"].ToString();
									DefaultUnits = row["defaultunits"].ToString();
									DefaultUnitsMetric = row["defaultunitsmetric"].ToString();
									VRShortName = row["vrshortname"].ToString();
									Packaging = row["packaging"].ToString();
									// Marks the object as backed by a stored row.
									ExistsInDatabase = true;
									ReturnValue = true;
								}
							}
						}
						connection.Close();
					}
				}
			}
			// Clears the object on any miss, whether the ID was empty or simply not found, then
			// restores the requested ID.
			if (!ReturnValue)
			{
				ClearObject();
				FertilizerID = fertilizerID;   //just so we don't lose it
			}
			return ReturnValue;
		}

		/// <summary>
		/// Resets identity, text, flags and ExistsInDatabase; the N, P, K, S and trace-element
		/// values keep whatever they held.
		/// </summary>
		private void ClearObject()
		{
			FertilizerID = Guid.Empty;
			FertilizerName = "";
			Description = "";
			GallonsUSPerTonne = 0;
			Obsolete = false;
			ExistsInDatabase = false;
			Deleted = false;
			Liquid = false;
			ColDescLine1 = "";
			ColDescLine2 = "";
			DefaultUnits = "";
			DefaultUnitsMetric = "";
			VRShortName = "";
			Packaging = "";
		}

		/// <summary>
		/// Saves with a new revision recorded and always reports true; exceptions from the database
		/// propagate instead.
		/// </summary>
		public bool Save()
		{
			SaveObject(true);
			return true;
		}

		/// <summary>
		/// Saves without recording a new revision.
		/// </summary>
		public void Save(Revision rev)
		{
			SaveObject(false);
		}

		/// <summary>
		/// Upserts the object. An empty FertilizerID is first replaced with a new Guid, then a
		/// lookup on that ID chooses UPDATE or INSERT. AddRevision is passed through so either path
		/// can record a revision before writing.
		/// </summary>
		public void SaveObject(bool AddRevision)
		{
			if (FertilizerID == Guid.Empty)
				FertilizerID = Guid.NewGuid(); //assign a new identifier since none was given

			bool ObjectExists = false;
			lock (typeof(DatabaseLocker))
			{
				string query = "Select fertilizerid From fertilizers WHERE fertilizerid=@fertilizerid";
				using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
				{
					using (SQLiteCommand command = new SQLiteCommand(query, connection))
					{
						connection.Open();
						command.Parameters.AddWithValue("@fertilizerid", FertilizerID);
						using (CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter adapter = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(command, TimingLogger))
						{
							DataTable tbl = new DataTable();
							adapter.Fill(tbl);
							if (tbl != null && tbl.Rows.Count > 0)
							{
								ObjectExists = true;
							}
						}
					}
					connection.Close();
				}
			}

			// Routing goes by the stored row, not by ExistsInDatabase, so an object loaded with a
			// missing ID still inserts under that ID.
			if (ObjectExists)
				UpdateSaved(AddRevision);
			else
				InsertNew(AddRevision);
		}

		private void UpdateSaved(bool AddRevision)
		{
			// The revision is recorded before the lock is taken and before the row is written.
			if (AddRevision) { NewRevision(); }
			lock (typeof(DatabaseLocker))
			{
				// Writes every column except fertilizerid, including the deleted flag, so an
				// update can also revive or soft-delete a row.
				string Query = "UPDATE fertilizers " +
				"SET fertilizer=@fertilizer,description=@description,gallonsuspertonne=@gallonsuspertonne,n=@n,p=@p,k=@k,s=@s,cu=@cu,b=@b,zn=@zn,mn=@mn,fe=@fe,mg=@mg,ca=@ca,obsolete=@obsolete,liquid=@liquid,coldescline1=@coldescline1,coldescline2=@coldescline2,defaultunits=@defaultunits,defaultunitsmetric=@defaultunitsmetric,vrshortname=@vrshortname,packaging=@packaging,deleted=@deleted " +
				" WHERE fertilizerid=@fertilizerid;";
				using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
				{
					connection.Open();
					using (CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteCommand command = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteCommand(Query, connection, TimingLogger))
					{
						command.Parameters.AddWithValue("@fertilizer", FertilizerName);
						command.Parameters.AddWithValue("@description", Description);
						command.Parameters.AddWithValue("@n", N);
						command.Parameters.AddWithValue("@p", P);
						command.Parameters.AddWithValue("@k", K);
						command.Parameters.AddWithValue("@s", S);
						command.Parameters.AddWithValue("@cu", Cu);
						command.Parameters.AddWithValue("@b", B);
						command.Parameters.AddWithValue("@zn", Zn);
						command.Parameters.AddWithValue("@mn", Mn);
						command.Parameters.AddWithValue("@fe", Fe);
						command.Parameters.AddWithValue("@mg", Mg);
						command.Parameters.AddWithValue("@ca", Ca);

						command.Parameters.AddWithValue("@gallonsuspertonne", GallonsUSPerTonne);
						// Booleans go out as 1 or 0 longs, the same encoding Load reads back. For
						// example, Obsolete = true stores 1 and reloads as true.
						long lObsolete = Obsolete ? 1 : 0;
						command.Parameters.AddWithValue("@obsolete", lObsolete);
						long lLiquid = Liquid ? 1 : 0;
						command.Parameters.AddWithValue("@liquid", lLiquid);
						command.Parameters.AddWithValue("@fertilizerid", FertilizerID);
						command.Parameters.AddWithValue("@coldescline1", ColDescLine1);
						command.Parameters.AddWithValue("@coldescline2", ColDescLine2);
						command.Parameters.AddWithValue("@defaultunits", DefaultUnits);
						command.Parameters.AddWithValue("@defaultunitsmetric", DefaultUnitsMetric);
						command.Parameters.AddWithValue("@vrshortname", VRShortName);
						command.Parameters.AddWithValue("@packaging", Packaging);
						long lDeleted = Deleted ? 1 : 0;
						command.Parameters.AddWithValue("@deleted", lDeleted);
						command.ExecuteNonQuery();
					}
					connection.Close();
				}
				// The change event fires inside the lock, after the connection is closed.
				ExistsInDatabase = true;
				if (DBInfo.CREventSource != null)
				{
					DBInfo.CREventSource.Fertilizer_Changed(FertilizerID, CREventTypeVerb.Update);
				}
			}
		}

		private void InsertNew(bool AddRevision)
		{
			// Same ordering as UpdateSaved: revision first, then the INSERT under the lock.
			if (AddRevision) { NewRevision(); }
			lock (typeof(DatabaseLocker))
			{
				// Inserts all 24 columns; SaveObject has just found no row with this fertilizerid.
				string Query = "INSERT INTO fertilizers (fertilizerid,fertilizer,description,gallonsuspertonne,n,p,k,s,cu,b,zn,mn,fe,mg,ca,obsolete,liquid,coldescline1,coldescline2,defaultunits,defaultunitsmetric,vrshortname,packaging,deleted) " +
				"VALUES (@fertilizerid,@fertilizer,@description,@gallonsuspertonne,@n,@p,@k,@s,@cu,@b,@zn,@mn,@fe,@mg,@ca,@obsolete,@liquid,@coldescline1,@coldescline2,@defaultunits,@defaultunitsmetric,@vrshortname,@packaging,@deleted);";
				using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
				{
					connection.Open();
					using (SQLiteCommand command = new SQLiteCommand(Query, connection))
					{
						command.Parameters.AddWithValue("@fertilizer", FertilizerName);
						command.Parameters.AddWithValue("@description", Description);
						command.Parameters.AddWithValue("@gallonsuspertonne", GallonsUSPerTonne);
						command.Parameters.AddWithValue("@n", N);
						command.Parameters.AddWithValue("@p", P);
						command.Parameters.AddWithValue("@k", K);
						command.Parameters.AddWithValue("@s", S);
						command.Parameters.AddWithValue("@cu", Cu);
						command.Parameters.AddWithValue("@b", B);
						command.Parameters.AddWithValue("@zn", Zn);
						command.Parameters.AddWithValue("@mn", Mn);
						command.Parameters.AddWithValue("@fe", Fe);
						command.Parameters.AddWithValue("@mg", Mg);
						command.Parameters.AddWithValue("@ca", Ca);
						command.Parameters.AddWithValue("@fertilizerid", FertilizerID);
						long lObsolete = Obsolete ? 1 : 0;
						command.Parameters.AddWithValue("@obsolete", lObsolete);
						long lLiquid = Liquid ? 1 : 0;
						command.Parameters.AddWithValue("@liquid", lLiquid);
						command.Parameters.AddWithValue("@coldescline1", ColDescLine1);
						command.Parameters.AddWithValue("@coldescline2", ColDescLine2);
						command.Parameters.AddWithValue("@defaultunits", DefaultUnits);
						command.Parameters.AddWithValue("@defaultunitsmetric", DefaultUnitsMetric);
						command.Parameters.AddWithValue("@vrshortname", VRShortName);
						command.Parameters.AddWithValue("@packaging", Packaging);
						long lDeleted = Deleted ? 1 : 0;
						command.Parameters.AddWithValue("@deleted", lDeleted);
						command.ExecuteNonQuery();
					}
					connection.Close();
				}
				ExistsInDatabase = true;
				if (DBInfo.CREventSource != null)
				{
					// Reports Create, whereas UpdateSaved reports Update for the same ID.
					DBInfo.CREventSource.Fertilizer_Changed(FertilizerID, CREventTypeVerb.Create);
				}
			}
		}

		/// <summary>
		/// Soft-deletes with a revision and always returns true.
		/// </summary>
		public bool Delete()
		{
			Delete(true);
			return true;
		}

		/// <summary>
		/// Sets deleted = 1 on the stored row rather than removing it. The ID is copied first
		/// because ClearObject resets FertilizerID to Guid.Empty, and the event still needs it.
		/// Afterwards the object is cleared, Deleted is true and ExistsInDatabase is false.
		/// </summary>
		public void Delete(bool AddRevision)
		{
			if (AddRevision) { NewDeletedRevision(); }
			Guid tempID = FertilizerID;
			lock (typeof(DatabaseLocker))
			{
				string Query = "Update fertilizers set deleted = 1 WHERE fertilizerid=@fertilizerid";
				using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
				{
					using (SQLiteCommand command = new SQLiteCommand(Query, connection))
					{
						connection.Open();
						command.Parameters.AddWithValue("@fertilizerid", FertilizerID);
						command.ExecuteNonQuery();
						ClearObject();
					}
					connection.Close();
				}
			}
			Deleted = true;
			if (DBInfo.CREventSource != null)
			{
				DBInfo.CREventSource.Fertilizer_Changed(tempID, CREventTypeVerb.Destroy);
			}
		}

		/// <summary>
		/// Delegates to Fertilizer_Manager and casts each price it returns to IProductPrice; Cast
		/// throws InvalidCastException for an element that does not implement it.
		/// </summary>
		public List<IProductPrice> IGetPricesForFarm(Guid FarmID)
		{
			return Fertilizer_Manager.GetPricesForFarm(this, FarmID).Cast<IProductPrice>().ToList();
		}

		/// <summary>
		/// Same delegation, for the farm's default prices.
		/// </summary>
		public List<IProductPrice> IGetDefaultPrices(IFarm farm)
		{
			return Fertilizer_Manager.GetDefaultPrices(this, farm).Cast<IProductPrice>().ToList();
		}
	}
}
