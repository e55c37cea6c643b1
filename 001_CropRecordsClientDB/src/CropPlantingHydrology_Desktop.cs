/*
 * Stores one set of hydrology settings per crop planting in a SQLite table, with the crop
 * planting's id as the row key. Load reads the matching row into the properties through
 * LoadFromDataRow, or resets them with Clear when no row is found. Save first checks whether a row
 * exists, then updates or inserts every column and raises a change event on DBInfo.CREventSource
 * when one is set. Delete only marks the row deleted instead of removing it. Each database step
 * takes a lock on the DatabaseLocker type and opens its own connection; booleans are written as
 * 0/1 integers and the seed date as ticks.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsCore;
using CropRecordsPCL.Models;
using NLog;
using System;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Has no key of its own: CropPlantingID serves as both the row key and the link to the
    /// planting, so a planting can have at most one hydrology row.
    /// </summary>
    public class CropPlantingHydrology_Desktop : BaseRow, ICropPlantingHydrology
    {
        

        /// <summary>
        /// Guid.Empty marks an object with no row yet; SaveObject replaces it with a new Guid
        /// before the existence check.
        /// </summary>
        public Guid CropPlantingID { get; set; } = Guid.Empty;
        public string CropSeedType { get; set; } = "";
        public double RootZoneDepthOnFirstDay_m { get; set; } = .300;
        public double EtcPM { get; set; } = 0;
        public double Dei { get; set; } = 0;
        public double DS { get; set; } = 0;
        public double VMC { get; set; } = 0;
        /// <summary>
        /// Starts at 1 here, but Clear resets it to .400, so an object whose Load found no row
        /// carries .400 rather than 1.
        /// </summary>
        public double ETScalingFactor__unitless { get; set; } = 1;
        public double GridScalingFactor__unitless { get; set; } = 1;
        public string MapSupplementaryText { get; set; } = "";
        /// <summary>
        /// The four ET layer defaults .4 + .3 + .2 + .1 add up to 1.0, and Clear restores the same
        /// values.
        /// </summary>
        public double Layer12ETMultiplier { get; set; } = .4;
        public double Layer24ETMultiplier { get; set; } = .3;
        public double Layer36ETMultiplier { get; set; } = .2;
        public double Layer48ETMultiplier { get; set; } = .1;
        /// <summary>
        /// Same .4/.3/.2/.1 split as the ET multipliers, also totalling 1.0, and also restored by
        /// Clear.
        /// </summary>
        public double Layer12AvailableWaterMultiplier { get; set; } = .4;
        public double Layer24AvailableWaterMultiplier { get; set; } = .3;
        public double Layer36AvailableWaterMultiplier { get; set; } = .2;
        public double Layer48AvailableWaterMultiplier { get; set; } = .1;
        /// <summary>
        /// Stored as an integer column: true is written as 1 and any nonzero value read back
        /// becomes true.
        /// </summary>
        public bool TopLayerETOnly { get; set; } = true;
        public bool TopLayerAvailableWaterOnly { get; set; } = true;
        public string SchedulerSettings { get; set; } = "";
        public double ECe_Assumed_EC_of_soil_water_dS_per_m { get; set; } = 0;
        public double ECe_Threshold_dS_per_m { get; set; } = 0;
        public double Maximum_theoretical_yield_corresponding_to_Etc_bushels_per_acre { get; set; } = 0;
        public double CurrentSoilMoistureContent_Guess_fraction { get; set; } = 0;

        /// <summary>
        /// Has no initializer, so a new object starts with false, the same value Clear sets.
        /// </summary>
        public bool AutoGenerateWaterMaps { get; set; }
        public string CroppingSystem { get; set; } = "";
        public string SurfaceManagement { get; set; } = "";
        public string HydrologicCondition { get; set; } = "";
        public double ZoneFactor { get; set; } = 1;

        /// <summary>
        /// Returns the crop planting id, because that id is the key of this table.
        /// </summary>
        public override Guid RowID()
        {
            return CropPlantingID;
        }
        /// <summary>
        /// Each read builds a new CropPlanting from DBInfo and the current id. Assigning null is
        /// ignored and keeps the current id, while a non-null value copies only its CropPlantingID.
        /// </summary>
        public CropPlanting CropPlanting { get
            {
                return new CropPlanting(DBInfo, CropPlantingID);
            }
            set
            {
                if (value != null)
                    CropPlantingID = value.CropPlantingID;
            }
        }

        /// <summary>
        /// Backed by cropSeedDate, which LoadFromDataRow and Clear set directly instead of going
        /// through this setter.
        /// </summary>
        public DateTime CropSeedDate
        {
            get
            {
                return cropSeedDate;
            }
            set
            {
                cropSeedDate = value;
            }
        }


        /// <summary>
        /// Class logger used by the save and delete paths to record failures.
        /// </summary>
        NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// DateTime.MinValue has 0 ticks, so an unset date is stored as 0 and read back as
        /// MinValue.
        /// </summary>
        private DateTime cropSeedDate = DateTime.MinValue;

        #region ConstructorsDestructors
        /// <summary>
        /// Creates an empty object without touching the database; DBInfo must be set before any
        /// Load, Save or Delete, because each one reads DBInfo.ConnectionString.
        /// </summary>
        public CropPlantingHydrology_Desktop(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }
        /// <summary>
        /// The id passed in is used as a crop planting id by Load, because this table is keyed by
        /// cropplantingid.
        /// </summary>
        public CropPlantingHydrology_Desktop(DBInfo dbinfo, Guid CropPlantingHydrologyID)
        {
            init();
            DBInfo = dbinfo;
            Load(CropPlantingHydrologyID);
        }
        /// <summary>
        /// Fills in the table and object names held by BaseRow; the SQL in this class writes the
        /// table name literally instead of reading TableName.
        /// </summary>
        private void init()
        {
            TableName = "cropplantinghydrologies";
            ObjectName = "cropplantinghydrology";
        }
        #endregion

        /// <summary>
        /// Reads the row again using the current CropPlantingID. After a failed Load that id is
        /// Guid.Empty, so Reload just clears the object again and returns false.
        /// </summary>
        public bool Reload()
        {
            return Load(CropPlantingID);
        }
        /// <summary>
        /// Sets CropPlantingID first and returns true only when a row was found. On a miss, Clear
        /// resets the id to Guid.Empty, so a caller cannot read the requested id back afterwards.
        /// </summary>
        public bool Load(Guid CropPlantingIDToLoad)
        {
            CropPlantingID = CropPlantingIDToLoad;
            bool retval = false;
            // An empty id skips the query entirely and goes straight to Clear.
            if (CropPlantingIDToLoad != Guid.Empty)
            {
                // The lock is on a shared type object, so every database block in this class that
                // locks on DatabaseLocker runs one at a time within the process.
                lock (typeof(DatabaseLocker))
                {

                    string q = $"SELECT * FROM cropplantinghydrologies WHERE cropplantingid=@cropplantingid";
                    using (SQLiteConnection con = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        con.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(q, con))
                        {
                            cmd.Parameters.AddWithValue("@cropplantingid", CropPlantingIDToLoad);
                            // The adapter fills an in-memory DataTable, and the connection is only
                            // needed while Fill runs.
                            using (var da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                da.Fill(dt);
                                // Only the first row is read; with a single row per planting, at
                                // most one is expected.
                                if (dt.Rows.Count > 0)
                                {
                                    DataRow dr = dt.Rows[0];
                                    LoadFromDataRow(dr);
                                    retval = true;
                                }
                            }
                        }
                        con.Close();
                    }
                }
            }
            // Covers both the empty id and the missing row, so a failed Load always leaves the
            // object with default values.
            if (retval == false)
                Clear();

            return retval;
        }
        /// <summary>
        /// Casts each column straight to its CLR type, so a NULL or a differently typed value
        /// throws InvalidCastException. String columns go through ToString, which turns DBNull into
        /// an empty string instead.
        /// </summary>
        public void LoadFromDataRow(DataRow dr1)
        {
            CropPlantingID = (Guid)dr1["cropplantingid"];
            CropSeedType = dr1["cropseedtype"].ToString();
            // Rebuilds the date from the stored ticks and marks it UTC; for example, a stored 0
            // gives DateTime.MinValue.
            cropSeedDate = new DateTime((long)dr1["cropseeddate"] , DateTimeKind.Utc);
            EtcPM = (double)dr1["etcpm"];
            Dei = (double)dr1["dei"];
            DS = (double)dr1["ds"];
            VMC = (double)dr1["vmc"];  
            ECe_Assumed_EC_of_soil_water_dS_per_m = (double)dr1["eceassumed"];
            ECe_Threshold_dS_per_m = (double)dr1["ecethreshold"];
            Maximum_theoretical_yield_corresponding_to_Etc_bushels_per_acre = (double)dr1["maxtheoreticalyield"];
            CurrentSoilMoistureContent_Guess_fraction = (double)dr1["currentsoilmoisturecontent"];


            RootZoneDepthOnFirstDay_m = (double)dr1["rootzonedepthonfirstday"];
            ETScalingFactor__unitless = (double)dr1["etscalingfactor"];
            GridScalingFactor__unitless = (double)dr1["gridscalingfactor"];
            MapSupplementaryText = dr1["mapsupplementarytext"].ToString();
            Layer12ETMultiplier = (double)dr1["layer12etmultiplier"];
            Layer24ETMultiplier = (double)dr1["layer24etmultiplier"];
            Layer36ETMultiplier = (double)dr1["layer36etmultiplier"];
            Layer48ETMultiplier = (double)dr1["layer48etmultiplier"];
            Layer12AvailableWaterMultiplier = (double)dr1["layer12availablewatermultiplier"];
            Layer24AvailableWaterMultiplier = (double)dr1["layer24availablewatermultiplier"];
            Layer36AvailableWaterMultiplier = (double)dr1["layer36availablewatermultiplier"];
            Layer48AvailableWaterMultiplier = (double)dr1["layer48availablewatermultiplier"];

            // SQLite returns integers as Int64, so the flag is read as long; 0 becomes false and
            // any other value, for example 2, becomes true.
            long topLayerETOnly = (long)dr1["toplayeretonly"];
            TopLayerETOnly = topLayerETOnly != 0;
            long topLayerAvailableWaterOnly = (long)dr1["toplayeravailablewateronly"];
            TopLayerAvailableWaterOnly = topLayerAvailableWaterOnly != 0;
            SchedulerSettings = dr1["schedulersettings"].ToString();

            // Same integer-to-bool conversion as the top-layer flags.
            long auto = (long)dr1["autogeneratewatermaps"] ; AutoGenerateWaterMaps = auto != 0;
            CroppingSystem = dr1["croppingsystem"].ToString();
            SurfaceManagement = dr1["surfacemanagement"].ToString();
            HydrologicCondition = dr1["hydrologiccondition"].ToString();
            ZoneFactor = (double)dr1["zonefactor"];

            // Loads the soft-delete flag, so a loaded row can still be one that Delete has marked.
            long deleted = (long)dr1["deleted"];
            Deleted = deleted != 0;

            // Marks the object as matching a stored row; Clear turns this back off.
            ExistsInDatabase = true;
        }

        /// <summary>
        /// Puts every property back to its default and flags the object as not stored. All defaults
        /// match the initializers except ETScalingFactor__unitless.
        /// </summary>
        private void Clear()
        {
            CropPlantingID = Guid.Empty;
            CropSeedType = "";
            cropSeedDate = DateTime.MinValue;
            EtcPM = 0;
            Dei = 0;
            DS = 0;
            VMC = 0;
            ECe_Assumed_EC_of_soil_water_dS_per_m = 0;
            ECe_Threshold_dS_per_m = 0;
            Maximum_theoretical_yield_corresponding_to_Etc_bushels_per_acre = 0;
            CurrentSoilMoistureContent_Guess_fraction = 0;

            RootZoneDepthOnFirstDay_m = .300;
            // Here the reset value is .400, while the property initializer uses 1.
            ETScalingFactor__unitless = .400;
            GridScalingFactor__unitless = 1;
            MapSupplementaryText = "";
            Layer12ETMultiplier = .4;
            Layer24ETMultiplier = .3;
            Layer36ETMultiplier = .2;
            Layer48ETMultiplier = .1;
            Layer12AvailableWaterMultiplier = .4;
            Layer24AvailableWaterMultiplier = .3;
            Layer36AvailableWaterMultiplier = .2;
            Layer48AvailableWaterMultiplier = .1;
            TopLayerETOnly = true;
            TopLayerAvailableWaterOnly = true;
            SchedulerSettings = "";

            AutoGenerateWaterMaps = false;
            CroppingSystem = "";
            SurfaceManagement = "";
            HydrologicCondition = "";
            ZoneFactor = 1;
            // Clears both flags; Delete sets Deleted back to true after calling this method.
            Deleted = false;
            ExistsInDatabase = false;
        }

        /// <summary>
        /// This saves the current attributes to the DB without adding a revision
        /// </summary>
        public bool Save(Revision revision)
        {
            // Passes false so that no NewRevision call happens, but it still runs the same
            // existence check and may insert or update.
            return SaveObject(false);
        }

        /// <summary>
        /// Normal save: a revision is recorded before the row is written.
        /// </summary>
        public bool Save()
        {
            return SaveObject(true);
        }
        /// <summary>
        /// Assigns an id if needed, checks whether a row with that id exists, then hands off to
        /// UpdateSaved or InsertNew. Those two catch their own errors and return false, so any
        /// exception that reaches the catch here comes from the existence query or id assignment,
        /// and it is rethrown.
        /// </summary>
        private bool SaveObject(bool AddRevision)
        {
            bool retval = false;
            try
            {
                // A fresh id can never match an existing row, so the check below will choose
                // InsertNew for it.
                if (CropPlantingID == Guid.Empty)
                    CropPlantingID = Guid.NewGuid();

                bool Update = false;
                // This lock is released before UpdateSaved or InsertNew take it again, so the
                // check and the write run as two separate locked steps.
                lock (typeof(DatabaseLocker))
                {
                    string q = "Select cropplantingid From cropplantinghydrologies WHERE cropplantingid=@cropplantingid";
                    using (SQLiteConnection con = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        using (SQLiteCommand cmd = new SQLiteCommand(q, con))
                        {
                            con.Open();
                            cmd.Parameters.AddWithValue("@cropplantingid", CropPlantingID);
                            using (var da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                da.Fill(dt);
                                // Any matching row, deleted or not, sends the save down the update
                                // path.
                                if (dt.Rows.Count > 0)
                                {
                                    Update = true;
                                }
                            }
                        }
                        con.Close();
                    }
                }
                if (Update)
                    retval = UpdateSaved(AddRevision);
                else
                    retval = InsertNew(AddRevision);
            }
            catch (Exception ex)
            {
                // Logs the failure and then rethrows, so the assignment to retval has no effect on
                // what the caller sees.
                logger.Error($"CropPlantingHydrology SaveObject Failed: {ex}");
                retval = false;
                throw;
            }
            return retval;
        }
        /// <summary>
        /// Writes every column except the key. NewRevision runs before the update and inside the
        /// try, so if it throws, the error is logged, nothing is written and false is returned.
        /// </summary>
        private bool UpdateSaved(bool AddRevision)
        {
            bool retval = false;
            try
            {
                if (AddRevision)
                    NewRevision();

                lock (typeof(DatabaseLocker))
                {
                    // Sets the deleted column from Deleted as well, so saving an object loaded
                    // from a soft-deleted row keeps it deleted, and saving after setting Deleted
                    // to false restores it.
                    string q = "UPDATE cropplantinghydrologies SET cropseedtype=@cropseedtype,cropseeddate=@cropseeddate,etcpm=@etcpm,dei=@dei,ds=@ds,vmc=@vmc,eceassumed=@eceassumed,ecethreshold=@ecethreshold,maxtheoreticalyield=@maxtheoreticalyield,currentsoilmoisturecontent=@currentsoilmoisturecontent,rootzonedepthonfirstday=@rootzonedepthonfirstday,etscalingfactor=@etscalingfactor,gridscalingfactor=@gridscalingfactor,mapsupplementarytext=@mapsupplementarytext,layer12etmultiplier=@layer12etmultiplier,layer24etmultiplier=@layer24etmultiplier,layer36etmultiplier=@layer36etmultiplier,layer48etmultiplier=@layer48etmultiplier,layer12availablewatermultiplier=@layer12availablewatermultiplier,layer24availablewatermultiplier=@layer24availablewatermultiplier,layer36availablewatermultiplier=@layer36availablewatermultiplier,layer48availablewatermultiplier=@layer48availablewatermultiplier,toplayeretonly=@toplayeretonly,toplayeravailablewateronly=@toplayeravailablewateronly,schedulersettings=@schedulersettings,autogeneratewatermaps=@autogeneratewatermaps,croppingsystem=@croppingsystem,surfacemanagement=@surfacemanagement,hydrologiccondition=@hydrologiccondition,zonefactor=@zonefactor,deleted=@deleted  WHERE cropplantingid=@cropplantingid;";
                    using (SQLiteConnection con = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        con.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(q, con))
                        {
                                cmd.Parameters.AddWithValue("@cropplantingid", CropPlantingID);
                                cmd.Parameters.AddWithValue("@cropseedtype", CropSeedType);
                                // The date is stored as its tick count; LoadFromDataRow rebuilds
                                // it and marks it UTC whatever Kind it had here.
                                cmd.Parameters.AddWithValue("@cropseeddate", cropSeedDate.Ticks);
                                cmd.Parameters.AddWithValue("@etcpm", EtcPM);
                                cmd.Parameters.AddWithValue("@dei", Dei);
                                cmd.Parameters.AddWithValue("@ds", DS);
                                cmd.Parameters.AddWithValue("@vmc", VMC);
                                cmd.Parameters.AddWithValue("@eceassumed", ECe_Assumed_EC_of_soil_water_dS_per_m);
                                cmd.Parameters.AddWithValue("@ecethreshold", ECe_Threshold_dS_per_m);
                                cmd.Parameters.AddWithValue("@maxtheoreticalyield", Maximum_theoretical_yield_corresponding_to_Etc_bushels_per_acre);
                                cmd.Parameters.AddWithValue("@currentsoilmoisturecontent", CurrentSoilMoistureContent_Guess_fraction);

                                cmd.Parameters.AddWithValue("@rootzonedepthonfirstday", RootZoneDepthOnFirstDay_m);
                                cmd.Parameters.AddWithValue("@etscalingfactor", ETScalingFactor__unitless);
                                cmd.Parameters.AddWithValue("@gridscalingfactor", GridScalingFactor__unitless);
                                cmd.Parameters.AddWithValue("@mapsupplementarytext", MapSupplementaryText);
                                cmd.Parameters.AddWithValue("@layer12etmultiplier", Layer12ETMultiplier);
                                cmd.Parameters.AddWithValue("@layer24etmultiplier", Layer24ETMultiplier);
                                cmd.Parameters.AddWithValue("@layer36etmultiplier", Layer36ETMultiplier);
                                cmd.Parameters.AddWithValue("@layer48etmultiplier", Layer48ETMultiplier);
                                cmd.Parameters.AddWithValue("@layer12availablewatermultiplier", Layer12AvailableWaterMultiplier);
                                cmd.Parameters.AddWithValue("@layer24availablewatermultiplier", Layer24AvailableWaterMultiplier);
                                cmd.Parameters.AddWithValue("@layer36availablewatermultiplier", Layer36AvailableWaterMultiplier);
                                cmd.Parameters.AddWithValue("@layer48availablewatermultiplier", Layer48AvailableWaterMultiplier);

                                // Converts the bool to 0/1 to match the long cast in
                                // LoadFromDataRow.
                                long topLayerETOnly = TopLayerETOnly == false ? 0 : 1;                                                       
                                cmd.Parameters.AddWithValue("@toplayeretonly", topLayerETOnly);

                                long topLayerAvailableWaterOnly = TopLayerAvailableWaterOnly == false ? 0 : 1;
                                cmd.Parameters.AddWithValue("@toplayeravailablewateronly", topLayerAvailableWaterOnly);
                                cmd.Parameters.AddWithValue("@schedulersettings", SchedulerSettings);

                                long auto = AutoGenerateWaterMaps == false ? 0 : 1;
                                cmd.Parameters.AddWithValue("@autogeneratewatermaps", auto);
                                cmd.Parameters.AddWithValue("@croppingsystem", CroppingSystem);
                                cmd.Parameters.AddWithValue("@surfacemanagement", SurfaceManagement);
                                cmd.Parameters.AddWithValue("@hydrologiccondition", HydrologicCondition);
                                cmd.Parameters.AddWithValue("@zonefactor", ZoneFactor);

                                long deleted = Deleted == false ? 0 : 1;
                            cmd.Parameters.AddWithValue("@deleted", deleted);
                            cmd.ExecuteNonQuery();
                        }
                        con.Close();
                    }
                    // Set only after ExecuteNonQuery returns, so a failed write leaves the flag
                    // unchanged.
                    ExistsInDatabase = true;
                    // The Update event is sent only when an event source is set, and it runs while
                    // the database lock is still held.
                    if (DBInfo.CREventSource != null)
                        DBInfo.CREventSource.CropPlantingHydrology_Changed(CropPlantingID, CREventTypeVerb.Update);
                }
                retval = true;
            }
            catch (Exception ex)
            {
                logger.Error($"CropPlantingHydrology UpdateSaved Failed: " + ex.ToString());
                retval = false;
            }
            return retval;
        }
        /// <summary>
        /// Mirror of UpdateSaved for a new row, raising a Create event instead of Update.
        /// </summary>
        private bool InsertNew(bool addRevision)
        {
            bool retval = false;
            try
            {
                if (addRevision)
                    NewRevision();

                lock (typeof(DatabaseLocker))
                {
                    // Parameters are bound by name, so the order of the AddWithValue calls below
                    // does not have to follow this column list.
                    string q = "INSERT INTO cropplantinghydrologies (cropplantingid,deleted,cropseedtype,cropseeddate,etcpm,dei,ds,vmc,eceassumed,ecethreshold,maxtheoreticalyield,currentsoilmoisturecontent,rootzonedepthonfirstday,etscalingfactor,gridscalingfactor,mapsupplementarytext,layer12etmultiplier,layer24etmultiplier,layer36etmultiplier,layer48etmultiplier,layer12availablewatermultiplier,layer24availablewatermultiplier,layer36availablewatermultiplier,layer48availablewatermultiplier,toplayeretonly,toplayeravailablewateronly,schedulersettings,autogeneratewatermaps,croppingsystem,surfacemanagement,hydrologiccondition,zonefactor) VALUES (@cropplantingid,@deleted,@cropseedtype,@cropseeddate,@etcpm,@dei,@ds,@vmc,@eceassumed,@ecethreshold,@maxtheoreticalyield,@currentsoilmoisturecontent,@rootzonedepthonfirstday,@etscalingfactor,@gridscalingfactor,@mapsupplementarytext,@layer12etmultiplier,@layer24etmultiplier,@layer36etmultiplier,@layer48etmultiplier,@layer12availablewatermultiplier,@layer24availablewatermultiplier,@layer36availablewatermultiplier,@layer48availablewatermultiplier,@toplayeretonly,@toplayeravailablewateronly,@schedulersettings,@autogeneratewatermaps,@croppingsystem,@surfacemanagement,@hydrologiccondition,@zonefactor);";
                    using (SQLiteConnection con = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        con.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(q, con))
                        {
                            cmd.Parameters.AddWithValue("@cropplantingid", CropPlantingID);
                            cmd.Parameters.AddWithValue("@cropseedtype", CropSeedType);
                            cmd.Parameters.AddWithValue("@cropseeddate", cropSeedDate.Ticks);
                            cmd.Parameters.AddWithValue("@etcpm", EtcPM);
                            cmd.Parameters.AddWithValue("@dei", Dei);
                            cmd.Parameters.AddWithValue("@ds", DS);
                            cmd.Parameters.AddWithValue("@vmc", VMC);
                            cmd.Parameters.AddWithValue("@eceassumed", ECe_Assumed_EC_of_soil_water_dS_per_m);
                            cmd.Parameters.AddWithValue("@ecethreshold", ECe_Threshold_dS_per_m);
                            cmd.Parameters.AddWithValue("@maxtheoreticalyield", Maximum_theoretical_yield_corresponding_to_Etc_bushels_per_acre);
                            cmd.Parameters.AddWithValue("@currentsoilmoisturecontent", CurrentSoilMoistureContent_Guess_fraction);
                            cmd.Parameters.AddWithValue("@rootzonedepthonfirstday", RootZoneDepthOnFirstDay_m);
                            cmd.Parameters.AddWithValue("@etscalingfactor", ETScalingFactor__unitless);
                            cmd.Parameters.AddWithValue("@gridscalingfactor", GridScalingFactor__unitless);
                            cmd.Parameters.AddWithValue("@mapsupplementarytext", MapSupplementaryText);
                            cmd.Parameters.AddWithValue("@layer12etmultiplier", Layer12ETMultiplier);
                            cmd.Parameters.AddWithValue("@layer24etmultiplier", Layer24ETMultiplier);
                            cmd.Parameters.AddWithValue("@layer36etmultiplier", Layer36ETMultiplier);
                            cmd.Parameters.AddWithValue("@layer48etmultiplier", Layer48ETMultiplier);
                            cmd.Parameters.AddWithValue("@layer12availablewatermultiplier", Layer12AvailableWaterMultiplier);
                            cmd.Parameters.AddWithValue("@layer24availablewatermultiplier", Layer24AvailableWaterMultiplier);
                            cmd.Parameters.AddWithValue("@layer36availablewatermultiplier", Layer36AvailableWaterMultiplier);
                            cmd.Parameters.AddWithValue("@layer48availablewatermultiplier", Layer48AvailableWaterMultiplier);
                            
                            long topLayerETOnly = TopLayerETOnly == false ? 0 : 1;
                            cmd.Parameters.AddWithValue("@toplayeretonly", topLayerETOnly);

                            long topLayerAvailableWaterOnly = TopLayerAvailableWaterOnly == false ? 0 : 1;
                            cmd.Parameters.AddWithValue("@toplayeravailablewateronly", topLayerAvailableWaterOnly);
                            cmd.Parameters.AddWithValue("@schedulersettings", SchedulerSettings);

                            long auto = AutoGenerateWaterMaps == false ? 0 : 1;
                            cmd.Parameters.AddWithValue("@autogeneratewatermaps", auto);
                   
                            cmd.Parameters.AddWithValue("@croppingsystem", CroppingSystem);
                            cmd.Parameters.AddWithValue("@surfacemanagement", SurfaceManagement);
                            cmd.Parameters.AddWithValue("@hydrologiccondition", HydrologicCondition);
                            cmd.Parameters.AddWithValue("@zonefactor", ZoneFactor);

                            long deleted = Deleted == false ? 0 : 1;
                            cmd.Parameters.AddWithValue("@deleted", deleted);
   
                            cmd.ExecuteNonQuery();
                        }
                        con.Close();
                    }
                    // From here on a later Save takes the update path, because the row now exists.
                    ExistsInDatabase = true;
                    if (DBInfo.CREventSource != null)
                        DBInfo.CREventSource.CropPlantingHydrology_Changed(CropPlantingID,CREventTypeVerb.Create);
                }
                retval = true;
            }
            catch (Exception ex)
            {
                logger.Error($"CropPlantingHydrology InsertNew Failed:" + ex.ToString());
                retval = false;
            }
            return retval;
        }

        /// <summary>
        /// Deletes and records a deleted revision.
        /// </summary>
        public bool Delete()
        {
            return Delete(true);
        }
        /// <summary>
        /// Soft delete: the row stays in the table with deleted=1, and the object itself is
        /// cleared. Exceptions are logged and turned into a false return, including one thrown by
        /// NewDeletedRevision.
        /// </summary>
        public bool Delete(bool AddRevision)
        {
            bool retval = false;
            try
            {
                if (AddRevision)
                    NewDeletedRevision();

                // Keeps the id before Clear sets CropPlantingID to Guid.Empty, so the Destroy
                // event below still names the right planting.
                var id = CropPlantingID;
                lock (typeof (DatabaseLocker))
                {
                    string q = "Update cropplantinghydrologies set deleted=1 WHERE cropplantingid=@cropplantingid";
                    using (SQLiteConnection con = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        using (SQLiteCommand cmd = new SQLiteCommand(q, con))
                        {
                            con.Open();
                            // Bound before Clear runs on the next lines, so the update still
                            // targets the right row.
                            cmd.Parameters.AddWithValue("@cropplantingid", CropPlantingID);
                            cmd.ExecuteNonQuery();
                            // After this the object holds default values and ExistsInDatabase is
                            // false, even though the row is still in the table.
                            Clear();
                        }
                        con.Close();
                    }
                }
                // Overrides the false that Clear set, so the object reports itself as deleted.
                Deleted = true;
                retval = true;
                // The event is sent after the lock is released, unlike the insert and update
                // events.
                if (DBInfo.CREventSource != null)
                    DBInfo.CREventSource.CropPlantingHydrology_Changed(id, CREventTypeVerb.Destroy);
            }
            catch (Exception ex)
            {
                // The message says CropPlanting rather than CropPlantingHydrology, so search the
                // logs for that text when tracing delete failures of this class.
                logger.Error($"CropPlanting Delete Failed: {ex}");
                retval = false;
            }

            return retval;
        }

    }
}
