/*
 * Persists one seed-rate calculation row (farm, crop year, variety, seed lot, thousand-kernel
 * weight, plant stand, germination and mortality percentages, and two seeding rates with units) in
 * the SQLite table farmseedratecalcs. A row is read with Load, and written with Save, which first
 * checks whether the row's ID already exists and then runs either an UPDATE or an INSERT. Delete
 * only sets the deleted flag in the database, so the row stays in the table. Every database step
 * takes the process-wide lock on typeof(DatabaseLocker) and opens its own connection from
 * DBInfo.ConnectionString. Save(), Delete() and the public Delete(true) record a revision through
 * the base class before writing; Save(Revision) and Delete(false) do not.
 */
using System;
using System.Data;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using System.Data.SQLite;

using CropRecordsPCL.Models;

using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
	public class FarmSeedRateCalc : BaseRow, CropRecordsPCL.Models.IFarmSeedRateCalc
	{
		/// <summary>
		/// Base-class code that works through RowID() gets this table's primary key.
		/// </summary>
		public override Guid RowID()
		{
			return FarmSeedRateCalcID;
		}
		public	Guid FarmSeedRateCalcID { get; set; } = System.Guid.Empty;
		public	Guid FarmID { get; set; } = System.Guid.Empty;
		/// <summary>
		/// Each read builds a new Farm_Desktop from DBInfo and the current FarmID, so the object
		/// reflects FarmID at the moment of the read and is not cached. Assigning null stores
		/// Guid.Empty.
		/// </summary>
		public	CropRecordsClientDB.Farm_Desktop Farm
		{
			get { return new Farm_Desktop(DBInfo, FarmID); }
			set
			{
				if (value != null)
				{
					FarmID = value.FarmID;
				}
				else
				{
					FarmID = System.Guid.Empty;
				}
			}
		}
		/// <summary>
		/// Same as Farm but typed as the shared IFarm interface; both read and write the same
		/// FarmID.
		/// </summary>
		public 	CropRecordsPCL.Models.IFarm IFarm
		{
			get { return new Farm_Desktop(DBInfo, FarmID); }
			set
			{
				if (value != null)
				{
					FarmID = value.FarmID;
				}
				else
				{
					FarmID = System.Guid.Empty;
				}
			}
		}
		public	int CropYear { get; set; }
		public	Guid CropVarietyID { get; set; } = System.Guid.Empty;
		/// <summary>
		/// Each read builds a new CropVariety from CropVarietyID. Assigning null stores Guid.Empty;
		/// CropVarietyName is a separate stored copy and is not changed here.
		/// </summary>
		public	CropRecordsPCL.Models.ICropVariety ICropVariety
		{
			get { return new CropVariety(DBInfo, CropVarietyID); }
			set
			{
				if (value != null)
				{
					CropVarietyID = value.CropVarietyID;
				}
				else
				{
					CropVarietyID = System.Guid.Empty;
				}
			}
		}
		public	string CropVarietyName { get; set; } = "";
		public	string SeedLot { get; set; } = "";
		public	double TKW { get; set; }
		public	string TKW_Unit { get; set; } = "grams";
		public	double DesiredPlantStand { get; set; }
		public	string DesiredPlantStandUnit { get; set; } = "";
		/// <summary>
		/// Defaults to 100, and ClearObject resets it to 100 rather than 0.
		/// </summary>
		public	double GerminationPct { get; set; } = 100;
		public	double MortalityPct { get; set; }
		public	double SeedingRate { get; set; }
		public	string SeedingRateUnit { get; set; } = "lbs/acre";
		public	double AltSeedingRate { get; set; }
		public	string AltSeedingRateUnit { get; set; } = "lbs/acre";

		/// <summary>
		/// Creates an unsaved object; FarmSeedRateCalcID stays empty until SaveObject assigns a new
		/// Guid.
		/// </summary>
		public FarmSeedRateCalc(DBInfo dbinfo)
		{
			init();
			DBInfo = dbinfo;
		}
		/// <summary>
		/// Loads the given row at once. If the row is missing, the fields hold defaults but the ID
		/// is kept, so a later Save inserts under that ID.
		/// </summary>
		public FarmSeedRateCalc(DBInfo dbinfo, System.Guid FarmSeedRateCalcID)
		{
			init();
			DBInfo = dbinfo;
			Load(FarmSeedRateCalcID);
		}
		/// <summary>
		/// TableName and ObjectName are set before DBInfo and before any Load, so base-class code
		/// that uses them sees this table.
		/// </summary>
		private void init()
		{
			TableName = "farmseedratecalcs";
			ObjectName = "farmseedratecalc";
		}
		public bool Reload()
		{
			return Load(FarmSeedRateCalcID);
		} 
		/// <summary>
		/// Returns true only when a row with this ID was found. Guid.Empty skips the query and
		/// counts as not found.
		/// </summary>
		public bool Load(Guid FarmSeedRateCalcIDToLoad)
		{
			var returnval = false;
			if (FarmSeedRateCalcIDToLoad != Guid.Empty)
			{
				lock (typeof(DatabaseLocker))
				{
					const string strcmd = "SELECT * FROM farmseedratecalcs WHERE farmseedratecalcid=@farmseedratecalcid";
					using (var cn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
					{
						cn.Open();
						using (var cmd = new System.Data.SQLite.SQLiteCommand(strcmd, cn))
						{
							cmd.Parameters.AddWithValue("@farmseedratecalcid", FarmSeedRateCalcIDToLoad);
							using (var da = new SRSQLiteDataAdapter(cmd, TimingLogger))
							{
								DataTable dataTable = new DataTable();
								da.Fill(dataTable);

								if ((dataTable != null) && (dataTable.Rows.Count > 0))
								{
									var row = dataTable.Rows[0];

									FarmSeedRateCalcID = FarmSeedRateCalcIDToLoad;
									// FarmID is parsed from the column's text form, while
									// CropVarietyID below is cast directly from the stored value.
									FarmID = new Guid(row["farmid"].ToString());
									
									var cropyear = (Int64)row["cropyear"];
									CropYear = System.Convert.ToInt16(cropyear);
									
									CropVarietyID = (Guid)row["cropvarietyid"];
									CropVarietyName = row["cropvarietyname"].ToString();
									SeedLot = row["seedlot"].ToString();
									TKW = (double)row["tkw"];
									TKW_Unit = row["tkw_unit"].ToString();
									DesiredPlantStand = (double)row["desiredplantstand"];
									DesiredPlantStandUnit = row["desiredplantstandunit"].ToString();
									GerminationPct = (double)row["germinationpct"];
									MortalityPct = (double)row["mortalitypct"];
									SeedingRate = (double)row["seedingrate"];
									SeedingRateUnit = row["seedingrateunit"].ToString();
									AltSeedingRate = (double)row["altseedingrate"];
									AltSeedingRateUnit = row["altseedingrateunit"].ToString();
									
									
									// The flag is stored as an integer; any non-zero value reads
									// as deleted.
									var rowdeleted = (Int64)row["deleted"];
									Deleted = (rowdeleted == 0) ? false : true;

									ExistsInDatabase = true;
									returnval = true;
								}
							}
						}
						cn.Close();
					}
				}
			}


			// When nothing was loaded, all fields go back to their defaults, but the requested ID
			// is restored after ClearObject empties it.
			if (returnval == false)
			{
				ClearObject();
				FarmSeedRateCalcID = FarmSeedRateCalcIDToLoad;
			}

			return returnval;
		}
		private void ClearObject()
		{
			FarmSeedRateCalcID = Guid.Empty;
			FarmID = Guid.Empty;
			CropYear = 0;
			CropVarietyID = Guid.Empty;
			CropVarietyName = "";
			SeedLot = "";
			TKW = 0;
			TKW_Unit = "grams";
			DesiredPlantStand = 0;
			DesiredPlantStandUnit = "";
			GerminationPct = 100;
			MortalityPct = 0;
			SeedingRate = 0;
			SeedingRateUnit = "lbs/acre";
			AltSeedingRate = 0;
			AltSeedingRateUnit = "lbs/acre";
			Deleted = false;
		}
		/// <summary>
		/// Writes the row without recording a new revision.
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
		/// Decides between UPDATE and INSERT by querying for the ID first. The check and the write
		/// take the lock separately, so the lock is not held across both.
		/// </summary>
		private void SaveObject(bool AddRevision)
		{
			// An object that was never given an ID gets a new Guid here, and that Guid is then
			// used for both the existence check and the write.
			if (FarmSeedRateCalcID == System.Guid.Empty)
			{
				FarmSeedRateCalcID = System.Guid.NewGuid();
			}

			//See if the row is already in the DB. Do an update
			var rowAlreadyInDB = false;
			lock (typeof(DatabaseLocker))
			{
				var strcmd = "Select farmseedratecalcid From farmseedratecalcs WHERE farmseedratecalcid = @farmseedratecalcid";
				using (var cn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
				{
					using (var cmd = new System.Data.SQLite.SQLiteCommand(strcmd, cn))
					{
						cn.Open();

						cmd.Parameters.AddWithValue("@farmseedratecalcid", FarmSeedRateCalcID);

						using (var da = new SRSQLiteDataAdapter(cmd, TimingLogger))
						{
							DataTable dataTable = new DataTable();
							da.Fill(dataTable);

							if ((dataTable != null) && (dataTable.Rows.Count > 0))
							{
								rowAlreadyInDB = true;
							}
						}
					}
					cn.Close();
				}
			}

			if (rowAlreadyInDB)
			{
				this.UpdateSaved(AddRevision);
			}
			else
			{
				this.InsertNew(AddRevision);
			}

		}
		private void UpdateSaved(bool AddRevision)
		{
			// The revision is recorded before the row is written.
			if (AddRevision)
				NewRevision();

			lock (typeof(DatabaseLocker))
			{
				const string strcmd = "UPDATE farmseedratecalcs SET farmid=@farmid,cropyear=@cropyear,cropvarietyid=@cropvarietyid,cropvarietyname=@cropvarietyname,seedlot=@seedlot,tkw=@tkw,tkw_unit=@tkw_unit,desiredplantstand=@desiredplantstand,desiredplantstandunit=@desiredplantstandunit,germinationpct=@germinationpct,mortalitypct=@mortalitypct,seedingrate=@seedingrate,seedingrateunit=@seedingrateunit,altseedingrate=@altseedingrate,altseedingrateunit=@altseedingrateunit,deleted=@deleted WHERE farmseedratecalcid=@farmseedratecalcid;";
				using (var cn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
				{
					cn.Open();
					using (var cmd = new System.Data.SQLite.SQLiteCommand(strcmd, cn))
					{
						cmd.Parameters.AddWithValue("@farmid", FarmID);
						cmd.Parameters.AddWithValue("@cropyear", CropYear);
						cmd.Parameters.AddWithValue("@cropvarietyid", CropVarietyID);
						cmd.Parameters.AddWithValue("@cropvarietyname", CropVarietyName);
						cmd.Parameters.AddWithValue("@seedlot", SeedLot);
						cmd.Parameters.AddWithValue("@tkw", TKW);
						cmd.Parameters.AddWithValue("@tkw_unit", TKW_Unit);
						cmd.Parameters.AddWithValue("@desiredplantstand", DesiredPlantStand);
						cmd.Parameters.AddWithValue("@desiredplantstandunit", DesiredPlantStandUnit);
						cmd.Parameters.AddWithValue("@germinationpct", GerminationPct);
						cmd.Parameters.AddWithValue("@mortalitypct", MortalityPct);
						cmd.Parameters.AddWithValue("@seedingrate", SeedingRate);
						cmd.Parameters.AddWithValue("@seedingrateunit", SeedingRateUnit);
						cmd.Parameters.AddWithValue("@altseedingrate", AltSeedingRate);
						cmd.Parameters.AddWithValue("@altseedingrateunit", AltSeedingRateUnit);
						cmd.Parameters.AddWithValue("@farmseedratecalcid", FarmSeedRateCalcID);
						// Deleted is written as 1 or 0, which matches the Int64 read in Load.
						var deleted = Deleted ? 1L : 0L;
						cmd.Parameters.AddWithValue("@deleted", deleted);
						cmd.ExecuteNonQuery();
					}
					cn.Close();
				}
				ExistsInDatabase = true;
			}
		}
		private void InsertNew(bool AddRevision)
		{
			if (AddRevision)
				NewRevision();

			lock (typeof(DatabaseLocker))
			{
				// Column order here differs from the UPDATE, but every value is bound by name, so
				// the order does not matter.
				const string strcmd = "INSERT INTO farmseedratecalcs (farmseedratecalcid,deleted,farmid,cropyear,cropvarietyid,cropvarietyname,seedlot,tkw,tkw_unit,desiredplantstand,desiredplantstandunit,germinationpct,mortalitypct,seedingrate,seedingrateunit,altseedingrate,altseedingrateunit) VALUES (@farmseedratecalcid,@deleted,@farmid,@cropyear,@cropvarietyid,@cropvarietyname,@seedlot,@tkw,@tkw_unit,@desiredplantstand,@desiredplantstandunit,@germinationpct,@mortalitypct,@seedingrate,@seedingrateunit,@altseedingrate,@altseedingrateunit);";

				using (var cn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
				{
					cn.Open();
					using (var cmd = new System.Data.SQLite.SQLiteCommand(strcmd, cn))
					{
						cmd.Parameters.AddWithValue("@farmid", FarmID);
						cmd.Parameters.AddWithValue("@cropyear", CropYear);
						cmd.Parameters.AddWithValue("@cropvarietyid", CropVarietyID);
						cmd.Parameters.AddWithValue("@cropvarietyname", CropVarietyName);
						cmd.Parameters.AddWithValue("@seedlot", SeedLot);
						cmd.Parameters.AddWithValue("@tkw", TKW);
						cmd.Parameters.AddWithValue("@tkw_unit", TKW_Unit);
						cmd.Parameters.AddWithValue("@desiredplantstand", DesiredPlantStand);
						cmd.Parameters.AddWithValue("@desiredplantstandunit", DesiredPlantStandUnit);
						cmd.Parameters.AddWithValue("@germinationpct", GerminationPct);
						cmd.Parameters.AddWithValue("@mortalitypct", MortalityPct);
						cmd.Parameters.AddWithValue("@seedingrate", SeedingRate);
						cmd.Parameters.AddWithValue("@seedingrateunit", SeedingRateUnit);
						cmd.Parameters.AddWithValue("@altseedingrate", AltSeedingRate);
						cmd.Parameters.AddWithValue("@altseedingrateunit", AltSeedingRateUnit);
						cmd.Parameters.AddWithValue("@farmseedratecalcid", FarmSeedRateCalcID);
						var deletedint = Deleted ? 1L : 0L;
						cmd.Parameters.AddWithValue("@deleted", deletedint);
						cmd.ExecuteNonQuery();
					}
					cn.Close();
				}
				ExistsInDatabase = true;
			}
		}
		public void Delete()
		{
			Delete(true);
		}
		/// <summary>
		/// A soft delete: the row stays in the table with deleted = 1 and is still found by Load.
		/// </summary>
		public void Delete(bool AddRevision)
		{
			if (AddRevision)
			{
				NewDeletedRevision();
			}
			lock (typeof(DatabaseLocker))
			{
				const string strcmd = "Update farmseedratecalcs set deleted = 1 WHERE farmseedratecalcid=@farmseedratecalcid";
				using (var cn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
				{
					using (var cmd = new System.Data.SQLite.SQLiteCommand(strcmd, cn))
					{
						cn.Open();
						cmd.Parameters.AddWithValue("@farmseedratecalcid", FarmSeedRateCalcID);
						cmd.ExecuteNonQuery();

						// ClearObject runs after the command has executed, so the ID it clears was
						// already bound. Deleted is set after the lock is released because
						// ClearObject resets it to false.
						ClearObject();
					}
					cn.Close();
				}
			}
			Deleted = true;
		}
	}
}
