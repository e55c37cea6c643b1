/*
 * Reads farm-scoped lists from the farm's SQLite database: variable-rate map reports, 3D maps,
 * crop plantings with observations in a date range, farm field settings, a field and crop listing,
 * and soil test reports. Every method follows the same path. It takes the process-wide lock on the
 * DatabaseLocker type, opens a new connection from farm.DBInfo, runs one parameterized query
 * filtered to farm.FarmID and to rows whose deleted flag is 0, and fills a DataTable through
 * SRSQLiteDataAdapter with farm.TimingLogger. Most methods read only ids from the rows and build
 * full objects by passing farm.DBInfo and each id to a constructor. Several of them collect the
 * ids first and construct the objects after the connection is closed, while still holding the
 * lock.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Helper;

namespace CropRecordsClientDB
{
	public static partial class Farm_Manager
	{
		/// <summary>
		/// Returns one VariableRateMapReport per live report of this farm, newest report date
		/// first, or an empty list when none match. Each object is built from its id while the
		/// query's connection is still open.
		/// </summary>
		public static List<VariableRateMapReport> VariableRateMapReports(this Farm_Desktop farm)
		{
			var variableRateMapReports = new List<VariableRateMapReport>();
			var SQL = "SELECT * FROM variableratemapreports WHERE deleted=0 and farmid=@farmid ORDER BY reportdate DESC";
			lock (typeof(DatabaseLocker))
			{
				using (var con = new SQLiteConnection(farm.DBInfo.ConnectionString))
				{
					con.Open();
					using (var cmd = new SQLiteCommand(SQL, con))
					{
						cmd.Parameters.AddWithValue("@farmid", farm.FarmID);
						using (var table = new DataTable())
						{
							using (var da = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
							{
								da.Fill(table);
								if (table != null && table.Rows.Count > 0)
								{
									foreach (DataRow row in table.Rows)
									{
										var id = new Guid(row["variableratemapreportid"].ToString());
										var vr = new VariableRateMapReport(farm.DBInfo, id);
										variableRateMapReports.Add(vr);
									}
								}
							}
						}
					}
					con.Close();
				}
			}
			return variableRateMapReports;
		}

		/// <summary>
		/// Builds lightweight summaries of the same reports as VariableRateMapReports, without
		/// loading full report objects: id, description, a formatted report date and the number of
		/// live prescriptions.
		/// </summary>
		public static List<VariableRateMapReportStruct> VariableRateMapReportStructs(this Farm_Desktop farm)
		{
			var variableRateMapReports = new List<VariableRateMapReportStruct>();
			// The deleted=0 test for prescriptions sits in the LEFT OUTER JOIN's ON clause rather
			// than in WHERE, so a report with no live prescriptions still yields a row.
			// count(column) skips the NULLs that row produces. For example, a report with three
			// prescriptions, one of them deleted, gets 2, and a report with none gets 0.
			var SQL =
				"SELECT variableratemapreports.variableratemapreportid, variableratemapreports.description, variableratemapreports.reportdate, count(variableratemapreportprescriptionid) as prescriptioncount FROM variableratemapreports LEFT OUTER JOIN variableratemapreportprescriptions on variableratemapreports.variableratemapreportid = variableratemapreportprescriptions.variableratemapreportid and variableratemapreportprescriptions.deleted=0 WHERE variableratemapreports.deleted=0 and variableratemapreports.farmid=@farmid GROUP BY variableratemapreports.variableratemapreportid, variableratemapreports.description, variableratemapreports.reportdate ORDER BY reportdate DESC";
			lock (typeof(DatabaseLocker))
			{
				using (var con = new SQLiteConnection(farm.DBInfo.ConnectionString))
				{
					con.Open();
					using (var cmd = new SQLiteCommand(SQL, con))
					{
						cmd.Parameters.AddWithValue("@farmid", farm.FarmID);
						using (var table = new DataTable())
						{
							using (var da = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
							{
								da.Fill(table);
								if (table != null && table.Rows.Count > 0)
								{
									foreach (DataRow row in table.Rows)
									{
										var id = new Guid(row["variableratemapreportid"].ToString());
										var desc = row["description"].ToString();
										// SQLite returns the count as a 64-bit integer, so it is
										// unboxed straight to long. A cast to int here would
										// throw.
										var pc = (long)row["prescriptioncount"];
										// reportdate holds DateTime ticks and is read as a UTC
										// instant. It is shown below in the local time zone, which
										// can move the displayed day when the stored time is near
										// midnight UTC.
										var date = new DateTime((long)row["reportdate"], DateTimeKind.Utc);
										var vrs = new VariableRateMapReportStruct();
										vrs.VariableRateMapReportID = id;
										vrs.Description = desc;
										vrs.PrescriptionCount = pc;
										// The format gives the abbreviated weekday, the
										// abbreviated month, the day without a leading zero and a
										// four-digit year. It uses the current culture's names.
										vrs.ReportDate = date.ToLocalTime().ToString("ddd, MMM d, yyyy");
										variableRateMapReports.Add(vrs);
									}
								}
							}
						}
					}
					con.Close();
				}
			}
			return variableRateMapReports;
		}

		/// <summary>
		/// Returns the active, live crop plantings of this farm that have at least one live 3D map
		/// whose creation ticks fall within StartDate..EndDate inclusive. Each planting appears
		/// once, in order of its first map by field name, then by creation time.
		/// </summary>
		public static List<CropPlanting> GetCropPlantingsMap3DInDateRange(this Farm_Desktop farm, DateTime StartDate,
			DateTime EndDate)
		{
			var ids = new List<Guid>(); //keep track of the ids so we don't add a field twice
			var cropPlantings = new List<CropPlanting>();
			var SQL =
				@"SELECT fields.fieldname, map3ds.map3did, map3ds.fieldid, map3ds.datecreatedticks, map3ds.cropplantingid 
                FROM (map3ds INNER JOIN Fields ON map3ds.fieldid = fields.fieldid) INNER JOIN cropplantings on map3ds.cropplantingid = cropplantings.cropplantingid
                WHERE (((map3ds.deleted)=0) AND ((map3ds.datecreatedticks)>=@startdate) AND ((map3ds.datecreatedticks)<=@enddate) AND((fields.deleted)=0) AND ((cropplantings.deleted)=0) AND (cropplantings.farmid=@farmid) and cropplantings.active=1)
                ORDER BY fields.fieldname, map3ds.datecreatedticks;";
			lock (typeof(DatabaseLocker))
			{
				using (var con = new SQLiteConnection(farm.DBInfo.ConnectionString))
				{
					con.Open();
					using (var cmd = new SQLiteCommand(SQL, con))
					{
						cmd.Parameters.AddWithValue("@farmid", farm.FarmID);
						// Both bounds are converted to UTC before taking ticks, so they compare
						// against stored datecreatedticks as UTC instants. A bound with an
						// unspecified kind is treated as local time by ToUniversalTime.
						cmd.Parameters.AddWithValue("@startdate", StartDate.ToUniversalTime().Ticks);
						cmd.Parameters.AddWithValue("@enddate", EndDate.ToUniversalTime().Ticks);
						using (var table = new DataTable())
						{
							using (var da = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
							{
								da.Fill(table);
								if (table != null && table.Rows.Count > 0)
								{
									foreach (DataRow row in table.Rows)
									{
										var cropPlantingId = new Guid(row["cropplantingid"].ToString());
										// Several maps of one planting produce several rows. The
										// first occurrence wins, which keeps the SQL ordering.
										// List.Contains is a linear scan, so the cost grows with
										// the square of the number of distinct plantings.
										if (!ids.Contains(cropPlantingId))
										{
											ids.Add(cropPlantingId);
										}
									}
								}
							}
						}
					}
					con.Close();
				}
				// The plantings are constructed after the connection has closed but inside the
				// lock. A C# lock can be re-entered by the same thread, so constructors that take
				// this lock again do not block here.
				foreach (var guid in ids)
				{
					cropPlantings.Add(new CropPlanting(farm.DBInfo, guid));
				}
			}
			return cropPlantings;
		}

		/// <summary>
		/// Returns the ids of live 3D maps created within the UTC-converted date range for this
		/// farm's active, live plantings on live fields. The ids are ordered by
		/// ToNaturalNumericOrder2 on field name and creation ticks, not by the SQL ORDER BY.
		/// </summary>
		public static List<Guid> GetMap3DInDateRange(this Farm_Desktop farm, DateTime StartDate, DateTime EndDate)
		{
			var map3ids = new List<Guid>();
			var SQL =
				@"SELECT fields.fieldname, map3ds.map3did, map3ds.fieldid, map3ds.datecreatedticks
                FROM (map3ds INNER JOIN Fields ON map3ds.fieldid = fields.fieldid) INNER JOIN cropplantings on map3ds.cropplantingid = cropplantings.cropplantingid
                WHERE (((map3ds.deleted)=0) AND ((map3ds.datecreatedticks)>=@startdate) AND ((map3ds.datecreatedticks)<=@enddate) AND((fields.deleted)=0) AND ((cropplantings.deleted)=0) AND (cropplantings.farmid=@farmid) and cropplantings.active=1)
                ORDER BY fields.fieldname, map3ds.datecreatedticks;";
			lock (typeof(DatabaseLocker))
			{
				using (var con = new SQLiteConnection(farm.DBInfo.ConnectionString))
				{
					con.Open();
					using (var cmd = new SQLiteCommand(SQL, con))
					{
						cmd.Parameters.AddWithValue("@startdate", StartDate.ToUniversalTime().Ticks);
						cmd.Parameters.AddWithValue("@enddate", EndDate.ToUniversalTime().Ticks);
						cmd.Parameters.AddWithValue("@farmid", farm.FarmID);
						using (var table = new DataTable())
						{
							using (var da = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
							{
								da.Fill(table);
								// The ids are read from the reordered table, so the order of the
								// returned list comes from ToNaturalNumericOrder2. Any row order
								// that method produces replaces the query's alphabetical
								// field-name order.
								var tableInOrder = table.ToNaturalNumericOrder2("fieldname", "datecreatedticks", true);
								if (tableInOrder != null && tableInOrder.Rows.Count > 0)
								{ 
									foreach (DataRow row in tableInOrder.Rows)
									{
										var map3id = new Guid(row["map3did"].ToString());
										// Repeated map ids are kept only at their first position.
										if (!map3ids.Contains(map3id))
										{
											map3ids.Add(map3id);
										}
									}
								}
							}
						}
					}
					con.Close();
				}
			}
			return map3ids;
		}

		/// <summary>
		/// Returns one Map3D per crop planting: the newest map created within the UTC-converted
		/// date range. The order follows field name.
		/// </summary>
		public static List<Map3D> GetMostRecentMap3DInDateRange(this Farm_Desktop farm, DateTime StartDate, DateTime EndDate)
		{
			var CropPlantingIds = new List<Guid>();
			var map3Ds = new List<Map3D>();
			// Within each field name, rows come newest first because of datecreatedticks desc.
			// That is what lets the first row seen for a planting be its latest map.
			var SQL =
				@"SELECT fields.fieldname, map3ds.map3did, map3ds.fieldid, map3ds.datecreatedticks, map3ds.cropplantingid 
                FROM (map3ds INNER JOIN Fields ON map3ds.fieldid = fields.fieldid) INNER JOIN cropplantings on map3ds.cropplantingid = cropplantings.cropplantingid
                WHERE (((map3ds.deleted)=0) AND ((map3ds.datecreatedticks)>=@startdate) AND ((map3ds.datecreatedticks)<=@enddate) AND((fields.deleted)=0) AND ((cropplantings.deleted)=0) AND (cropplantings.farmid=@farmid) and cropplantings.active=1)
                ORDER BY fields.fieldname, map3ds.datecreatedticks desc;";
			lock (typeof(DatabaseLocker))
			{
				using (var con = new SQLiteConnection(farm.DBInfo.ConnectionString))
				{
					con.Open();
					using (var cmd = new SQLiteCommand(SQL, con))
					{
						cmd.Parameters.AddWithValue("@farmid", farm.FarmID);
						cmd.Parameters.AddWithValue("@startdate", StartDate.ToUniversalTime().Ticks);
						cmd.Parameters.AddWithValue("@enddate", EndDate.ToUniversalTime().Ticks);
						using (var table = new DataTable())
						{
							using (var da = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
							{
								da.Fill(table);
								if (table != null && table.Rows.Count > 0)
								{ 
									foreach (DataRow row in table.Rows)
									{
										var cropPlantingId = new Guid(row["cropplantingid"].ToString());
										var map3DId = new Guid(row["map3did"].ToString());
										// For example, if planting P has maps at ticks 200 and 100
										// on one field, the rows arrive as 200 then 100. The map
										// at 200 is loaded, and the map at 100 is skipped because
										// P is already recorded. If a planting's maps sit on
										// fields with different names, the newest map on the
										// alphabetically first field is the one kept.
										if (!CropPlantingIds.Contains(cropPlantingId))
										{
											CropPlantingIds.Add(cropPlantingId);
											map3Ds.Add(new Map3D(farm.DBInfo, map3DId)); 
										}
									}
								}
							}
						}
					}
					con.Close();
				}
			}
			return map3Ds;
		}

		/// <summary>
		/// Returns the live crop plantings of this farm that have live weed observations dated
		/// within StartDate..EndDate inclusive, each once, ordered by crop planting id. Unlike the
		/// map queries, this one does not require cropplantings.active=1.
		/// </summary>
		public static List<CropPlanting> GetCropPlantingsScoutedInDateRange(this Farm_Desktop farm, DateTime StartDate,
			DateTime EndDate)
		{
			var ids = new List<Guid>();
			var cropPlantings = new List<CropPlanting>();
			// The filters are in HAVING, and every column they test appears in GROUP BY, so they
			// act like a WHERE clause. The grouping collapses repeated observations into one row
			// per planting, field and date.
			var SQL =
				@"SELECT weedobservations.cropplantingid, weedobservations.observationdate
                FROM (weedobservations INNER JOIN fields ON weedobservations.fieldid = fields.fieldid) INNER JOIN cropplantings ON weedobservations.cropplantingid = cropplantings.cropplantingid
                GROUP BY weedobservations.cropplantingid, weedobservations.fieldid, weedobservations.deleted, weedobservations.observationdate, fields.deleted, cropplantings.deleted, cropplantings.farmid
                HAVING (((weedobservations.deleted)=0) AND ((weedobservations.observationdate)>=@startdate) AND ((weedobservations.observationdate)<=@enddate) AND((fields.deleted)=0) AND ((cropplantings.deleted)=0) AND (cropplantings.farmid=@farmid))
                ORDER BY weedobservations.cropplantingid;";
			lock (typeof(DatabaseLocker))
			{
				using (var con = new SQLiteConnection(farm.DBInfo.ConnectionString))
				{
					con.Open();
					using (var cmd = new SQLiteCommand(SQL, con))
					{
						cmd.Parameters.AddWithValue("@farmid", farm.FarmID);
						// These bounds are passed as the ticks of the DateTime values as given,
						// with no UTC conversion as in the map queries. The kind of the caller's
						// values therefore decides which stored observation dates match.
						cmd.Parameters.AddWithValue("@startdate", StartDate.Ticks);
						cmd.Parameters.AddWithValue("@enddate", EndDate.Ticks);
						using (var table = new DataTable())
						{
							using (var da = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
							{
								da.Fill(table);
								if (table != null && table.Rows.Count > 0)
								{
									foreach (DataRow row in table.Rows)
									{
										var cropPlantingId = new Guid(row["cropplantingid"].ToString());
										// One planting observed on several dates or fields still
										// gives several grouped rows, so ids are de-duplicated
										// here before objects are built.
										if (!ids.Contains(cropPlantingId))
										{
											ids.Add(cropPlantingId);
										}
									}
								}
							}
						}
					}
					con.Close();
				}
				foreach (var guid in ids)
				{
					cropPlantings.Add(new CropPlanting(farm.DBInfo, guid));
				}
			}
			return cropPlantings;
		}

		/// <summary>
		/// Same shape as GetCropPlantingsScoutedInDateRange, but over live plant stand
		/// observations, compared on observationdateticks with unconverted bounds. It returns each
		/// matching live planting of this farm once, in planting id order.
		/// </summary>
		public static List<CropPlanting> GetCropPlantingsCheckedForPlantStandsInDateRange(this Farm_Desktop farm,
			DateTime StartDate, DateTime EndDate)
		{
			var ids = new List<Guid>();
			var cropPlantings = new List<CropPlanting>();
			var SQL =
				@"SELECT plantstandobservations.cropplantingid, plantstandobservations.observationdateticks
                FROM (plantstandobservations INNER JOIN fields ON plantstandobservations.fieldid = fields.fieldid) INNER JOIN cropplantings ON plantstandobservations.cropplantingid = cropplantings.cropplantingid
                GROUP BY plantstandobservations.cropplantingid, plantstandobservations.fieldid, plantstandobservations.deleted, plantstandobservations.observationdateticks, fields.deleted, cropplantings.deleted, cropplantings.farmid
                HAVING (((plantstandobservations.deleted)=0) AND ((plantstandobservations.observationdateticks)>=@startdate) AND ((plantstandobservations.observationdateticks)<=@enddate) AND((fields.deleted)=0) AND ((cropplantings.deleted)=0) AND (cropplantings.farmid=@farmid))
                ORDER BY plantstandobservations.cropplantingid;";
			lock (typeof(DatabaseLocker))
			{
				using (var con = new SQLiteConnection(farm.DBInfo.ConnectionString))
				{
					con.Open();
					using (var cmd = new SQLiteCommand(SQL, con))
					{
						cmd.Parameters.AddWithValue("@farmid", farm.FarmID);
						cmd.Parameters.AddWithValue("@startdate", StartDate.Ticks);
						cmd.Parameters.AddWithValue("@enddate", EndDate.Ticks);
						using (var table = new DataTable())
						{
							using (var da = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
							{
								da.Fill(table);
								if (table != null && table.Rows.Count > 0)
								{
									foreach (DataRow row in table.Rows)
									{
										var cropPlantingId = new Guid(row["cropplantingid"].ToString());
										if (!ids.Contains(cropPlantingId))
										{
											ids.Add(cropPlantingId);
										}
									}
								}
							}
						}
					}
					con.Close();
				}
				foreach (var guid in ids)
				{
					cropPlantings.Add(new CropPlanting(farm.DBInfo, guid));
				}
			}
			return cropPlantings;
		}

		/// <summary>
		/// Same shape again over live VR zone observations. Matching plantings are returned once
		/// each, ordered by planting id, and the active flag is not checked.
		/// </summary>
		public static List<CropPlanting> GetCropPlantingsCheckedForVRZonesInDateRange(this Farm_Desktop farm,
			DateTime StartDate, DateTime EndDate)
		{
			var ids = new List<Guid>();
			var cropPlantings = new List<CropPlanting>();
			var SQL =
				@"SELECT vrzoneobservations.cropplantingid, vrzoneobservations.observationdateticks
                FROM (vrzoneobservations INNER JOIN fields ON vrzoneobservations.fieldid = fields.fieldid) INNER JOIN cropplantings ON vrzoneobservations.cropplantingid = cropplantings.cropplantingid
                GROUP BY vrzoneobservations.cropplantingid, vrzoneobservations.fieldid, vrzoneobservations.deleted, vrzoneobservations.observationdateticks, fields.deleted, cropplantings.deleted, cropplantings.farmid
                HAVING (((vrzoneobservations.deleted)=0) AND ((vrzoneobservations.observationdateticks)>=@startdate) AND ((vrzoneobservations.observationdateticks)<=@enddate) AND((fields.deleted)=0) AND ((cropplantings.deleted)=0) AND (cropplantings.farmid=@farmid))
                ORDER BY vrzoneobservations.cropplantingid;";
			lock (typeof(DatabaseLocker))
			{
				using (var con = new SQLiteConnection(farm.DBInfo.ConnectionString))
				{
					con.Open();
					using (var cmd = new SQLiteCommand(SQL, con))
					{
						cmd.Parameters.AddWithValue("@farmid", farm.FarmID);
						cmd.Parameters.AddWithValue("@startdate", StartDate.Ticks);
						cmd.Parameters.AddWithValue("@enddate", EndDate.Ticks);
						using (var table = new DataTable())
						{
							using (var da = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
							{
								da.Fill(table);
								if (table != null && table.Rows.Count > 0)
								{
									foreach (DataRow row in table.Rows)
									{
										var cropPlantingId = new Guid(row["cropplantingid"].ToString());
										if (!ids.Contains(cropPlantingId))
										{
											ids.Add(cropPlantingId);
										}
									}
								}
							}
						}
					}
					con.Close();
				}
				foreach (var guid in ids)
				{
					cropPlantings.Add(new CropPlanting(farm.DBInfo, guid));
				}
			}
			return cropPlantings;
		}

		/// <summary>
		/// Returns the live setting for this farm and field. If no row matches, it returns the
		/// object made by the one-argument constructor, which has no id loaded.
		/// </summary>
		public static FarmFieldSetting_Desktop FarmFieldSetting(this Farm_Desktop farm, Guid FieldID)
		{
			// This default is what the caller receives on an empty result. It is replaced only
			// when a matching row exists.
			var farmFieldSetting = new FarmFieldSetting_Desktop(farm.DBInfo);
			var SQL = "SELECT * FROM farmfieldsettings WHERE deleted=0 and farmid=@farmid and fieldid=@fieldid";
			lock (typeof(DatabaseLocker))
			{
				using (var con = new SQLiteConnection(farm.DBInfo.ConnectionString))
				{
					con.Open();
					using (var cmd = new SQLiteCommand(SQL, con))
					{
						cmd.Parameters.AddWithValue("@farmid", farm.FarmID);
						cmd.Parameters.AddWithValue("@fieldid", FieldID);
						using (var table = new DataTable())
						{
							using (var da = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
							{
								da.Fill(table);
								if (table != null && table.Rows.Count > 0)
								{
									// Only the first matching row is used if more than one live
									// setting exists for the pair. The direct Guid cast requires
									// the adapter to hand back this column as a Guid value; a
									// string or byte value would throw InvalidCastException.
									var id = (Guid)table.Rows[0]["farmfieldsettingid"];
									farmFieldSetting = new FarmFieldSetting_Desktop(farm.DBInfo, id);
								}
							}
						}
					}
					con.Close();
				}
			}
			return farmFieldSetting;
		}

		/// <summary>
		/// Returns every live field setting of this farm, in the order the query yields them. Ids
		/// are gathered first and the objects are built only after the connection is closed.
		/// </summary>
		public static List<FarmFieldSetting_Desktop> FarmFieldSettings(this Farm_Desktop farm)
		{
			var farmFieldSettings = new List<FarmFieldSetting_Desktop>();
			var farmFieldSettingsIds = new List<Guid>();
			var SQL = "SELECT * FROM farmfieldsettings WHERE deleted=0 and farmid=@farmid";
			lock (typeof(DatabaseLocker))
			{
				using (var con = new SQLiteConnection(farm.DBInfo.ConnectionString))
				{
					con.Open();
					using (var cmd = new SQLiteCommand(SQL, con))
					{
						cmd.Parameters.AddWithValue("@farmid", farm.FarmID);
						using (var table = new DataTable())
						{
							using (var da = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
							{
								da.Fill(table);
								if (table != null && table.Rows.Count > 0)
								{
									foreach (DataRow dr in table.Rows)
									{
										// Same Guid cast rule as in FarmFieldSetting: the column
										// must come back typed as Guid for this unboxing to
										// succeed.
										var ffsID = (Guid)dr["farmfieldsettingid"];
										farmFieldSettingsIds.Add(ffsID);
									}
								}
							}
						}
					}
					con.Close();
				}
				//This has to be done because cropplantingyears table configured will also lock this database
				//and cause a board lock if FarmFieldSetting class is created inside of the connections above
				foreach (var id in farmFieldSettingsIds)
				{
					var ffs = new FarmFieldSetting_Desktop(farm.DBInfo, id);
					farmFieldSettings.Add(ffs);
				}
			}
			return farmFieldSettings;
		}

		/// <summary>
		/// Produces a flat listing for the farm, with one struct per row of the join of active
		/// settings, active live plantings and their varieties. Rows are reordered by
		/// ToNaturalNumericOrder2 on field name and crop year. Any exception is logged through
		/// NLog, and the structs built before the failure are returned, so a partial list can come
		/// back without an error.
		/// </summary>
		public static List<FieldCropYearStruct> GetFarmFieldsAndCropsFast(this Farm_Desktop farm)
		{
			var fieldCropYearStructs = new List<FieldCropYearStruct>();
			try
			{
				// Fields are included only if this farm has an active, live farmfieldsettings row
				// for them. The LEFT JOINs keep plantings that have no variety row. The WHERE test
				// accepts a variety's deleted flag of 0 or NULL, which lets those plantings
				// through. A planting with two live varieties yields two rows and so two structs.
				var SQL =
					@"SELECT cropplantings.farmid, fields.fieldname, cropplantings.cropyear, 
                            fields.fieldid, cropplantings.plantingdescription,cropplantings.cropplantingid, cropplantings.acreslinkedtofield,
                            fields.deleted, cropplantings.deleted, cropplantings.acres as cropplantingsacres, 
                            cropplantingvarieties.deleted, cropplantingvarieties.cropvarietyname, crops.crop, cropvarieties.cropvariety, cropplantingvarieties.cropvarietyid 
                            FROM fields 
                            INNER JOIN farmfieldsettings ON farmfieldsettings.fieldid=fields.fieldid and farmfieldsettings.farmid=@farmid and farmfieldsettings.deleted=0 and farmfieldsettings.active=1
							INNER JOIN cropplantings ON cropplantings.fieldid = fields.fieldid and (cropplantings.deleted=0)
							LEFT JOIN cropplantingvarieties ON cropplantings.cropplantingid = cropplantingvarieties.cropplantingid
							LEFT JOIN cropvarieties ON cropplantingvarieties.cropvarietyid = cropvarieties.cropvarietyid
						    LEFT JOIN crops ON cropvarieties.cropid = crops.cropid
                            WHERE ((cropplantings.farmid=@farmid)  AND (cropplantings.deleted=0) and (cropplantings.active=1)
                            AND (fields.deleted=0) AND ((cropplantingvarieties.deleted=0)Or (cropplantingvarieties.deleted) Is Null))
                            ORDER BY fields.fieldname, cropplantings.cropyear DESC, cropplantings.cropplantingid;";

				lock (typeof(DatabaseLocker))
				{
					using (var con = new SQLiteConnection(farm.DBInfo.ConnectionString))
					{
						con.Open();
						using (var cmd = new SQLiteCommand(SQL, con))
						{
							cmd.Parameters.AddWithValue("@farmid", farm.FarmID);
							using (var table = new DataTable())
							{
								using (var da = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
								{
									da.Fill(table);
									if (table != null)
									{
										// The reordered table is a separate DataTable and is
										// disposed here. Its row order, not the SQL ORDER BY,
										// decides the order of the returned list.
										using (var tableInOrder = table.ToNaturalNumericOrder2("fieldname", "cropyear", true))
										{
											if (tableInOrder.Rows.Count > 0)
											{
												foreach (DataRow row in tableInOrder.Rows)
												{
													var fieldcropyearstruct = new FieldCropYearStruct();
													fieldcropyearstruct.FieldID = new Guid(row["fieldid"].ToString());
													fieldcropyearstruct.FieldName = row["fieldname"].ToString();
													fieldcropyearstruct.CropYear = row["cropyear"].ToString();
													fieldcropyearstruct.CropPlantingAcres = row["cropplantingsacres"].ToString();
													var id = Guid.Empty;
													// A NULL from the LEFT JOIN arrives as DBNull, whose
													// ToString is empty. Only a present variety id is
													// cast to Guid.
													if (row["cropvarietyid"].ToString() != "")
													{
														id = (Guid)row["cropvarietyid"];
													}
													var cropvarietylegacy = row["cropvarietyname"].ToString();
													// A variety id that is present takes crop and
													// variety names from the joined catalog tables.
													// Otherwise the planting variety's own name text
													// goes into Crop and CropVariety is left empty. For
													// a planting with no variety row at all, that text
													// is empty too.
													if (id != Guid.Empty)
													{
														fieldcropyearstruct.Crop = row["crop"].ToString();
														fieldcropyearstruct.CropVariety = row["cropvariety"].ToString();
													}
													else
													{
														fieldcropyearstruct.Crop = cropvarietylegacy;
														fieldcropyearstruct.CropVariety = "";
													}
													fieldcropyearstruct.PlantingDescription = row["plantingdescription"].ToString();
													fieldcropyearstruct.CropPlantingID = new Guid(row["cropplantingid"].ToString());
													var acreslinkedtofieldString = row["acreslinkedtofield"].ToString();
													// The flag is true only when the column's text is
													// exactly "1". NULL, 0 or any other stored value
													// gives false.
													fieldcropyearstruct.AcresLinkedToField = acreslinkedtofieldString == "1" ? true : false;
													fieldCropYearStructs.Add(fieldcropyearstruct);
												}
											}
										}
									}
								}
							}
						}
						con.Close();
					}
				}
			}
			catch (Exception ex)
			{
				// The whole exception, including its stack trace, is written at Error level.
				// Execution then continues to return the list built so far.
				NLog.LogManager.GetCurrentClassLogger().Error(ex.ToString());
			}
			return fieldCropYearStructs;
		}

		/// <summary>
		/// Returns this farm's live soil test reports, newest report date first. Ids are collected
		/// under the open connection and the objects are built after it closes.
		/// </summary>
		public static List<SoilTestReport> SoilTestReports(this Farm_Desktop farm)
		{ 
			var soiltestreports = new List<SoilTestReport>();
			var soiltestreportids = new List<Guid>();
			var SQL = "SELECT * FROM soiltestreports WHERE farmid=@farmid and deleted = 0 ORDER BY reportdate DESC ";
			lock (typeof(DatabaseLocker))
			{
				using (var con = new SQLiteConnection(farm.DBInfo.ConnectionString))
				{
					con.Open();
					using (var cmd = new SQLiteCommand(SQL, con))
					{
						cmd.Parameters.AddWithValue("@farmid", farm.FarmID);
						using (var table = new DataTable())
						{
							using (var da = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
							{
								da.Fill(table);
								if (table != null && table.Rows.Count > 0)
								{	
									foreach (DataRow row in table.Rows)
									{
										var id = new Guid(row["soiltestreportid"].ToString());
										soiltestreportids.Add(id);
									}
								}
							}
						}
					}
					con.Close();
				}
				// Construction happens outside the connection's using block but inside the lock.
				// This is the same split FarmFieldSettings uses to keep object loading off the
				// open connection.
				foreach (var id in soiltestreportids)
				{
					var vr = new SoilTestReport(farm.DBInfo, id);
					soiltestreports.Add(vr);
				}
			}
			return soiltestreports; 
		}
	}
}
