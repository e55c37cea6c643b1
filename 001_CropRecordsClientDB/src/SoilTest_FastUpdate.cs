/*
 * Holds one soil-test result as public fields and writes it into the SQLite soiltests table with a
 * single INSERT OR REPLACE statement. The prepared command lives on the wrapper's Cmd1, so it can
 * outlive any one row object. A caller passes ReuseCommand as false to build the SQL text and its
 * 88 parameters, then may pass true for later rows so that only the parameter values are rebound
 * before each execution. Values are bound by position, so the order in which parameters are added
 * must match the index used for each value. Rows sort against other IBaseRow_FastUpdate rows by
 * table name only.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using Microsoft.Extensions.Logging;
using SkiaSharp;
using System;
using System.Data.Common;
using System.Data.SQLite;
using System.Threading.Tasks.Dataflow;

namespace CropRecordsClientDB
{
    /// <summary>
    /// A row type for the fast-update path: all data sits in public fields with defaults, so a
    /// caller fills the fields it knows and leaves the rest empty before calling FastInsert2.
    /// </summary>
    public class SoilTest_FastUpdate : CropRecordsPCL.Models.IBaseRow_FastUpdate, IComparable<CropRecordsPCL.Models.IBaseRow_FastUpdate>
    {
        /// <summary>
        /// The generic row identity is the soil test key itself, so setting SoilTestID is enough to
        /// give the row its identity.
        /// </summary>
        public Guid UniqueRowID { get { return this.SoilTestID; } }

        /// <summary>
        /// The setter changes only the backing field, and CompareTo uses the value; the INSERT text
        /// in FastInsert2 names soiltests literally, so a different TableName does not change where
        /// the row is written.
        /// </summary>
        public string TableName { get { return this._TableName; } set { this._TableName = value; } }

        public Guid SoilTestID = Guid.Empty;
        /// <summary>
        /// Guids are handed to the SQLite provider as Guid objects, and the provider decides how
        /// they are stored.
        /// </summary>
        public Guid SoilTestFieldAreaID = Guid.Empty;
        public Guid SoilTestSampleNameID = Guid.Empty;
        public Guid FieldID = Guid.Empty;
        public Guid GPSLocationID = Guid.Empty;
        public Guid ImportedByFarmContactID = Guid.Empty;
        /// <summary>
        /// The measurement and import fields below are plain strings and are written exactly as
        /// held. No parsing, trimming or unit conversion happens here, and an unset field is stored
        /// as an empty string rather than NULL.
        /// </summary>
        public string SoilTestSampleNameRaw = string.Empty;
        public string ReportNumber = string.Empty;
        /// <summary>
        /// Defaults to the UTC time when the object is constructed. FastInsert2 writes only its
        /// Ticks, so the DateTimeKind is not stored.
        /// </summary>
        public DateTime ReportDate = DateTime.UtcNow;
        public string ImportPath = string.Empty;
        public string ImportType = string.Empty;
        public string ImportFileName = string.Empty;
        /// <summary>
        /// Like ReportDate, this starts at construction time in UTC and is persisted as Ticks.
        /// </summary>
        public DateTime ImportDate = DateTime.UtcNow;
        public string ImportDescription = string.Empty;
        public string UseForNYear = string.Empty;
        public string OMPercent = string.Empty;
        public string P = string.Empty;
        public string pH = string.Empty;
        public string NO3 = string.Empty;
        public string K = string.Empty;
        public string Cu = string.Empty;
        public string B = string.Empty;
        public string Mn = string.Empty;
        public string Zn = string.Empty;
        public string S = string.Empty;
        public string Cl = string.Empty;
        public string Salinity = string.Empty;
        public string Texture = string.Empty;
        public string BrayP1_ppm = string.Empty;
        public string Magnesium_ppm = string.Empty;
        public string Calcium_ppm = string.Empty;
        public string Calcium_pH_Corrected_ppm = string.Empty;
        public string Iron_ppm = string.Empty;
        public string Aluminum_ppm = string.Empty;
        public string Na_ppm = string.Empty;
        public string P_SaturationPercent = string.Empty;
        public string Mg_Percent = string.Empty;
        public string Ca_Percent = string.Empty;
        public string H_Percent = string.Empty;
        public string Na_Percent = string.Empty;
        public string K_Percent = string.Empty;
        public string SampleDepth = string.Empty;
        public string LabNumber = string.Empty;
        /// <summary>
        /// Marked obsolete with error set to true, so any code that reads or writes this field
        /// fails to compile. For that reason FastInsert2 writes a literal 0 into the no3_0_12ppm
        /// column instead of reading this field.
        /// </summary>
        [Obsolete("NO3_0_12ppm is no longer used)", true)]
        public int NO3_0_12ppm = 0;
        public string pH_Buffer = string.Empty;
        public string KperMg = string.Empty;
        public string CEC = string.Empty;
        public string CEC_pH_Corrected = string.Empty;
        public string BaseSaturation = string.Empty;
        public string BaseSaturation_pH_Corrected = string.Empty;
        public string NO3SubSoil = string.Empty;
        public string SalinitySubSoil = string.Empty;
        public string Bicarb = string.Empty;
        public string P_Olsen = string.Empty;
        public string P_MK = string.Empty;
        public string S_SubSoil_ppm = string.Empty;
        /// <summary>
        /// Bound as parameter 54, between the two other Guid links, GPSLocationID at 52 and
        /// ImportedByFarmContactID at 53.
        /// </summary>
        public Guid VariableRatePrescriptionID = Guid.Empty;
        public string NO3_0_6 = string.Empty;
        public string NO3_6_24 = string.Empty;
        public string Total_N = string.Empty;
        public string VAST = string.Empty;
        public string SLAN = string.Empty;
        public string ExcessLime = string.Empty;
        public string PH_SubSoil = string.Empty;
        public string Solvita = string.Empty;
        public string H2O_Nitrate = string.Empty;
        public string H2O_Ammoniacal = string.Empty;
        public string CN_Ratio = string.Empty;
        public string Organic_N_WEON = string.Empty;
        public string Inorganic_N = string.Empty;
        public string MacWEON = string.Empty;
        public string WEOC = string.Empty;
        public string Total_Est_N_Release = string.Empty;
        public string Total_P_H3A = string.Empty;
        public string Inorganic_P_H3A = string.Empty;
        public string Organic_P_H3A = string.Empty;
        public string Available_P2O5 = string.Empty;
        public string K_H3A = string.Empty;
        public string Ca_H3A = string.Empty;
        public string Ca_Sat = string.Empty;
        public string Fe_H3A = string.Empty;
        public string Al_H3A = string.Empty;
        public string Fe_and_Al_Factor = string.Empty;
        public string CropStage = string.Empty;
        public string ZoneID = string.Empty;
        public string LayerID = string.Empty;
        public string SampleID = string.Empty;
        public string TestPackage = string.Empty;
        public Guid SoilTestImportID = Guid.Empty;
        /// <summary>
        /// Stored as an opaque string in result_json, the last of the 88 parameters (index 87). No
        /// JSON validation happens here.
        /// </summary>
        public string Result_JSON = string.Empty;

        /// <summary>
        /// The only floating-point column, bound as parameter 8 without conversion.
        /// </summary>
        public double PercentOfField = 0;

        /// <summary>
        /// Converted to an Int64 1 or 0 in FastInsert2 instead of being passed as a bool.
        /// </summary>
        public bool Deleted = false;

        /// <summary>
        /// Backing store for TableName; it starts as the same name the INSERT statement uses.
        /// </summary>
        string _TableName = "soiltests";

        /// <summary>
        /// Does no work beyond the field initializers. Because each DateTime default reads
        /// DateTime.UtcNow, ReportDate and ImportDate record the moment each instance is built.
        /// </summary>
        public SoilTest_FastUpdate() { }
        /// <summary>
        /// Writes this row and returns nothing. When ReuseCommand is false, it replaces Cmd1 with a
        /// new command, sets the SQL and adds all 88 parameters. Either way, it then assigns every
        /// parameter value by index and executes once. ReuseCommand true expects an earlier call on
        /// the same wrapper to have prepared Cmd1 with this exact parameter layout. If Cmd1 is
        /// still null, sqlCommand is null and setting the first value throws. If Cmd1 was prepared
        /// by another row type, the index positions would bind this row's values to that command's
        /// names.
        /// </summary>
        public void FastInsert2(CropRecordsPCL.Models.ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // A direct cast, so a wrapper of any other ICommandWrapper type throws
            // InvalidCastException here. A null wrapper gets past the cast and fails on the next
            // line when Cmd1 is read.
            CommandWrapperSQLite commandWrapperSQLite = (CommandWrapperSQLite)commandWrapper;

            // Captured before the branch so the reuse path uses the existing command unchanged.
            // The rebuild path below reassigns this local after Cmd1 is replaced.
            SQLiteCommand sqlCommand = commandWrapperSQLite.Cmd1;
            // The setup runs only when a fresh command is requested. Skipping it keeps the SQL
            // text and parameter objects, which avoids recreating 88 parameters for each row in a
            // bulk write.
            if (!ReuseCommand)
            {
                // Creates the first command on the wrapper's connection. The connection must
                // already exist on the wrapper, or this dereference throws.
                if (commandWrapperSQLite.Cmd1 == null) commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                else
                {
                    // The previous command is disposed before it is replaced, so whatever command
                    // was on the wrapper stops being used. Code that kept its own reference to the
                    // old Cmd1 would then hold a disposed command.
                    commandWrapperSQLite.Cmd1.Dispose();
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }

                // The local must point at the new command; otherwise the setup below would
                // configure the disposed one.
                sqlCommand = commandWrapperSQLite.Cmd1;
                // A new command has no parameters, so this clear guarantees that the Add calls
                // below start from index 0 and the fixed indices used later line up.
                sqlCommand.Parameters.Clear();
                // INSERT OR REPLACE means a new row conflicting on a unique or primary-key
                // constraint causes SQLite to delete the existing row and insert this one. Every
                // listed column is overwritten from the object, not merged. Columns and @names
                // appear in the same order as the Add calls below, for example the 8th entry
                // reportdate matches parameter index 7.
                string command = @"INSERT OR REPLACE INTO soiltests (soiltestid,deleted,soiltestfieldareaid,soiltestsamplenameid,soiltestsamplenameraw,fieldid,reportnumber,reportdate,percentoffield,importpath,importtype,importfilename,importdate,importdescription,usefornyear,ompercent,p,ph,no3,k,cu,b,mn,zn,s,cl,salinity,texture,brayp1_ppm,magnesium_ppm,calcium_ppm,iron_ppm,aluminum_ppm,na_ppm,p_saturationpercent,mg_percent,ca_percent,h_percent,na_percent,k_percent,sampledepth,labnumber,no3_0_12ppm,ph_buffer,kpermg,cec,no3subsoil,salinitysubsoil,bicarb,p_olsen,p_mk,s_subsoil_ppm,gpslocationid,importedbyfarmcontactid,variablerateprescriptionid,no3_0_6,no3_6_24,total_n,vast,slan,excesslime,ph_subsoil,solvita,h2o_nitrate,h2o_ammoniacal,cn_ratio,organic_n_weon,inorganic_n,macweon,weoc,total_est_n_release,total_p_h3a,inorganic_p_h3a,organic_p_h3a,available_p2o5,k_h3a,ca_h3a,ca_sat,fe_h3a,al_h3a,fe_and_al_factor,cropstage,zoneid,layerid,sampleid,testpackage,soiltestimportid,result_json) VALUES (@soiltestid,@deleted,@soiltestfieldareaid,@soiltestsamplenameid,@soiltestsamplenameraw,@fieldid,@reportnumber,@reportdate,@percentoffield,@importpath,@importtype,@importfilename,@importdate,@importdescription,@usefornyear,@ompercent,@p,@ph,@no3,@k,@cu,@b,@mn,@zn,@s,@cl,@salinity,@texture,@brayp1_ppm,@magnesium_ppm,@calcium_ppm,@iron_ppm,@aluminum_ppm,@na_ppm,@p_saturationpercent,@mg_percent,@ca_percent,@h_percent,@na_percent,@k_percent,@sampledepth,@labnumber,@no3_0_12ppm,@ph_buffer,@kpermg,@cec,@no3subsoil,@salinitysubsoil,@bicarb,@p_olsen,@p_mk,@s_subsoil_ppm,@gpslocationid,@importedbyfarmcontactid,@variablerateprescriptionid,@no3_0_6,@no3_6_24,@total_n,@vast,@slan,@excesslime,@ph_subsoil,@solvita,@h2o_nitrate,@h2o_ammoniacal,@cn_ratio,@organic_n_weon,@inorganic_n,@macweon,@weoc,@total_est_n_release,@total_p_h3a,@inorganic_p_h3a,@organic_p_h3a,@available_p2o5,@k_h3a,@ca_h3a,@ca_sat,@fe_h3a,@al_h3a,@fe_and_al_factor,@cropstage,@zoneid,@layerid,@sampleid,@testpackage,@soiltestimportid,@result_json);";
                // Binding is by @name in the SQL, but values are later set by position. Both the
                // names and the Add order must stay consistent with the indices in the assignment
                // block.
                sqlCommand.CommandText = command;

                // Each parameter is created without a type; the provider infers it from the value
                // assigned before each execution.
                var param_SoilTestID = sqlCommand.CreateParameter();
                var param_Deleted = sqlCommand.CreateParameter();
                var param_SoilTestFieldAreaID = sqlCommand.CreateParameter();
                var param_SoilTestSampleNameID = sqlCommand.CreateParameter();
                var param_SoilTestSampleNameRaw = sqlCommand.CreateParameter();
                var param_FieldID = sqlCommand.CreateParameter();
                var param_ReportNumber = sqlCommand.CreateParameter();
                var param_ReportDate = sqlCommand.CreateParameter();
                var param_PercentOfField = sqlCommand.CreateParameter();
                var param_ImportPath = sqlCommand.CreateParameter();
                var param_ImportType = sqlCommand.CreateParameter();
                var param_ImportFileName = sqlCommand.CreateParameter();
                var param_ImportDate = sqlCommand.CreateParameter();
                var param_ImportDescription = sqlCommand.CreateParameter();
                var param_UseForNYear = sqlCommand.CreateParameter();
                var param_OMPercent = sqlCommand.CreateParameter();
                var param_P = sqlCommand.CreateParameter();
                var param_pH = sqlCommand.CreateParameter();
                var param_NO3 = sqlCommand.CreateParameter();
                var param_K = sqlCommand.CreateParameter();
                var param_Cu = sqlCommand.CreateParameter();
                var param_B = sqlCommand.CreateParameter();
                var param_Mn = sqlCommand.CreateParameter();
                var param_Zn = sqlCommand.CreateParameter();
                var param_S = sqlCommand.CreateParameter();
                var param_Cl = sqlCommand.CreateParameter();
                var param_Salinity = sqlCommand.CreateParameter();
                var param_Texture = sqlCommand.CreateParameter();
                var param_BrayP1_ppm = sqlCommand.CreateParameter();
                var param_Magnesium_ppm = sqlCommand.CreateParameter();
                var param_Calcium_ppm = sqlCommand.CreateParameter();
                var param_Iron_ppm = sqlCommand.CreateParameter();
                var param_Aluminum_ppm = sqlCommand.CreateParameter();
                var param_Na_ppm = sqlCommand.CreateParameter();
                var param_P_SaturationPercent = sqlCommand.CreateParameter();
                var param_Mg_Percent = sqlCommand.CreateParameter();
                var param_Ca_Percent = sqlCommand.CreateParameter();
                var param_H_Percent = sqlCommand.CreateParameter();
                var param_Na_Percent = sqlCommand.CreateParameter();
                var param_K_Percent = sqlCommand.CreateParameter();
                var param_SampleDepth = sqlCommand.CreateParameter();
                var param_LabNumber = sqlCommand.CreateParameter();
                // Still created and named because the SQL lists the no3_0_12ppm column. Its value
                // is fixed at 0 further down.
                var param_NO3_0_12ppm = sqlCommand.CreateParameter();
                var param_pH_Buffer = sqlCommand.CreateParameter();
                var param_KperMg = sqlCommand.CreateParameter();
                var param_CEC = sqlCommand.CreateParameter();
                var param_NO3SubSoil = sqlCommand.CreateParameter();
                var param_SalinitySubSoil = sqlCommand.CreateParameter();
                var param_Bicarb = sqlCommand.CreateParameter();
                var param_P_Olsen = sqlCommand.CreateParameter();
                var param_P_MK = sqlCommand.CreateParameter();
                var param_S_SubSoil_ppm = sqlCommand.CreateParameter();
                var param_GPSLocationID = sqlCommand.CreateParameter();
                var param_ImportedByFarmContactID = sqlCommand.CreateParameter();
                var param_VariableRatePrescriptionID = sqlCommand.CreateParameter();
                var param_NO3_0_6 = sqlCommand.CreateParameter();
                var param_NO3_6_24 = sqlCommand.CreateParameter();
                var param_Total_N = sqlCommand.CreateParameter();
                var param_VAST = sqlCommand.CreateParameter();
                var param_SLAN = sqlCommand.CreateParameter();
                var param_ExcessLime = sqlCommand.CreateParameter();
                var param_PH_SubSoil = sqlCommand.CreateParameter();
                var param_Solvita = sqlCommand.CreateParameter();
                var param_H2O_Nitrate = sqlCommand.CreateParameter();
                var param_H2O_Ammoniacal = sqlCommand.CreateParameter();
                var param_CN_Ratio = sqlCommand.CreateParameter();
                var param_Organic_N_WEON = sqlCommand.CreateParameter();
                var param_Inorganic_N = sqlCommand.CreateParameter();
                var param_MacWEON = sqlCommand.CreateParameter();
                var param_WEOC = sqlCommand.CreateParameter();
                var param_Total_Est_N_Release = sqlCommand.CreateParameter();
                var param_Total_P_H3A = sqlCommand.CreateParameter();
                var param_Inorganic_P_H3A = sqlCommand.CreateParameter();
                var param_Organic_P_H3A = sqlCommand.CreateParameter();
                var param_Available_P2O5 = sqlCommand.CreateParameter();
                var param_K_H3A = sqlCommand.CreateParameter();
                var param_Ca_H3A = sqlCommand.CreateParameter();
                var param_Ca_Sat = sqlCommand.CreateParameter();
                var param_Fe_H3A = sqlCommand.CreateParameter();
                var param_Al_H3A = sqlCommand.CreateParameter();
                var param_Fe_and_Al_Factor = sqlCommand.CreateParameter();
                var param_CropStage = sqlCommand.CreateParameter();
                var param_ZoneID = sqlCommand.CreateParameter();
                var param_LayerID = sqlCommand.CreateParameter();
                var param_SampleID = sqlCommand.CreateParameter();
                var param_TestPackage = sqlCommand.CreateParameter();
                var param_SoilTestImportID = sqlCommand.CreateParameter();
                var param_Result_JSON = sqlCommand.CreateParameter();
                // Names must match the @placeholders in the command text exactly, letter case
                // included as written, or SQLite cannot bind them. A name present in the SQL with
                // no matching parameter would leave that column unbound.
                param_SoilTestID.ParameterName = "@soiltestid";
                param_Deleted.ParameterName = "@deleted";
                param_SoilTestFieldAreaID.ParameterName = "@soiltestfieldareaid";
                param_SoilTestSampleNameID.ParameterName = "@soiltestsamplenameid";
                param_SoilTestSampleNameRaw.ParameterName = "@soiltestsamplenameraw";
                param_FieldID.ParameterName = "@fieldid";
                param_ReportNumber.ParameterName = "@reportnumber";
                param_ReportDate.ParameterName = "@reportdate";
                param_PercentOfField.ParameterName = "@percentoffield";
                param_ImportPath.ParameterName = "@importpath";
                param_ImportType.ParameterName = "@importtype";
                param_ImportFileName.ParameterName = "@importfilename";
                param_ImportDate.ParameterName = "@importdate";
                param_ImportDescription.ParameterName = "@importdescription";
                param_UseForNYear.ParameterName = "@usefornyear";
                param_OMPercent.ParameterName = "@ompercent";
                param_P.ParameterName = "@p";
                param_pH.ParameterName = "@ph";
                param_NO3.ParameterName = "@no3";
                param_K.ParameterName = "@k";
                param_Cu.ParameterName = "@cu";
                param_B.ParameterName = "@b";
                param_Mn.ParameterName = "@mn";
                param_Zn.ParameterName = "@zn";
                param_S.ParameterName = "@s";
                param_Cl.ParameterName = "@cl";
                param_Salinity.ParameterName = "@salinity";
                param_Texture.ParameterName = "@texture";
                param_BrayP1_ppm.ParameterName = "@brayp1_ppm";
                param_Magnesium_ppm.ParameterName = "@magnesium_ppm";
                param_Calcium_ppm.ParameterName = "@calcium_ppm";
                param_Iron_ppm.ParameterName = "@iron_ppm";
                param_Aluminum_ppm.ParameterName = "@aluminum_ppm";
                param_Na_ppm.ParameterName = "@na_ppm";
                param_P_SaturationPercent.ParameterName = "@p_saturationpercent";
                param_Mg_Percent.ParameterName = "@mg_percent";
                param_Ca_Percent.ParameterName = "@ca_percent";
                param_H_Percent.ParameterName = "@h_percent";
                param_Na_Percent.ParameterName = "@na_percent";
                param_K_Percent.ParameterName = "@k_percent";
                param_SampleDepth.ParameterName = "@sampledepth";
                param_LabNumber.ParameterName = "@labnumber";
                // This parameter keeps its slot at index 42, and every later index depends on it.
                // Removing it would shift pH_Buffer and all parameters after it by one.
                param_NO3_0_12ppm.ParameterName = "@no3_0_12ppm";
                param_pH_Buffer.ParameterName = "@ph_buffer";
                param_KperMg.ParameterName = "@kpermg";
                param_CEC.ParameterName = "@cec";
                param_NO3SubSoil.ParameterName = "@no3subsoil";
                param_SalinitySubSoil.ParameterName = "@salinitysubsoil";
                param_Bicarb.ParameterName = "@bicarb";
                param_P_Olsen.ParameterName = "@p_olsen";
                param_P_MK.ParameterName = "@p_mk";
                param_S_SubSoil_ppm.ParameterName = "@s_subsoil_ppm";
                param_GPSLocationID.ParameterName = "@gpslocationid";
                param_ImportedByFarmContactID.ParameterName = "@importedbyfarmcontactid";
                param_VariableRatePrescriptionID.ParameterName = "@variablerateprescriptionid";
                param_NO3_0_6.ParameterName = "@no3_0_6";
                param_NO3_6_24.ParameterName = "@no3_6_24";
                param_Total_N.ParameterName = "@total_n";
                param_VAST.ParameterName = "@vast";
                param_SLAN.ParameterName = "@slan";
                param_ExcessLime.ParameterName = "@excesslime";
                param_PH_SubSoil.ParameterName = "@ph_subsoil";
                param_Solvita.ParameterName = "@solvita";
                param_H2O_Nitrate.ParameterName = "@h2o_nitrate";
                param_H2O_Ammoniacal.ParameterName = "@h2o_ammoniacal";
                param_CN_Ratio.ParameterName = "@cn_ratio";
                param_Organic_N_WEON.ParameterName = "@organic_n_weon";
                param_Inorganic_N.ParameterName = "@inorganic_n";
                param_MacWEON.ParameterName = "@macweon";
                param_WEOC.ParameterName = "@weoc";
                param_Total_Est_N_Release.ParameterName = "@total_est_n_release";
                param_Total_P_H3A.ParameterName = "@total_p_h3a";
                param_Inorganic_P_H3A.ParameterName = "@inorganic_p_h3a";
                param_Organic_P_H3A.ParameterName = "@organic_p_h3a";
                param_Available_P2O5.ParameterName = "@available_p2o5";
                param_K_H3A.ParameterName = "@k_h3a";
                param_Ca_H3A.ParameterName = "@ca_h3a";
                param_Ca_Sat.ParameterName = "@ca_sat";
                param_Fe_H3A.ParameterName = "@fe_h3a";
                param_Al_H3A.ParameterName = "@al_h3a";
                param_Fe_and_Al_Factor.ParameterName = "@fe_and_al_factor";
                param_CropStage.ParameterName = "@cropstage";
                param_ZoneID.ParameterName = "@zoneid";
                param_LayerID.ParameterName = "@layerid";
                param_SampleID.ParameterName = "@sampleid";
                param_TestPackage.ParameterName = "@testpackage";
                param_SoilTestImportID.ParameterName = "@soiltestimportid";
                param_Result_JSON.ParameterName = "@result_json";
                // The order of these Add calls fixes each parameter's index. For example,
                // param_ReportDate is the 8th added, so it is Parameters[7], which receives
                // ReportDate.Ticks below. Inserting a new Add anywhere but the end would require
                // renumbering every later assignment.
                sqlCommand.Parameters.Add(param_SoilTestID);
                sqlCommand.Parameters.Add(param_Deleted);
                sqlCommand.Parameters.Add(param_SoilTestFieldAreaID);
                sqlCommand.Parameters.Add(param_SoilTestSampleNameID);
                sqlCommand.Parameters.Add(param_SoilTestSampleNameRaw);
                sqlCommand.Parameters.Add(param_FieldID);
                sqlCommand.Parameters.Add(param_ReportNumber);
                sqlCommand.Parameters.Add(param_ReportDate);
                sqlCommand.Parameters.Add(param_PercentOfField);
                sqlCommand.Parameters.Add(param_ImportPath);
                sqlCommand.Parameters.Add(param_ImportType);
                sqlCommand.Parameters.Add(param_ImportFileName);
                sqlCommand.Parameters.Add(param_ImportDate);
                sqlCommand.Parameters.Add(param_ImportDescription);
                sqlCommand.Parameters.Add(param_UseForNYear);
                sqlCommand.Parameters.Add(param_OMPercent);
                sqlCommand.Parameters.Add(param_P);
                sqlCommand.Parameters.Add(param_pH);
                sqlCommand.Parameters.Add(param_NO3);
                sqlCommand.Parameters.Add(param_K);
                sqlCommand.Parameters.Add(param_Cu);
                sqlCommand.Parameters.Add(param_B);
                sqlCommand.Parameters.Add(param_Mn);
                sqlCommand.Parameters.Add(param_Zn);
                sqlCommand.Parameters.Add(param_S);
                sqlCommand.Parameters.Add(param_Cl);
                sqlCommand.Parameters.Add(param_Salinity);
                sqlCommand.Parameters.Add(param_Texture);
                sqlCommand.Parameters.Add(param_BrayP1_ppm);
                sqlCommand.Parameters.Add(param_Magnesium_ppm);
                sqlCommand.Parameters.Add(param_Calcium_ppm);
                sqlCommand.Parameters.Add(param_Iron_ppm);
                sqlCommand.Parameters.Add(param_Aluminum_ppm);
                sqlCommand.Parameters.Add(param_Na_ppm);
                sqlCommand.Parameters.Add(param_P_SaturationPercent);
                sqlCommand.Parameters.Add(param_Mg_Percent);
                sqlCommand.Parameters.Add(param_Ca_Percent);
                sqlCommand.Parameters.Add(param_H_Percent);
                sqlCommand.Parameters.Add(param_Na_Percent);
                sqlCommand.Parameters.Add(param_K_Percent);
                sqlCommand.Parameters.Add(param_SampleDepth);
                sqlCommand.Parameters.Add(param_LabNumber);
                // Added as index 42, matching the literal 0 assigned later.
                sqlCommand.Parameters.Add(param_NO3_0_12ppm);
                sqlCommand.Parameters.Add(param_pH_Buffer);
                sqlCommand.Parameters.Add(param_KperMg);
                sqlCommand.Parameters.Add(param_CEC);
                sqlCommand.Parameters.Add(param_NO3SubSoil);
                sqlCommand.Parameters.Add(param_SalinitySubSoil);
                sqlCommand.Parameters.Add(param_Bicarb);
                sqlCommand.Parameters.Add(param_P_Olsen);
                sqlCommand.Parameters.Add(param_P_MK);
                sqlCommand.Parameters.Add(param_S_SubSoil_ppm);
                sqlCommand.Parameters.Add(param_GPSLocationID);
                sqlCommand.Parameters.Add(param_ImportedByFarmContactID);
                sqlCommand.Parameters.Add(param_VariableRatePrescriptionID);
                sqlCommand.Parameters.Add(param_NO3_0_6);
                sqlCommand.Parameters.Add(param_NO3_6_24);
                sqlCommand.Parameters.Add(param_Total_N);
                sqlCommand.Parameters.Add(param_VAST);
                sqlCommand.Parameters.Add(param_SLAN);
                sqlCommand.Parameters.Add(param_ExcessLime);
                sqlCommand.Parameters.Add(param_PH_SubSoil);
                sqlCommand.Parameters.Add(param_Solvita);
                sqlCommand.Parameters.Add(param_H2O_Nitrate);
                sqlCommand.Parameters.Add(param_H2O_Ammoniacal);
                sqlCommand.Parameters.Add(param_CN_Ratio);
                sqlCommand.Parameters.Add(param_Organic_N_WEON);
                sqlCommand.Parameters.Add(param_Inorganic_N);
                sqlCommand.Parameters.Add(param_MacWEON);
                sqlCommand.Parameters.Add(param_WEOC);
                sqlCommand.Parameters.Add(param_Total_Est_N_Release);
                sqlCommand.Parameters.Add(param_Total_P_H3A);
                sqlCommand.Parameters.Add(param_Inorganic_P_H3A);
                sqlCommand.Parameters.Add(param_Organic_P_H3A);
                sqlCommand.Parameters.Add(param_Available_P2O5);
                sqlCommand.Parameters.Add(param_K_H3A);
                sqlCommand.Parameters.Add(param_Ca_H3A);
                sqlCommand.Parameters.Add(param_Ca_Sat);
                sqlCommand.Parameters.Add(param_Fe_H3A);
                sqlCommand.Parameters.Add(param_Al_H3A);
                sqlCommand.Parameters.Add(param_Fe_and_Al_Factor);
                sqlCommand.Parameters.Add(param_CropStage);
                sqlCommand.Parameters.Add(param_ZoneID);
                sqlCommand.Parameters.Add(param_LayerID);
                sqlCommand.Parameters.Add(param_SampleID);
                sqlCommand.Parameters.Add(param_TestPackage);
                sqlCommand.Parameters.Add(param_SoilTestImportID);
                // Added last, so it is index 87, the final value assigned before execution.
                sqlCommand.Parameters.Add(param_Result_JSON);
            }
            // From here on, both paths run. Each execution overwrites all 88 values, so nothing
            // from a previously inserted row can leak into this one.
            sqlCommand.Parameters[0].Value = this.SoilTestID;
            // The bool becomes an Int64 so the deleted column always receives 0 or 1. For example,
            // Deleted = true binds 1.
            Int64 ConvertedBool1 = Deleted ? 1 : 0;
            sqlCommand.Parameters[1].Value = ConvertedBool1;
            sqlCommand.Parameters[2].Value = this.SoilTestFieldAreaID;
            sqlCommand.Parameters[3].Value = this.SoilTestSampleNameID;
            sqlCommand.Parameters[4].Value = this.SoilTestSampleNameRaw;
            sqlCommand.Parameters[5].Value = this.FieldID;
            sqlCommand.Parameters[6].Value = this.ReportNumber;
            // Dates are stored as Ticks, the count of 100-nanosecond intervals since 0001-01-01.
            // For example, one second past that instant is 10,000,000. Reading the column back
            // requires new DateTime(ticks), and the kind (UTC or local) is not preserved.
            sqlCommand.Parameters[7].Value = this.ReportDate.Ticks;
            // PercentOfField is passed as a double; nothing here checks it against any range.
            sqlCommand.Parameters[8].Value = this.PercentOfField;
            sqlCommand.Parameters[9].Value = this.ImportPath;
            sqlCommand.Parameters[10].Value = this.ImportType;
            sqlCommand.Parameters[11].Value = this.ImportFileName;
            // Same Ticks encoding as ReportDate, and the ImportDate default is the construction
            // time.
            sqlCommand.Parameters[12].Value = this.ImportDate.Ticks;
            sqlCommand.Parameters[13].Value = this.ImportDescription;
            sqlCommand.Parameters[14].Value = this.UseForNYear;
            sqlCommand.Parameters[15].Value = this.OMPercent;
            sqlCommand.Parameters[16].Value = this.P;
            sqlCommand.Parameters[17].Value = this.pH;
            sqlCommand.Parameters[18].Value = this.NO3;
            sqlCommand.Parameters[19].Value = this.K;
            sqlCommand.Parameters[20].Value = this.Cu;
            sqlCommand.Parameters[21].Value = this.B;
            sqlCommand.Parameters[22].Value = this.Mn;
            sqlCommand.Parameters[23].Value = this.Zn;
            sqlCommand.Parameters[24].Value = this.S;
            sqlCommand.Parameters[25].Value = this.Cl;
            sqlCommand.Parameters[26].Value = this.Salinity;
            sqlCommand.Parameters[27].Value = this.Texture;
            sqlCommand.Parameters[28].Value = this.BrayP1_ppm;
            sqlCommand.Parameters[29].Value = this.Magnesium_ppm;
            sqlCommand.Parameters[30].Value = this.Calcium_ppm;
            sqlCommand.Parameters[31].Value = this.Iron_ppm;
            sqlCommand.Parameters[32].Value = this.Aluminum_ppm;
            sqlCommand.Parameters[33].Value = this.Na_ppm;
            sqlCommand.Parameters[34].Value = this.P_SaturationPercent;
            sqlCommand.Parameters[35].Value = this.Mg_Percent;
            sqlCommand.Parameters[36].Value = this.Ca_Percent;
            sqlCommand.Parameters[37].Value = this.H_Percent;
            sqlCommand.Parameters[38].Value = this.Na_Percent;
            sqlCommand.Parameters[39].Value = this.K_Percent;
            sqlCommand.Parameters[40].Value = this.SampleDepth;
            sqlCommand.Parameters[41].Value = this.LabNumber;
            // A constant 0 because the matching field is a compile-time error to read. Every row
            // written through this method stores 0 in no3_0_12ppm.
            sqlCommand.Parameters[42].Value = 0;
            sqlCommand.Parameters[43].Value = this.pH_Buffer;
            sqlCommand.Parameters[44].Value = this.KperMg;
            sqlCommand.Parameters[45].Value = this.CEC;
            sqlCommand.Parameters[46].Value = this.NO3SubSoil;
            sqlCommand.Parameters[47].Value = this.SalinitySubSoil;
            sqlCommand.Parameters[48].Value = this.Bicarb;
            sqlCommand.Parameters[49].Value = this.P_Olsen;
            sqlCommand.Parameters[50].Value = this.P_MK;
            sqlCommand.Parameters[51].Value = this.S_SubSoil_ppm;
            // Index 52 starts the three Guid links, added after the subsoil sulfur value to match
            // the SQL column order.
            sqlCommand.Parameters[52].Value = this.GPSLocationID;
            sqlCommand.Parameters[53].Value = this.ImportedByFarmContactID;
            sqlCommand.Parameters[54].Value = this.VariableRatePrescriptionID;
            sqlCommand.Parameters[55].Value = this.NO3_0_6;
            sqlCommand.Parameters[56].Value = this.NO3_6_24;
            sqlCommand.Parameters[57].Value = this.Total_N;
            sqlCommand.Parameters[58].Value = this.VAST;
            sqlCommand.Parameters[59].Value = this.SLAN;
            sqlCommand.Parameters[60].Value = this.ExcessLime;
            sqlCommand.Parameters[61].Value = this.PH_SubSoil;
            sqlCommand.Parameters[62].Value = this.Solvita;
            sqlCommand.Parameters[63].Value = this.H2O_Nitrate;
            sqlCommand.Parameters[64].Value = this.H2O_Ammoniacal;
            sqlCommand.Parameters[65].Value = this.CN_Ratio;
            sqlCommand.Parameters[66].Value = this.Organic_N_WEON;
            sqlCommand.Parameters[67].Value = this.Inorganic_N;
            sqlCommand.Parameters[68].Value = this.MacWEON;
            sqlCommand.Parameters[69].Value = this.WEOC;
            sqlCommand.Parameters[70].Value = this.Total_Est_N_Release;
            sqlCommand.Parameters[71].Value = this.Total_P_H3A;
            sqlCommand.Parameters[72].Value = this.Inorganic_P_H3A;
            sqlCommand.Parameters[73].Value = this.Organic_P_H3A;
            sqlCommand.Parameters[74].Value = this.Available_P2O5;
            sqlCommand.Parameters[75].Value = this.K_H3A;
            sqlCommand.Parameters[76].Value = this.Ca_H3A;
            sqlCommand.Parameters[77].Value = this.Ca_Sat;
            sqlCommand.Parameters[78].Value = this.Fe_H3A;
            sqlCommand.Parameters[79].Value = this.Al_H3A;
            sqlCommand.Parameters[80].Value = this.Fe_and_Al_Factor;
            sqlCommand.Parameters[81].Value = this.CropStage;
            sqlCommand.Parameters[82].Value = this.ZoneID;
            sqlCommand.Parameters[83].Value = this.LayerID;
            sqlCommand.Parameters[84].Value = this.SampleID;
            sqlCommand.Parameters[85].Value = this.TestPackage;
            // SoilTestImportID is the only Guid bound near the end, at index 86, following the
            // string block from CropStage to TestPackage.
            sqlCommand.Parameters[86].Value = this.SoilTestImportID;
            sqlCommand.Parameters[87].Value = this.Result_JSON;
            // Runs one insert-or-replace per call. Any exception from SQLite, such as a missing
            // table or column, propagates to the caller. When ReuseCommand was false, the command
            // already stays on Cmd1 by that point and can be reused.
            sqlCommand.ExecuteNonQuery();
        }

        /// <summary>
        /// Ordering looks only at TableName through the helper comparer. Soil test IDs and
        /// measurement values play no part, so rows of the same table cannot be told apart by this
        /// comparison. A null argument throws when its TableName is read.
        /// </summary>
        public int CompareTo(CropRecordsPCL.Models.IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }
}
