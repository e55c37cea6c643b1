/*
 * Stores tissue-test lab results in a local SQLite table named tissuetests and supplies that
 * table's schema statements. TissueTest_FastUpdate holds one row as public fields and writes it
 * with a single INSERT OR REPLACE through the command kept on a CommandWrapperSQLite. Callers can
 * insert many rows through that one prepared command by passing ReuseCommand false on the first
 * call and true afterwards. TissueTest_DB does not touch the database itself: it appends DDL
 * strings to a caller's change list (the full CREATE TABLE, or Update1's added column) and saves a
 * TableDataRequest for this object type. DescendingTissueTestComparer reverses the default
 * TissueTest ordering, and CompareTo orders FastUpdate rows by table name.
 */
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    // This is needed for the cross database syncer
    public class DescendingTissueTestComparer : System.Collections.Generic.IComparer<TissueTest>
    {
        /// <summary>
        /// Returns the negation of Comparer&lt;TissueTest&gt;.Default, so a pair the default
        /// comparer ranks as 1 comes back as -1 and the sort runs highest first. The default
        /// comparer ranks null below any instance, so nulls move to the end after the flip.
        /// </summary>
        public int Compare(TissueTest? x, TissueTest? y)
        {
            // Uses whatever ordering TissueTest exposes to the default comparer; this class adds
            // no key of its own.
            var CompareResult = System.Collections.Generic.Comparer<TissueTest>.Default.Compare(x,y);
            // Subtracting from zero flips the sign: -1 becomes 1 and 0 stays 0, so equal items
            // stay equal.
            return 0 - CompareResult;
        }
    }
    
    /// <summary>
    /// One tissuetests row, flattened into public fields so FastInsert2 can copy each value
    /// straight into a command parameter.
    /// </summary>
    public class TissueTest_FastUpdate : IBaseRow_FastUpdate, System.IComparable<IBaseRow_FastUpdate> //Needed for Table Def Changes
    {
        private System.Guid _UniqueRowID = System.Guid.NewGuid();

        // Unique RowID
        public System.Guid UniqueRowID => TissueTestID;

        /// <summary>
        /// Primary key of the row and the value behind UniqueRowID. INSERT OR REPLACE matches on
        /// this column, so a second insert with the same id overwrites the first. Callers must set
        /// it before inserting, because every row left at Guid.Empty shares one key.
        /// </summary>
        public System.Guid TissueTestID  = System.Guid.Empty;
        /// <summary>
        /// These id columns are declared GUID NOT NULL, so they start at Guid.Empty rather than
        /// null and the insert never sends a missing value.
        /// </summary>
        public System.Guid TissueTestFieldAreaID  = System.Guid.Empty;
        public System.Guid TissueTestSampleNameID  = System.Guid.Empty;
        public System.Guid FieldID  = System.Guid.Empty;
        public System.Guid GPSLocationID  = System.Guid.Empty;

        /// <summary>
        /// Text fields start as empty strings, so every text parameter receives a string and never
        /// null.
        /// </summary>
        public string ReportNumber  = "";
        /// <summary>
        /// Defaults to the UTC time when the object is built. FastInsert2 writes it as
        /// DateTime.Ticks into an INTEGER column.
        /// </summary>
        public System.DateTime ReportDate  = System.DateTime.UtcNow;
        public string ImportPath  = "";
        public string ImportType  = "";
        public string ImportFileName  = "";
        /// <summary>
        /// Same handling as ReportDate: it defaults to construction time in UTC and is stored as
        /// ticks.
        /// </summary>
        public System.DateTime ImportDate  = System.DateTime.UtcNow;
        public string ImportDescription  = "";
        public string SampleID  = "";
        public string LabNumber  = "";
        public string GrowthStage  = "";
        /// <summary>
        /// Measured values are kept and stored as text exactly as given. Nothing here parses them
        /// as numbers, so any format the source supplies passes through unchanged.
        /// </summary>
        public string Ca_Percent  = "";
        public string K_Percent  = "";
        public string Mg_Percent  = "";
        public string N_Percent  = "";
        public string Na_Percent  = "";
        public string P_Percent  = "";
        public string S_Percent  = "";
        public string Cl_Percent  = "";
        public string B_ppm  = "";
        public string Cu_ppm  = "";
        public string Fe_ppm  = "";
        public string Mn_ppm  = "";
        public string Zn_ppm  = "";
        /// <summary>
        /// Per-nutrient interpretation text, one per measured element, written to the matching
        /// *_interp column.
        /// </summary>
        public string Ca_Interp  = "";
        public string K_Interp  = "";
        public string Mg_Interp  = "";
        public string N_Interp  = "";
        public string Na_Interp  = "";
        public string P_Interp  = "";
        public string S_Interp  = "";
        public string Cl_Interp  = "";
        public string B_Interp  = "";
        public string Cu_Interp  = "";
        public string Fe_Interp  = "";
        public string Mn_Interp  = "";
        public string Zn_Interp  = "";
        /// <summary>
        /// Lower bound of the reference range for each element, stored as text like the
        /// measurements.
        /// </summary>
        public string Ca_Percent_Low  = "";
        public string K_Percent_Low  = "";
        public string Mg_Percent_Low  = "";
        public string N_Percent_Low  = "";
        public string Na_Percent_Low  = "";
        public string P_Percent_Low  = "";
        public string S_Percent_Low  = "";
        public string Cl_Percent_Low  = "";
        public string B_ppm_Low  = "";
        public string Cu_ppm_Low  = "";
        public string Fe_ppm_Low  = "";
        public string Mn_ppm_Low  = "";
        public string Zn_ppm_Low  = "";
        /// <summary>
        /// Upper bound of the reference range for each element, paired with the *_Low fields above.
        /// </summary>
        public string Ca_Percent_High  = "";
        public string K_Percent_High  = "";
        public string Mg_Percent_High  = "";
        public string N_Percent_High  = "";
        public string Na_Percent_High  = "";
        public string P_Percent_High  = "";
        public string S_Percent_High  = "";
        public string Cl_Percent_High  = "";
        public string B_ppm_High  = "";
        public string Cu_ppm_High  = "";
        public string Fe_ppm_High  = "";
        public string Mn_ppm_High  = "";
        public string Zn_ppm_High  = "";
        public string Crop  = "";
        /// <summary>
        /// Maps to result_json, the column that Update1 adds to older tables and CreateTable
        /// already includes.
        /// </summary>
        public string Result_JSON  = "";
        /// <summary>
        /// Declared GUID NOT NULL in the schema, so like the other ids it defaults to Guid.Empty
        /// instead of null.
        /// </summary>
        public System.Guid ImportedByFarmContactID  = System.Guid.Empty;

        /// <summary>
        /// Read by CompareTo to order rows. The INSERT in FastInsert2 names tissuetests directly,
        /// so changing this value does not redirect where the row is written.
        /// </summary>
        private string _TableName = "tissuetests";
        public string TableName
        {
            get
            {
                return _TableName;
            }
            set
            {
                _TableName = value;
            }
        }

        /// <summary>
        /// Written to the INTEGER deleted column as 1 or 0.
        /// </summary>
        public bool Deleted = false;

        /// <summary>
        /// Writes this row with INSERT OR REPLACE. With ReuseCommand false it disposes any earlier
        /// command on the wrapper and builds a new one with the SQL and 71 empty parameters. With
        /// ReuseCommand true it skips that setup and only rebinds values, so the wrapper must
        /// already hold the command built by an earlier false call. Otherwise Cmd is null and the
        /// first parameter assignment throws.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // The direct cast throws InvalidCastException if the wrapper is any other
            // ICommandWrapper implementation.
            var Wrapper = ((CommandWrapperSQLite)commandWrapper); //Short Form
            // The null-forgiving operator only silences the compiler. On a reuse call with no
            // prior setup this local stays null.
            var Cmd = Wrapper.Cmd1!;
            // Setup path: runs on the first call of a batch, or whenever the caller wants a fresh
            // command.
            if (ReuseCommand == false)
            {
                if (Wrapper.Cmd1 == null)
                {
                    Wrapper.Cmd1 = Wrapper.Connection.CreateCommand();
                }
                else
                {
                    // The old command is disposed before being replaced, so the wrapper never
                    // holds two live commands.
                    Wrapper.Cmd1.Dispose();
                    Wrapper.Cmd1 = Wrapper.Connection.CreateCommand();
                }
                Cmd = Wrapper.Cmd1;
                // Clearing first keeps the Add calls below at indexes 0 to 70, which the value
                // assignments rely on.
                Cmd.Parameters.Clear();
                // The column order here is independent of the CREATE TABLE order because columns
                // are named. Each column must still pair with the placeholder in the same
                // position. In SQLite, OR REPLACE removes an existing row with the same
                // tissuetestid before inserting, so a repeated id becomes an update.
                string sql = "INSERT OR REPLACE INTO tissuetests (tissuetestid,deleted,tissuetestfieldareaid,tissuetestsamplenameid,fieldid,gpslocationid,reportnumber,reportdate,importpath,importtype,importfilename,importdate,importdescription,sampleid,labnumber,growthstage,ca_percent,k_percent,mg_percent,n_percent,na_percent,p_percent,s_percent,cl_percent,b_ppm,cu_ppm,fe_ppm,mn_ppm,zn_ppm,ca_interp,k_interp,mg_interp,n_interp,na_interp,p_interp,s_interp,cl_interp,b_interp,cu_interp,fe_interp,mn_interp,zn_interp,ca_percent_low,k_percent_low,mg_percent_low,n_percent_low,na_percent_low,p_percent_low,s_percent_low,cl_percent_low,b_ppm_low,cu_ppm_low,fe_ppm_low,mn_ppm_low,zn_ppm_low,ca_percent_high,k_percent_high,mg_percent_high,n_percent_high,na_percent_high,p_percent_high,s_percent_high,cl_percent_high,b_ppm_high,cu_ppm_high,fe_ppm_high,mn_ppm_high,zn_ppm_high,crop,importedbyfarmcontactid,result_json) VALUES (@tissuetestid,@deleted,@tissuetestfieldareaid,@tissuetestsamplenameid,@fieldid,@gpslocationid,@reportnumber,@reportdate,@importpath,@importtype,@importfilename,@importdate,@importdescription,@sampleid,@labnumber,@growthstage,@ca_percent,@k_percent,@mg_percent,@n_percent,@na_percent,@p_percent,@s_percent,@cl_percent,@b_ppm,@cu_ppm,@fe_ppm,@mn_ppm,@zn_ppm,@ca_interp,@k_interp,@mg_interp,@n_interp,@na_interp,@p_interp,@s_interp,@cl_interp,@b_interp,@cu_interp,@fe_interp,@mn_interp,@zn_interp,@ca_percent_low,@k_percent_low,@mg_percent_low,@n_percent_low,@na_percent_low,@p_percent_low,@s_percent_low,@cl_percent_low,@b_ppm_low,@cu_ppm_low,@fe_ppm_low,@mn_ppm_low,@zn_ppm_low,@ca_percent_high,@k_percent_high,@mg_percent_high,@n_percent_high,@na_percent_high,@p_percent_high,@s_percent_high,@cl_percent_high,@b_ppm_high,@cu_ppm_high,@fe_ppm_high,@mn_ppm_high,@zn_ppm_high,@crop,@importedbyfarmcontactid,@result_json);";
                Cmd.CommandText = sql;

                // One parameter per column, 71 in all. parameterN ends up at index N of the
                // collection.
                var parameter0 = Cmd.CreateParameter();
                var parameter1 = Cmd.CreateParameter();
                var parameter2 = Cmd.CreateParameter();
                var parameter3 = Cmd.CreateParameter();
                var parameter4 = Cmd.CreateParameter();
                var parameter5 = Cmd.CreateParameter();
                var parameter6 = Cmd.CreateParameter();
                var parameter7 = Cmd.CreateParameter();
                var parameter8 = Cmd.CreateParameter();
                var parameter9 = Cmd.CreateParameter();
                var parameter10 = Cmd.CreateParameter();
                var parameter11 = Cmd.CreateParameter();
                var parameter12 = Cmd.CreateParameter();
                var parameter13 = Cmd.CreateParameter();
                var parameter14 = Cmd.CreateParameter();
                var parameter15 = Cmd.CreateParameter();
                var parameter16 = Cmd.CreateParameter();
                var parameter17 = Cmd.CreateParameter();
                var parameter18 = Cmd.CreateParameter();
                var parameter19 = Cmd.CreateParameter();
                var parameter20 = Cmd.CreateParameter();
                var parameter21 = Cmd.CreateParameter();
                var parameter22 = Cmd.CreateParameter();
                var parameter23 = Cmd.CreateParameter();
                var parameter24 = Cmd.CreateParameter();
                var parameter25 = Cmd.CreateParameter();
                var parameter26 = Cmd.CreateParameter();
                var parameter27 = Cmd.CreateParameter();
                var parameter28 = Cmd.CreateParameter();
                var parameter29 = Cmd.CreateParameter();
                var parameter30 = Cmd.CreateParameter();
                var parameter31 = Cmd.CreateParameter();
                var parameter32 = Cmd.CreateParameter();
                var parameter33 = Cmd.CreateParameter();
                var parameter34 = Cmd.CreateParameter();
                var parameter35 = Cmd.CreateParameter();
                var parameter36 = Cmd.CreateParameter();
                var parameter37 = Cmd.CreateParameter();
                var parameter38 = Cmd.CreateParameter();
                var parameter39 = Cmd.CreateParameter();
                var parameter40 = Cmd.CreateParameter();
                var parameter41 = Cmd.CreateParameter();
                var parameter42 = Cmd.CreateParameter();
                var parameter43 = Cmd.CreateParameter();
                var parameter44 = Cmd.CreateParameter();
                var parameter45 = Cmd.CreateParameter();
                var parameter46 = Cmd.CreateParameter();
                var parameter47 = Cmd.CreateParameter();
                var parameter48 = Cmd.CreateParameter();
                var parameter49 = Cmd.CreateParameter();
                var parameter50 = Cmd.CreateParameter();
                var parameter51 = Cmd.CreateParameter();
                var parameter52 = Cmd.CreateParameter();
                var parameter53 = Cmd.CreateParameter();
                var parameter54 = Cmd.CreateParameter();
                var parameter55 = Cmd.CreateParameter();
                var parameter56 = Cmd.CreateParameter();
                var parameter57 = Cmd.CreateParameter();
                var parameter58 = Cmd.CreateParameter();
                var parameter59 = Cmd.CreateParameter();
                var parameter60 = Cmd.CreateParameter();
                var parameter61 = Cmd.CreateParameter();
                var parameter62 = Cmd.CreateParameter();
                var parameter63 = Cmd.CreateParameter();
                var parameter64 = Cmd.CreateParameter();
                var parameter65 = Cmd.CreateParameter();
                var parameter66 = Cmd.CreateParameter();
                var parameter67 = Cmd.CreateParameter();
                var parameter68 = Cmd.CreateParameter();
                var parameter69 = Cmd.CreateParameter();
                var parameter70 = Cmd.CreateParameter();

                // Each name must match a placeholder in the VALUES list exactly, or that
                // placeholder gets no value.
                parameter0.ParameterName = "@tissuetestid";
                parameter1.ParameterName = "@deleted";
                parameter2.ParameterName = "@tissuetestfieldareaid";
                parameter3.ParameterName = "@tissuetestsamplenameid";
                parameter4.ParameterName = "@fieldid";
                parameter5.ParameterName = "@gpslocationid";
                parameter6.ParameterName = "@reportnumber";
                parameter7.ParameterName = "@reportdate";
                parameter8.ParameterName = "@importpath";
                parameter9.ParameterName = "@importtype";
                parameter10.ParameterName = "@importfilename";
                parameter11.ParameterName = "@importdate";
                parameter12.ParameterName = "@importdescription";
                parameter13.ParameterName = "@sampleid";
                parameter14.ParameterName = "@labnumber";
                parameter15.ParameterName = "@growthstage";
                parameter16.ParameterName = "@ca_percent";
                parameter17.ParameterName = "@k_percent";
                parameter18.ParameterName = "@mg_percent";
                parameter19.ParameterName = "@n_percent";
                parameter20.ParameterName = "@na_percent";
                parameter21.ParameterName = "@p_percent";
                parameter22.ParameterName = "@s_percent";
                parameter23.ParameterName = "@cl_percent";
                parameter24.ParameterName = "@b_ppm";
                parameter25.ParameterName = "@cu_ppm";
                parameter26.ParameterName = "@fe_ppm";
                parameter27.ParameterName = "@mn_ppm";
                parameter28.ParameterName = "@zn_ppm";
                parameter29.ParameterName = "@ca_interp";
                parameter30.ParameterName = "@k_interp";
                parameter31.ParameterName = "@mg_interp";
                parameter32.ParameterName = "@n_interp";
                parameter33.ParameterName = "@na_interp";
                parameter34.ParameterName = "@p_interp";
                parameter35.ParameterName = "@s_interp";
                parameter36.ParameterName = "@cl_interp";
                parameter37.ParameterName = "@b_interp";
                parameter38.ParameterName = "@cu_interp";
                parameter39.ParameterName = "@fe_interp";
                parameter40.ParameterName = "@mn_interp";
                parameter41.ParameterName = "@zn_interp";
                parameter42.ParameterName = "@ca_percent_low";
                parameter43.ParameterName = "@k_percent_low";
                parameter44.ParameterName = "@mg_percent_low";
                parameter45.ParameterName = "@n_percent_low";
                parameter46.ParameterName = "@na_percent_low";
                parameter47.ParameterName = "@p_percent_low";
                parameter48.ParameterName = "@s_percent_low";
                parameter49.ParameterName = "@cl_percent_low";
                parameter50.ParameterName = "@b_ppm_low";
                parameter51.ParameterName = "@cu_ppm_low";
                parameter52.ParameterName = "@fe_ppm_low";
                parameter53.ParameterName = "@mn_ppm_low";
                parameter54.ParameterName = "@zn_ppm_low";
                parameter55.ParameterName = "@ca_percent_high";
                parameter56.ParameterName = "@k_percent_high";
                parameter57.ParameterName = "@mg_percent_high";
                parameter58.ParameterName = "@n_percent_high";
                parameter59.ParameterName = "@na_percent_high";
                parameter60.ParameterName = "@p_percent_high";
                parameter61.ParameterName = "@s_percent_high";
                parameter62.ParameterName = "@cl_percent_high";
                parameter63.ParameterName = "@b_ppm_high";
                parameter64.ParameterName = "@cu_ppm_high";
                parameter65.ParameterName = "@fe_ppm_high";
                parameter66.ParameterName = "@mn_ppm_high";
                parameter67.ParameterName = "@zn_ppm_high";
                parameter68.ParameterName = "@crop";
                parameter69.ParameterName = "@importedbyfarmcontactid";
                parameter70.ParameterName = "@result_json";

                // The order of these Add calls fixes the indexes used below: index 0 is
                // @tissuetestid, index 1 is @deleted, and so on up to index 70, @result_json.
                // Reordering them without reordering the assignments writes values into the wrong
                // columns.
                Cmd.Parameters.Add(parameter0);
                Cmd.Parameters.Add(parameter1);
                Cmd.Parameters.Add(parameter2);
                Cmd.Parameters.Add(parameter3);
                Cmd.Parameters.Add(parameter4);
                Cmd.Parameters.Add(parameter5);
                Cmd.Parameters.Add(parameter6);
                Cmd.Parameters.Add(parameter7);
                Cmd.Parameters.Add(parameter8);
                Cmd.Parameters.Add(parameter9);
                Cmd.Parameters.Add(parameter10);
                Cmd.Parameters.Add(parameter11);
                Cmd.Parameters.Add(parameter12);
                Cmd.Parameters.Add(parameter13);
                Cmd.Parameters.Add(parameter14);
                Cmd.Parameters.Add(parameter15);
                Cmd.Parameters.Add(parameter16);
                Cmd.Parameters.Add(parameter17);
                Cmd.Parameters.Add(parameter18);
                Cmd.Parameters.Add(parameter19);
                Cmd.Parameters.Add(parameter20);
                Cmd.Parameters.Add(parameter21);
                Cmd.Parameters.Add(parameter22);
                Cmd.Parameters.Add(parameter23);
                Cmd.Parameters.Add(parameter24);
                Cmd.Parameters.Add(parameter25);
                Cmd.Parameters.Add(parameter26);
                Cmd.Parameters.Add(parameter27);
                Cmd.Parameters.Add(parameter28);
                Cmd.Parameters.Add(parameter29);
                Cmd.Parameters.Add(parameter30);
                Cmd.Parameters.Add(parameter31);
                Cmd.Parameters.Add(parameter32);
                Cmd.Parameters.Add(parameter33);
                Cmd.Parameters.Add(parameter34);
                Cmd.Parameters.Add(parameter35);
                Cmd.Parameters.Add(parameter36);
                Cmd.Parameters.Add(parameter37);
                Cmd.Parameters.Add(parameter38);
                Cmd.Parameters.Add(parameter39);
                Cmd.Parameters.Add(parameter40);
                Cmd.Parameters.Add(parameter41);
                Cmd.Parameters.Add(parameter42);
                Cmd.Parameters.Add(parameter43);
                Cmd.Parameters.Add(parameter44);
                Cmd.Parameters.Add(parameter45);
                Cmd.Parameters.Add(parameter46);
                Cmd.Parameters.Add(parameter47);
                Cmd.Parameters.Add(parameter48);
                Cmd.Parameters.Add(parameter49);
                Cmd.Parameters.Add(parameter50);
                Cmd.Parameters.Add(parameter51);
                Cmd.Parameters.Add(parameter52);
                Cmd.Parameters.Add(parameter53);
                Cmd.Parameters.Add(parameter54);
                Cmd.Parameters.Add(parameter55);
                Cmd.Parameters.Add(parameter56);
                Cmd.Parameters.Add(parameter57);
                Cmd.Parameters.Add(parameter58);
                Cmd.Parameters.Add(parameter59);
                Cmd.Parameters.Add(parameter60);
                Cmd.Parameters.Add(parameter61);
                Cmd.Parameters.Add(parameter62);
                Cmd.Parameters.Add(parameter63);
                Cmd.Parameters.Add(parameter64);
                Cmd.Parameters.Add(parameter65);
                Cmd.Parameters.Add(parameter66);
                Cmd.Parameters.Add(parameter67);
                Cmd.Parameters.Add(parameter68);
                Cmd.Parameters.Add(parameter69);
                Cmd.Parameters.Add(parameter70);
            }
            // Values are rebound on every call, including reuse calls, by position only. Both
            // dates go in as Ticks, 10,000,000 per second, so ReportDate and ImportDate become
            // 64-bit integers. The DateTime Kind is not saved, so readers must assume the UTC
            // convention set by the defaults.
            Cmd.Parameters[0].Value = TissueTestID;
            // The bool becomes a long 1 or 0 to match the deleted INTEGER DEFAULT 0 column.
            long deletedint = Deleted ? 1 : 0;
            Cmd.Parameters[1].Value = deletedint;
            Cmd.Parameters[2].Value = TissueTestFieldAreaID;
            Cmd.Parameters[3].Value = TissueTestSampleNameID;
            Cmd.Parameters[4].Value = FieldID;
            Cmd.Parameters[5].Value = GPSLocationID;
            Cmd.Parameters[6].Value = ReportNumber;
            //7 ReportDate is a DateTime
            Cmd.Parameters[7].Value = ReportDate.Ticks;
            Cmd.Parameters[8].Value = ImportPath;
            Cmd.Parameters[9].Value = ImportType;
            Cmd.Parameters[10].Value = ImportFileName;
            //11 ImportDate is a DateTime
            Cmd.Parameters[11].Value = ImportDate.Ticks;
            Cmd.Parameters[12].Value = ImportDescription;
            Cmd.Parameters[13].Value = SampleID;
            Cmd.Parameters[14].Value = LabNumber;
            Cmd.Parameters[15].Value = GrowthStage;
            // From here to index 67 the text fields follow the same element order in each group:
            // Ca, K, Mg, N, Na, P, S, Cl, B, Cu, Fe, Mn, Zn. That matches the parameter names.
            Cmd.Parameters[16].Value = Ca_Percent;
            Cmd.Parameters[17].Value = K_Percent;
            Cmd.Parameters[18].Value = Mg_Percent;
            Cmd.Parameters[19].Value = N_Percent;
            Cmd.Parameters[20].Value = Na_Percent;
            Cmd.Parameters[21].Value = P_Percent;
            Cmd.Parameters[22].Value = S_Percent;
            Cmd.Parameters[23].Value = Cl_Percent;
            Cmd.Parameters[24].Value = B_ppm;
            Cmd.Parameters[25].Value = Cu_ppm;
            Cmd.Parameters[26].Value = Fe_ppm;
            Cmd.Parameters[27].Value = Mn_ppm;
            Cmd.Parameters[28].Value = Zn_ppm;
            Cmd.Parameters[29].Value = Ca_Interp;
            Cmd.Parameters[30].Value = K_Interp;
            Cmd.Parameters[31].Value = Mg_Interp;
            Cmd.Parameters[32].Value = N_Interp;
            Cmd.Parameters[33].Value = Na_Interp;
            Cmd.Parameters[34].Value = P_Interp;
            Cmd.Parameters[35].Value = S_Interp;
            Cmd.Parameters[36].Value = Cl_Interp;
            Cmd.Parameters[37].Value = B_Interp;
            Cmd.Parameters[38].Value = Cu_Interp;
            Cmd.Parameters[39].Value = Fe_Interp;
            Cmd.Parameters[40].Value = Mn_Interp;
            Cmd.Parameters[41].Value = Zn_Interp;
            Cmd.Parameters[42].Value = Ca_Percent_Low;
            Cmd.Parameters[43].Value = K_Percent_Low;
            Cmd.Parameters[44].Value = Mg_Percent_Low;
            Cmd.Parameters[45].Value = N_Percent_Low;
            Cmd.Parameters[46].Value = Na_Percent_Low;
            Cmd.Parameters[47].Value = P_Percent_Low;
            Cmd.Parameters[48].Value = S_Percent_Low;
            Cmd.Parameters[49].Value = Cl_Percent_Low;
            Cmd.Parameters[50].Value = B_ppm_Low;
            Cmd.Parameters[51].Value = Cu_ppm_Low;
            Cmd.Parameters[52].Value = Fe_ppm_Low;
            Cmd.Parameters[53].Value = Mn_ppm_Low;
            Cmd.Parameters[54].Value = Zn_ppm_Low;
            Cmd.Parameters[55].Value = Ca_Percent_High;
            Cmd.Parameters[56].Value = K_Percent_High;
            Cmd.Parameters[57].Value = Mg_Percent_High;
            Cmd.Parameters[58].Value = N_Percent_High;
            Cmd.Parameters[59].Value = Na_Percent_High;
            Cmd.Parameters[60].Value = P_Percent_High;
            Cmd.Parameters[61].Value = S_Percent_High;
            Cmd.Parameters[62].Value = Cl_Percent_High;
            Cmd.Parameters[63].Value = B_ppm_High;
            Cmd.Parameters[64].Value = Cu_ppm_High;
            Cmd.Parameters[65].Value = Fe_ppm_High;
            Cmd.Parameters[66].Value = Mn_ppm_High;
            Cmd.Parameters[67].Value = Zn_ppm_High;
            Cmd.Parameters[68].Value = Crop;
            Cmd.Parameters[69].Value = ImportedByFarmContactID;
            Cmd.Parameters[70].Value = Result_JSON;
            // Runs one statement per call. A constraint or connection error surfaces here as an
            // exception, and no transaction is opened in this method.
            Cmd.ExecuteNonQuery();
        }
        /// <summary>
        /// Orders rows by table name alone, through the shared logical string comparer. Two
        /// instances of this class with the default name compare as equal regardless of their data.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return( CropRecordsPCL.Helper.StringLogicalComparer.Compare(TableName, baserow2.TableName));
        }
    }
    
	/// <summary>
	/// Schema and sync helpers for the tissuetests table. The methods add work to caller-owned
	/// lists or records and keep no state of their own.
	/// </summary>
	public static class TissueTest_DB
	{
        /// <summary>
        /// Appends the statement to ChangesToMake without running it. The caller decides when and
        /// on which connection the list executes.
        /// </summary>
        public static void CreateTable(System.Collections.Generic.List<string> ChangesToMake)
        {
		    // tissuetestid is the primary key. The two date columns are INTEGER with default 0,
		    // holding ticks as written by FastInsert2. result_json is already present, so a table
		    // built here does not need Update1.
		    ChangesToMake.Add("CREATE TABLE tissuetests(tissuetestid GUID NOT NULL,deleted INTEGER DEFAULT 0,tissuetestfieldareaid GUID NOT NULL,tissuetestsamplenameid GUID NOT NULL,sampleid Text,fieldid GUID NOT NULL,gpslocationid GUID NOT NULL,reportnumber Text,reportdate INTEGER DEFAULT 0,importpath Text,importtype Text,importfilename Text,importdate INTEGER DEFAULT 0,importdescription Text,labnumber Text,growthstage Text,k_percent Text,mg_percent Text,ca_percent Text,n_percent Text,na_percent Text,cl_percent Text,p_percent Text,s_percent Text,b_ppm Text,cu_ppm Text,fe_ppm Text,mn_ppm Text,zn_ppm Text,k_percent_high Text,mg_percent_high Text,ca_percent_high Text,n_percent_high Text,na_percent_high Text,cl_percent_high Text,p_percent_high Text,s_percent_high Text,b_ppm_high Text,cu_ppm_high Text,fe_ppm_high Text,mn_ppm_high Text,zn_ppm_high Text,k_percent_low Text,mg_percent_low Text,ca_percent_low Text,n_percent_low Text,na_percent_low Text,cl_percent_low Text,p_percent_low Text,s_percent_low Text,b_ppm_low Text,cu_ppm_low Text,fe_ppm_low Text,mn_ppm_low Text,zn_ppm_low Text,k_interp Text,mg_interp Text,ca_interp Text,n_interp Text,na_interp Text,cl_interp Text,p_interp Text,s_interp Text,b_interp Text,cu_interp Text,fe_interp Text,mn_interp Text,zn_interp Text,crop Text,importedbyfarmcontactid GUID NOT NULL,result_json Text,CONSTRAINT tissuetests_pkey PRIMARY KEY (tissuetestid));");

        }

        /// <summary>
        /// Appends the statement that adds result_json to a table that lacks it. On a table made by
        /// CreateTable the column already exists and SQLite rejects the duplicate, so only one of
        /// the two paths should run for a given table.
        /// </summary>
        public static void Update1(System.Collections.Generic.List<string> ChangesToMake)
        {
            // The empty-string default fills result_json for rows that existed before the column
            // was added.
            ChangesToMake.Add("ALTER TABLE tissuetests ADD COLUMN result_json Text default ''");
        }

        /// <summary>
        /// Records a data request for tissue tests, tagged with the device and the given queue
        /// sequence. Nothing is fetched or changed locally here; the request only goes through its
        /// own Save.
        /// </summary>
        public static void ReDownloadData(ClientDeviceUser clientDeviceUser, string queueSeq)
        {
            // The request is built from the user's LoginDBInfo, so it targets the same login
            // database as that user.
            var xTableDataRequest = new TableDataRequest(clientDeviceUser.LoginDBInfo);
            xTableDataRequest.ClientDeviceID = clientDeviceUser.ClientDeviceID;
            // Singular object-type key, unlike the plural table name tissuetests.
            xTableDataRequest.ObjectType = "tissuetest";
            xTableDataRequest.QueueSeq = queueSeq;

            // The request starts with its error flag cleared.
            xTableDataRequest.Errors = false;
            // Persists the request. What follows depends on TableDataRequest.Save, not on this
            // method.
            xTableDataRequest.Save();
        }
    }
}
