/*
 * Maps one row of the SQLite table fieldhydrologies, keyed by field id, onto a settings object and
 * writes it back. Load selects the row, converts the integer flag columns to booleans and, when no
 * row is found, resets every setting through clear(). Save first checks whether a row with the
 * current FieldID exists, then routes to UpdateSaved or InsertNew. Delete only sets deleted=1 on
 * the row. Every database step takes a process-wide lock on typeof(DatabaseLocker) and opens its
 * own connection from DBInfo.ConnectionString. Update, insert and delete then notify
 * DBInfo.CREventSource when one is set.
 */
using System;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Holds the hydrology settings of a single field: the row key is the field id itself, so there
    /// is no separate hydrology id and each field has at most the one row that Load reads.
    /// </summary>
    public class FieldHydrology_Desktop : BaseRow, CropRecordsPCL.Models.IFieldHydrology
    {
        /// <summary>
        /// The base row identifies this record by FieldID, the same value used in every WHERE
        /// clause below.
        /// </summary>
        public override Guid RowID() { return this.FieldID; }
        /// <summary>
        /// Receives the exception text when saving, updating, inserting or deleting fails.
        /// </summary>
        private NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        public Guid FieldID { get; set; } = Guid.Empty;
        /// <summary>
        /// Each read builds a fresh Field from DBInfo and the current FieldID, so changes made to a
        /// returned Field are not kept here. Assigning null is ignored, and assigning a Field
        /// copies only its FieldID.
        /// </summary>
        public Field Field { get { return new Field(this.DBInfo, this.FieldID); } set { if (value != null) { this.FieldID = value.FieldID; } } }
        /// <summary>
        /// These initializers apply only to a newly built object. A Load that finds no row replaces
        /// them with the values in clear(), which differ for a few settings: Ze becomes 0,
        /// CalculateTexturesUsingSaxton false and ReintroduceStreamLines true.
        /// </summary>
        public double Ze { get; set; } = 0.1;
        public String IrrigationMethod { get; set; } = "";
        public double BulkDensity { get; set; }
        public double Lat { get; set; }
        public double Lon { get; set; }
        public String PrimaryWeatherDataSource { get; set; } = "";
        /// <summary>
        /// Stored in the database as an integer: 1 for true, 0 for false.
        /// </summary>
        public Boolean CalculateTexturesUsingSaxton { get; set; } = true;

        /// <summary>
        /// Written as a Guid parameter, and cast straight back to Guid by Load.
        /// </summary>
        public Guid AutoGenerateWaterMapsCompanyID { get; set; } = Guid.Empty;
        public double DefinedMaxFieldCapacity__mm_per_m { get; set; }
        public double MaxAllowableDivergenceGreaterThanProbeReading__percent { get; set; }
        public double MaxAllowableDivergenceLessThanProbeReading__percent { get; set; }
        public String CapillaryRiseMethod { get; set; } = "";
        public double WaterTableDepth { get; set; }
        public double MinGradientForInducingFlow { get; set; }
        public Boolean SaturatedFlowCondition { get; set; } = true;
        public Boolean PartialDerivativeFlow { get; set; } = true;
        public Boolean UseExcessCellOverflow { get; set; } = true;
        public Boolean ModelCapillaryRise { get; set; } = true;
        public Boolean ModelOverlandFlow { get; set; } = true;
        public Boolean IncorporateTemporalDepressions { get; set; } = true;
        public double TemporalDepressionEvaporationFactor { get; set; } = 1;
        public double TemporalDepressionInfiltrationFactor { get; set; } = .1;
        public Boolean ReintroduceStreamLines { get; set; }
        /// <summary>
        /// Load parses this column with int.TryParse, so a NULL or non-numeric value becomes 0
        /// rather than this default of 5.
        /// </summary>
        public int ReintroduceStreamLinesPixelBuffer { get; set; } = 5;
        public Boolean TrackSoilMoisture { get; set; }
        public Boolean PublishTrackedSoilMoisture { get; set; }
        public Boolean PublishStandardGrid { get; set; } = true;
        /// <summary>
        /// Kept as free text; this class stores and returns it without parsing it.
        /// </summary>
        public String SchedulerSettings { get; set; } = "";
        public String PesslStationID { get; set; } = "";
        /// <summary>
        /// Held and persisted as a plain string column like the other text settings.
        /// </summary>
        public String PesslStationKey { get; set; } = "";
        public Boolean StreamLinesDemoteZonesMode { get; set; } = false;
        public int StreamlinesNumberZonesToDemote { get; set; } = 2;
        /// <summary>
        /// Like the other two int settings, Load reads this with TryParse, so an unreadable value
        /// becomes 0, not 300.
        /// </summary>
        public int FlowAccumulationMainMinimumPixelCount { get; set; } = 300;

        /// <summary>
        /// Sets up the table names and the connection info only; nothing is read, so FieldID stays
        /// Guid.Empty until Load or Save assigns one.
        /// </summary>
        public FieldHydrology_Desktop(DBInfo dbinfo)
        {
            init();
            this.DBInfo = dbinfo;
        }
        /// <summary>
        /// The id passed in is a field id, because rows are keyed by fieldid. If no row matches,
        /// the settings are cleared but FieldID keeps the requested value, so a later Save inserts
        /// a new row under that same id.
        /// </summary>
        public FieldHydrology_Desktop(DBInfo dbinfo, Guid FieldHydrologyID)
        {
            init();
            this.DBInfo = dbinfo;
            this.Load(FieldHydrologyID);
        }
        /// <summary>
        /// Must run before any database call, since the base row relies on these table and object
        /// names.
        /// </summary>
        private void init()
        {
            // Matches the table named in the hard-coded SQL strings throughout this class.
            TableName = "fieldhydrologies";
            ObjectName = "fieldhydrology";
        }
        /// <summary>
        /// Re-reads the row for the current FieldID and discards any unsaved changes. If the row is
        /// gone, the object is cleared and false is returned.
        /// </summary>
        public bool Reload()
        {
            return this.Load(this.FieldID);
        }
        /// <summary>
        /// Returns true only when a row was read. FieldID is set to the requested id before the
        /// lookup, so it changes even when the load fails.
        /// </summary>
        public bool Load(Guid FieldIDToLoad)
        {
            // Assigned up front so that the clear() path below still leaves the object pointing at
            // the requested field.
            this.FieldID = FieldIDToLoad;
            bool returnResult = false;
            // Guid.Empty skips the database entirely and falls through to clear(), returning
            // false.
            if (FieldIDToLoad != Guid.Empty)
            {
                // Serialises this read with every other locked database step in the process,
                // including the existence check and the writes in Save.
                lock (typeof(DatabaseLocker))
                {
                    string strselect = "SELECT * FROM fieldhydrologies WHERE fieldid=@fieldid";
                    using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (SQLiteCommand command = new SQLiteCommand(strselect, conn))
                        {
                            command.Parameters.AddWithValue("@fieldid", FieldIDToLoad);
                            // The wrapper adapter takes the base row's TimingLogger, presumably to
                            // record how long the query takes.
                            using (CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter adapter = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(command, this.TimingLogger))
                            {
                                DataTable contactsTable = new DataTable();
                                adapter.Fill(contactsTable);
                                // Only the first row is used. The select does not filter on
                                // deleted, so a soft-deleted row still loads, with Deleted set to
                                // true.
                                if (contactsTable != null && contactsTable.Rows.Count > 0)
                                {
                                    DataRow row = contactsTable.Rows[0];
                                    this.FieldID = FieldIDToLoad;
                                    // These direct casts require the column to hold a value of
                                    // exactly that type. A NULL or a differently stored value
                                    // throws, and since Load has no catch, the exception reaches
                                    // the caller.
                                    this.Ze = (double)row["ze"];
                                    this.IrrigationMethod = row["irrigationmethod"].ToString();
                                    // A blank or whitespace method is read as "Rainfed". The
                                    // database keeps the blank value until the object is saved.
                                    if (string.IsNullOrWhiteSpace(this.IrrigationMethod))
                                        this.IrrigationMethod = "Rainfed";
                                    this.BulkDensity = (double)row["bulkdensity"];
                                    this.Lat = (double)row["lat"];
                                    this.Lon = (double)row["lon"];
                                    this.PrimaryWeatherDataSource = row["primaryweatherdatasource"].ToString();
                                    // Flag columns are integers: any nonzero value means true, so
                                    // 1 and -1 both give true, and only 0 gives false.
                                    long val = (long)row["deleted"];
                                    this.Deleted = val != 0;
                                    long st = (long)row["calculatetexturesusingsaxton"];
                                    this.CalculateTexturesUsingSaxton = st != 0;
                                    // The cast needs the provider to return this column as a Guid;
                                    // a NULL here throws like the other casts.
                                    this.AutoGenerateWaterMapsCompanyID = (Guid)row["autogeneratewatermapscompanyid"];
                                    this.DefinedMaxFieldCapacity__mm_per_m = (double)row["definedmaxfieldcapacity__mm_per_m"];
                                    this.MaxAllowableDivergenceGreaterThanProbeReading__percent = (double)row["maxallowabledivergencegreaterthanprobereading__percent"];
                                    this.MaxAllowableDivergenceLessThanProbeReading__percent = (double)row["maxallowabledivergencelessthanprobereading__percent"];
                                    this.CapillaryRiseMethod = row["capillaryrisemethod"].ToString();
                                    this.WaterTableDepth = (double)row["watertabledepth"];
                                    this.MinGradientForInducingFlow = (double)row["mingradientforinducingflow"];
                                    long satfc = (long)row["saturatedflowcondition"];
                                    this.SaturatedFlowCondition = satfc != 0;
                                    long pardiffc = (long)row["partialderivativeflow"];
                                    this.PartialDerivativeFlow = pardiffc != 0;
                                    long uxchovrflw = (long)row["useexcesscelloverflow"];
                                    this.UseExcessCellOverflow = uxchovrflw != 0;
                                    long mdlcaprise = (long)row["modelcapillaryrise"];
                                    this.ModelCapillaryRise = mdlcaprise != 0;
                                    long mdlovrlnflw = (long)row["modeloverlandflow"];
                                    this.ModelOverlandFlow = mdlovrlnflw != 0;
                                    long tmpdprsns = (long)row["incorporatetemporaldepressions"];
                                    this.IncorporateTemporalDepressions = tmpdprsns != 0;
                                    this.TemporalDepressionEvaporationFactor = (double)row["temporaldepressionevaporationfactor"];
                                    this.TemporalDepressionInfiltrationFactor = (double)row["temporaldepressioninfiltrationfactor"];
                                    long rslines = (long)row["reintroducestreamlines"];
                                    this.ReintroduceStreamLines = rslines != 0;
                                    int rslinespb = 0;
                                    // TryParse leaves 0 when parsing fails, and a NULL column's
                                    // ToString() is "", so for example a NULL buffer loads as 0.
                                    int.TryParse(row["reintroducestreamlinespixelbuffer"].ToString(), out rslinespb);
                                    this.ReintroduceStreamLinesPixelBuffer = rslinespb;
                                    long trsm = (long)row["tracksoilmoisture"];
                                    this.TrackSoilMoisture = trsm != 0;
                                    long psm = (long)row["publishtrackedsoilmoisture"];
                                    this.PublishTrackedSoilMoisture = psm != 0;
                                    long psg = (long)row["publishstandardgrid"];
                                    this.PublishStandardGrid = psg != 0;
                                    this.SchedulerSettings = row["schedulersettings"].ToString();
                                    this.PesslStationID = row["pesslstationid"].ToString();
                                    this.PesslStationKey = row["pesslstationkey"].ToString();
                                    long sldzm = (long)row["streamlinesdemotezonesmode"];
                                    this.StreamLinesDemoteZonesMode = sldzm != 0;
                                    int sldzm_ntzd = 0;
                                    // Same pattern: an unparseable or NULL value loads as 0, not
                                    // the default of 2.
                                    int.TryParse(row["streamlinesnumberzonestodemote"].ToString(), out sldzm_ntzd);
                                    this.StreamlinesNumberZonesToDemote = sldzm_ntzd;
                                    int ftafmpc = 0;
                                    // Same pattern: an unparseable or NULL value loads as 0, not
                                    // the default of 300.
                                    int.TryParse(row["flowaccumulationmainminimumpixelcount"].ToString(), out ftafmpc);
                                    this.FlowAccumulationMainMinimumPixelCount = ftafmpc;
                                    // Marks the object as backed by a stored row; clear() resets
                                    // this whenever no row is read.
                                    this.ExistsInDatabase = true;
                                    returnResult = true;
                                }
                            }
                        }
                        conn.Close();
                    }
                }
            }
            // Covers both failure paths, an empty id and no matching row, so the object never
            // keeps settings from a previous field after a failed load.
            if (returnResult == false)
            {
                clear();
            }

            return returnResult;
        }
        
        /// <summary>
        /// Resets every setting to its blank or fallback value, clears Deleted and
        /// ExistsInDatabase, and leaves FieldID and DBInfo untouched.
        /// </summary>
        private void clear()
        {
            this.Ze = 0;
            this.IrrigationMethod = "";
            this.BulkDensity = 0;
            this.Lat = 0;
            this.Lon = 0;
            this.PrimaryWeatherDataSource = "";
            this.CalculateTexturesUsingSaxton = false;

            this.AutoGenerateWaterMapsCompanyID = Guid.Empty;
            this.DefinedMaxFieldCapacity__mm_per_m = 0;
            this.MaxAllowableDivergenceGreaterThanProbeReading__percent = 0;
            this.MaxAllowableDivergenceLessThanProbeReading__percent = 0;
            this.CapillaryRiseMethod = "";
            this.WaterTableDepth = 0;
            this.MinGradientForInducingFlow = 0;
            this.SaturatedFlowCondition = true;
            this.PartialDerivativeFlow = true;
            this.UseExcessCellOverflow = true;
            this.ModelCapillaryRise = true;
            this.ModelOverlandFlow = true;
            this.IncorporateTemporalDepressions = true;
            this.TemporalDepressionEvaporationFactor = 1;
            this.TemporalDepressionInfiltrationFactor = .1;
            // clear() sets this to true, whereas a newly built object starts with false.
            this.ReintroduceStreamLines = true;
            this.ReintroduceStreamLinesPixelBuffer = 5;
            this.TrackSoilMoisture = false;
            this.PublishTrackedSoilMoisture = false;
            this.PublishStandardGrid = true;
            this.SchedulerSettings = "";
            this.PesslStationID = "";
            this.PesslStationKey = "";
            this.StreamLinesDemoteZonesMode = false;
            this.StreamlinesNumberZonesToDemote = 2;
            this.FlowAccumulationMainMinimumPixelCount = 300;

            // Resetting these two means a cleared object reads as neither stored nor deleted until
            // Load, Save or Delete sets them again.
            this.Deleted = false;
            this.ExistsInDatabase = false;
        }
        /// <summary>
        /// Writes the object through SaveObject(false), so no NewRevision call is made before the
        /// update or insert.
        /// </summary>
        public bool Save(Revision revision)
        {
            return SaveObject(false);
        }
        /// <summary>
        /// The usual entry point: it records a new revision before writing.
        /// </summary>
        public bool Save()
        {
            return SaveObject(true);
        }
        /// <summary>
        /// A missing id is replaced by a new Guid, so a new object gets its own field id on first
        /// save. Exceptions from the existence check are logged and rethrown, while UpdateSaved and
        /// InsertNew catch their own failures and return false.
        /// </summary>
        private bool SaveObject(bool AddRevision)
        {
            bool returnResult = false;
            try
            {
                if (this.FieldID == Guid.Empty)
                {
                    FieldID = Guid.NewGuid();
                }
                bool InDB = false;
                lock (typeof(DatabaseLocker))
                {
                    // The lookup ignores the deleted flag, so a soft-deleted row counts as present
                    // and gets updated rather than duplicated.
                    string strselect = "Select fieldid From fieldhydrologies WHERE fieldid=@fieldid";
                    using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                    {
                        using (SQLiteCommand command = new SQLiteCommand(strselect, conn))
                        {
                            conn.Open();
                            command.Parameters.AddWithValue("@fieldid", this.FieldID);
                            using (CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter adapter = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(command, this.TimingLogger))
                            {
                                DataTable contactsTable = new DataTable();
                                adapter.Fill(contactsTable);
                                if (contactsTable != null && contactsTable.Rows.Count > 0)
                                {
                                    InDB = true;
                                }
                            }
                        }
                        conn.Close();
                    }
                }
                // The choice uses what the database holds, not ExistsInDatabase, so an object
                // built with the plain constructor but given an existing id still updates that
                // row.
                if (InDB)
                {
                    returnResult = UpdateSaved(AddRevision);
                }
                else
                {
                    returnResult = InsertNew(AddRevision);
                }
            }
            catch (Exception ex)
            {
                logger.Error("FieldHydrology SaveObject Failed: " + ex.ToString());
                returnResult = false;
                // A bare throw rethrows the same exception with its stack trace after logging, so
                // the return below is reached only without an exception.
                throw;
            }
            return returnResult;
        }
        /// <summary>
        /// Overwrites every column of the row for FieldID with the object's current values, after
        /// creating a revision when asked. Failures are logged and reported as false, not thrown.
        /// </summary>
        private bool UpdateSaved(bool AddRevision)
        {
            bool returnResult = false;
            try
            {
                if (AddRevision)
                {
                    // The revision is created before the write, so it exists even if the UPDATE
                    // then fails.
                    NewRevision();
                }
                lock (typeof(DatabaseLocker))
                {
                    string strqry = "UPDATE fieldhydrologies " +
                        "SET ze=@ze,irrigationmethod=@irrigationmethod,bulkdensity=@bulkdensity,lat=@lat,lon=@lon,"+
                        "primaryweatherdatasource=@primaryweatherdatasource,calculatetexturesusingsaxton=@calculatetexturesusingsaxton,autogeneratewatermapscompanyid=@autogeneratewatermapscompanyid,"+
                        "definedmaxfieldcapacity__mm_per_m=@definedmaxfieldcapacity__mm_per_m,maxallowabledivergencegreaterthanprobereading__percent=@maxallowabledivergencegreaterthanprobereading__percent,"+
                        "maxallowabledivergencelessthanprobereading__percent=@maxallowabledivergencelessthanprobereading__percent,capillaryrisemethod=@capillaryrisemethod,watertabledepth=@watertabledepth,"+
                        "mingradientforinducingflow=@mingradientforinducingflow,saturatedflowcondition=@saturatedflowcondition,partialderivativeflow=@partialderivativeflow,"+
                        "useexcesscelloverflow=@useexcesscelloverflow,modelcapillaryrise=@modelcapillaryrise,modeloverlandflow=@modeloverlandflow,incorporatetemporaldepressions=@incorporatetemporaldepressions,"+
                        "temporaldepressionevaporationfactor=@temporaldepressionevaporationfactor,temporaldepressioninfiltrationfactor=@temporaldepressioninfiltrationfactor,"+
                        "reintroducestreamlines=@reintroducestreamlines,reintroducestreamlinespixelbuffer=@reintroducestreamlinespixelbuffer,tracksoilmoisture=@tracksoilmoisture,publishtrackedsoilmoisture=@publishtrackedsoilmoisture,"+
                        "publishstandardgrid=@publishstandardgrid,schedulersettings=@schedulersettings,pesslstationid=@pesslstationid,pesslstationkey=@pesslstationkey,"+
                        "streamlinesdemotezonesmode=@streamlinesdemotezonesmode,streamlinesnumberzonestodemote=@streamlinesnumberzonestodemote,flowaccumulationmainminimumpixelcount=@flowaccumulationmainminimumpixelcount,"+
                        "deleted=@deleted " +
                        " WHERE fieldid=@fieldid;";
                    using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (SQLiteCommand command = new SQLiteCommand(strqry, conn))
                        {
                            command.Parameters.AddWithValue("@fieldid", this.FieldID);
                            command.Parameters.AddWithValue("@ze", this.Ze);
                            command.Parameters.AddWithValue("@irrigationmethod", this.IrrigationMethod);
                            command.Parameters.AddWithValue("@bulkdensity", this.BulkDensity);
                            command.Parameters.AddWithValue("@lat", this.Lat);
                            command.Parameters.AddWithValue("@lon", this.Lon);
                            command.Parameters.AddWithValue("@primaryweatherdatasource", this.PrimaryWeatherDataSource);
                            // Booleans are written as 0 or 1 longs, which is the form Load's
                            // nonzero test reads back.
                            long st = 0; if (this.CalculateTexturesUsingSaxton != false) { st = 1; }
                            command.Parameters.AddWithValue("@calculatetexturesusingsaxton", st);
                            command.Parameters.AddWithValue("@autogeneratewatermapscompanyid", this.AutoGenerateWaterMapsCompanyID);
                            command.Parameters.AddWithValue("@definedmaxfieldcapacity__mm_per_m", this.DefinedMaxFieldCapacity__mm_per_m);
                            command.Parameters.AddWithValue("@maxallowabledivergencegreaterthanprobereading__percent", this.MaxAllowableDivergenceGreaterThanProbeReading__percent);
                            command.Parameters.AddWithValue("@maxallowabledivergencelessthanprobereading__percent", this.MaxAllowableDivergenceLessThanProbeReading__percent);
                            command.Parameters.AddWithValue("@capillaryrisemethod", this.CapillaryRiseMethod);
                            command.Parameters.AddWithValue("@watertabledepth", this.WaterTableDepth);
                            command.Parameters.AddWithValue("@mingradientforinducingflow", this.MinGradientForInducingFlow);
                            long satfc = 0; if (this.SaturatedFlowCondition != false) { satfc = 1; }
                            command.Parameters.AddWithValue("@saturatedflowcondition", satfc);
                            long pardiffc = 0; if (this.PartialDerivativeFlow != false) { pardiffc = 1; }
                            command.Parameters.AddWithValue("@partialderivativeflow", pardiffc);
                            long uxchovrflw = 0; if (this.UseExcessCellOverflow != false) { uxchovrflw = 1; }
                            command.Parameters.AddWithValue("@useexcesscelloverflow", uxchovrflw);
                            long mdlcaprise = 0; if (this.ModelCapillaryRise != false) { mdlcaprise = 1; }
                            command.Parameters.AddWithValue("@modelcapillaryrise", mdlcaprise);
                            long mdlovrlnflw = 0; if (this.ModelOverlandFlow != false) { mdlovrlnflw = 1; }
                            command.Parameters.AddWithValue("@modeloverlandflow", mdlovrlnflw);
                            long tmpdprsns = 0; if (this.IncorporateTemporalDepressions != false) { tmpdprsns = 1; }
                            command.Parameters.AddWithValue("@incorporatetemporaldepressions", tmpdprsns);
                            command.Parameters.AddWithValue("@temporaldepressionevaporationfactor", this.TemporalDepressionEvaporationFactor);
                            command.Parameters.AddWithValue("@temporaldepressioninfiltrationfactor", this.TemporalDepressionInfiltrationFactor);
                            long rslines = 0; if (this.ReintroduceStreamLines != false) { rslines = 1; }
                            command.Parameters.AddWithValue("@reintroducestreamlines", rslines);
                            command.Parameters.AddWithValue("@reintroducestreamlinespixelbuffer", this.ReintroduceStreamLinesPixelBuffer);
                            long trsm = 0; if (this.TrackSoilMoisture != false) { trsm = 1; }
                            command.Parameters.AddWithValue("@tracksoilmoisture", trsm);
                            long psm = 0; if (this.PublishTrackedSoilMoisture != false) { psm = 1; }
                            command.Parameters.AddWithValue("@publishtrackedsoilmoisture", psm);
                            long psg = 0; if (this.PublishStandardGrid != false) { psg = 1; }
                            command.Parameters.AddWithValue("@publishstandardgrid", psg);
                            command.Parameters.AddWithValue("@schedulersettings", this.SchedulerSettings);
                            command.Parameters.AddWithValue("@pesslstationid", this.PesslStationID);
                            command.Parameters.AddWithValue("@pesslstationkey", this.PesslStationKey);
                            long sldzm = 0; if (this.StreamLinesDemoteZonesMode != false) { sldzm = 1; }
                            command.Parameters.AddWithValue("@streamlinesdemotezonesmode", sldzm);
                            command.Parameters.AddWithValue("@streamlinesnumberzonestodemote", this.StreamlinesNumberZonesToDemote);
                            command.Parameters.AddWithValue("@flowaccumulationmainminimumpixelcount", this.FlowAccumulationMainMinimumPixelCount);
                            // Deleted is written back as well, so saving an object loaded from a
                            // soft-deleted row keeps the row deleted unless Deleted was set to
                            // false.
                            long del = 0; if (this.Deleted != false) { del = 1; }
                            command.Parameters.AddWithValue("@deleted", del);
                            // The affected row count is not checked; if the row vanished after the
                            // existence check, nothing is written and true is still returned.
                            command.ExecuteNonQuery();
                        }
                        conn.Close();
                    }
                    // Set only after the command runs without throwing; an exception jumps to the
                    // catch and leaves the flag unchanged.
                    this.ExistsInDatabase = true;
                    if (this.DBInfo.CREventSource != null)
                    {
                        // Listeners are told of an Update with the field id; this happens while
                        // the database lock is still held.
                        this.DBInfo.CREventSource.FieldHydrology_Changed(this.FieldID, CREventTypeVerb.Update);
                    }
                }
                returnResult = true;
            }
            catch (Exception ex)
            {
                logger.Error("FieldHydrology UpdateSaved Failed: " + ex.ToString());
                returnResult = false;
            }
            return returnResult;
        }
        /// <summary>
        /// Inserts a new row holding every setting, after creating a revision when asked. Failures
        /// are logged and reported as false, not thrown.
        /// </summary>
        private bool InsertNew(bool AddRevision)
        {
            bool returnResult = false;
            try
            {
                if (AddRevision)
                {
                    NewRevision();
                }
                lock (typeof(DatabaseLocker))
                {
                    // The column list and the VALUES list follow the same order, and each
                    // placeholder is bound by name below. A new column needs an entry in both
                    // lists plus a parameter, and Load and UpdateSaved need matching changes.
                    string strqry = "INSERT INTO fieldhydrologies (fieldid,deleted,ze,irrigationmethod,bulkdensity,lat,lon,primaryweatherdatasource,calculatetexturesusingsaxton,autogeneratewatermapscompanyid,definedmaxfieldcapacity__mm_per_m,maxallowabledivergencegreaterthanprobereading__percent,maxallowabledivergencelessthanprobereading__percent,capillaryrisemethod,watertabledepth,mingradientforinducingflow,saturatedflowcondition,partialderivativeflow,useexcesscelloverflow,modelcapillaryrise,modeloverlandflow,incorporatetemporaldepressions,temporaldepressionevaporationfactor,temporaldepressioninfiltrationfactor,reintroducestreamlines,reintroducestreamlinespixelbuffer,tracksoilmoisture,publishtrackedsoilmoisture,publishstandardgrid,schedulersettings,pesslstationid,pesslstationkey,streamlinesdemotezonesmode,streamlinesnumberzonestodemote,flowaccumulationmainminimumpixelcount) VALUES (@fieldid,@deleted,@ze,@irrigationmethod,@bulkdensity,@lat,@lon,@primaryweatherdatasource,@calculatetexturesusingsaxton,@autogeneratewatermapscompanyid,@definedmaxfieldcapacity__mm_per_m,@maxallowabledivergencegreaterthanprobereading__percent,@maxallowabledivergencelessthanprobereading__percent,@capillaryrisemethod,@watertabledepth,@mingradientforinducingflow,@saturatedflowcondition,@partialderivativeflow,@useexcesscelloverflow,@modelcapillaryrise,@modeloverlandflow,@incorporatetemporaldepressions,@temporaldepressionevaporationfactor,@temporaldepressioninfiltrationfactor,@reintroducestreamlines,@reintroducestreamlinespixelbuffer,@tracksoilmoisture,@publishtrackedsoilmoisture,@publishstandardgrid,@schedulersettings,@pesslstationid,@pesslstationkey,@streamlinesdemotezonesmode,@streamlinesnumberzonestodemote,@flowaccumulationmainminimumpixelcount);";
                    using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (SQLiteCommand command = new SQLiteCommand(strqry, conn))
                        {
                            command.Parameters.AddWithValue("@fieldid", this.FieldID);
                            command.Parameters.AddWithValue("@ze", this.Ze);
                            command.Parameters.AddWithValue("@irrigationmethod", this.IrrigationMethod);
                            command.Parameters.AddWithValue("@bulkdensity", this.BulkDensity);
                            command.Parameters.AddWithValue("@lat", this.Lat);
                            command.Parameters.AddWithValue("@lon", this.Lon);
                            command.Parameters.AddWithValue("@primaryweatherdatasource", this.PrimaryWeatherDataSource);
                            // Same 0/1 encoding as UpdateSaved, so inserted and updated rows read
                            // back alike.
                            long st = 0; if(this.CalculateTexturesUsingSaxton != false) { st = 1; }
                            command.Parameters.AddWithValue("@calculatetexturesusingsaxton", st);
                            command.Parameters.AddWithValue("@autogeneratewatermapscompanyid", this.AutoGenerateWaterMapsCompanyID);
                            command.Parameters.AddWithValue("@definedmaxfieldcapacity__mm_per_m", this.DefinedMaxFieldCapacity__mm_per_m);
                            command.Parameters.AddWithValue("@maxallowabledivergencegreaterthanprobereading__percent", this.MaxAllowableDivergenceGreaterThanProbeReading__percent);
                            command.Parameters.AddWithValue("@maxallowabledivergencelessthanprobereading__percent", this.MaxAllowableDivergenceLessThanProbeReading__percent);
                            command.Parameters.AddWithValue("@capillaryrisemethod", this.CapillaryRiseMethod);
                            command.Parameters.AddWithValue("@watertabledepth", this.WaterTableDepth);
                            command.Parameters.AddWithValue("@mingradientforinducingflow", this.MinGradientForInducingFlow);
                            long satfc = 0; if (this.SaturatedFlowCondition != false) { satfc = 1; }
                            command.Parameters.AddWithValue("@saturatedflowcondition", satfc);
                            long pardiffc = 0; if (this.PartialDerivativeFlow != false) { pardiffc = 1; }
                            command.Parameters.AddWithValue("@partialderivativeflow", pardiffc);
                            long uxchovrflw = 0; if (this.UseExcessCellOverflow != false) { uxchovrflw = 1; }
                            command.Parameters.AddWithValue("@useexcesscelloverflow", uxchovrflw);
                            long mdlcaprise = 0; if (this.ModelCapillaryRise != false) { mdlcaprise = 1; }
                            command.Parameters.AddWithValue("@modelcapillaryrise", mdlcaprise);
                            long mdlovrlnflw = 0; if (this.ModelOverlandFlow != false) { mdlovrlnflw = 1; }
                            command.Parameters.AddWithValue("@modeloverlandflow", mdlovrlnflw);
                            long tmpdprsns = 0; if (this.IncorporateTemporalDepressions != false) { tmpdprsns = 1; }
                            command.Parameters.AddWithValue("@incorporatetemporaldepressions", tmpdprsns);
                            command.Parameters.AddWithValue("@temporaldepressionevaporationfactor", this.TemporalDepressionEvaporationFactor);
                            command.Parameters.AddWithValue("@temporaldepressioninfiltrationfactor", this.TemporalDepressionInfiltrationFactor);
                            long rslines = 0; if (this.ReintroduceStreamLines != false) { rslines = 1; }
                            command.Parameters.AddWithValue("@reintroducestreamlines", rslines);
                            command.Parameters.AddWithValue("@reintroducestreamlinespixelbuffer", this.ReintroduceStreamLinesPixelBuffer);
                            long trsm = 0; if (this.TrackSoilMoisture != false) { trsm = 1; }
                            command.Parameters.AddWithValue("@tracksoilmoisture", trsm);
                            long psm = 0; if (this.PublishTrackedSoilMoisture != false) { psm = 1; }
                            command.Parameters.AddWithValue("@publishtrackedsoilmoisture", psm);
                            long psg = 0; if (this.PublishStandardGrid != false) { psg = 1; }
                            command.Parameters.AddWithValue("@publishstandardgrid", psg);
                            command.Parameters.AddWithValue("@schedulersettings", this.SchedulerSettings);
                            command.Parameters.AddWithValue("@pesslstationid", this.PesslStationID);
                            command.Parameters.AddWithValue("@pesslstationkey", this.PesslStationKey);
                            long sldzm = 0; if (this.StreamLinesDemoteZonesMode != false) { sldzm = 1; }
                            command.Parameters.AddWithValue("@streamlinesdemotezonesmode", sldzm);
                            command.Parameters.AddWithValue("@streamlinesnumberzonestodemote", this.StreamlinesNumberZonesToDemote);
                            command.Parameters.AddWithValue("@flowaccumulationmainminimumpixelcount", this.FlowAccumulationMainMinimumPixelCount);
                            // New rows may be inserted already marked deleted if Deleted was true
                            // on the object.
                            long del = 0; if (this.Deleted != false) { del = 1; }
                            command.Parameters.AddWithValue("@deleted", del);
                            command.ExecuteNonQuery();
                        }
                        conn.Close();
                    }
                    this.ExistsInDatabase = true;
                    if (this.DBInfo.CREventSource != null)
                    {
                        // Same notification as an update, but with the Create verb.
                        this.DBInfo.CREventSource.FieldHydrology_Changed(this.FieldID, CREventTypeVerb.Create);
                    }
                }
                returnResult = true;
            }
            catch (Exception ex)
            {
                logger.Error("FieldHydrology InsertNew Failed:" + ex.ToString());
                returnResult = false;
            }
            return returnResult;
        }
        /// <summary>
        /// Soft-deletes with a deleted-revision record, the default form.
        /// </summary>
        public bool Delete()
        {
            return Delete(true);
        }
        /// <summary>
        /// Marks the row deleted instead of removing it, so Load can still read it back. It returns
        /// true even when no row matched, because the affected count is not checked.
        /// </summary>
        public bool Delete(bool AddRevision)
        {
            bool returnResult = false;
            try
            {
                if (AddRevision)
                {
                    // The deleted-revision is created before the UPDATE runs.
                    NewDeletedRevision();
                }
                // The id is kept in a local so the event below reports the same field after
                // clear() resets the object.
                Guid FieldHydroID = this.FieldID;
                lock (typeof(DatabaseLocker))
                {
                    string strDeleteQry = "Update fieldhydrologies set deleted=1 WHERE fieldid=@fieldid";
                    using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                    {
                        using (SQLiteCommand DeleteCommand = new SQLiteCommand(strDeleteQry, conn))
                        {
                            conn.Open();
                            DeleteCommand.Parameters.AddWithValue("@fieldid", this.FieldID);
                            DeleteCommand.ExecuteNonQuery();
                            // After the row is flagged, every setting in memory is reset to its
                            // fallback and ExistsInDatabase becomes false. A later Save would
                            // therefore write those fallback values over the row, with deleted=1
                            // kept because Deleted is set just below.
                            clear();
                        }
                        conn.Close();
                    }
                }
                // Set after clear(), which had reset it to false, so the object ends up reporting
                // itself as deleted.
                this.Deleted = true;
                returnResult = true;
                if (this.DBInfo.CREventSource != null)
                {
                    // Raised outside the database lock, with the Destroy verb and the captured id.
                    this.DBInfo.CREventSource.FieldHydrology_Changed(FieldHydroID, CREventTypeVerb.Destroy);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and reported as false; the revision made above is not
                // undone.
                logger.Error("Field Delete Failed: " + ex.ToString());
                returnResult = false;
            }
            return returnResult;
        }
    }
}
