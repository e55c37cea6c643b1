/*
 * Maps one row of the SQLite table tissuetests to an in-memory test report: identifiers and import
 * details, then, per nutrient, a measured value, an interpretation and low and high bounds, all
 * kept as strings. Load reads a row by id into the properties. SaveObject checks whether the id
 * already exists and routes to UpdateSaved or InsertNew. Delete flags the row as deleted rather
 * than removing it. The Al, Mo, N1 and NO3N values have no columns of their own and travel inside
 * a TissueTestResult serialized to the result_json column. AddHeadingsToList and AddValuesToList
 * emit matching rows for tabular output.
 */
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using System;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Orders by report date through IComparable and exposes itself through ITissueTest. Members
    /// used here but not declared, such as DBInfo, TableName, ObjectName, Deleted,
    /// ExistsInDatabase, TimingLogger, NewRevision and NewDeletedRevision, are inherited from
    /// BaseRow. Every database method below opens and closes its own SQLiteConnection from
    /// DBInfo.ConnectionString, so an instance holds no open connection between calls.
    /// </summary>
    public class TissueTest : BaseRow, IComparable<TissueTest>, ITissueTest
    {
        /// <summary>
        /// Builds an unsaved object with default values and an empty TissueTestID. The first Save
        /// then goes down SaveObject's insert path under a freshly generated id.
        /// </summary>
        public TissueTest(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }
        /// <summary>
        /// The order matters here: init and DBInfo must be set before Load, because Load reads
        /// DBInfo.ConnectionString. If no row has this id, Load clears the fields but puts the
        /// requested id back, so a later Save inserts under that same id.
        /// </summary>
        public TissueTest(DBInfo dbinfo, Guid TissueTestID)
        {
            init();
            DBInfo = dbinfo;
            Load(TissueTestID);
        }
        /// <summary>
        /// Sets the table and object names that the inherited BaseRow members work with. Both
        /// constructors call it first.
        /// </summary>
        private void init()
        {
            TableName = "tissuetests";
            ObjectName = "tissuetest";
        }
        /// <summary>
        /// Supplies the base class with this row's key, which is TissueTestID. It is Guid.Empty
        /// until the row is loaded, assigned, or saved for the first time.
        /// </summary>
        public override Guid RowID()
        {
            return TissueTestID;
        }
        #region References
        
        /// <summary>
        /// Each read constructs a new TissueTestFieldArea from DBInfo and the current
        /// TissueTestFieldAreaID, so nothing is cached. The result always reflects the id at the
        /// moment of the read.
        /// </summary>
        public TissueTestFieldArea TissueTestFieldArea { get { return new TissueTestFieldArea(DBInfo, TissueTestFieldAreaID); } }
        /// <summary>
        /// Returns the same lookup as TissueTestFieldArea, typed as the interface so that
        /// ITissueTest callers can use it.
        /// </summary>
        public ITissueTestFieldArea ITissueTestFieldArea { get { return new TissueTestFieldArea(DBInfo, TissueTestFieldAreaID); } }
        /// <summary>
        /// Load and Clear write this backing field directly, which skips the property setter and
        /// its lookup. That way the fieldid and area values read from the row are kept exactly as
        /// stored.
        /// </summary>
        private Guid _TissueTestSampleNameID = Guid.Empty;
        public Guid TissueTestSampleNameID
        {
            get { return _TissueTestSampleNameID; } 
            // Setting a sample name also pulls its field and field area. For example, assigning
            // the id of a sample name whose FieldID is F and whose area is A leaves FieldID = F
            // and TissueTestFieldAreaID = A. Assigning Guid.Empty stores the empty id but leaves
            // FieldID and the area unchanged.
            set
            {
                _TissueTestSampleNameID = value;
                //set field and area
                TissueTestSampleName sampname = new TissueTestSampleName(DBInfo, _TissueTestSampleNameID);
                // The TissueTestSampleName is constructed on every set, but its values are copied
                // only when the new id is non-empty. An empty id therefore never wipes the linked
                // field and area.
                if(_TissueTestSampleNameID != Guid.Empty)
                {
                    FieldID = sampname.FieldID;
                    TissueTestFieldAreaID = sampname.TissueTestFieldAreaID;
                }
            }
        }
        /// <summary>
        /// Like the field-area lookups, each read builds a new Field from DBInfo and the current
        /// FieldID.
        /// </summary>
        public Field Field { get { return new Field(DBInfo, FieldID); } }
        public IField IField { get { return new Field(DBInfo, FieldID); } }
        #endregion
        #region Properties
        /// <summary>
        /// Both dates default to the time the object was constructed, in UTC. Load replaces them
        /// with the stored tick values.
        /// </summary>
        private DateTime _ReportDate = DateTime.UtcNow;
        public DateTime ReportDate { get { return _ReportDate; } set { _ReportDate = value; } }
        private DateTime _ImportDate = DateTime.UtcNow;
        public DateTime ImportDate { get { return _ImportDate; } set { _ImportDate = value; } }
        /// <summary>
        /// Returns an empty string for DateTime.MinValue; otherwise it returns the
        /// culture-dependent long date. For example, a stored reportdate of 0 ticks loads as
        /// MinValue and displays as "".
        /// </summary>
        public string ReportDateString
        {
            get
            {
                string retval = "";
                if (ReportDate != DateTime.MinValue)
                {
                    retval = ReportDate.ToLongDateString();
                }
                return retval;
            }
        }
        /// <summary>
        /// Same MinValue rule as ReportDateString, but formats only the time of day with
        /// ToLongTimeString.
        /// </summary>
        public string ReportTimeString
        {
            get
            {
                string retval = "";
                if (ReportDate != DateTime.MinValue)
                {
                    retval = ReportDate.ToLongTimeString();
                }
                return retval;
            }
        }
        /// <summary>
        /// Assigning null is ignored and keeps the previous ImportedByFarmContactID. Reading the
        /// property always builds a new FarmContact from the stored id.
        /// </summary>
        public FarmContact ImportedByFarmContact
        {
            set
            {
                if(value!=null)
                {
                    ImportedByFarmContactID = value.FarmContactID;
                }
            }
            get { return new FarmContact(DBInfo, ImportedByFarmContactID); }
        }
        /// <summary>
        /// Interface-typed twin of ImportedByFarmContact, with the same null rule on set and a
        /// fresh FarmContact on each get.
        /// </summary>
        public IFarmContact IImportedByFarmContact
        {
            set
            {
                if (value != null)
                {
                    ImportedByFarmContactID = value.FarmContactID;
                }
            }
            get { return new FarmContact(DBInfo, ImportedByFarmContactID); }
        }
        /// <summary>
        /// Holds the Al, Mo, N1 and NO3N values, which are stored only through result_json. The
        /// Result_JSON setter replaces null results, and Load and Clear both go through that
        /// setter, so this field stays non-null for the accessors below.
        /// </summary>
        TissueTestResult _result = new TissueTestResult();

    /// <summary>
    /// The get serializes the current _result each time, so values set through the pass-through
    /// properties are included on the next save. The set replaces _result as a whole, discarding
    /// any earlier Al, Mo, N1 or NO3N values.
    /// </summary>
    public string Result_JSON
        {
            get
            {
                return JsonConvert.SerializeObject(_result);
            }
            set
            {
                // A null, empty or whitespace string yields a fresh empty result without calling
                // the deserializer. Any other text is parsed, and malformed JSON throws from
                // JsonConvert; inside Load, that exception is caught by Load's handler.
                _result = string.IsNullOrWhiteSpace(value) ? new TissueTestResult() : JsonConvert.DeserializeObject<TissueTestResult>(value);
                // Newtonsoft returns null when the text is the JSON literal "null", so this line
                // swaps that case for an empty result as well.
                if(_result == null) { _result = new TissueTestResult(); }
            }
        }

        /// <summary>
        /// This property and the fifteen that follow only read and write _result. Their values
        /// reach the database solely through Result_JSON during UpdateSaved or InsertNew, never
        /// through a column of their own.
        /// </summary>
        public string NO3N_ppm
        {
            get
            {
                return _result.NO3N_ppm;
            }
            set
            {
                _result.NO3N_ppm = value;
            }
        }

        public string NO3N_ppm_High
        {
            get
            {
                return _result.NO3N_ppm_High;
            }
            set
            {
                _result.NO3N_ppm_High = value;
            }
        }

        public string NO3N_ppm_Low
        {
            get
            {
                return _result.NO3N_ppm_Low;
            }
            set
            {
                _result.NO3N_ppm_Low = value;
            }
        }

        public string NO3N_Interp
        {
            get
            {
                return _result.NO3N_Interp;
            }
            set
            {
                _result.NO3N_Interp = value;
            }
        }

        public string Mo_ppm
        {
            get
            {
                return _result.Mo_ppm;
            }
            set
            {
                _result.Mo_ppm = value;
            }
        }

        public string Mo_ppm_High
        {
            get
            {
                return _result.Mo_ppm_High;
            }
            set
            {
                _result.Mo_ppm_High = value;
            }
        }

        public string Mo_ppm_Low
        {
            get
            {
                return _result.Mo_ppm_Low;
            }
            set
            {
                _result.Mo_ppm_Low = value;
            }
        }

        public string Mo_Interp
        {
            get
            {
                return _result.Mo_Interp;
            }
            set
            {
                _result.Mo_Interp = value;
            }
        }

        public string Al_ppm
        {
            get
            {
                return _result.Al_ppm;
            }
            set
            {
                _result.Al_ppm = value;
            }
        }

        public string Al_ppm_High
        {
            get
            {
                return _result.Al_ppm_High;
            }
            set
            {
                _result.Al_ppm_High = value;
            }
        }

        public string Al_ppm_Low
        {
            get
            {
                return _result.Al_ppm_Low;
            }
            set
            {
                _result.Al_ppm_Low = value;
            }
        }

        public string Al_Interp
        {
            get
            {
                return _result.Al_Interp;
            }
            set
            {
                _result.Al_Interp = value;
            }
        }

        /// <summary>
        /// N1 follows the same pass-through pattern as NO3N, Mo and Al, including in the order
        /// AddValuesToList places these values.
        /// </summary>
        public string N1_ppm
        {
            get
            {
                return _result.N1_ppm;
            }
            set
            {
                _result.N1_ppm = value;
            }
        }

        public string N1_ppm_High
        {
            get
            {
                return _result.N1_ppm_High;
            }
            set
            {
                _result.N1_ppm_High = value;
            }
        }

        public string N1_ppm_Low
        {
            get
            {
                return _result.N1_ppm_Low;
            }
            set
            {
                _result.N1_ppm_Low = value;
            }
        }

        public string N1_Interp
        {
            get
            {
                return _result.N1_Interp;
            }
            set
            {
                _result.N1_Interp = value;
            }
        }
        /// <summary>
        /// Guid.Empty means no id has been assigned yet. SaveObject generates a new one before
        /// saving, and Load sets this even when no row is found.
        /// </summary>
        public Guid TissueTestID { get; set; } = Guid.Empty;
        /// <summary>
        /// The three Guids below are read with different methods in Load. The field area and field
        /// ids are parsed from text, while gpslocationid is cast straight to Guid.
        /// </summary>
        public Guid TissueTestFieldAreaID { get; set; } = Guid.Empty;
        public Guid FieldID { get; set; } = Guid.Empty;
        public Guid GPSLocationID { get; set; } = Guid.Empty;
        /// <summary>
        /// The text properties default to "" and are stored as-is. Load converts each column with
        /// ToString, so a NULL column comes back as an empty string.
        /// </summary>
        public string ReportNumber { get; set; } = "";
        public string ImportPath { get; set; } = "";
        public string ImportType { get; set; } = "";
        public string ImportFileName { get; set; } = "";
        public string ImportDescription { get; set; } = "";
        public string SampleID { get; set; } = "";
        public string LabNumber { get; set; } = "";
        public string GrowthStage { get; set; } = "";
        /// <summary>
        /// Measured values are kept as strings with no parsing or range check. Whatever the import
        /// supplies is saved and shown unchanged.
        /// </summary>
        public string Ca_Percent { get; set; } = "";
        public string K_Percent { get; set; } = "";
        public string Mg_Percent { get; set; } = "";
        public string N_Percent { get; set; } = "";
        public string Na_Percent { get; set; } = "";
        public string P_Percent { get; set; } = "";
        public string S_Percent { get; set; } = "";
        public string Cl_Percent { get; set; } = "";
        public string B_ppm { get; set; } = "";
        public string Cu_ppm { get; set; } = "";
        public string Fe_ppm { get; set; } = "";
        public string Mn_ppm { get; set; } = "";
        public string Zn_ppm { get; set; } = "";
        /// <summary>
        /// One interpretation string per nutrient, in the same order as the measured values above.
        /// </summary>
        public string Ca_Interp { get; set; } = "";
        public string K_Interp { get; set; } = "";
        public string Mg_Interp { get; set; } = "";
        public string N_Interp { get; set; } = "";
        public string Na_Interp { get; set; } = "";
        public string P_Interp { get; set; } = "";
        public string S_Interp { get; set; } = "";
        public string Cl_Interp { get; set; } = "";
        public string B_Interp { get; set; } = "";
        public string Cu_Interp { get; set; } = "";
        public string Fe_Interp { get; set; } = "";
        public string Mn_Interp { get; set; } = "";
        public string Zn_Interp { get; set; } = "";
        /// <summary>
        /// The low and high bound strings mirror the measured values. The UPDATE, the INSERT, Clear
        /// and AddValuesToList all list them in this same element order.
        /// </summary>
        public string Ca_Percent_Low { get; set; } = "";
        public string K_Percent_Low { get; set; } = "";
        public string Mg_Percent_Low { get; set; } = "";
        public string N_Percent_Low { get; set; } = "";
        public string Na_Percent_Low { get; set; } = "";
        public string P_Percent_Low { get; set; } = "";
        public string S_Percent_Low { get; set; } = "";
        public string Cl_Percent_Low { get; set; } = "";
        public string B_ppm_Low { get; set; } = "";
        public string Cu_ppm_Low { get; set; } = "";
        public string Fe_ppm_Low { get; set; } = "";
        public string Mn_ppm_Low { get; set; } = "";
        public string Zn_ppm_Low { get; set; } = "";
        public string Ca_Percent_High { get; set; } = "";
        public string K_Percent_High { get; set; } = "";
        public string Mg_Percent_High { get; set; } = "";
        public string N_Percent_High { get; set; } = "";
        public string Na_Percent_High { get; set; } = "";
        public string P_Percent_High { get; set; } = "";
        public string S_Percent_High { get; set; } = "";
        public string Cl_Percent_High { get; set; } = "";
        public string B_ppm_High { get; set; } = "";
        public string Cu_ppm_High { get; set; } = "";
        public string Fe_ppm_High { get; set; } = "";
        public string Mn_ppm_High { get; set; } = "";
        public string Zn_ppm_High { get; set; } = "";
        /// <summary>
        /// Crop is the last column that Load reads before result_json, and the last value emitted
        /// by AddValuesToList.
        /// </summary>
        public string Crop { get; set; } = "";
        /// <summary>
        /// Set directly, or through either contact property when given a non-null contact. Clear
        /// resets it to Guid.Empty.
        /// </summary>
        public Guid ImportedByFarmContactID { get; set; } = Guid.Empty;

        #endregion
        #region CRUD
        /// <summary>
        /// Alias for Load with the same return value and the same side effects on the fields.
        /// </summary>
        public bool LoadTissueTest(Guid TissueTestIDToLoad)
        {
            return Load(TissueTestIDToLoad);
        }
        /// <summary>
        /// Returns true only when a row with this id was found and every column converted without
        /// error. Passing Guid.Empty skips the query entirely. For a missing row, it clears the
        /// fields but keeps the requested id. If an exception is thrown, it logs the exception and
        /// returns false, leaving fields assigned before the failing column as they are.
        /// </summary>
        public bool Load(Guid TissueTestIDToLoad)
        {
            bool retval = false;
            // The id is assigned up front so the object carries it even when the lookup finds
            // nothing.
            this.TissueTestID = TissueTestIDToLoad;
            try
            {
                // An empty id never matches a saved row, since SaveObject always replaces
                // Guid.Empty before writing, so no query is run.
                if (TissueTestIDToLoad != Guid.Empty)
                {
                    string sql = "SELECT * FROM tissuetests WHERE tissuetestid=@tissuetestid";
                    using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        cn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                        {
                            cmd.Parameters.AddWithValue("@tissuetestid", TissueTestIDToLoad);
                            using (DataTable dt = new DataTable())
                            {
                                // The table is filled through the project's SRSQLiteDataAdapter,
                                // which is handed the inherited TimingLogger.
                                using (var da = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, TimingLogger))
                                {
                                    da.Fill(dt);
                                    // Only the first returned row is read. With no rows, retval
                                    // stays false and the clearing branch below runs.
                                    if (dt != null && dt.Rows.Count > 0)
                                    {
                                        DataRow dr = dt.Rows[0];

                                        // A NULL Guid column turns into "" through ToString, and
                                        // the Guid constructor throws FormatException on "". That
                                        // exception is caught by the handler at the end of the
                                        // method.
                                        TissueTestFieldAreaID = new Guid(dr["tissuetestfieldareaid"].ToString());
                                        // This writes the backing field so the setter's lookup
                                        // does not replace the fieldid and area read on the lines
                                        // around it.
                                        _TissueTestSampleNameID = new Guid(dr["tissuetestsamplenameid"].ToString());
                                        FieldID = new Guid(dr["fieldid"].ToString());
                                        // This column is cast directly rather than parsed from
                                        // text, so its stored value must already come back as a
                                        // Guid.
                                        GPSLocationID = (Guid)dr["gpslocationid"];
                                        ReportNumber = dr["reportnumber"].ToString();
                                        // Dates are stored as Int64 tick counts and marked UTC
                                        // when read. For example, 0 ticks becomes
                                        // DateTime.MinValue, which ReportDateString shows as
                                        // empty.
                                        _ReportDate = new DateTime((long)dr["reportdate"], DateTimeKind.Utc);
                                        ImportPath = dr["importpath"].ToString();
                                        ImportType = dr["importtype"].ToString();
                                        ImportFileName = dr["importfilename"].ToString();
                                        _ImportDate = new DateTime((long)dr["importdate"], DateTimeKind.Utc);
                                        ImportDescription = dr["importdescription"].ToString();
                                        SampleID = dr["sampleid"].ToString();
                                        LabNumber = dr["labnumber"].ToString();
                                        GrowthStage = dr["growthstage"].ToString();
                                        Ca_Percent = dr["ca_percent"].ToString();
                                        K_Percent = dr["k_percent"].ToString();
                                        Mg_Percent = dr["mg_percent"].ToString();
                                        N_Percent = dr["n_percent"].ToString();
                                        Na_Percent = dr["na_percent"].ToString();
                                        P_Percent = dr["p_percent"].ToString();
                                        S_Percent = dr["s_percent"].ToString();
                                        Cl_Percent = dr["cl_percent"].ToString();
                                        B_ppm = dr["b_ppm"].ToString();
                                        Cu_ppm = dr["cu_ppm"].ToString();
                                        Fe_ppm = dr["fe_ppm"].ToString();
                                        Mn_ppm = dr["mn_ppm"].ToString();
                                        Zn_ppm = dr["zn_ppm"].ToString();
                                        Ca_Interp = dr["ca_interp"].ToString();
                                        K_Interp = dr["k_interp"].ToString();
                                        Mg_Interp = dr["mg_interp"].ToString();
                                        N_Interp = dr["n_interp"].ToString();
                                        Na_Interp = dr["na_interp"].ToString();
                                        P_Interp = dr["p_interp"].ToString();
                                        S_Interp = dr["s_interp"].ToString();
                                        Cl_Interp = dr["cl_interp"].ToString();
                                        B_Interp = dr["b_interp"].ToString();
                                        Cu_Interp = dr["cu_interp"].ToString();
                                        Fe_Interp = dr["fe_interp"].ToString();
                                        Mn_Interp = dr["mn_interp"].ToString();
                                        Zn_Interp = dr["zn_interp"].ToString();
                                        Ca_Percent_Low = dr["ca_percent_low"].ToString();
                                        K_Percent_Low = dr["k_percent_low"].ToString();
                                        Mg_Percent_Low = dr["mg_percent_low"].ToString();
                                        N_Percent_Low = dr["n_percent_low"].ToString();
                                        Na_Percent_Low = dr["na_percent_low"].ToString();
                                        P_Percent_Low = dr["p_percent_low"].ToString();
                                        S_Percent_Low = dr["s_percent_low"].ToString();
                                        Cl_Percent_Low = dr["cl_percent_low"].ToString();
                                        B_ppm_Low = dr["b_ppm_low"].ToString();
                                        Cu_ppm_Low = dr["cu_ppm_low"].ToString();
                                        Fe_ppm_Low = dr["fe_ppm_low"].ToString();
                                        Mn_ppm_Low = dr["mn_ppm_low"].ToString();
                                        Zn_ppm_Low = dr["zn_ppm_low"].ToString();
                                        Ca_Percent_High = dr["ca_percent_high"].ToString();
                                        K_Percent_High = dr["k_percent_high"].ToString();
                                        Mg_Percent_High = dr["mg_percent_high"].ToString();
                                        N_Percent_High = dr["n_percent_high"].ToString();
                                        Na_Percent_High = dr["na_percent_high"].ToString();
                                        P_Percent_High = dr["p_percent_high"].ToString();
                                        S_Percent_High = dr["s_percent_high"].ToString();
                                        Cl_Percent_High = dr["cl_percent_high"].ToString();
                                        B_ppm_High = dr["b_ppm_high"].ToString();
                                        Cu_ppm_High = dr["cu_ppm_high"].ToString();
                                        Fe_ppm_High = dr["fe_ppm_high"].ToString();
                                        Mn_ppm_High = dr["mn_ppm_high"].ToString();
                                        Zn_ppm_High = dr["zn_ppm_high"].ToString();
                                        Crop = dr["crop"].ToString();
                                        // This goes through the Result_JSON setter, so a NULL or
                                        // blank column yields an empty TissueTestResult rather
                                        // than null.
                                        Result_JSON = dr["result_json"].ToString();
                                        // The deleted flag is stored as an integer, and any
                                        // non-zero value reads as deleted. UpdateSaved and
                                        // InsertNew write it back as 1 or 0.
                                        Int64 deleted = (Int64)dr["deleted"];
                                        Deleted = (deleted != 0) ? true : false;
                                        ImportedByFarmContactID = (Guid)dr["importedbyfarmcontactid"];
                                        // Marks the object as backed by a saved row. Clear resets
                                        // this to false.
                                        ExistsInDatabase = true;
                                        retval = true;
                                    }
                                }
                            }
                        }
                        // The using block would dispose the connection anyway; the explicit Close
                        // just ends it as soon as the work is done.
                        cn.Close();
                    }

                }
                // Reached for an empty id or for no matching row, but not after an exception,
                // because the catch block skips this branch.
                if (retval == false)
                {
                    Clear();
                    // Clear empties TissueTestID, so the requested id is put back. A following
                    // Save then inserts a row under that id instead of a new random one.
                    this.TissueTestID = TissueTestIDToLoad;
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged and reported as false, and nothing is rethrown. Callers
                // must check the return value to notice a failed load.
                NLog.LogManager.GetCurrentClassLogger().Error(ex.ToString());
                retval = false;
            }
            return retval;
        }
        /// <summary>
        /// Resets every stored field to its default. ReportDate and ImportDate go to the current
        /// UTC time, the ids to Guid.Empty, and the strings to "". Deleted and ExistsInDatabase
        /// both become false.
        /// </summary>
        private void Clear()
        {
            TissueTestID = Guid.Empty;
            TissueTestFieldAreaID = Guid.Empty;
            _TissueTestSampleNameID = Guid.Empty;
            FieldID = Guid.Empty;
            GPSLocationID = Guid.Empty;
            ReportNumber = "";
            // ReportDate is reset to now rather than MinValue, so after a clear ReportDateString
            // shows today's date instead of an empty string.
            ReportDate = DateTime.UtcNow;
            ImportPath = "";
            ImportType = "";
            ImportFileName = "";
            _ImportDate = DateTime.UtcNow;
            ImportDescription = "";
            SampleID = "";
            LabNumber = "";
            GrowthStage = "";
            Ca_Percent = "";
            K_Percent = "";
            Mg_Percent = "";
            N_Percent = "";
            Na_Percent = "";
            P_Percent = "";
            S_Percent = "";
            Cl_Percent = "";
            B_ppm = "";
            Cu_ppm = "";
            Fe_ppm = "";
            Mn_ppm = "";
            Zn_ppm = "";
            Ca_Interp = "";
            K_Interp = "";
            Mg_Interp = "";
            N_Interp = "";
            Na_Interp = "";
            P_Interp = "";
            S_Interp = "";
            Cl_Interp = "";
            B_Interp = "";
            Cu_Interp = "";
            Fe_Interp = "";
            Mn_Interp = "";
            Zn_Interp = "";
            Ca_Percent_Low = "";
            K_Percent_Low = "";
            Mg_Percent_Low = "";
            N_Percent_Low = "";
            Na_Percent_Low = "";
            P_Percent_Low = "";
            S_Percent_Low = "";
            Cl_Percent_Low = "";
            B_ppm_Low = "";
            Cu_ppm_Low = "";
            Fe_ppm_Low = "";
            Mn_ppm_Low = "";
            Zn_ppm_Low = "";
            Ca_Percent_High = "";
            K_Percent_High = "";
            Mg_Percent_High = "";
            N_Percent_High = "";
            Na_Percent_High = "";
            P_Percent_High = "";
            S_Percent_High = "";
            Cl_Percent_High = "";
            B_ppm_High = "";
            Cu_ppm_High = "";
            Fe_ppm_High = "";
            Mn_ppm_High = "";
            Zn_ppm_High = "";
            Crop = "";
            ImportedByFarmContactID = Guid.Empty;

            // Round-tripping an empty TissueTestResult through the Result_JSON setter replaces
            // _result with a new, empty instance, wiping the Al, Mo, N1 and NO3N values.
            Result_JSON = JsonConvert.SerializeObject(new TissueTestResult());
            Deleted = false;
            ExistsInDatabase = false;
        }
        /// <summary>
        /// Saves and asks for a revision to be recorded through the inherited NewRevision.
        /// </summary>
        public bool Save()
        {
            return SaveObject(true);
        }
        /// <summary>
        /// Saves by calling SaveObject(false), so NewRevision is not called on this path; the rev
        /// argument is not read.
        /// </summary>
        public bool Save(Revision rev)
        {
            return SaveObject(false);
        }
        /// <summary>
        /// Assigns an id if the object has none, checks whether a row with that id exists, and then
        /// updates or inserts. Returns false and logs the error if any step throws. The check and
        /// the write run on separate connections.
        /// </summary>
        public bool SaveObject(bool AddRevision)
        {
            bool retval = false;
            try
            {
                // A never-saved object gets its id here, so the insert path always has a non-empty
                // key.
                if (TissueTestID == Guid.Empty) { TissueTestID = Guid.NewGuid(); }
                //first test if the row exists
                bool found = false;
                // Only the key is selected, since presence alone decides which path to take. One
                // or more rows counts as found.
                string sql_select = "Select tissuetestid From tissuetests WHERE tissuetestid=@tissuetestid";
                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql_select, cn))
                    {
                        cmd.Parameters.AddWithValue("@tissuetestid", TissueTestID);
                        using (DataTable dt = new DataTable())
                        {
                            using (var da = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                da.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    found = true;
                                }
                            }
                        }
                    }
                    cn.Close();
                }
                // Existing ids are overwritten in full by UpdateSaved; unknown ids are written as
                // a new row by InsertNew. Both paths set ExistsInDatabase when they succeed.
                if (found == true)
                {
                    retval = UpdateSaved(AddRevision);
                }
                else
                {
                    retval = InsertNew(AddRevision);
                }
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(ex.ToString());
                retval = false;
            }
            return retval;
        }
        /// <summary>
        /// Overwrites every column of the row with this TissueTestID, including deleted and
        /// result_json. Returns true once the statement runs without an exception.
        /// </summary>
        private bool UpdateSaved(bool AddRevision)
        {
            bool retval = false;
            try
            {
                // NewRevision runs before the UPDATE statement. If the statement later fails, the
                // NewRevision call has still happened.
                if(AddRevision) { NewRevision(); }

                // Each assignment fragment begins with its own comma, so the pieces join into a
                // valid SET list even where a fragment has no trailing space.
                string sql = "UPDATE tissuetests " +
"SET tissuetestfieldareaid=@tissuetestfieldareaid " +
",tissuetestsamplenameid=@tissuetestsamplenameid " +
",fieldid=@fieldid " +
",gpslocationid=@gpslocationid " +
",reportnumber=@reportnumber " +
",reportdate=@reportdate " +
",importpath=@importpath " +
",importtype=@importtype " +
",importfilename=@importfilename " +
",importdate=@importdate " +
",importdescription=@importdescription " +
",sampleid=@sampleid " +
",labnumber=@labnumber " +
",growthstage=@growthstage " +
",ca_percent=@ca_percent " +
",k_percent=@k_percent " +
",mg_percent=@mg_percent " +
",n_percent=@n_percent " +
",na_percent=@na_percent " +
",p_percent=@p_percent " +
",s_percent=@s_percent " +
",cl_percent=@cl_percent " +
",b_ppm=@b_ppm " +
",cu_ppm=@cu_ppm " +
",fe_ppm=@fe_ppm " +
",mn_ppm=@mn_ppm " +
",zn_ppm=@zn_ppm " +
",ca_interp=@ca_interp " +
",k_interp=@k_interp " +
",mg_interp=@mg_interp " +
",n_interp=@n_interp " +
",na_interp=@na_interp " +
",p_interp=@p_interp " +
",s_interp=@s_interp " +
",cl_interp=@cl_interp " +
",b_interp=@b_interp " +
",cu_interp=@cu_interp " +
",fe_interp=@fe_interp " +
",mn_interp=@mn_interp " +
",zn_interp=@zn_interp " +
",ca_percent_low=@ca_percent_low " +
",k_percent_low=@k_percent_low " +
",mg_percent_low=@mg_percent_low " +
",n_percent_low=@n_percent_low " +
",na_percent_low=@na_percent_low " +
",p_percent_low=@p_percent_low " +
",s_percent_low=@s_percent_low " +
",cl_percent_low=@cl_percent_low " +
",b_ppm_low=@b_ppm_low " +
",cu_ppm_low=@cu_ppm_low" +
",fe_ppm_low=@fe_ppm_low" +
",mn_ppm_low=@mn_ppm_low" +
",zn_ppm_low=@zn_ppm_low" +
",ca_percent_high=@ca_percent_high" +
",k_percent_high=@k_percent_high" +
",mg_percent_high=@mg_percent_high" +
",n_percent_high=@n_percent_high" +
",na_percent_high=@na_percent_high" +
",p_percent_high=@p_percent_high" +
",s_percent_high=@s_percent_high" +
",cl_percent_high=@cl_percent_high" +
",b_ppm_high=@b_ppm_high" +
",cu_ppm_high=@cu_ppm_high" +
",fe_ppm_high=@fe_ppm_high" +
",mn_ppm_high=@mn_ppm_high" +
",zn_ppm_high=@zn_ppm_high" +
",crop=@crop" +
",importedbyfarmcontactid=@importedbyfarmcontactid" +
",result_json=@result_json" +
",deleted=@deleted " +
" WHERE tissuetestid=@tissuetestid;";
                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                    {
                        // SQLite binds these parameters by name, so the order of the AddWithValue
                        // calls does not need to match the order of the columns in the SQL.
                        cmd.Parameters.AddWithValue("@tissuetestfieldareaid", TissueTestFieldAreaID);
                        // The backing field is written as it stands; it was set either through the
                        // property setter or directly by Load.
                        cmd.Parameters.AddWithValue("@tissuetestsamplenameid", _TissueTestSampleNameID);
                        cmd.Parameters.AddWithValue("@fieldid", FieldID);
                        cmd.Parameters.AddWithValue("@gpslocationid", GPSLocationID);
                        cmd.Parameters.AddWithValue("@reportnumber", ReportNumber);
                        // Dates are written as tick counts, the same form that Load reads back
                        // with DateTimeKind.Utc.
                        cmd.Parameters.AddWithValue("@reportdate", _ReportDate.Ticks);
                        cmd.Parameters.AddWithValue("@importpath", ImportPath);
                        cmd.Parameters.AddWithValue("@importtype", ImportType);
                        cmd.Parameters.AddWithValue("@importfilename", ImportFileName);
                        cmd.Parameters.AddWithValue("@importdate", _ImportDate.Ticks);
                        cmd.Parameters.AddWithValue("@importdescription", ImportDescription);
                        cmd.Parameters.AddWithValue("@sampleid", SampleID);
                        cmd.Parameters.AddWithValue("@labnumber", LabNumber);
                        cmd.Parameters.AddWithValue("@growthstage", GrowthStage);
                        cmd.Parameters.AddWithValue("@ca_percent", Ca_Percent);
                        cmd.Parameters.AddWithValue("@k_percent", K_Percent);
                        cmd.Parameters.AddWithValue("@mg_percent", Mg_Percent);
                        cmd.Parameters.AddWithValue("@n_percent", N_Percent);
                        cmd.Parameters.AddWithValue("@na_percent", Na_Percent);
                        cmd.Parameters.AddWithValue("@p_percent", P_Percent);
                        cmd.Parameters.AddWithValue("@s_percent", S_Percent);
                        cmd.Parameters.AddWithValue("@cl_percent", Cl_Percent);
                        cmd.Parameters.AddWithValue("@b_ppm", B_ppm);
                        cmd.Parameters.AddWithValue("@cu_ppm", Cu_ppm);
                        cmd.Parameters.AddWithValue("@fe_ppm", Fe_ppm);
                        cmd.Parameters.AddWithValue("@mn_ppm", Mn_ppm);
                        cmd.Parameters.AddWithValue("@zn_ppm", Zn_ppm);
                        cmd.Parameters.AddWithValue("@ca_interp", Ca_Interp);
                        cmd.Parameters.AddWithValue("@k_interp", K_Interp);
                        cmd.Parameters.AddWithValue("@mg_interp", Mg_Interp);
                        cmd.Parameters.AddWithValue("@n_interp", N_Interp);
                        cmd.Parameters.AddWithValue("@na_interp", Na_Interp);
                        cmd.Parameters.AddWithValue("@p_interp", P_Interp);
                        cmd.Parameters.AddWithValue("@s_interp", S_Interp);
                        cmd.Parameters.AddWithValue("@cl_interp", Cl_Interp);
                        cmd.Parameters.AddWithValue("@b_interp", B_Interp);
                        cmd.Parameters.AddWithValue("@cu_interp", Cu_Interp);
                        cmd.Parameters.AddWithValue("@fe_interp", Fe_Interp);
                        cmd.Parameters.AddWithValue("@mn_interp", Mn_Interp);
                        cmd.Parameters.AddWithValue("@zn_interp", Zn_Interp);
                        cmd.Parameters.AddWithValue("@ca_percent_low", Ca_Percent_Low);
                        cmd.Parameters.AddWithValue("@k_percent_low", K_Percent_Low);
                        cmd.Parameters.AddWithValue("@mg_percent_low", Mg_Percent_Low);
                        cmd.Parameters.AddWithValue("@n_percent_low", N_Percent_Low);
                        cmd.Parameters.AddWithValue("@na_percent_low", Na_Percent_Low);
                        cmd.Parameters.AddWithValue("@p_percent_low", P_Percent_Low);
                        cmd.Parameters.AddWithValue("@s_percent_low", S_Percent_Low);
                        cmd.Parameters.AddWithValue("@cl_percent_low", Cl_Percent_Low);
                        cmd.Parameters.AddWithValue("@b_ppm_low", B_ppm_Low);
                        cmd.Parameters.AddWithValue("@cu_ppm_low", Cu_ppm_Low);
                        cmd.Parameters.AddWithValue("@fe_ppm_low", Fe_ppm_Low);
                        cmd.Parameters.AddWithValue("@mn_ppm_low", Mn_ppm_Low);
                        cmd.Parameters.AddWithValue("@zn_ppm_low", Zn_ppm_Low);
                        cmd.Parameters.AddWithValue("@ca_percent_high", Ca_Percent_High);
                        cmd.Parameters.AddWithValue("@k_percent_high", K_Percent_High);
                        cmd.Parameters.AddWithValue("@mg_percent_high", Mg_Percent_High);
                        cmd.Parameters.AddWithValue("@n_percent_high", N_Percent_High);
                        cmd.Parameters.AddWithValue("@na_percent_high", Na_Percent_High);
                        cmd.Parameters.AddWithValue("@p_percent_high", P_Percent_High);
                        cmd.Parameters.AddWithValue("@s_percent_high", S_Percent_High);
                        cmd.Parameters.AddWithValue("@cl_percent_high", Cl_Percent_High);
                        cmd.Parameters.AddWithValue("@b_ppm_high", B_ppm_High);
                        cmd.Parameters.AddWithValue("@cu_ppm_high", Cu_ppm_High);
                        cmd.Parameters.AddWithValue("@fe_ppm_high", Fe_ppm_High);
                        cmd.Parameters.AddWithValue("@mn_ppm_high", Mn_ppm_High);
                        cmd.Parameters.AddWithValue("@zn_ppm_high", Zn_ppm_High);
                        cmd.Parameters.AddWithValue("@crop", Crop);
                        cmd.Parameters.AddWithValue("@importedbyfarmcontactid", ImportedByFarmContactID);
                        // Reading Result_JSON serializes _result at this moment, so any
                        // pass-through values set since the load are included.
                        cmd.Parameters.AddWithValue("@result_json", Result_JSON);
                        
                        // Deleted is converted to 1 or 0, matching Load's rule that any non-zero
                        // value means deleted.
                        Int64 deleted = (Deleted == true) ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", deleted);

                        // The key is bound last but is used in the WHERE clause; binding by name
                        // makes its position in this list irrelevant.
                        cmd.Parameters.AddWithValue("@tissuetestid", TissueTestID);

                        // The affected-row count is not checked. Success here means only that the
                        // statement ran without throwing.
                        cmd.ExecuteNonQuery();
                    }
                    cn.Close();
                }
                // Set even if no row matched. SaveObject calls this method only after its
                // existence check found the id.
                ExistsInDatabase = true;
                retval = true;
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(ex.ToString());
                retval = false;
            }
            return retval;
        }
        /// <summary>
        /// Writes a new row with every column, including deleted and result_json. Returns true and
        /// sets ExistsInDatabase only after ExecuteNonQuery returns.
        /// </summary>
        private bool InsertNew(bool AddRevision)
        {
            bool retval = false;
            try
            {
                // As in UpdateSaved, NewRevision is called before the SQL statement runs.
                if(AddRevision) { NewRevision(); }

                // The column list and the VALUES list are matched by position, so any column added
                // to or removed from one list must be changed at the same spot in the other.
                string sql = "INSERT INTO tissuetests (" +
"tissuetestid" +
",deleted" +
",tissuetestfieldareaid" +
",tissuetestsamplenameid" +
",fieldid" +
",gpslocationid" +
",reportnumber" +
",reportdate" +
",importpath" +
",importtype" +
",importfilename" +
",importdate" +
",importdescription" +
",sampleid" +
",labnumber" +
",growthstage" +
",ca_percent" +
",k_percent" +
",mg_percent" +
",n_percent" +
",na_percent" +
",p_percent" +
",s_percent" +
",cl_percent" +
",b_ppm" +
",cu_ppm" +
",fe_ppm" +
",mn_ppm" +
",zn_ppm" +
",ca_interp" +
",k_interp" +
",mg_interp" +
",n_interp" +
",na_interp" +
",p_interp" +
",s_interp" +
",cl_interp" +
",b_interp" +
",cu_interp" +
",fe_interp" +
",mn_interp" +
",zn_interp" +
",ca_percent_low" +
",k_percent_low" +
",mg_percent_low" +
",n_percent_low" +
",na_percent_low" +
",p_percent_low" +
",s_percent_low" +
",cl_percent_low" +
",b_ppm_low" +
",cu_ppm_low" +
",fe_ppm_low" +
",mn_ppm_low" +
",zn_ppm_low" +
",ca_percent_high" +
",k_percent_high" +
",mg_percent_high" +
",n_percent_high" +
",na_percent_high" +
",p_percent_high" +
",s_percent_high" +
",cl_percent_high" +
",b_ppm_high" +
",cu_ppm_high" +
",fe_ppm_high" +
",mn_ppm_high" +
",zn_ppm_high" +
",crop" +
",importedbyfarmcontactid" +
",result_json" +
") VALUES (" +
"@tissuetestid" +
",@deleted" +
",@tissuetestfieldareaid" +
",@tissuetestsamplenameid" +
",@fieldid" +
",@gpslocationid" +
",@reportnumber" +
",@reportdate" +
",@importpath" +
",@importtype" +
",@importfilename" +
",@importdate" +
",@importdescription" +
",@sampleid" +
",@labnumber" +
",@growthstage" +
",@ca_percent" +
",@k_percent" +
",@mg_percent" +
",@n_percent" +
",@na_percent" +
",@p_percent" +
",@s_percent" +
",@cl_percent" +
",@b_ppm" +
",@cu_ppm" +
",@fe_ppm" +
",@mn_ppm" +
",@zn_ppm" +
",@ca_interp" +
",@k_interp" +
",@mg_interp" +
",@n_interp" +
",@na_interp" +
",@p_interp" +
",@s_interp" +
",@cl_interp" +
",@b_interp" +
",@cu_interp" +
",@fe_interp" +
",@mn_interp" +
",@zn_interp" +
",@ca_percent_low" +
",@k_percent_low" +
",@mg_percent_low" +
",@n_percent_low" +
",@na_percent_low" +
",@p_percent_low" +
",@s_percent_low" +
",@cl_percent_low" +
",@b_ppm_low" +
",@cu_ppm_low" +
",@fe_ppm_low" +
",@mn_ppm_low" +
",@zn_ppm_low" +
",@ca_percent_high" +
",@k_percent_high" +
",@mg_percent_high" +
",@n_percent_high" +
",@na_percent_high" +
",@p_percent_high" +
",@s_percent_high" +
",@cl_percent_high" +
",@b_ppm_high" +
",@cu_ppm_high" +
",@fe_ppm_high" +
",@mn_ppm_high" +
",@zn_ppm_high" +
",@crop" +
",@importedbyfarmcontactid" +
",@result_json" +
");";
                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                    {
                        // Parameters are bound by name as in UpdateSaved. Each @ name used in
                        // VALUES needs exactly one AddWithValue call.
                        cmd.Parameters.AddWithValue("@tissuetestfieldareaid", TissueTestFieldAreaID);
                        cmd.Parameters.AddWithValue("@tissuetestsamplenameid", _TissueTestSampleNameID);
                        cmd.Parameters.AddWithValue("@fieldid", FieldID);
                        cmd.Parameters.AddWithValue("@gpslocationid", GPSLocationID);
                        cmd.Parameters.AddWithValue("@reportnumber", ReportNumber);
                        cmd.Parameters.AddWithValue("@reportdate", _ReportDate.Ticks);
                        cmd.Parameters.AddWithValue("@importpath", ImportPath);
                        cmd.Parameters.AddWithValue("@importtype", ImportType);
                        cmd.Parameters.AddWithValue("@importfilename", ImportFileName);
                        cmd.Parameters.AddWithValue("@importdate", _ImportDate.Ticks);
                        cmd.Parameters.AddWithValue("@importdescription", ImportDescription);
                        cmd.Parameters.AddWithValue("@sampleid", SampleID);
                        cmd.Parameters.AddWithValue("@labnumber", LabNumber);
                        cmd.Parameters.AddWithValue("@growthstage", GrowthStage);
                        cmd.Parameters.AddWithValue("@ca_percent", Ca_Percent);
                        cmd.Parameters.AddWithValue("@k_percent", K_Percent);
                        cmd.Parameters.AddWithValue("@mg_percent", Mg_Percent);
                        cmd.Parameters.AddWithValue("@n_percent", N_Percent);
                        cmd.Parameters.AddWithValue("@na_percent", Na_Percent);
                        cmd.Parameters.AddWithValue("@p_percent", P_Percent);
                        cmd.Parameters.AddWithValue("@s_percent", S_Percent);
                        cmd.Parameters.AddWithValue("@cl_percent", Cl_Percent);
                        cmd.Parameters.AddWithValue("@b_ppm", B_ppm);
                        cmd.Parameters.AddWithValue("@cu_ppm", Cu_ppm);
                        cmd.Parameters.AddWithValue("@fe_ppm", Fe_ppm);
                        cmd.Parameters.AddWithValue("@mn_ppm", Mn_ppm);
                        cmd.Parameters.AddWithValue("@zn_ppm", Zn_ppm);
                        cmd.Parameters.AddWithValue("@ca_interp", Ca_Interp);
                        cmd.Parameters.AddWithValue("@k_interp", K_Interp);
                        cmd.Parameters.AddWithValue("@mg_interp", Mg_Interp);
                        cmd.Parameters.AddWithValue("@n_interp", N_Interp);
                        cmd.Parameters.AddWithValue("@na_interp", Na_Interp);
                        cmd.Parameters.AddWithValue("@p_interp", P_Interp);
                        cmd.Parameters.AddWithValue("@s_interp", S_Interp);
                        cmd.Parameters.AddWithValue("@cl_interp", Cl_Interp);
                        cmd.Parameters.AddWithValue("@b_interp", B_Interp);
                        cmd.Parameters.AddWithValue("@cu_interp", Cu_Interp);
                        cmd.Parameters.AddWithValue("@fe_interp", Fe_Interp);
                        cmd.Parameters.AddWithValue("@mn_interp", Mn_Interp);
                        cmd.Parameters.AddWithValue("@zn_interp", Zn_Interp);
                        cmd.Parameters.AddWithValue("@ca_percent_low", Ca_Percent_Low);
                        cmd.Parameters.AddWithValue("@k_percent_low", K_Percent_Low);
                        cmd.Parameters.AddWithValue("@mg_percent_low", Mg_Percent_Low);
                        cmd.Parameters.AddWithValue("@n_percent_low", N_Percent_Low);
                        cmd.Parameters.AddWithValue("@na_percent_low", Na_Percent_Low);
                        cmd.Parameters.AddWithValue("@p_percent_low", P_Percent_Low);
                        cmd.Parameters.AddWithValue("@s_percent_low", S_Percent_Low);
                        cmd.Parameters.AddWithValue("@cl_percent_low", Cl_Percent_Low);
                        cmd.Parameters.AddWithValue("@b_ppm_low", B_ppm_Low);
                        cmd.Parameters.AddWithValue("@cu_ppm_low", Cu_ppm_Low);
                        cmd.Parameters.AddWithValue("@fe_ppm_low", Fe_ppm_Low);
                        cmd.Parameters.AddWithValue("@mn_ppm_low", Mn_ppm_Low);
                        cmd.Parameters.AddWithValue("@zn_ppm_low", Zn_ppm_Low);
                        cmd.Parameters.AddWithValue("@ca_percent_high", Ca_Percent_High);
                        cmd.Parameters.AddWithValue("@k_percent_high", K_Percent_High);
                        cmd.Parameters.AddWithValue("@mg_percent_high", Mg_Percent_High);
                        cmd.Parameters.AddWithValue("@n_percent_high", N_Percent_High);
                        cmd.Parameters.AddWithValue("@na_percent_high", Na_Percent_High);
                        cmd.Parameters.AddWithValue("@p_percent_high", P_Percent_High);
                        cmd.Parameters.AddWithValue("@s_percent_high", S_Percent_High);
                        cmd.Parameters.AddWithValue("@cl_percent_high", Cl_Percent_High);
                        cmd.Parameters.AddWithValue("@b_ppm_high", B_ppm_High);
                        cmd.Parameters.AddWithValue("@cu_ppm_high", Cu_ppm_High);
                        cmd.Parameters.AddWithValue("@fe_ppm_high", Fe_ppm_High);
                        cmd.Parameters.AddWithValue("@mn_ppm_high", Mn_ppm_High);
                        cmd.Parameters.AddWithValue("@zn_ppm_high", Zn_ppm_High);
                        cmd.Parameters.AddWithValue("@crop", Crop);
                        cmd.Parameters.AddWithValue("@importedbyfarmcontactid", ImportedByFarmContactID);
                        // Serialized from the current _result, so a new row carries whatever Al,
                        // Mo, N1 and NO3N values are set at this point.
                        cmd.Parameters.AddWithValue("@result_json", Result_JSON);

                        // The deleted flag is inserted as an integer as well. A new row can be
                        // written already flagged if Deleted was set beforehand.
                        Int64 deleted = (Deleted == true) ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", deleted);

                        // TissueTestID is never empty here, because SaveObject assigns one before
                        // calling this method.
                        cmd.Parameters.AddWithValue("@tissuetestid", TissueTestID);

                        cmd.ExecuteNonQuery();
                        retval = true;
                        // Set only after ExecuteNonQuery returns. An exception skips both this
                        // flag and retval = true.
                        ExistsInDatabase = true;
                    }
                    cn.Close();
                }
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(ex.ToString());
                retval = false;
            }
            return retval;
        }
        /// <summary>
        /// Deletes and asks for a revision through NewDeletedRevision.
        /// </summary>
        public bool Delete()
        {
            return Delete(true);
        }
        /// <summary>
        /// Flags the row as deleted instead of removing it, then clears this object. Afterwards
        /// TissueTestID is Guid.Empty, so a later Save from this instance would take the insert
        /// path under a newly generated id.
        /// </summary>
        public bool Delete(bool AddRevision)
        {
            bool retval = false;
            try
            {
                // Called before Clear, while the fields still hold the row's values and its id.
                if(AddRevision) { NewDeletedRevision(); }
                // This is a soft delete. The row stays in the table with deleted set to 1, and
                // Load still returns it with Deleted set to true.
                string sql = "UPDATE tissuetests SET deleted=1 WHERE tissuetestid=@tissuetestid";
                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                    {
                        cmd.Parameters.AddWithValue("@tissuetestid", TissueTestID);
                        cmd.ExecuteNonQuery();
                    }
                    cn.Close();
                }
                // Clear sets Deleted to false, so the flag is set back to true afterwards. The
                // order matters: swapping these two lines would leave Deleted false.
                Clear();
                Deleted = true;
                retval = true;
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(ex.ToString());
                retval = false;
            }
            return retval;
        }
        #endregion
        /// <summary>
        /// Sorts ascending by ReportDate, including its time of day. other must not be null,
        /// because its ReportDate is read directly.
        /// </summary>
        public int CompareTo(TissueTest other)
        {
            return ReportDate.CompareTo(other.ReportDate);
        }
        /// <summary>
        /// Appends one value for each heading that AddHeadingsToList emits, at the same index: 80
        /// entries, each a string. Any change here needs the matching change to the headings so the
        /// columns stay aligned.
        /// </summary>
        public void AddValuesToList(System.Collections.Generic.List<string> list)
        {
            // Looks up the sample name from the stored id on every call, so its text comes from
            // TissueTestSampleName rather than from this row.
            TissueTestSampleName tissueTestSampleName = new TissueTestSampleName(DBInfo, _TissueTestSampleNameID);
            list.Add(tissueTestSampleName.SampleName);
            list.Add(ReportNumber);
            // Only the long date is emitted, with no time. Unlike ReportDateString, there is no
            // MinValue check here, so a zero-tick date is still formatted.
            list.Add(_ReportDate.ToLongDateString());
            list.Add(ImportPath);
            list.Add(ImportType);
            list.Add(ImportFileName);
            list.Add(_ImportDate.ToLongDateString());
            list.Add(ImportDescription);
            list.Add(SampleID);
            list.Add(LabNumber);
            list.Add(GrowthStage);
            list.Add(Ca_Percent);
            list.Add(K_Percent);
            list.Add(Mg_Percent);
            list.Add(N_Percent);
            list.Add(Na_Percent);
            list.Add(P_Percent);
            list.Add(S_Percent);
            list.Add(Cl_Percent);
            list.Add(B_ppm);
            list.Add(Cu_ppm);
            list.Add(Fe_ppm);
            list.Add(Mn_ppm);
            list.Add(Zn_ppm);
            // The four result-backed values are read straight from _result and placed after Zn in
            // each group. AddHeadingsToList uses the same order for them.
            list.Add(_result.Al_ppm);
            list.Add(_result.Mo_ppm);
            list.Add(_result.N1_ppm);
            list.Add(_result.NO3N_ppm);
            list.Add(Ca_Interp);
            list.Add(K_Interp);
            list.Add(Mg_Interp);
            list.Add(N_Interp);
            list.Add(Na_Interp);
            list.Add(P_Interp);
            list.Add(S_Interp);
            list.Add(Cl_Interp);
            list.Add(B_Interp);
            list.Add(Cu_Interp);
            list.Add(Fe_Interp);
            list.Add(Mn_Interp);
            list.Add(Zn_Interp);
            list.Add(_result.Al_Interp);
            list.Add(_result.Mo_Interp);
            list.Add(_result.N1_Interp);
            list.Add(_result.NO3N_Interp);
            list.Add(Ca_Percent_Low);
            list.Add(K_Percent_Low);
            list.Add(Mg_Percent_Low);
            list.Add(N_Percent_Low);
            list.Add(Na_Percent_Low);
            list.Add(P_Percent_Low);
            list.Add(S_Percent_Low);
            list.Add(Cl_Percent_Low);
            list.Add(B_ppm_Low);
            list.Add(Cu_ppm_Low);
            list.Add(Fe_ppm_Low);
            list.Add(Mn_ppm_Low);
            list.Add(Zn_ppm_Low);
            list.Add(_result.Al_ppm_Low);
            list.Add(_result.Mo_ppm_Low);
            list.Add(_result.N1_ppm_Low);
            list.Add(_result.NO3N_ppm_Low);
            list.Add(Ca_Percent_High);
            list.Add(K_Percent_High);
            list.Add(Mg_Percent_High);
            list.Add(N_Percent_High);
            list.Add(Na_Percent_High);
            list.Add(P_Percent_High);
            list.Add(S_Percent_High);
            list.Add(Cl_Percent_High);
            list.Add(B_ppm_High);
            list.Add(Cu_ppm_High);
            list.Add(Fe_ppm_High);
            list.Add(Mn_ppm_High);
            list.Add(Zn_ppm_High);
            list.Add(_result.Al_ppm_High);
            list.Add(_result.Mo_ppm_High);
            list.Add(_result.N1_ppm_High);
            list.Add(_result.NO3N_ppm_High);
            list.Add(Crop);
        }
        /// <summary>
        /// Static, so headings can be written before any row exists. It adds 80 names in the order
        /// AddValuesToList uses, starting with the sample name and ending with Crop.
        /// </summary>
        public static void AddHeadingsToList(System.Collections.Generic.List<string> list)
        {
            // This heading sits over the sample name looked up through TissueTestSampleName, not
            // over the raw id.
            list.Add("TissueTestSampleName");
            list.Add("ReportNumber");
            list.Add("ReportDate");
            list.Add("ImportPath");
            list.Add("ImportType");
            list.Add("ImportFileName");
            list.Add("ImportDate");
            list.Add("ImportDescription");
            list.Add("SampleID");
            list.Add("LabNumber");
            list.Add("GrowthStage");
            list.Add("Ca_Percent");
            list.Add("K_Percent");
            list.Add("Mg_Percent");
            list.Add("N_Percent");
            list.Add("Na_Percent");
            list.Add("P_Percent");
            list.Add("S_Percent");
            list.Add("Cl_Percent");
            list.Add("B_ppm");
            list.Add("Cu_ppm");
            list.Add("Fe_ppm");
            list.Add("Mn_ppm");
            list.Add("Zn_ppm");
            // These four headings match the _result values that AddValuesToList inserts after
            // Zn_ppm, and the same block repeats for the interpretations and for the low and high
            // bounds.
            list.Add("Al_ppm");
            list.Add("Mo_ppm");
            list.Add("N1_ppm");
            list.Add("NO3N_ppm");
            list.Add("Ca_Interp");
            list.Add("K_Interp");
            list.Add("Mg_Interp");
            list.Add("N_Interp");
            list.Add("Na_Interp");
            list.Add("P_Interp");
            list.Add("S_Interp");
            list.Add("Cl_Interp");
            list.Add("B_Interp");
            list.Add("Cu_Interp");
            list.Add("Fe_Interp");
            list.Add("Mn_Interp");
            list.Add("Zn_Interp");
            list.Add("Al_Interp");
            list.Add("Mo_Interp");
            list.Add("N1_Interp");
            list.Add("NO3N_Interp");
            list.Add("Ca_Percent_Low");
            list.Add("K_Percent_Low");
            list.Add("Mg_Percent_Low");
            list.Add("N_Percent_Low");
            list.Add("Na_Percent_Low");
            list.Add("P_Percent_Low");
            list.Add("S_Percent_Low");
            list.Add("Cl_Percent_Low");
            list.Add("B_ppm_Low");
            list.Add("Cu_ppm_Low");
            list.Add("Fe_ppm_Low");
            list.Add("Mn_ppm_Low");
            list.Add("Zn_ppm_Low");
            list.Add("Al_ppm_Low");
            list.Add("Mo_ppm_Low");
            list.Add("N1_ppm_Low");
            list.Add("NO3N_ppm_Low");
            list.Add("Ca_Percent_High");
            list.Add("K_Percent_High");
            list.Add("Mg_Percent_High");
            list.Add("N_Percent_High");
            list.Add("Na_Percent_High");
            list.Add("P_Percent_High");
            list.Add("S_Percent_High");
            list.Add("Cl_Percent_High");
            list.Add("B_ppm_High");
            list.Add("Cu_ppm_High");
            list.Add("Fe_ppm_High");
            list.Add("Mn_ppm_High");
            list.Add("Zn_ppm_High");
            list.Add("Al_ppm_High");
            list.Add("Mo_ppm_High");
            list.Add("N1_ppm_High");
            list.Add("NO3N_ppm_High");
            list.Add("Crop");
        }
    }


}
