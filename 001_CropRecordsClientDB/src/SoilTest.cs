/*
 * Maps one row of the SQLite table soiltests onto an object and back. Lab values are held either
 * in dedicated string columns or inside a SoilTestResult object that is stored whole in the single
 * column result_json. Reading runs Load, then LoadFromDataRow, or Clear when no row matches.
 * Writing runs Save, then SaveObject, which checks whether the ID already exists and then calls
 * UpdateSaved or InsertNew, each of which can record a revision first. Every database call opens
 * its own connection inside a lock on typeof(DatabaseLocker), and updating a non-topsoil test can
 * also rewrite the subsoil fields of the topsoil test named by SoilTestImportID and raise
 * DependentSoilTestUpdated.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Represents a soil test.
    /// </summary>
    public class SoilTest : BaseRow, IComparable<SoilTest>, ISoilTest, ISoilTestProperties
    {
        /// <summary>
        /// Shared by all instances and used only when result is turned into JSON: in the
        /// Result_JSON getter, and through it in Clear, UpdateSaved and InsertNew. The Result_JSON
        /// setter deserialises with Json.NET's default settings, so this resolver shapes only what
        /// is written to the result_json column, not how it is read back.
        /// </summary>
        private readonly static JsonSerializerSettings _resultJsonSettings
            = new JsonSerializerSettings
            {
                ContractResolver = new SkipEmptyStringsContractResolver()
            };

        /// <summary>
        /// Backing store for every property from Test_Units through SourceFileSHA1. None of those
        /// values has a column of its own; they reach the database only as the single JSON text
        /// produced by Result_JSON. Replacing this object through the Result_JSON setter therefore
        /// replaces all of those values at once, and anything set on the old object is lost.
        /// </summary>
        private SoilTestResult result = new SoilTestResult();

        /// <summary>
        /// The ID of the soil test.
        /// </summary>
        public Guid SoilTestID { get; set; } = Guid.Empty;
        /// <summary>
        /// Sample name, e.g. 10 or 4a.
        /// </summary>
        public string SoilTestSampleNameRaw { get; set; } = "";

        /// <summary>
        /// The report number.
        /// </summary>
        public string ReportNumber { get; set; } = "";
        /// <summary>
        /// Defaults to the moment the object is built. It is persisted as DateTime.Ticks in the
        /// reportdate column and rebuilt in LoadFromDataRow with DateTimeKind.Utc, so a local-kind
        /// value set here comes back labelled as UTC after a save and reload.
        /// </summary>
        private DateTime _ReportDate = DateTime.UtcNow;
        /// <summary>
        /// The date of the report.
        /// </summary>
        public DateTime ReportDate
        {
            get
            {
                return _ReportDate;
            }

            set
            {
                _ReportDate = value;
            }
        }
        /// <summary>
        /// Not used.
        /// </summary>
        public double PercentOfField { get; set; } = 0;
        /// <summary>
        /// The file Path of a soil test.
        /// </summary>
        public string ImportPath { get; set; } = "";
        /// <summary>
        /// The file Type of a soil test.
        /// </summary>
        public string ImportType { get; set; } = "";
        /// <summary>
        /// The file name of a soil test.
        /// </summary>
        public string ImportFileName { get; set; } = "";
        /// <summary>
        /// Stored the same way as _ReportDate: written as Ticks to importdate and read back with
        /// UTC kind. Clear resets it to the current UTC time rather than to a fixed value, so two
        /// cleared objects usually differ here.
        /// </summary>
        private DateTime _ImportDate = DateTime.UtcNow;
        /// <summary>
        /// The date the soil test was imported.
        /// </summary>
        public DateTime ImportDate
        {
            get
            {
                return _ImportDate;
            }

            set
            {
                _ImportDate = value;
            }
        }
        /// <summary>
        /// The description given to the import.
        /// </summary>
        public string ImportDescription { get; set; } = "";

        /// <summary>
        /// Free text copied from and to the usefornyear column. LoadFromDataRow, UpdateSaved,
        /// InsertNew and AddValuesToList all treat it as a plain string, and Clear resets it to
        /// empty.
        /// </summary>
        public string UseForNYear { get; set; } = "";
        /// <summary>
        /// Organic Matter percentage.
        /// </summary>
        public string OMPercent { get; set; } = "";
        /// <summary>
        /// Phosphorus value in PPM.
        /// </summary>
        public string P { get; set; } = "";
        /// <summary>
        /// pH value.
        /// </summary>
        public string pH { get; set; } = "";
        /// <summary>
        /// Nitrate value.
        /// </summary>
        public string NO3 { get; set; } = "";
        /// <summary>
        /// Potassium value in PPM.
        /// </summary>
        public string K { get; set; } = "";
        /// <summary>
        /// Copper value in PPM.
        /// </summary>
        public string Cu { get; set; } = "";
        /// <summary>
        /// Boron value in PPM.
        /// </summary>
        public string B { get; set; } = "";
        /// <summary>
        /// Manganese value in PPM.
        /// </summary>
        public string Mn { get; set; } = "";
        /// <summary>
        /// Zinc value in PPM.
        /// </summary>
        public string Zn { get; set; } = "";
        /// <summary>
        /// Sulphur value in PPM.
        /// </summary>
        public string S { get; set; } = "";
        /// <summary>
        /// Chlorine value in PPM.
        /// </summary>
        public string Cl { get; set; } = "";
        /// <summary>
        /// Slalinity value in PPM.
        /// </summary>
        public string Salinity { get; set; } = "";
        /// <summary>
        /// Texture value in PPM.
        /// </summary>
        public string Texture { get; set; } = "";

        /// <summary>
        /// NO3 value in the top 12 inch soil.
        /// </summary>
        [Obsolete("NO3_0_12ppm is no longer used)", true)]
        public int NO3_0_12ppm
        {
            // The property is marked obsolete with the error flag set, so any code that reads or
            // writes NO3_0_12ppm fails to compile. For that reason every method in this class,
            // including LoadFromDataRow, Clear, UpdateSaved, InsertNew and AddValuesToList, uses
            // the backing field _NO3_0_12ppm directly.
            get
            {
                return _NO3_0_12ppm;
            }

            set
            {
                _NO3_0_12ppm = value;
            }
        }
        /// <summary>
        /// The only integer measurement in the class. LoadFromDataRow parses the no3_0_12ppm column
        /// into it with int.Parse. Both UpdateSaved and InsertNew still write it to the database,
        /// so the column keeps whatever value was last loaded, or 0 after Clear.
        /// </summary>
        private int _NO3_0_12ppm = 0;

        /// <summary>
        /// Gets the SoilTestFieldArea for this soil test.
        /// </summary>
        public SoilTestFieldArea SoilTestFieldArea => new SoilTestFieldArea(DBInfo, SoilTestFieldAreaID);

        /// <summary>
        /// The id of the sample name: i.e. '4a' which is converted to ints and combined for the GUID.
        /// </summary>
        public Guid SoilTestSampleNameID
        {
            get
            {
                return _SoilTestSampleNameID;
            }
            // Setting this ID does database work. The setter builds a SoilTestSampleName from
            // DBInfo and the new ID, and for a non-empty ID it then overwrites FieldID and
            // SoilTestFieldAreaID with that sample name's values. DBInfo must therefore already be
            // set before this property is assigned.
            set
            {
                // Stored before the lookup so that the getter already returns the new ID even when
                // the value is Guid.Empty and no copying happens.
                _SoilTestSampleNameID = value;
                // A SoilTestSampleName object is built even for Guid.Empty. Only the check below
                // decides whether its values are used.
                SoilTestSampleName sname = new SoilTestSampleName(DBInfo, _SoilTestSampleNameID);
                // With an empty ID, FieldID and SoilTestFieldAreaID keep their current values
                // instead of being reset to empty.
                if (_SoilTestSampleNameID != Guid.Empty)
                {
                    FieldID = sname.FieldID;
                    SoilTestFieldAreaID = sname.SoilTestFieldAreaID;
                }
            }
        }
        /// <summary>
        /// LoadFromDataRow and Clear write this field directly instead of using the property. That
        /// skips the extra database lookup, and it stops the loaded fieldid and soiltestfieldareaid
        /// columns from being overwritten with values taken from the sample name.
        /// </summary>
        private Guid _SoilTestSampleNameID = Guid.Empty;

        /// <summary>
        /// The best way to uniquely identify a soil test located in a gps test field.
        /// </summary>
        public string ImportIdentifier { get; set; }

        /// <summary>
        /// Gets the Field for this soil test.
        /// </summary>
        public Field Field => new Field(DBInfo, FieldID);

        /// <summary>
        /// The GPSTestLocation in the farm.
        /// </summary>
        public Guid GPSLocationID { get; set; } = Guid.Empty;
        /// <summary>
        /// ID of the farm contact.
        /// </summary>
        public Guid ImportedByFarmContactID { get; set; } = Guid.Empty;

        /// <summary>
        /// The bridge between result and the result_json column. The getter serialises the whole
        /// result object on every call. The setter replaces result outright, so the values of all
        /// the properties that delegate to result change together.
        /// </summary>
        public string Result_JSON
        {
            get
            {
                // Builds a new JSON string on each read. UpdateSaved and InsertNew call this
                // getter once per save, so the stored text always reflects result as it stands at
                // that moment.
                return JsonConvert.SerializeObject(result, _resultJsonSettings);
            }
            set
            {
                // Null, empty or whitespace-only input gives a fresh empty result instead of being
                // passed to the parser. Malformed JSON throws out of this setter. In
                // LoadFromDataRow such an exception is caught and logged by Load, which then
                // returns false.
                result = string.IsNullOrWhiteSpace(value) ? new SoilTestResult() : JsonConvert.DeserializeObject<SoilTestResult>(value);
                // Json.NET returns null for the JSON literal null. This second check still leaves
                // result non-null, so the delegating getters below never dereference a null
                // object.
                if (result == null)
                {
                    result = new SoilTestResult();
                }
            }
        }

        /// <summary>
        /// From here to SourceFileSHA1, each property only reads or writes the matching member of
        /// result. The value therefore has no column of its own and is saved or loaded only inside
        /// result_json. Clear resets all of these values at once, through Result_JSON.
        /// </summary>
        public string Test_Units
        {
            get
            {
                return result.Test_Units;
            }

            set
            {
                result.Test_Units = value;
            }
        }
        /// <summary>
        /// Mo_ppm comes from result, but AddValuesToList places it next to the column-backed ppm
        /// values such as Na_ppm. The export order therefore does not follow the storage layout.
        /// </summary>
        public string Mo_ppm
        {
            get
            {
                return result.Mo_ppm;
            }

            set
            {
                result.Mo_ppm = value;
            }
        }

        public string Clay_Percent
        {
            get
            {
                return result.Clay_Percent;
            }

            set
            {
                result.Clay_Percent = value;
            }
        }

        public string Exch_Acid_KCl
        {
            get
            {
                return result.Exch_Acid_KCl;
            }

            set
            {
                result.Exch_Acid_KCl = value;
            }
        }

        public string Acid_Sat
        {
            get
            {
                return result.Acid_Sat;
            }

            set
            {
                result.Acid_Sat = value;
            }
        }

        public string Ca_Colon_Mg
        {
            get
            {
                return result.Ca_Colon_Mg;
            }

            set
            {
                result.Ca_Colon_Mg = value;
            }
        }

        public string Ca_Plus_Mg_Over_K
        {
            get
            {
                return result.Ca_Plus_Mg_Over_K;
            }

            set
            {
                result.Ca_Plus_Mg_Over_K = value;
            }
        }

        public string Mg_Colon_K
        {
            get
            {
                return result.Mg_Colon_K;
            }

            set
            {
                result.Mg_Colon_K = value;
            }
        }

        public string S_Value
        {
            get
            {
                return result.S_Value;
            }

            set
            {
                result.S_Value = value;
            }
        }

        public string Na_Colon_K
        {
            get
            {
                return result.Na_Colon_K;
            }

            set
            {
                result.Na_Colon_K = value;
            }
        }

        public string Density
        {
            get
            {
                return result.Density;
            }

            set
            {
                result.Density = value;
            }
        }

        /// <summary>
        /// When a non-topsoil test is updated, SaveObject copies this value into the S_SubSoil_ppm
        /// column of the topsoil test it depends on. That is how a subsoil sulphur reading moves
        /// from the result JSON into a real column.
        /// </summary>
        public string S_ppm
        {
            get
            {
                return result.S_ppm;
            }

            set
            {
                result.S_ppm = value;
            }
        }

        public string Cl_ppm
        {
            get
            {
                return result.Cl_ppm;
            }

            set
            {
                result.Cl_ppm = value;
            }
        }

        /// <summary>
        /// Also written from outside the JSON load path: SaveObject copies a dependent subsoil
        /// test's S value into this property on its topsoil test, and that value is then saved
        /// inside the topsoil test's result_json.
        /// </summary>
        public string S_SubSoil_lb
        {
            get
            {
                return result.S_SubSoil_lb;
            }

            set
            {
                result.S_SubSoil_lb = value;
            }
        }

        public string Sand_Percent
        {
            get
            {
                return result.Sand_Percent;
            }

            set
            {
                result.Sand_Percent = value;
            }
        }

        public string Silt_Percent
        {
            get
            {
                return result.Silt_Percent;
            }

            set
            {
                result.Silt_Percent = value;
            }
        }

        public string Gravel_Percent
        {
            get
            {
                return result.Gravel_Percent;
            }

            set
            {
                result.Gravel_Percent = value;
            }
        }

        public string P_Percent_Rate
        {
            get
            {
                return result.P_Percent_Rate;
            }

            set
            {
                result.P_Percent_Rate = value;
            }
        }

        public string Al_Percent
        {
            get
            {
                return result.Al_Percent;
            }

            set
            {
                result.Al_Percent = value;
            }
        }

        public string Al_Percent_Rate
        {
            get
            {
                return result.Al_Percent_Rate;
            }

            set
            {
                result.Al_Percent_Rate = value;
            }
        }

        public string Gfi
        {
            get
            {
                return result.Gfi;
            }

            set
            {
                result.Gfi = value;
            }
        }

        public string P_Kelowna
        {
            get
            {
                return result.P_Kelowna;
            }

            set
            {
                result.P_Kelowna = value;
            }
        }

        public string P_Mehlich_3
        {
            get
            {
                return result.P_Mehlich_3;
            }

            set
            {
                result.P_Mehlich_3 = value;
            }
        }

        public string P_Mehlich_2
        {
            get
            {
                return result.P_Mehlich_2;
            }

            set
            {
                result.P_Mehlich_2 = value;
            }
        }

        public string Co
        {
            get
            {
                return result.Co;
            }

            set
            {
                result.Co = value;
            }
        }

        public string Cr
        {
            get
            {
                return result.Cr;
            }

            set
            {
                result.Cr = value;
            }
        }

        public string Ni
        {
            get
            {
                return result.Ni;
            }

            set
            {
                result.Ni = value;
            }
        }

        public string Pb
        {
            get
            {
                return result.Pb;
            }

            set
            {
                result.Pb = value;
            }
        }

        public string BrayP2_ppm
        {
            get
            {
                return result.BrayP2_ppm;
            }

            set
            {
                result.BrayP2_ppm = value;
            }
        }

        public string WETK
        {
            get
            {
                return result.WETK;
            }

            set
            {
                result.WETK = value;
            }
        }
        public string Silicon_Supplementary
        {
            get
            {
                return result.Silicon_Supplementary;
            }

            set
            {
                result.Silicon_Supplementary = value;
            }
        }

        public string Clay_MIR
        {
            get
            {
                return result.Clay_MIR;
            }

            set
            {
                result.Clay_MIR = value;
            }
        }

        public string OM_MIR
        {
            get
            {
                return result.OM_MIR;
            }

            set
            {
                result.OM_MIR = value;
            }
        }

        public string N_Category
        {
            get
            {
                return result.N_Category;
            }

            set
            {
                result.N_Category = value;
            }
        }

        public string N_Volatilization
        {
            get
            {
                return result.N_Volatilization;
            }

            set
            {
                result.N_Volatilization = value;
            }
        }

        public string Reserve_K
        {
            get
            {
                return result.Reserve_K;
            }

            set
            {
                result.Reserve_K = value;
            }
        }

        public string Yield_Target
        {
            get
            {
                return result.Yield_Target;
            }

            set
            {
                result.Yield_Target = value;
            }
        }

        public string Crop
        {
            get
            {
                return result.Crop;
            }

            set
            {
                result.Crop = value;
            }
        }

        public string Recommended_N
        {
            get
            {
                return result.Recommended_N;
            }

            set
            {
                result.Recommended_N = value;
            }
        }

        public string Recommended_P
        {
            get
            {
                return result.Recommended_P;
            }

            set
            {
                result.Recommended_P = value;
            }
        }

        public string Recommended_K
        {
            get
            {
                return result.Recommended_K;
            }

            set
            {
                result.Recommended_K = value;
            }
        }

        public string Recommended_Lime
        {
            get
            {
                return result.Recommended_Lime;
            }

            set
            {
                result.Recommended_Lime = value;
            }
        }

        public string Recommended_Lime_Type
        {
            get
            {
                return result.Recommended_Lime_Type;
            }

            set
            {
                result.Recommended_Lime_Type = value;
            }
        }

        public string Recommended_Zn
        {
            get
            {
                return result.Recommended_Zn;
            }

            set
            {
                result.Recommended_Zn = value;
            }
        }

        public string Recommended_S
        {
            get
            {
                return result.Recommended_S;
            }

            set
            {
                result.Recommended_S = value;
            }
        }

        public string Sampling_Date
        {
            get
            {
                return result.Sampling_Date;
            }

            set
            {
                result.Sampling_Date = value;
            }
        }

        public string PH_CaCl2
        {
            get
            {
                return result.PH_CaCl2;
            }

            set
            {
                result.PH_CaCl2 = value;
            }
        }

        public string Organic_Carbon
        {
            get
            {
                return result.Organic_Carbon;
            }

            set
            {
                result.Organic_Carbon = value;
            }
        }

        public string WalkleyBlackOrganicMatter_Percent
        {
            get
            {
                return result.WalkleyBlackOrganicMatter_Percent;
            }

            set
            {
                result.WalkleyBlackOrganicMatter_Percent = value;
            }
        }

        public string Texture2
        {
            get
            {
                return result.Texture2;
            }

            set
            {
                result.Texture2 = value;
            }
        }

        public string NH4
        {
            get
            {
                return result.NH4;
            }

            set
            {
                result.NH4 = value;
            }
        }

        public string P_Colwell
        {
            get
            {
                return result.P_Colwell;
            }

            set
            {
                result.P_Colwell = value;
            }
        }

        public string PBI_PCol
        {
            get
            {
                return result.PBI_PCol;
            }

            set
            {
                result.PBI_PCol = value;
            }
        }

        public string Ca_cmol
        {
            get
            {
                return result.Ca_cmol;
            }

            set
            {
                result.Ca_cmol = value;
            }
        }

        public string Mg_cmol
        {
            get
            {
                return result.Mg_cmol;
            }

            set
            {
                result.Mg_cmol = value;
            }
        }

        public string K_cmol
        {
            get
            {
                return result.K_cmol;
            }

            set
            {
                result.K_cmol = value;
            }
        }

        public string Na_cmol
        {
            get
            {
                return result.Na_cmol;
            }

            set
            {
                result.Na_cmol = value;
            }
        }

        public string GTRI
        {
            get
            {
                return result.GTRI;
            }

            set
            {
                result.GTRI = value;
            }
        }

        public string ECR
        {
            get
            {
                return result.ECR;
            }

            set
            {
                result.ECR = value;
            }
        }

        public string Exchangeable_Acidity
        {
            get
            {
                return result.Exchangeable_Acidity;
            }

            set
            {
                result.Exchangeable_Acidity = value;
            }
        }

        public string Exchangeable_Al
        {
            get
            {
                return result.Exchangeable_Al;
            }

            set
            {
                result.Exchangeable_Al = value;
            }
        }

        public string Exchangeable_H
        {
            get
            {
                return result.Exchangeable_H;
            }

            set
            {
                result.Exchangeable_H = value;
            }
        }

        public string ECE
        {
            get
            {
                return result.ECE;
            }

            set
            {
                result.ECE = value;
            }
        }

        public string TDS
        {
            get
            {
                return result.TDS;
            }

            set
            {
                result.TDS = value;
            }
        }

        public string Mn_Index
        {
            get
            {
                return result.Mn_Index;
            }

            set
            {
                result.Mn_Index = value;
            }
        }

        public string Zn_Index
        {
            get
            {
                return result.Zn_Index;
            }

            set
            {
                result.Zn_Index = value;
            }
        }

        public string TKN
        {
            get
            {
                return result.TKN;
            }

            set
            {
                result.TKN = value;
            }
        }

        public string SAR
        {
            get
            {
                return result.SAR;
            }

            set
            {
                result.SAR = value;
            }
        }

        public string Mg_Sat
        {
            get
            {
                return result.Mg_Sat;
            }

            set
            {
                result.Mg_Sat = value;
            }
        }

        public string Na_Sat
        {
            get
            {
                return result.Na_Sat;
            }

            set
            {
                result.Na_Sat = value;
            }
        }

        public string Excess_Lime_Rating
        {
            get
            {
                return result.Excess_Lime_Rating;
            }

            set
            {
                result.Excess_Lime_Rating = value;
            }
        }

        public string PH_Woodruff_Buffer
        {
            get
            {
                return result.PH_Woodruff_Buffer;
            }

            set
            {
                result.PH_Woodruff_Buffer = value;
            }
        }

        public string EC_Sat_Paste
        {
            get
            {
                return result.EC_Sat_Paste;
            }

            set
            {
                result.EC_Sat_Paste = value;
            }
        }

        public string KCL_Nitrate
        {
            get
            {
                return result.KCL_Nitrate;
            }

            set
            {
                result.KCL_Nitrate = value;
            }
        }

        public string KCL_Ammoniacal
        {
            get
            {
                return result.KCL_Ammoniacal;
            }

            set
            {
                result.KCL_Ammoniacal = value;
            }
        }

        public string Mg_H3A
        {
            get
            {
                return result.Mg_H3A;
            }

            set
            {
                result.Mg_H3A = value;
            }
        }

        /// <summary>
        /// Like the other delegating properties, a value written here is lost if Result_JSON is
        /// assigned afterwards, because that assignment replaces result as a whole.
        /// </summary>
        public string SoilMoisture_Percent
        {
            get
            {
                return result.SoilMoisture_Percent;
            }

            set
            {
                result.SoilMoisture_Percent = value;
            }
        }

        public string Total_P_ppm
        {
            get
            {
                return result.Total_P_ppm;
            }

            set
            {
                result.Total_P_ppm = value;
            }
        }

        public string Total_Zn_ppm
        {
            get
            {
                return result.Total_Zn_ppm;
            }

            set
            {
                result.Total_Zn_ppm = value;
            }
        }

        public string Total_C_Percent
        {
            get
            {
                return result.Total_C_Percent;
            }

            set
            {
                result.Total_C_Percent = value;
            }
        }

        public string PermanentWiltingPoint_Percent
        {
            get
            {
                return result.PermanentWiltingPoint_Percent;
            }

            set
            {
                result.PermanentWiltingPoint_Percent = value;
            }
        }

        public string Total_N_Percent
        {
            get
            {
                return result.Total_N_Percent;
            }

            set
            {
                result.Total_N_Percent = value;
            }
        }

        public string H3A_Nitrate_ppm
        {
            get
            {
                return result.H3A_Nitrate_ppm;
            }

            set
            {
                result.H3A_Nitrate_ppm = value;
            }
        }

        public string POX_C_ppm
        {
            get
            {
                return result.POX_C_ppm;
            }

            set
            {
                result.POX_C_ppm = value;
            }
        }

        public string P_M3
        {
            get
            {
                return result.P_M3;
            }

            set
            {
                result.P_M3 = value;
            }
        }

        public string S_M3
        {
            get
            {
                return result.S_M3;
            }

            set
            {
                result.S_M3 = value;
            }
        }

        public string Al_M3
        {
            get
            {
                return result.Al_M3;
            }

            set
            {
                result.Al_M3 = value;
            }
        }

        public string B_M3
        {
            get
            {
                return result.B_M3;
            }

            set
            {
                result.B_M3 = value;
            }
        }

        public string Ca_M3
        {
            get
            {
                return result.Ca_M3;
            }

            set
            {
                result.Ca_M3 = value;
            }
        }

        public string Ca_MEQ
        {
            get
            {
                return result.Ca_MEQ;
            }

            set
            {
                result.Ca_MEQ = value;
            }
        }

        public string Cl_SubSoil
        {
            get
            {
                return result.Cl_SubSoil;
            }

            set
            {
                result.Cl_SubSoil = value;
            }
        }

        public string Cu_M3
        {
            get
            {
                return result.Cu_M3;
            }

            set
            {
                result.Cu_M3 = value;
            }
        }

        public string ExcessLime_SubSoil
        {
            get
            {
                return result.ExcessLime_SubSoil;
            }

            set
            {
                result.ExcessLime_SubSoil = value;
            }
        }

        public string Fe_M3
        {
            get
            {
                return result.Fe_M3;
            }

            set
            {
                result.Fe_M3 = value;
            }
        }

        public string Field_Capacity
        {
            get
            {
                return result.Field_Capacity;
            }

            set
            {
                result.Field_Capacity = value;
            }
        }

        public string H_MEQ
        {
            get
            {
                return result.H_MEQ;
            }

            set
            {
                result.H_MEQ = value;
            }
        }

        public string H2O_Ammoniacal_SubSoil
        {
            get
            {
                return result.H2O_Ammoniacal_SubSoil;
            }

            set
            {
                result.H2O_Ammoniacal_SubSoil = value;
            }
        }

        public string H2O_Ammoniacal_d3
        {
            get
            {
                return result.H2O_Ammoniacal_d3;
            }

            set
            {
                result.H2O_Ammoniacal_d3 = value;
            }
        }

        public string IcP_P_M3
        {
            get
            {
                return result.IcP_P_M3;
            }

            set
            {
                result.IcP_P_M3 = value;
            }
        }

        public string K_M3
        {
            get
            {
                return result.K_M3;
            }

            set
            {
                result.K_M3 = value;
            }
        }

        public string K_MEQ
        {
            get
            {
                return result.K_MEQ;
            }

            set
            {
                result.K_MEQ = value;
            }
        }

        public string Mg_M3
        {
            get
            {
                return result.Mg_M3;
            }

            set
            {
                result.Mg_M3 = value;
            }
        }

        public string Mg_MEQ
        {
            get
            {
                return result.Mg_MEQ;
            }

            set
            {
                result.Mg_MEQ = value;
            }
        }

        public string Mn_M3
        {
            get
            {
                return result.Mn_M3;
            }

            set
            {
                result.Mn_M3 = value;
            }
        }

        public string N_Mineralizable
        {
            get
            {
                return result.N_Mineralizable;
            }

            set
            {
                result.N_Mineralizable = value;
            }
        }

        public string Na_H3A
        {
            get
            {
                return result.Na_H3A;
            }

            set
            {
                result.Na_H3A = value;
            }
        }

        public string Na_M3
        {
            get
            {
                return result.Na_M3;
            }

            set
            {
                result.Na_M3 = value;
            }
        }

        public string Na_MEQ
        {
            get
            {
                return result.Na_MEQ;
            }

            set
            {
                result.Na_MEQ = value;
            }
        }

        /// <summary>
        /// Nitrate values split by depth live inside result, whereas NO3SubSoil, NO3_0_6 and
        /// NO3_6_24 have real columns. Only the column-backed ones are touched by the
        /// dependent-test copy in SaveObject.
        /// </summary>
        public string NO3_0_24in
        {
            get
            {
                return result.NO3_0_24in;
            }

            set
            {
                result.NO3_0_24in = value;
            }
        }

        public string NO3_24in_below
        {
            get
            {
                return result.NO3_24in_below;
            }

            set
            {
                result.NO3_24in_below = value;
            }
        }

        public string NO3_d3
        {
            get
            {
                return result.NO3_d3;
            }

            set
            {
                result.NO3_d3 = value;
            }
        }

        public string NO3_d4
        {
            get
            {
                return result.NO3_d4;
            }

            set
            {
                result.NO3_d4 = value;
            }
        }

        public string S_H3A
        {
            get
            {
                return result.S_H3A;
            }

            set
            {
                result.S_H3A = value;
            }
        }

        public string Zn_M3
        {
            get
            {
                return result.Zn_M3;
            }

            set
            {
                result.Zn_M3 = value;
            }
        }

        public string PH_Buffer_Sikora_2
        {
            get
            {
                return result.PH_Buffer_Sikora_2;
            }

            set
            {
                result.PH_Buffer_Sikora_2 = value;
            }
        }

        public string pH_KCL
        {
            get
            {
                return result.pH_KCL;
            }

            set
            {
                result.pH_KCL = value;
            }
        }

        public string pH_1To5Water
        {
            get
            {
                return result.pH_1To5Water;
            }

            set
            {
                result.pH_1To5Water = value;
            }
        }

        public string T_Value
        {
            get
            {
                return result.T_Value;
            }

            set
            {
                result.T_Value = value;
            }
        }

        public string Al_Sat_Percent
        {
            get
            {
                return result.Al_Sat_Percent;
            }

            set
            {
                result.Al_Sat_Percent = value;
            }
        }

        public string Al_cmol
        {
            get
            {
                return result.Al_cmol;
            }

            set
            {
                result.Al_cmol = value;
            }
        }

        public string S_KCL_ppm
        {
            get
            {
                return result.S_KCL_ppm;
            }

            set
            {
                result.S_KCL_ppm = value;
            }
        }

        public string S_MCP_ppm
        {
            get
            {
                return result.S_MCP_ppm;
            }

            set
            {
                result.S_MCP_ppm = value;
            }
        }

        public string Carbonate_Percent
        {
            get
            {
                return result.Carbonate_Percent;
            }

            set
            {
                result.Carbonate_Percent = value;
            }
        }

        public string P_Environmental_Risk_Index
        {
            get
            {
                return result.P_Environmental_Risk_Index;
            }

            set
            {
                result.P_Environmental_Risk_Index = value;
            }
        }

        public string Grass_Tetany_Risk_Index
        {
            get
            {
                return result.Grass_Tetany_Risk_Index;
            }

            set
            {
                result.Grass_Tetany_Risk_Index = value;
            }
        }

        public string SoilColour
        {
            get
            {
                return result.SoilColour;
            }

            set
            {
                result.SoilColour = value;
            }
        }

        public string K_Colwell
        {
            get
            {
                return result.K_Colwell;
            }

            set
            {
                result.K_Colwell = value;
            }
        }

        public string Ca_MEQ_SatPaste
        {
            get
            {
                return result.Ca_MEQ_SatPaste;
            }

            set
            {
                result.Ca_MEQ_SatPaste = value;
            }
        }

        public string K_MEQ_SatPaste
        {
            get
            {
                return result.K_MEQ_SatPaste;
            }

            set
            {
                result.K_MEQ_SatPaste = value;
            }
        }

        public string Mg_MEQ_SatPaste
        {
            get
            {
                return result.Mg_MEQ_SatPaste;
            }

            set
            {
                result.Mg_MEQ_SatPaste = value;
            }
        }

        public string Na_MEQ_SatPaste
        {
            get
            {
                return result.Na_MEQ_SatPaste;
            }

            set
            {
                result.Na_MEQ_SatPaste = value;
            }
        }

        public string Total_Iron
        {
            get
            {
                return result.Total_Iron;
            }

            set
            {
                result.Total_Iron = value;
            }
        }

        public string Total_Aluminum
        {
            get
            {
                return result.Total_Aluminum;
            }

            set
            {
                result.Total_Aluminum = value;
            }
        }

        public string Total_Sodium
        {
            get
            {
                return result.Total_Sodium;
            }

            set
            {
                result.Total_Sodium = value;
            }
        }

        public string Calcium_pH_Corrected_ppm
        {
            get
            {
                return result.Calcium_pH_Corrected_ppm;
            }

            set
            {
                result.Calcium_pH_Corrected_ppm = value;
            }
        }

        public string CEC_pH_Corrected
        {
            get
            {
                return result.CEC_pH_Corrected;
            }

            set
            {
                result.CEC_pH_Corrected = value;
            }
        }

        public string BaseSaturation
        {
            get
            {
                return result.BaseSaturation;
            }

            set
            {
                result.BaseSaturation = value;
            }
        }

        public string BaseSaturation_pH_Corrected
        {
            get
            {
                return result.BaseSaturation_pH_Corrected;
            }

            set
            {
                result.BaseSaturation_pH_Corrected = value;
            }
        }

        public string P_BSES
        {
            get
            {
                return result.P_BSES;
            }

            set
            {
                result.P_BSES = value;
            }
        }

        public string Si_BSES
        {
            get
            {
                return result.Si_BSES;
            }

            set
            {
                result.Si_BSES = value;
            }
        }

        /// <summary>
        /// Hands out the dictionary held inside result itself, so changes made to the returned
        /// dictionary are saved with the next Save. The setter replaces the reference, and a null
        /// assigned here is passed straight to result.
        /// </summary>
        public Dictionary<string, SoilTestRawImportResult> RawResults
        {
            get
            {
                return result.RawResults;
            }

            set
            {
                result.RawResults = value;
            }
        }

        /// <summary>
        /// Kept inside result, so it is saved in result_json together with the lab values rather
        /// than in its own column.
        /// </summary>
        public string SourceFileSHA1
        {
            get
            {
                return result.SourceFileSHA1;
            }

            set
            {
                result.SourceFileSHA1 = value;
            }
        }

        #region Not imported from file

        /// <summary>
        /// Not used.
        /// </summary>
        public string SampleDepth { get; set; } = "";
        /// <summary>
        /// Lab assigned number.
        /// </summary>
        public string LabNumber { get; set; } = "";
        /// <summary>
        /// Stored in the ph_buffer column and exported in AddValuesToList right after LabNumber.
        /// Clear resets it to empty.
        /// </summary>
        public string pH_Buffer { get; set; } = "";
        /// <summary>
        /// Stored as text in the kpermg column. No ratio is computed here; the value is kept
        /// exactly as it was set.
        /// </summary>
        public string KperMg { get; set; } = "";
        /// <summary>
        /// Cation exchange capacity.
        /// </summary>
        public string CEC { get; set; } = "";
        /// <summary>
        /// Nitrate value subsoil.
        /// </summary>
        public string NO3SubSoil { get; set; } = "";
        /// <summary>
        /// Salinity value subsoil.
        /// </summary>
        public string SalinitySubSoil { get; set; } = "";
        /// <summary>
        /// Bicarbonate value.
        /// </summary>
        public string Bicarb { get; set; } = "";
        /// <summary>
        /// Phosphorus Olsen value
        /// </summary>
        public string P_Olsen { get; set; } = "";
        /// <summary>
        /// Phosphorus Morgen Keyes value.
        /// </summary>
        public string P_MK { get; set; } = "";
        /// <summary>
        /// Sulphur value subsoil.
        /// </summary>
        public string S_SubSoil_ppm { get; set; } = "";
        /// <summary>
        /// Reserved.
        /// </summary>
        public string NO3_0_6 { get; set; } = "";
        /// <summary>
        /// Reserved.
        /// </summary>
        public string NO3_6_24 { get; set; } = "";
        /// <summary>
        /// Total Nitrogen value.
        /// </summary>
        public string Total_N { get; set; } = "";
        /// <summary>
        /// Reserved.
        /// </summary>
        public string VAST { get; set; } = "";
        /// <summary>
        /// Reserved.
        /// </summary>
        public string SLAN { get; set; } = "";
        /// <summary>
        /// Excess Lime value.
        /// </summary>
        public string ExcessLime { get; set; } = "";
        /// <summary>
        /// pH value subsoil.
        /// </summary>
        public string PH_SubSoil { get; set; } = "";
        /// <summary>
        /// Solvita
        /// </summary>
        public string Solvita { get; set; } = "";
        /// <summary>
        /// Nitrate value in water.
        /// </summary>
        public string H2O_Nitrate { get; set; } = "";
        /// <summary>
        /// Ammoniacal value.
        /// </summary>
        public string H2O_Ammoniacal { get; set; } = "";
        /// <summary>
        /// Reserved.
        /// </summary>
        public string CN_Ratio { get; set; } = "";
        /// <summary>
        /// Reserved.
        /// </summary>
        public string Organic_N_WEON { get; set; } = "";
        /// <summary>
        /// Reserved.
        /// </summary>
        public string Inorganic_N { get; set; } = "";
        /// <summary>
        /// Reserved.
        /// </summary>
        public string MacWEON { get; set; } = "";
        /// <summary>
        /// Reserved.
        /// </summary>
        public string WEOC { get; set; } = "";
        /// <summary>
        /// Reserved.
        /// </summary>
        public string Total_Est_N_Release { get; set; } = "";
        /// <summary>
        /// Reserved.
        /// </summary>
        public string Total_P_H3A { get; set; } = "";
        /// <summary>
        /// Reserved.
        /// </summary>
        public string Inorganic_P_H3A { get; set; } = "";
        /// <summary>
        /// Reserved.
        /// </summary>
        public string Organic_P_H3A { get; set; } = "";
        /// <summary>
        /// Reserved.
        /// </summary>
        public string Available_P2O5 { get; set; } = "";
        /// <summary>
        /// Reserved.
        /// </summary>
        public string K_H3A { get; set; } = "";
        /// <summary>
        /// Reserved.
        /// </summary>
        public string Ca_H3A { get; set; } = "";
        /// <summary>
        /// Reserved.
        /// </summary>
        public string Ca_Sat { get; set; } = "";
        /// <summary>
        /// Reserved.
        /// </summary>
        public string Fe_H3A { get; set; } = "";
        /// <summary>
        /// Reserved.
        /// </summary>
        public string Al_H3A { get; set; } = "";
        /// <summary>
        /// Reserved.
        /// </summary>
        public string Fe_and_Al_Factor { get; set; } = "";
        /// <summary>
        /// Crop stage value.
        /// </summary>
        public string CropStage { get; set; } = "";
        /// <summary>
        /// Management Zone or Zone ID.
        /// </summary>
        public string ZoneID { get; set; } = "";
        /// <summary>
        /// Layer of depth.
        /// </summary>
        public string LayerID { get; set; } = "";
        /// <summary>
        /// Sample id label.
        /// </summary>
        public string SampleID { get; set; } = "";
        /// <summary>
        /// Package used in test.
        /// </summary>
        public string TestPackage { get; set; } = "";

        /// <summary>
        /// The phosphorus result in Bray P1 PPM.
        /// </summary>
        public string BrayP1_ppm { get; set; } = "";
        /// <summary>
        /// The Magnesium result in ppm.
        /// </summary>
        public string Magnesium_ppm { get; set; } = "";
        /// <summary>
        /// The calcium result in ppm.
        /// </summary>
        public string Calcium_ppm { get; set; } = "";
        /// <summary>
        /// The Iron result in ppm.
        /// </summary>
        public string Iron_ppm { get; set; } = "";
        /// <summary>
        /// The Aluminum result in ppm.
        /// </summary>
        public string Aluminum_ppm { get; set; } = "";
        /// <summary>
        /// The sodium result in ppm.
        /// </summary>
        public string Na_ppm { get; set; } = "";
        /// <summary>
        /// Phosphorus saturation percent.
        /// </summary>
        public string P_SaturationPercent { get; set; } = "";
        /// <summary>
        /// Magnesium saturation percent.
        /// </summary>
        public string Mg_Percent { get; set; } = "";
        /// <summary>
        /// Calcium saturation percent.
        /// </summary>
        public string Ca_Percent { get; set; } = "";
        /// <summary>
        /// Hydrogen ion saturation percent.
        /// </summary>
        public string H_Percent { get; set; } = "";
        /// <summary>
        /// Sodium saturation percent.
        /// </summary>
        public string Na_Percent { get; set; } = "";
        /// <summary>
        /// Potassium saturation percent.
        /// </summary>
        public string K_Percent { get; set; } = "";

        /// <summary>
        /// The imported soiltest that the depended soiltest copy from.
        /// This dependent soiltest is saved to its own field.
        /// </summary>
        public Guid SoilTestImportID { get; set; } = Guid.Empty;
        #endregion

        /// <summary>
        /// The soil test with which these results are associated.
        /// </summary>
        /// <remarks>
        /// Since we're eagerly updating the dependent test, it shouldn't be 
        /// necessary to keep track of this. But it's here anyway so
        /// fantastical uses can lazy load if desired.
        /// </remarks>
        public Guid SoilTestFieldAreaID { get; set; } = Guid.Empty;

        /// <summary>
        /// A field with which these results are associated. This is set 
        /// when the SoilTestSampleNameID is set.
        /// </summary>
        public Guid FieldID { get; set; } = Guid.Empty;
        /// <summary>
        /// Associated variable rate prescription.
        /// </summary>
        public Guid VariableRatePrescriptionID { get; set; } = Guid.Empty;

        /// <summary>
        /// Raised by SaveObject after it has changed and saved the topsoil test that a subsoil test
        /// depends on. Subscribers can use it to refresh any copy of that topsoil test they hold,
        /// because the saved changes are not applied to other instances.
        /// </summary>
        public event EventHandler DependentSoilTestUpdated;
        /// <summary>
        /// Derived classes can override this to act before or instead of invoking subscribers. The
        /// only caller here passes a new EventArgs.
        /// </summary>
        protected virtual void RaiseDependentSoilTestUpdated(EventArgs e)
        {
            // The null-conditional call does nothing when there are no subscribers, so raising the
            // event never requires a handler to be attached.
            DependentSoilTestUpdated?.Invoke(this, e);
        }

        /// <summary>
        /// Json.NET uses this constructor when it builds a SoilTest during deserialisation. No
        /// database read happens here: the object starts with default values and no ID until
        /// properties are assigned or Load is called.
        /// </summary>
        [JsonConstructor]
        public SoilTest(DBInfo dbinfo)
        {
            // Sets the base-row table and object names before anything else, so later calls on
            // BaseRow see values that match the soiltests table.
            init();
            DBInfo = dbinfo;
            // Starts from an empty SoilTestResult, so the delegating properties are usable
            // immediately and Result_JSON serialises an empty result.
            result = new SoilTestResult();
        }

        /// <summary>
        /// Reads the row at once. If no row matches, or the read fails, the object keeps the
        /// requested ID but has ExistsInDatabase false. SaveObject relies on that flag when it
        /// loads a dependee test.
        /// </summary>
        public SoilTest(DBInfo dbinfo, Guid SoilTestID)
        {
            init();
            DBInfo = dbinfo;
            Load(SoilTestID);
        }

        /// <summary>
        /// The names set here are the soiltests table and soiltest object used by this class. Both
        /// constructors call this method first.
        /// </summary>
        private void init()
        {
            TableName = "soiltests";
            ObjectName = "soiltest";
        }

        /// <summary>
        /// Lets BaseRow code identify this row by SoilTestID. Until the first save, or while a
        /// fresh object is unsaved, this is Guid.Empty.
        /// </summary>
        public override Guid RowID()
        {
            return SoilTestID;
        }

        /// <summary>
        /// Reads the current SoilTestID again and discards unsaved changes. With an empty ID it
        /// clears the object and returns false.
        /// </summary>
        public bool Reload()
        {
            return Load(SoilTestID);
        }

        /// <summary>
        /// Returns true only when a row with the given ID was found and copied in. A missing row
        /// clears every field but keeps the requested ID. An exception is logged and returns false
        /// without clearing, so fields already read from a partly processed row stay set.
        /// </summary>
        public bool Load(Guid SoilTestIDToLoad)
        {
            bool ret = false;
            // Assigned first so the ID is in place even when the lookup below is skipped for
            // Guid.Empty.
            SoilTestID = SoilTestIDToLoad;

            try
            {
                // An empty ID never matches a saved row, so the query is skipped and control goes
                // straight to the clearing branch below.
                if (SoilTestIDToLoad != Guid.Empty)
                {
                    // All reads and writes in this class take the same lock on
                    // typeof(DatabaseLocker), so only one of them runs at a time within the
                    // process.
                    lock (typeof(DatabaseLocker))
                    {
                        string statement = "SELECT * FROM soiltests WHERE soiltestid=@soiltestid";

                        using (SQLiteConnection sqlite_conn = new SQLiteConnection(DBInfo.ConnectionString))
                        {
                            sqlite_conn.Open();
                            using (SQLiteCommand cmd = new SQLiteCommand(statement, sqlite_conn))
                            {
                                // The ID is bound as a parameter rather than built into the SQL
                                // text. The same binding is used in SaveObject, UpdateSaved,
                                // InsertNew and Delete.
                                cmd.Parameters.AddWithValue("@soiltestid", SoilTestIDToLoad);
                                using (DataTable dt = new DataTable())
                                {
                                    // The adapter receives TimingLogger together with the command
                                    // and fills dt with every matching row.
                                    using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                                    {
                                        da.Fill(dt);
                                        // Only the first row is read; any further rows with the
                                        // same soiltestid would be ignored.
                                        if (dt != null && dt.Rows.Count > 0)
                                        {
                                            DataRow dr = dt.Rows[0];
                                            LoadFromDataRow(dr);
                                            ret = true;
                                        }
                                    }
                                }
                            }
                            sqlite_conn.Close();
                        }
                    }
                }
                // Reached both when the ID is empty and when no row matched. Clear resets
                // everything, including SoilTestID, so the requested ID is restored afterwards.
                // For example, Load on an unknown ID leaves that ID in place, empty values, and
                // ExistsInDatabase false.
                if (!ret)
                {
                    Clear();
                    SoilTestID = SoilTestIDToLoad;
                }
            }
            catch (Exception ex)
            {
                // The full exception text goes to NLog, and the method reports failure to the
                // caller through its return value instead of throwing.
                NLog.LogManager.GetCurrentClassLogger().Error(ex.ToString());
                ret = false;
            }

            return ret;
        }



        /// <summary>
        /// Copies every stored column of the row into this object. It assumes all the columns named
        /// here are present; a missing column or a value of the wrong type throws. It finishes by
        /// marking the object as existing in the database, so a later Save updates the row instead
        /// of inserting a new one.
        /// </summary>
        public void LoadFromDataRow(DataRow dr1)
        {
            // These IDs go through ToString and then the Guid constructor, which accepts the
            // provider's Guid values or text in a standard Guid format.
            SoilTestID = new Guid(dr1["soiltestid"].ToString());

            SoilTestFieldAreaID = new Guid(dr1["soiltestfieldareaid"].ToString());
            // Uses the backing field so the loaded fieldid and soiltestfieldareaid values are not
            // replaced by values from the SoilTestSampleName lookup that the property setter would
            // perform.
            _SoilTestSampleNameID = new Guid(dr1["soiltestsamplenameid"].ToString());
            SoilTestSampleNameRaw = dr1["soiltestsamplenameraw"].ToString();

            FieldID = new Guid(dr1["fieldid"].ToString());

            ReportNumber = dr1["reportnumber"].ToString();
            // The column holds DateTime ticks as an integer. Unboxing to long requires the
            // provider to return it as an Int64, and the value is labelled UTC whatever kind it
            // had when it was saved.
            _ReportDate = new DateTime((long)dr1["reportdate"], DateTimeKind.Utc);

            // An empty column gives 0. Otherwise the text is parsed, so "12.5" becomes 12.5, while
            // text that is not a number throws and makes Load return false.
            string sPercentOfField = dr1["percentoffield"].ToString();
            double dPercentOfField = 0.0;
            if (String.Compare(sPercentOfField, "") != 0)
            {
                dPercentOfField = double.Parse(sPercentOfField);
            }
            PercentOfField = dPercentOfField;

            ImportPath = dr1["importpath"].ToString();
            ImportType = dr1["importtype"].ToString();
            ImportFileName = dr1["importfilename"].ToString();
            // Same ticks-to-UTC conversion as reportdate.
            _ImportDate = new DateTime((long)dr1["importdate"], DateTimeKind.Utc);
            ImportDescription = dr1["importdescription"].ToString();

            UseForNYear = dr1["usefornyear"].ToString();

            OMPercent = dr1["ompercent"].ToString();
            P = dr1["p"].ToString();
            pH = dr1["ph"].ToString();
            NO3 = dr1["no3"].ToString();
            K = dr1["k"].ToString();
            Cu = dr1["cu"].ToString();
            B = dr1["b"].ToString();
            Mn = dr1["mn"].ToString();
            Zn = dr1["zn"].ToString();
            S = dr1["s"].ToString();
            Cl = dr1["cl"].ToString();
            Salinity = dr1["salinity"].ToString();
            Texture = dr1["texture"].ToString();

            BrayP1_ppm = dr1["brayp1_ppm"].ToString();

            Magnesium_ppm = dr1["magnesium_ppm"].ToString();
            Calcium_ppm = dr1["calcium_ppm"].ToString();
            Iron_ppm = dr1["iron_ppm"].ToString();
            Aluminum_ppm = dr1["aluminum_ppm"].ToString();
            Na_ppm = dr1["na_ppm"].ToString();
            P_SaturationPercent = dr1["p_saturationpercent"].ToString();

            Mg_Percent = dr1["mg_percent"].ToString();
            Ca_Percent = dr1["ca_percent"].ToString();
            H_Percent = dr1["h_percent"].ToString();
            Na_Percent = dr1["na_percent"].ToString();
            K_Percent = dr1["k_percent"].ToString();


            SampleDepth = dr1["sampledepth"].ToString();
            LabNumber = dr1["labnumber"].ToString();

            // The text is parsed directly into the backing field because the property itself is
            // compile-time obsolete. For example, "7" gives 7 and an empty column gives 0, while
            // "7.5" throws FormatException.
            string sNO3_0_12ppm = dr1["no3_0_12ppm"].ToString();
            _NO3_0_12ppm = 0;
            if (String.Compare(sNO3_0_12ppm, "") != 0)
            {
                _NO3_0_12ppm = int.Parse(sNO3_0_12ppm);
            }

            pH_Buffer = dr1["ph_buffer"].ToString();
            KperMg = dr1["kpermg"].ToString();
            CEC = dr1["cec"].ToString();
            NO3SubSoil = dr1["no3subsoil"].ToString();
            SalinitySubSoil = dr1["salinitysubsoil"].ToString();
            Bicarb = dr1["bicarb"].ToString();
            P_Olsen = dr1["p_olsen"].ToString();
            P_MK = dr1["p_mk"].ToString();
            S_SubSoil_ppm = dr1["s_subsoil_ppm"].ToString();

            // These three IDs, and soiltestimportid below, are cast straight to Guid. The provider
            // must therefore hand them back as Guid objects, whereas the IDs read earlier only
            // need text that parses as a Guid.
            GPSLocationID = (Guid)dr1["gpslocationid"];
            ImportedByFarmContactID = (Guid)dr1["importedbyfarmcontactid"];

            VariableRatePrescriptionID = (Guid)dr1["variablerateprescriptionid"];

            NO3_0_6 = dr1["no3_0_6"].ToString();
            NO3_6_24 = dr1["no3_6_24"].ToString();
            Total_N = dr1["total_n"].ToString();
            VAST = dr1["vast"].ToString();
            SLAN = dr1["slan"].ToString();
            ExcessLime = dr1["excesslime"].ToString();
            PH_SubSoil = dr1["ph_subsoil"].ToString();
            Solvita = dr1["solvita"].ToString();
            H2O_Nitrate = dr1["h2o_nitrate"].ToString();
            H2O_Ammoniacal = dr1["h2o_ammoniacal"].ToString();
            CN_Ratio = dr1["cn_ratio"].ToString();
            Organic_N_WEON = dr1["organic_n_weon"].ToString();
            Inorganic_N = dr1["inorganic_n"].ToString();
            MacWEON = dr1["macweon"].ToString();
            WEOC = dr1["weoc"].ToString();
            Total_Est_N_Release = dr1["total_est_n_release"].ToString();
            Total_P_H3A = dr1["total_p_h3a"].ToString();
            Inorganic_P_H3A = dr1["inorganic_p_h3a"].ToString();
            Organic_P_H3A = dr1["organic_p_h3a"].ToString();
            Available_P2O5 = dr1["available_p2o5"].ToString();
            K_H3A = dr1["k_h3a"].ToString();
            Ca_H3A = dr1["ca_h3a"].ToString();
            Ca_Sat = dr1["ca_sat"].ToString();
            Fe_H3A = dr1["fe_h3a"].ToString();
            Al_H3A = dr1["al_h3a"].ToString();
            Fe_and_Al_Factor = dr1["fe_and_al_factor"].ToString();
            CropStage = dr1["cropstage"].ToString();
            ZoneID = dr1["zoneid"].ToString();
            LayerID = dr1["layerid"].ToString();
            SampleID = dr1["sampleid"].ToString();
            TestPackage = dr1["testpackage"].ToString();

            // This ID links a dependent test to the imported test it was copied from. SaveObject
            // uses it to find the topsoil test whose subsoil fields it rewrites.
            SoilTestImportID = (Guid)dr1["soiltestimportid"];

            // Assigned after the column-backed values, and it replaces result as a whole, so every
            // delegating property now reflects the stored JSON. Empty or null JSON gives an empty
            // result.
            Result_JSON = (dr1["result_json"].ToString());

            // The deleted flag is stored as an integer. Any non-zero value counts as deleted,
            // which matches the 1 and 0 that UpdateSaved and InsertNew write.
            long del = (long)dr1["deleted"];
            Deleted = del != 0;

            // Marks the object as backed by a row. Delete and Clear turn this back to false, and
            // the dependee check in SaveObject reads it.
            ExistsInDatabase = true;
        }



        /// <summary>
        /// Puts every stored value back to its default: empty strings, Guid.Empty, zero, and the
        /// current UTC time for the two dates. Result_JSON is reset as well. Load calls this when
        /// no row is found, and Delete calls it after the row is flagged.
        /// </summary>
        private void Clear()
        {

            SoilTestID = Guid.Empty;
            SoilTestFieldAreaID = Guid.Empty;
            // The backing field is cleared directly, which avoids the sample-name lookup in the
            // property setter and leaves the FieldID reset on the next line in effect.
            _SoilTestSampleNameID = Guid.Empty;
            SoilTestSampleNameRaw = "";
            FieldID = Guid.Empty;
            ReportNumber = "";
            // Reset to the current time rather than a fixed value, so a cleared object that is
            // saved gets the time of the clear as its report date.
            _ReportDate = DateTime.UtcNow;
            PercentOfField = 0.0f;
            ImportPath = "";
            ImportType = "";
            ImportFileName = "";
            _ImportDate = System.DateTime.UtcNow;
            ImportDescription = "";

            UseForNYear = "";

            OMPercent = "";
            P = "";
            pH = "";
            NO3 = "";
            K = "";
            Cu = "";
            B = "";
            Mn = "";
            Zn = "";
            S = "";
            Cl = "";
            Salinity = "";
            Texture = "";

            BrayP1_ppm = "";

            Magnesium_ppm = "";
            Calcium_ppm = "";
            Iron_ppm = "";
            Aluminum_ppm = "";
            Na_ppm = "";
            P_SaturationPercent = "";

            Mg_Percent = "";
            Ca_Percent = "";
            H_Percent = "";
            Na_Percent = "";
            K_Percent = "";


            SampleDepth = "";
            LabNumber = "";

            // The obsolete property cannot be used, so the backing field is reset directly to 0.
            _NO3_0_12ppm = 0;

            pH_Buffer = "";
            KperMg = "";
            CEC = "";
            NO3SubSoil = "";
            SalinitySubSoil = "";
            Bicarb = "";
            P_Olsen = "";
            P_MK = "";
            S_SubSoil_ppm = "";

            GPSLocationID = Guid.Empty;
            ImportedByFarmContactID = Guid.Empty;

            VariableRatePrescriptionID = Guid.Empty;

            NO3_0_6 = "";
            NO3_6_24 = "";
            Total_N = "";
            VAST = "";
            SLAN = "";
            ExcessLime = "";
            PH_SubSoil = "";
            Solvita = "";
            H2O_Nitrate = "";
            H2O_Ammoniacal = "";
            CN_Ratio = "";
            Organic_N_WEON = "";
            Inorganic_N = "";
            MacWEON = "";
            WEOC = "";
            Total_Est_N_Release = "";
            Total_P_H3A = "";
            Inorganic_P_H3A = "";
            Organic_P_H3A = "";
            Available_P2O5 = "";
            K_H3A = "";
            Ca_H3A = "";
            Ca_Sat = "";
            Fe_H3A = "";
            Al_H3A = "";
            Fe_and_Al_Factor = "";
            CropStage = "";
            ZoneID = "";
            LayerID = "";
            SampleID = "";
            TestPackage = "";

            SoilTestImportID = Guid.Empty;

            // Round-trips an empty result through the Result_JSON setter, so result becomes a
            // fresh, empty SoilTestResult and every delegating property reads back its default.
            Result_JSON = JsonConvert.SerializeObject(new SoilTestResult(), _resultJsonSettings);

            Deleted = false;

            // After this, a Save on the object goes through the existence check again instead of
            // relying on an earlier load.
            ExistsInDatabase = false;
        }

        /// <summary>
        /// Saves and records a new revision through SaveObject(true). This is also the overload
        /// used for the dependee test.
        /// </summary>
        public bool Save()
        {
            return SaveObject(true);
        }
        /// <summary>
        /// Saves through SaveObject(false), so neither UpdateSaved nor InsertNew creates a new
        /// revision on this path.
        /// </summary>
        public bool Save(Revision rev)
        {
            return SaveObject(false);

        }
        /// <summary>
        /// Writes this object to the database and returns whether that succeeded. An empty ID is
        /// first replaced with a new Guid, then a lookup by ID decides between an UPDATE and an
        /// INSERT. Only the update branch can also propagate subsoil values to a dependee topsoil
        /// test, so a brand-new subsoil test does not update its topsoil test on its first save.
        /// </summary>
        public bool SaveObject(bool AddRevision)
        {
            bool ret = false;

            try
            {
                // The new ID is kept on the object even if the save later fails, so a retry reuses
                // it.
                if (SoilTestID == Guid.Empty)
                {
                    SoilTestID = Guid.NewGuid();
                }

                // Existence is decided by a live query rather than by ExistsInDatabase, so an
                // object built from JSON or from an empty constructor can still update a row that
                // already exists.
                bool weHaveData = false;
                string check_statement = "Select soiltestid From soiltests WHERE soiltestid=@soiltestid";
                lock (typeof(DatabaseLocker))
                {

                    using (SQLiteConnection sqlite_conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        sqlite_conn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(check_statement, sqlite_conn))
                        {
                            cmd.Parameters.AddWithValue("@soiltestid", SoilTestID);
                            using (DataTable dt = new DataTable())
                            {
                                using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                                {
                                    da.Fill(dt);
                                    // Any returned row means the ID is taken, so an UPDATE is
                                    // used; otherwise InsertNew adds the row.
                                    if (dt != null && dt.Rows.Count > 0)
                                    {
                                        weHaveData = true;
                                    }
                                }
                            }
                        }
                        sqlite_conn.Close();
                    }
                }

                //HACK - If somebody tries to add a topsoil and there's 
                // a corisponding subsoil result, it should be empty.
                // So we should just copy the results to the correct fields here.
                // This is a short-term fix. See the issue "cropsaver" for a 
                // description.


                if (weHaveData)
                {
                    // ret reports only the outcome of this test's own update. Whether the dependee
                    // save below succeeds does not change it.
                    ret = UpdateSaved(AddRevision);

                    // Assure that two soil tests are updated if a soiltest depender
                    // uses a subsoil sample depth.
                    if (!SoilTestHelper.IsTopSoilSampleDepth(SampleDepth))
                    {
                        // Loads the test this one was copied from. If SoilTestImportID is empty or
                        // names no row, Load leaves ExistsInDatabase false and nothing further
                        // happens.
                        SoilTest dependee = new SoilTest(this.DBInfo, this.SoilTestImportID);

                        if (dependee.ExistsInDatabase)
                        {
                            // Copying happens only from a non-topsoil test into a topsoil test, so
                            // two subsoil tests never update each other.
                            if (SoilTestHelper.IsTopSoilSampleDepth(dependee.SampleDepth))
                            {
                                // This test's top-level values become the dependee's subsoil
                                // values: NO3 goes to NO3SubSoil, NO3_0_6 to NO3_6_24, pH to
                                // PH_SubSoil, Salinity to SalinitySubSoil, S to S_SubSoil_lb
                                // (inside the dependee's result), and S_ppm to S_SubSoil_ppm.
                                dependee.NO3SubSoil = this.NO3;
                                dependee.NO3_6_24 = this.NO3_0_6;
                                dependee.PH_SubSoil = this.pH;
                                dependee.SalinitySubSoil = this.Salinity;
                                dependee.S_SubSoil_lb = this.S;
                                dependee.S_SubSoil_ppm = this.S_ppm;
                                // Saved with a revision. Because the dependee's own SampleDepth is
                                // topsoil, its SaveObject skips this propagation branch, so the
                                // chain stops after one step.
                                dependee.Save();

                                // Don't want to somehow update self. (Infinite Loop.)
                                RaiseDependentSoilTestUpdated(new EventArgs());
                            }
                        }
                    }
                }
                else
                {
                    // A new row never triggers the dependee update above.
                    ret = InsertNew(AddRevision);
                }
            }
            catch (Exception ex)
            {
                // Failures anywhere in the save, including in the dependee update, are logged and
                // reported as false instead of being thrown.
                NLog.LogManager.GetCurrentClassLogger().Error(ex.ToString());
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Rewrites every stored column of the existing row whose soiltestid matches. The ID itself
        /// is not changed, and no column is left out. It sets ExistsInDatabase and returns true
        /// only after the statement has run.
        /// </summary>
        private bool UpdateSaved(bool AddRevision)
        {
            bool ret = false;

            try
            {
                // The revision is recorded before the UPDATE is issued.
                if (AddRevision)
                {
                    NewRevision();
                }

                // One parameter per column, with the row picked by soiltestid. Any column added
                // here must also be bound below, added to InsertNew, and read in LoadFromDataRow,
                // or it will not round-trip.
                string statement = "UPDATE soiltests SET "
                    + "soiltestsamplenameraw=@soiltestsamplenameraw,"
                    + "reportnumber=@reportnumber,"
                    + "reportdate=@reportdate,"
                    + "importpath=@importpath,"
                    + "importtype=@importtype,"
                    + "importfilename=@importfilename,"
                    + "importdate=@importdate,"
                    + "importdescription=@importdescription,"
                    + "usefornyear=@usefornyear,"
                    + "ompercent=@ompercent,"
                    + "p=@p,"
                    + "ph=@ph,"
                    + "no3=@no3,"
                    + "k=@k,"
                    + "cu=@cu,"
                    + "b=@b,"
                    + "mn=@mn,"
                    + "zn=@zn,"
                    + "s=@s,"
                    + "cl=@cl,"
                    + "salinity=@salinity,"
                    + "texture=@texture,"
                    + "brayp1_ppm=@brayp1_ppm,"
                    + "magnesium_ppm=@magnesium_ppm,"
                    + "calcium_ppm=@calcium_ppm,"
                    + "iron_ppm=@iron_ppm,"
                    + "aluminum_ppm=@aluminum_ppm,"
                    + "na_ppm=@na_ppm,"
                    + "p_saturationpercent=@p_saturationpercent,"
                    + "mg_percent=@mg_percent,"
                    + "ca_percent=@ca_percent,"
                    + "h_percent=@h_percent,"
                    + "na_percent=@na_percent,"
                    + "k_percent=@k_percent,"
                    + "sampledepth=@sampledepth,"
                    + "labnumber=@labnumber,"
                    + "no3_0_12ppm=@no3_0_12ppm,"
                    + "ph_buffer=@ph_buffer,"
                    + "kpermg=@kpermg,"
                    + "cec=@cec,"
                    + "no3subsoil=@no3subsoil,"
                    + "salinitysubsoil=@salinitysubsoil,"
                    + "bicarb=@bicarb,"
                    + "p_olsen=@p_olsen,"
                    + "p_mk=@p_mk,"
                    + "s_subsoil_ppm=@s_subsoil_ppm,"
                    + "fieldid=@fieldid,"
                    + "percentoffield=@percentoffield,"
                    + "soiltestfieldareaid=@soiltestfieldareaid,"
                    + "soiltestsamplenameid=@soiltestsamplenameid,"
                    + "gpslocationid=@gpslocationid,"
                    + "importedbyfarmcontactid=@importedbyfarmcontactid,"
                    + "variablerateprescriptionid=@variablerateprescriptionid,"
                    + "no3_0_6=@no3_0_6,"
                    + "no3_6_24=@no3_6_24,"
                    + "total_n=@total_n,"
                    + "vast=@vast,"
                    + "slan=@slan,"
                    + "excesslime=@excesslime,"
                    + "ph_subsoil=@ph_subsoil,"
                    + "solvita=@solvita,"
                    + "h2o_nitrate=@h2o_nitrate,"
                    + "h2o_ammoniacal=@h2o_ammoniacal,"
                    + "cn_ratio=@cn_ratio,"
                    + "organic_n_weon=@organic_n_weon,"
                    + "inorganic_n=@inorganic_n,"
                    + "macweon=@macweon,"
                    + "weoc=@weoc,"
                    + "total_est_n_release=@total_est_n_release,"
                    + "total_p_h3a=@total_p_h3a,"
                    + "inorganic_p_h3a=@inorganic_p_h3a,"
                    + "organic_p_h3a=@organic_p_h3a,"
                    + "available_p2o5=@available_p2o5,"
                    + "k_h3a=@k_h3a,"
                    + "ca_h3a=@ca_h3a,"
                    + "ca_sat=@ca_sat,"
                    + "fe_h3a=@fe_h3a,"
                    + "al_h3a=@al_h3a,"
                    + "fe_and_al_factor=@fe_and_al_factor,"
                    + "cropstage=@cropstage,"
                    + "zoneid=@zoneid,"
                    + "layerid=@layerid,"
                    + "sampleid=@sampleid,"
                    + "testpackage=@testpackage,"
                    + "soiltestimportid=@soiltestimportid,"
                    + "result_json=@result_json,"
                    + "deleted=@deleted "
                    + " WHERE soiltestid=@soiltestid;";

                lock (typeof(DatabaseLocker))
                {
                    using (SQLiteConnection sqlite_conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        sqlite_conn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(statement, sqlite_conn))
                        {
                            cmd.Parameters.AddWithValue("@soiltestsamplenameraw", SoilTestSampleNameRaw);
                            cmd.Parameters.AddWithValue("@reportnumber", ReportNumber);
                            // Both dates are stored as tick counts, the integer form that
                            // LoadFromDataRow casts back with (long).
                            cmd.Parameters.AddWithValue("@reportdate", _ReportDate.Ticks);
                            cmd.Parameters.AddWithValue("@importpath", ImportPath);
                            cmd.Parameters.AddWithValue("@importtype", ImportType);
                            cmd.Parameters.AddWithValue("@importfilename", ImportFileName);
                            cmd.Parameters.AddWithValue("@importdate", _ImportDate.Ticks);
                            cmd.Parameters.AddWithValue("@importdescription", ImportDescription);
                            cmd.Parameters.AddWithValue("@usefornyear", UseForNYear);

                            cmd.Parameters.AddWithValue("@ompercent", OMPercent);
                            cmd.Parameters.AddWithValue("@p", P);
                            cmd.Parameters.AddWithValue("@ph", pH);
                            cmd.Parameters.AddWithValue("@no3", NO3);
                            cmd.Parameters.AddWithValue("@k", K);
                            cmd.Parameters.AddWithValue("@cu", Cu);
                            cmd.Parameters.AddWithValue("@b", B);
                            cmd.Parameters.AddWithValue("@mn", Mn);
                            cmd.Parameters.AddWithValue("@zn", Zn);
                            cmd.Parameters.AddWithValue("@s", S);
                            cmd.Parameters.AddWithValue("@cl", Cl);
                            cmd.Parameters.AddWithValue("@salinity", Salinity);
                            cmd.Parameters.AddWithValue("@texture", Texture);

                            cmd.Parameters.AddWithValue("@brayp1_ppm", BrayP1_ppm);

                            cmd.Parameters.AddWithValue("@magnesium_ppm", Magnesium_ppm);
                            cmd.Parameters.AddWithValue("@calcium_ppm", Calcium_ppm);
                            cmd.Parameters.AddWithValue("@iron_ppm", Iron_ppm);
                            cmd.Parameters.AddWithValue("@aluminum_ppm", Aluminum_ppm);
                            cmd.Parameters.AddWithValue("@na_ppm", Na_ppm);
                            cmd.Parameters.AddWithValue("@p_saturationpercent", P_SaturationPercent);

                            cmd.Parameters.AddWithValue("@mg_percent", Mg_Percent);
                            cmd.Parameters.AddWithValue("@ca_percent", Ca_Percent);
                            cmd.Parameters.AddWithValue("@h_percent", H_Percent);
                            cmd.Parameters.AddWithValue("@na_percent", Na_Percent);
                            cmd.Parameters.AddWithValue("@k_percent", K_Percent);

                            cmd.Parameters.AddWithValue("@sampledepth", SampleDepth);
                            cmd.Parameters.AddWithValue("@labnumber", LabNumber);

                            // Bound from the backing field because the obsolete property cannot be
                            // referenced without a compile error.
                            cmd.Parameters.AddWithValue("@no3_0_12ppm", _NO3_0_12ppm);

                            cmd.Parameters.AddWithValue("@ph_buffer", pH_Buffer);
                            cmd.Parameters.AddWithValue("@kpermg", KperMg);
                            cmd.Parameters.AddWithValue("@cec", CEC);
                            cmd.Parameters.AddWithValue("@no3subsoil", NO3SubSoil);
                            cmd.Parameters.AddWithValue("@salinitysubsoil", SalinitySubSoil);
                            cmd.Parameters.AddWithValue("@bicarb", Bicarb);
                            cmd.Parameters.AddWithValue("@p_olsen", P_Olsen);
                            cmd.Parameters.AddWithValue("@p_mk", P_MK);
                            cmd.Parameters.AddWithValue("@s_subsoil_ppm", S_SubSoil_ppm);

                            cmd.Parameters.AddWithValue("@fieldid", FieldID);
                            cmd.Parameters.AddWithValue("@percentoffield", PercentOfField);

                            cmd.Parameters.AddWithValue("@soiltestfieldareaid", SoilTestFieldAreaID);
                            // The backing field is bound, which is the same value the property
                            // getter would return.
                            cmd.Parameters.AddWithValue("@soiltestsamplenameid", _SoilTestSampleNameID);
                            cmd.Parameters.AddWithValue("@gpslocationid", GPSLocationID);
                            cmd.Parameters.AddWithValue("@importedbyfarmcontactid",
                                ImportedByFarmContactID);

                            cmd.Parameters.AddWithValue("@variablerateprescriptionid", VariableRatePrescriptionID);

                            cmd.Parameters.AddWithValue("@no3_0_6", NO3_0_6);
                            cmd.Parameters.AddWithValue("@no3_6_24", NO3_6_24);
                            cmd.Parameters.AddWithValue("@total_n", Total_N);
                            cmd.Parameters.AddWithValue("@vast", VAST);
                            cmd.Parameters.AddWithValue("@slan", SLAN);
                            cmd.Parameters.AddWithValue("@excesslime", ExcessLime);
                            cmd.Parameters.AddWithValue("@ph_subsoil", PH_SubSoil);
                            cmd.Parameters.AddWithValue("@solvita", Solvita);
                            cmd.Parameters.AddWithValue("@h2o_nitrate", H2O_Nitrate);
                            cmd.Parameters.AddWithValue("@h2o_ammoniacal", H2O_Ammoniacal);
                            cmd.Parameters.AddWithValue("@cn_ratio", CN_Ratio);
                            cmd.Parameters.AddWithValue("@organic_n_weon", Organic_N_WEON);
                            cmd.Parameters.AddWithValue("@inorganic_n", Inorganic_N);
                            cmd.Parameters.AddWithValue("@macweon", MacWEON);
                            cmd.Parameters.AddWithValue("@weoc", WEOC);
                            cmd.Parameters.AddWithValue("@total_est_n_release",
                                Total_Est_N_Release);
                            cmd.Parameters.AddWithValue("@total_p_h3a", Total_P_H3A);
                            cmd.Parameters.AddWithValue("@inorganic_p_h3a", Inorganic_P_H3A);
                            cmd.Parameters.AddWithValue("@organic_p_h3a", Organic_P_H3A);
                            cmd.Parameters.AddWithValue("@available_p2o5", Available_P2O5);
                            cmd.Parameters.AddWithValue("@k_h3a", K_H3A);
                            cmd.Parameters.AddWithValue("@ca_h3a", Ca_H3A);
                            cmd.Parameters.AddWithValue("@ca_sat", Ca_Sat);
                            cmd.Parameters.AddWithValue("@fe_h3a", Fe_H3A);
                            cmd.Parameters.AddWithValue("@al_h3a", Al_H3A);
                            cmd.Parameters.AddWithValue("@fe_and_al_factor", Fe_and_Al_Factor);
                            cmd.Parameters.AddWithValue("@cropstage", CropStage);
                            cmd.Parameters.AddWithValue("@zoneid", ZoneID);
                            cmd.Parameters.AddWithValue("@layerid", LayerID);
                            cmd.Parameters.AddWithValue("@sampleid", SampleID);
                            cmd.Parameters.AddWithValue("@testpackage", TestPackage);
                            cmd.Parameters.AddWithValue("@soiltestimportid",
                                SoilTestImportID);

                            // Reading Result_JSON here serialises the current result, so every
                            // value held in result is saved as one JSON text.
                            cmd.Parameters.AddWithValue("@result_json", Result_JSON);

                            // Deleted is written as 1 or 0, matching the integer test in
                            // LoadFromDataRow and the literal 1 used by Delete.
                            long del = Deleted ? 1 : 0;
                            cmd.Parameters.AddWithValue("@deleted", del);

                            // Binds the WHERE parameter. If no row matches, the statement changes
                            // nothing but the method still returns true.
                            cmd.Parameters.AddWithValue("@soiltestid", SoilTestID);

                            cmd.ExecuteNonQuery();
                        }
                        sqlite_conn.Close();
                    }
                }

                // Set only after ExecuteNonQuery returns without throwing. A failure leaves the
                // flag unchanged.
                ExistsInDatabase = true;
                ret = true;
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(ex.ToString());
                ret = false;
            }

            return ret;
        }
        /// <summary>
        /// Adds a new row holding every stored column, including soiltestid and deleted, under the
        /// current SoilTestID. SaveObject has already given the object an ID and confirmed that no
        /// row uses it. Parameters are bound by name, so their order below does not have to match
        /// the column list.
        /// </summary>
        private bool InsertNew(bool AddRevision)
        {
            bool ret = false;

            try
            {
                if (AddRevision)
                {
                    NewRevision();
                }

                // The column list and the VALUES list must stay in the same order, because SQLite
                // matches them by position, while the parameters inside VALUES are bound by name.
                string statement = "INSERT INTO soiltests (soiltestid,deleted,soiltestfieldareaid,soiltestsamplenameid,soiltestsamplenameraw,fieldid,reportnumber,reportdate,percentoffield,importpath,importtype,importfilename,importdate,importdescription,usefornyear,ompercent,p,ph,no3,k,cu,b,mn,zn,s,cl,salinity,texture,brayp1_ppm,magnesium_ppm,calcium_ppm,iron_ppm,aluminum_ppm,na_ppm,p_saturationpercent,mg_percent,ca_percent,h_percent,na_percent,k_percent,sampledepth,labnumber,no3_0_12ppm,ph_buffer,kpermg,cec,no3subsoil,salinitysubsoil,bicarb,p_olsen,p_mk,s_subsoil_ppm,gpslocationid,importedbyfarmcontactid,variablerateprescriptionid,no3_0_6,no3_6_24,total_n,vast,slan,excesslime,ph_subsoil,solvita,h2o_nitrate,h2o_ammoniacal,cn_ratio,organic_n_weon,inorganic_n,macweon,weoc,total_est_n_release,total_p_h3a,inorganic_p_h3a,organic_p_h3a,available_p2o5,k_h3a,ca_h3a,ca_sat,fe_h3a,al_h3a,fe_and_al_factor,cropstage,zoneid,layerid,sampleid,testpackage,soiltestimportid,result_json) "
                    + "VALUES (@soiltestid,@deleted,@soiltestfieldareaid,@soiltestsamplenameid,@soiltestsamplenameraw,@fieldid,@reportnumber,@reportdate,@percentoffield,@importpath,@importtype,@importfilename,@importdate,@importdescription,@usefornyear,@ompercent,@p,@ph,@no3,@k,@cu,@b,@mn,@zn,@s,@cl,@salinity,@texture,@brayp1_ppm,@magnesium_ppm,@calcium_ppm,@iron_ppm,@aluminum_ppm,@na_ppm,@p_saturationpercent,@mg_percent,@ca_percent,@h_percent,@na_percent,@k_percent,@sampledepth,@labnumber,@no3_0_12ppm,@ph_buffer,@kpermg,@cec,@no3subsoil,@salinitysubsoil,@bicarb,@p_olsen,@p_mk,@s_subsoil_ppm,@gpslocationid,@importedbyfarmcontactid,@variablerateprescriptionid,@no3_0_6,@no3_6_24,@total_n,@vast,@slan,@excesslime,@ph_subsoil,@solvita,@h2o_nitrate,@h2o_ammoniacal,@cn_ratio,@organic_n_weon,@inorganic_n,@macweon,@weoc,@total_est_n_release,@total_p_h3a,@inorganic_p_h3a,@organic_p_h3a,@available_p2o5,@k_h3a,@ca_h3a,@ca_sat,@fe_h3a,@al_h3a,@fe_and_al_factor,@cropstage,@zoneid,@layerid,@sampleid,@testpackage,@soiltestimportid,@result_json);";

                lock (typeof(DatabaseLocker))
                {
                    using (SQLiteConnection sqlite_conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        sqlite_conn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(statement, sqlite_conn))
                        {
                            cmd.Parameters.AddWithValue("@soiltestsamplenameraw", SoilTestSampleNameRaw);
                            cmd.Parameters.AddWithValue("@reportnumber", ReportNumber);
                            cmd.Parameters.AddWithValue("@reportdate", _ReportDate.Ticks);
                            cmd.Parameters.AddWithValue("@importpath", ImportPath);
                            cmd.Parameters.AddWithValue("@importtype", ImportType);
                            cmd.Parameters.AddWithValue("@importfilename", ImportFileName);
                            cmd.Parameters.AddWithValue("@importdate", _ImportDate.Ticks);
                            cmd.Parameters.AddWithValue("@importdescription", ImportDescription);
                            cmd.Parameters.AddWithValue("@usefornyear", UseForNYear);

                            cmd.Parameters.AddWithValue("@ompercent", OMPercent);
                            cmd.Parameters.AddWithValue("@p", P);
                            cmd.Parameters.AddWithValue("@ph", pH);
                            cmd.Parameters.AddWithValue("@no3", NO3);
                            cmd.Parameters.AddWithValue("@k", K);
                            cmd.Parameters.AddWithValue("@cu", Cu);
                            cmd.Parameters.AddWithValue("@b", B);
                            cmd.Parameters.AddWithValue("@mn", Mn);
                            cmd.Parameters.AddWithValue("@zn", Zn);
                            cmd.Parameters.AddWithValue("@s", S);
                            cmd.Parameters.AddWithValue("@cl", Cl);
                            cmd.Parameters.AddWithValue("@salinity", Salinity);
                            cmd.Parameters.AddWithValue("@texture", Texture);

                            cmd.Parameters.AddWithValue("@brayp1_ppm", BrayP1_ppm);

                            cmd.Parameters.AddWithValue("@magnesium_ppm", Magnesium_ppm);
                            cmd.Parameters.AddWithValue("@calcium_ppm", Calcium_ppm);
                            cmd.Parameters.AddWithValue("@iron_ppm", Iron_ppm);
                            cmd.Parameters.AddWithValue("@aluminum_ppm", Aluminum_ppm);
                            cmd.Parameters.AddWithValue("@na_ppm", Na_ppm);
                            cmd.Parameters.AddWithValue("@p_saturationpercent", P_SaturationPercent);

                            cmd.Parameters.AddWithValue("@mg_percent", Mg_Percent);
                            cmd.Parameters.AddWithValue("@ca_percent", Ca_Percent);
                            cmd.Parameters.AddWithValue("@h_percent", H_Percent);
                            cmd.Parameters.AddWithValue("@na_percent", Na_Percent);
                            cmd.Parameters.AddWithValue("@k_percent", K_Percent);

                            cmd.Parameters.AddWithValue("@sampledepth", SampleDepth);
                            cmd.Parameters.AddWithValue("@labnumber", LabNumber);

                            cmd.Parameters.AddWithValue("@no3_0_12ppm", _NO3_0_12ppm);

                            cmd.Parameters.AddWithValue("@ph_buffer", pH_Buffer);
                            cmd.Parameters.AddWithValue("@kpermg", KperMg);
                            cmd.Parameters.AddWithValue("@cec", CEC);
                            cmd.Parameters.AddWithValue("@no3subsoil", NO3SubSoil);
                            cmd.Parameters.AddWithValue("@salinitysubsoil", SalinitySubSoil);
                            cmd.Parameters.AddWithValue("@bicarb", Bicarb);
                            cmd.Parameters.AddWithValue("@p_olsen", P_Olsen);
                            cmd.Parameters.AddWithValue("@p_mk", P_MK);
                            cmd.Parameters.AddWithValue("@s_subsoil_ppm", S_SubSoil_ppm);

                            cmd.Parameters.AddWithValue("@fieldid", FieldID);
                            cmd.Parameters.AddWithValue("@percentoffield", PercentOfField);

                            cmd.Parameters.AddWithValue("@soiltestfieldareaid", SoilTestFieldAreaID);
                            cmd.Parameters.AddWithValue("@soiltestsamplenameid", _SoilTestSampleNameID);
                            cmd.Parameters.AddWithValue("@gpslocationid", GPSLocationID);
                            cmd.Parameters.AddWithValue("@importedbyfarmcontactid", ImportedByFarmContactID);

                            cmd.Parameters.AddWithValue("@variablerateprescriptionid", VariableRatePrescriptionID);

                            cmd.Parameters.AddWithValue("@no3_0_6", NO3_0_6);
                            cmd.Parameters.AddWithValue("@no3_6_24", NO3_6_24);
                            cmd.Parameters.AddWithValue("@total_n", Total_N);
                            cmd.Parameters.AddWithValue("@vast", VAST);
                            cmd.Parameters.AddWithValue("@slan", SLAN);
                            cmd.Parameters.AddWithValue("@excesslime", ExcessLime);
                            cmd.Parameters.AddWithValue("@ph_subsoil", PH_SubSoil);
                            cmd.Parameters.AddWithValue("@solvita", Solvita);
                            cmd.Parameters.AddWithValue("@h2o_nitrate", H2O_Nitrate);
                            cmd.Parameters.AddWithValue("@h2o_ammoniacal", H2O_Ammoniacal);
                            cmd.Parameters.AddWithValue("@cn_ratio", CN_Ratio);
                            cmd.Parameters.AddWithValue("@organic_n_weon", Organic_N_WEON);
                            cmd.Parameters.AddWithValue("@inorganic_n", Inorganic_N);
                            cmd.Parameters.AddWithValue("@macweon", MacWEON);
                            cmd.Parameters.AddWithValue("@weoc", WEOC);
                            cmd.Parameters.AddWithValue("@total_est_n_release", Total_Est_N_Release);
                            cmd.Parameters.AddWithValue("@total_p_h3a", Total_P_H3A);
                            cmd.Parameters.AddWithValue("@inorganic_p_h3a", Inorganic_P_H3A);
                            cmd.Parameters.AddWithValue("@organic_p_h3a", Organic_P_H3A);
                            cmd.Parameters.AddWithValue("@available_p2o5", Available_P2O5);
                            cmd.Parameters.AddWithValue("@k_h3a", K_H3A);
                            cmd.Parameters.AddWithValue("@ca_h3a", Ca_H3A);
                            cmd.Parameters.AddWithValue("@ca_sat", Ca_Sat);
                            cmd.Parameters.AddWithValue("@fe_h3a", Fe_H3A);
                            cmd.Parameters.AddWithValue("@al_h3a", Al_H3A);
                            cmd.Parameters.AddWithValue("@fe_and_al_factor", Fe_and_Al_Factor);
                            cmd.Parameters.AddWithValue("@cropstage", CropStage);
                            cmd.Parameters.AddWithValue("@zoneid", ZoneID);
                            cmd.Parameters.AddWithValue("@layerid", LayerID);
                            cmd.Parameters.AddWithValue("@sampleid", SampleID);
                            cmd.Parameters.AddWithValue("@testpackage", TestPackage);
                            cmd.Parameters.AddWithValue("@soiltestimportid", SoilTestImportID);

                            cmd.Parameters.AddWithValue("@result_json", Result_JSON);

                            long del = Deleted ? 1 : 0;
                            cmd.Parameters.AddWithValue("@deleted", del);

                            // Binds the primary key. An insert with an ID that already exists
                            // throws if the table enforces uniqueness, and the method then returns
                            // false after logging.
                            cmd.Parameters.AddWithValue("@soiltestid", SoilTestID);

                            cmd.ExecuteNonQuery();
                            // Success and ExistsInDatabase are set together, straight after the
                            // statement runs and inside the connection scope.
                            ret = true;
                            ExistsInDatabase = true;
                        }
                        sqlite_conn.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(ex.ToString());
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Soft-deletes with a deleted-row revision.
        /// </summary>
        public bool Delete()
        {
            return Delete(true);
        }
        /// <summary>
        /// Only flags the row with deleted=1; no DELETE is issued, so the row stays in the table.
        /// After success, the object is cleared, including its SoilTestID, and marked Deleted, so a
        /// later Save would insert a fresh row under a new ID instead of touching the flagged one.
        /// </summary>
        public bool Delete(bool AddRevision)
        {
            bool ret = false;

            try
            {
                if (AddRevision)
                {
                    // The deleted-row revision is recorded before the flag is written.
                    NewDeletedRevision();
                }

                lock (typeof(DatabaseLocker))
                {
                    // Updates only the deleted column. Every other stored value in the row is left
                    // as it was.
                    string statement = "UPDATE soiltests SET deleted=1 WHERE soiltestid=@soiltestid";

                    using (SQLiteConnection sqlite_conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        sqlite_conn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(statement, sqlite_conn))
                        {
                            cmd.Parameters.AddWithValue("@soiltestid", SoilTestID);
                            cmd.ExecuteNonQuery();
                        }
                        sqlite_conn.Close();
                    }
                }

                // Clear resets Deleted to false, which is why Deleted is set back to true right
                // after it.
                Clear();
                Deleted = true;
                ret = true;
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(ex.ToString());
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Orders tests by ReportDate, so sorting a list of SoilTest puts the earliest report
        /// first. Tests with the same report date compare as equal, whatever their other fields.
        /// </summary>
        public int CompareTo(SoilTest other)
        {
            // Compares DateTime values directly, so the result depends only on ticks. A UTC and a
            // local value with the same clock time compare as equal.
            return ReportDate.CompareTo(other.ReportDate);
        }

        /// <summary>
        /// Appends one string per exported value to the given list, in exactly the order of
        /// AddHeadingsToList, so index i of the values lines up with heading i. Any value added
        /// here needs its heading at the same position there. Values from result are included
        /// alongside column-backed ones.
        /// </summary>
        public void AddValuesToList(List<string> list)
        {
            list.Add(SoilTestSampleNameRaw);
            list.Add(ReportNumber);
            // Only the date part is exported, formatted with the current culture's long date
            // pattern; the time of day is dropped.
            list.Add(_ReportDate.ToLongDateString());
            // Formatted with the current culture, so the decimal separator in 12.5 depends on the
            // machine running the export.
            list.Add(PercentOfField.ToString());
            list.Add(ImportPath);
            list.Add(ImportType);
            list.Add(ImportFileName);
            list.Add(_ImportDate.ToLongDateString());
            list.Add(ImportDescription);
            list.Add(UseForNYear);
            list.Add(OMPercent);
            list.Add(P);
            list.Add(pH);
            list.Add(NO3);
            list.Add(K);
            list.Add(Cu);
            list.Add(B);
            list.Add(Mn);
            list.Add(Zn);
            list.Add(S);
            list.Add(Cl);
            list.Add(Salinity);
            list.Add(Texture);
            // The obsolete integer is exported through its backing field, for example 7 becomes
            // "7" and a cleared test gives "0".
            list.Add(_NO3_0_12ppm.ToString());
            list.Add(BrayP1_ppm);
            list.Add(Magnesium_ppm);
            list.Add(Calcium_ppm);
            list.Add(Iron_ppm);
            list.Add(Aluminum_ppm);
            list.Add(Na_ppm);
            // Placed right after Na_ppm; its heading is likewise right after Na_ppm in
            // AddHeadingsToList.
            list.Add(Mo_ppm);
            list.Add(P_SaturationPercent);
            list.Add(Mg_Percent);
            list.Add(Ca_Percent);
            list.Add(H_Percent);
            list.Add(Na_Percent);
            list.Add(K_Percent);
            list.Add(SampleDepth);
            list.Add(LabNumber);
            list.Add(pH_Buffer);
            list.Add(KperMg);
            list.Add(CEC);
            list.Add(NO3SubSoil);
            list.Add(SalinitySubSoil);
            list.Add(Bicarb);
            list.Add(P_Olsen);
            list.Add(P_MK);
            list.Add(S_SubSoil_ppm);
            list.Add(NO3_0_6);
            list.Add(NO3_6_24);
            list.Add(Total_N);
            list.Add(VAST);
            list.Add(SLAN);
            list.Add(ExcessLime);
            list.Add(PH_SubSoil);
            list.Add(Solvita);
            list.Add(H2O_Nitrate);
            list.Add(H2O_Ammoniacal);
            list.Add(CN_Ratio);
            list.Add(Organic_N_WEON);
            list.Add(Inorganic_N);
            list.Add(MacWEON);
            list.Add(WEOC);
            list.Add(Total_Est_N_Release);
            list.Add(Total_P_H3A);
            list.Add(Inorganic_P_H3A);
            list.Add(Organic_P_H3A);
            list.Add(Available_P2O5);
            list.Add(K_H3A);
            list.Add(Ca_H3A);
            list.Add(Ca_Sat);
            list.Add(Fe_H3A);
            list.Add(Al_H3A);
            list.Add(Fe_and_Al_Factor);
            list.Add(CropStage);
            list.Add(ZoneID);
            list.Add(LayerID);
            list.Add(SampleID);
            list.Add(TestPackage);
            // From here on, most values are read from result, in the same order as the matching
            // headings from Clay_Percent onward.
            list.Add(Clay_Percent);
            list.Add(Exch_Acid_KCl);
            list.Add(Acid_Sat);
            list.Add(Ca_Colon_Mg);
            list.Add(Ca_Plus_Mg_Over_K);
            list.Add(Mg_Colon_K);
            list.Add(S_Value);
            list.Add(Na_Colon_K);
            list.Add(Density);
            list.Add(S_ppm);
            list.Add(Cl_ppm);
            list.Add(S_SubSoil_lb);
            list.Add(Sand_Percent);
            list.Add(Silt_Percent);
            list.Add(Gravel_Percent);
            list.Add(P_Percent_Rate);
            list.Add(Al_Percent);
            list.Add(Al_Percent_Rate);
            list.Add(Gfi);
            list.Add(P_Kelowna);
            list.Add(P_Mehlich_3);
            list.Add(P_Mehlich_2);
            list.Add(Co);
            list.Add(Cr);
            list.Add(Ni);
            list.Add(Pb);
            list.Add(WETK);
            list.Add(BrayP2_ppm);
            list.Add(Silicon_Supplementary);
            list.Add(Clay_MIR);
            list.Add(OM_MIR);
            list.Add(N_Category);
            list.Add(N_Volatilization);
            list.Add(Reserve_K);
            list.Add(Yield_Target);
            list.Add(Crop);
            list.Add(Recommended_N);
            list.Add(Recommended_P);
            list.Add(Recommended_K);
            list.Add(Recommended_Lime);
            list.Add(Recommended_Lime_Type);
            list.Add(Recommended_Zn);
            list.Add(Recommended_S);
            list.Add(Sampling_Date);
            list.Add(PH_CaCl2);
            list.Add(Organic_Carbon);
            list.Add(WalkleyBlackOrganicMatter_Percent);
            list.Add(Texture2);
            list.Add(NH4);
            list.Add(P_Colwell);
            list.Add(PBI_PCol);
            list.Add(Ca_cmol);
            list.Add(Mg_cmol);
            list.Add(K_cmol);
            list.Add(Na_cmol);
            list.Add(GTRI);
            list.Add(ECR);
            list.Add(Exchangeable_Acidity);
            list.Add(Exchangeable_Al);
            list.Add(Exchangeable_H);
            list.Add(ECE);
            list.Add(TDS);
            list.Add(Mn_Index);
            list.Add(Zn_Index);
            list.Add(TKN);
            list.Add(SAR);
            list.Add(Mg_Sat);
            list.Add(Na_Sat);
            list.Add(Excess_Lime_Rating);
            list.Add(PH_Woodruff_Buffer);
            list.Add(EC_Sat_Paste);
            list.Add(KCL_Nitrate);
            list.Add(KCL_Ammoniacal);
            list.Add(Mg_H3A);
            list.Add(P_M3);
            list.Add(S_M3);
            list.Add(Al_M3);
            list.Add(B_M3);
            list.Add(Ca_M3);
            list.Add(Ca_MEQ);
            list.Add(Cl_SubSoil);
            list.Add(Cu_M3);
            list.Add(ExcessLime_SubSoil);
            list.Add(Fe_M3);
            list.Add(Field_Capacity);
            list.Add(H_MEQ);
            list.Add(H2O_Ammoniacal_SubSoil);
            list.Add(H2O_Ammoniacal_d3);
            list.Add(IcP_P_M3);
            list.Add(K_M3);
            list.Add(K_MEQ);
            list.Add(Mg_M3);
            list.Add(Mg_MEQ);
            list.Add(Mn_M3);
            list.Add(N_Mineralizable);
            list.Add(Na_H3A);
            list.Add(Na_M3);
            list.Add(Na_MEQ);
            list.Add(NO3_0_24in);
            list.Add(NO3_24in_below);
            list.Add(NO3_d3);
            list.Add(NO3_d4);
            list.Add(S_H3A);
            list.Add(Zn_M3);
            list.Add(PH_Buffer_Sikora_2);
            list.Add(pH_KCL);
            list.Add(T_Value);
            list.Add(SoilMoisture_Percent);
            list.Add(Total_P_ppm);
            list.Add(Total_Zn_ppm);
            list.Add(Total_C_Percent);
            list.Add(PermanentWiltingPoint_Percent);
            list.Add(Total_N_Percent);
            list.Add(H3A_Nitrate_ppm);
            list.Add(POX_C_ppm);
            list.Add(Al_Sat_Percent);
            list.Add(Al_cmol);
            list.Add(S_KCL_ppm);
            list.Add(S_MCP_ppm);
            list.Add(Carbonate_Percent);
            list.Add(P_Environmental_Risk_Index);
            list.Add(Grass_Tetany_Risk_Index);
            list.Add(SoilColour);
            list.Add(K_Colwell);
            list.Add(Ca_MEQ_SatPaste);
            list.Add(K_MEQ_SatPaste);
            list.Add(Mg_MEQ_SatPaste);
            list.Add(Na_MEQ_SatPaste);
            list.Add(Total_Iron);
            list.Add(Total_Aluminum);
            list.Add(Total_Sodium);
            list.Add(Calcium_pH_Corrected_ppm);
            list.Add(CEC_pH_Corrected);
            list.Add(BaseSaturation);
            list.Add(BaseSaturation_pH_Corrected);
            // The last entry pairs with the final heading, pH_1To5Water.
            list.Add(pH_1To5Water);
        }
        /// <summary>
        /// Static because headings do not depend on any instance; it is called once to produce a
        /// header row for rows built with AddValuesToList. The two methods must be edited together,
        /// since headings and values are matched only by position.
        /// </summary>
        public static void AddHeadingsToList(List<string> list)
        {
            // Heading for SoilTestSampleNameRaw, the first value in AddValuesToList.
            list.Add("SoilTestSampleName");
            list.Add("ReportNumber");
            list.Add("ReportDate");
            list.Add("PercentOfField");
            list.Add("ImportPath");
            list.Add("ImportType");
            list.Add("ImportFileName");
            list.Add("ImportDate");
            list.Add("ImportDescription");
            list.Add("UseForNYear");
            list.Add("OMPercent");
            list.Add("P");
            list.Add("pH");
            list.Add("NO3");
            list.Add("K");
            list.Add("Cu");
            list.Add("B");
            list.Add("Mn");
            list.Add("Zn");
            list.Add("S");
            list.Add("Cl");
            list.Add("Salinity");
            list.Add("Texture");
            list.Add("NO3_0_12ppm");
            list.Add("BrayP1_ppm");
            list.Add("Magnesium_ppm");
            list.Add("Calcium_ppm");
            list.Add("Iron_ppm");
            list.Add("Aluminum_ppm");
            list.Add("Na_ppm");
            list.Add("Mo_ppm");
            list.Add("P_SaturationPercent");
            list.Add("Mg_Percent");
            list.Add("Ca_Percent");
            list.Add("H_Percent");
            list.Add("Na_Percent");
            list.Add("K_Percent");
            list.Add("SampleDepth");
            list.Add("LabNumber");
            list.Add("pH_Buffer");
            list.Add("KperMg");
            list.Add("CEC");
            list.Add("NO3_SubSoil");
            list.Add("Salinity_SubSoil");
            list.Add("Bicarb");
            list.Add("P_Olsen");
            list.Add("P_MK");
            list.Add("S_SubSoil_ppm");

            // Headings in this block are lower-case column names, while the earlier ones use
            // property-style casing. Only the position matters for pairing with values.
            list.Add("no3_0_6");
            list.Add("no3_6_24");
            list.Add("total_n");
            list.Add("vast");
            list.Add("slan");
            list.Add("excesslime");
            list.Add("ph_subsoil");
            list.Add("solvita");
            list.Add("h2o_nitrate");
            list.Add("h2o_ammoniacal");
            list.Add("cn_ratio");
            list.Add("organic_n_weon");
            list.Add("inorganic_n");
            list.Add("macweon");
            list.Add("weoc");
            list.Add("total_est_n_release");
            list.Add("total_p_h3a");
            list.Add("inorganic_p_h3a");
            list.Add("organic_p_h3a");
            list.Add("available_p2o5");
            list.Add("k_h3a");
            list.Add("ca_h3a");
            list.Add("ca_sat");
            list.Add("fe_h3a");
            list.Add("al_h3a");
            list.Add("fe_and_al_factor");
            list.Add("cropStage");
            list.Add("zoneID");
            list.Add("layerID");
            list.Add("sampleID");
            list.Add("testPackage");

            // Begins the headings for values held in result, matching the order used from
            // Clay_Percent onward in AddValuesToList.
            list.Add("Clay_Percent");
            list.Add("Exch_Acid_KCl");
            list.Add("Acid_Sat");
            list.Add("Ca_Minus_Mg");
            list.Add("Ca_Plus_Mg_Over_K");
            list.Add("Mg_Colon_K");
            list.Add("S_Value");
            list.Add("Na_Colon_K");
            list.Add("Density");
            list.Add("S_ppm");
            list.Add("Cl_ppm");
            list.Add("S_SubSoil_lb");
            list.Add("Sand_Percent");
            list.Add("Silt_Percent");
            list.Add("Gravel_Percent");
            list.Add("P_Percent_Rate");
            list.Add("Al_Percent");
            list.Add("Al_Percent_Rate");
            list.Add("Gfi");
            list.Add("P_Kelowna");
            list.Add("P_Mehlich_3");
            list.Add("P_Mehlich_2");
            list.Add("Co");
            list.Add("Cr");
            list.Add("Ni");
            list.Add("Pb");
            list.Add("WETK");
            list.Add("BrayP2_ppm");
            list.Add("Silicon_Supplementary");
            list.Add("Clay_MIR");
            list.Add("OM_MIR");
            list.Add("N_Category");
            list.Add("N_Volatilization");
            list.Add("Reserve_K");
            list.Add("Yield_Target");
            list.Add("Crop");
            list.Add("Recommended_N");
            list.Add("Recommended_P");
            list.Add("Recommended_K");
            list.Add("Recommended_Lime");
            list.Add("Recommended_Lime_Type");
            list.Add("Recommended_Zn");
            list.Add("Recommended_S");
            list.Add("Sampling_Date");
            list.Add("PH_CaCl2");
            list.Add("Organic_Carbon");
            list.Add("WalkleyBlackOrganicMatter_Percent");
            list.Add("Texture2");
            list.Add("NH4");
            list.Add("P_Colwell");
            list.Add("PBI_PCol");
            list.Add("Ca_cmol");
            list.Add("Mg_cmol");
            list.Add("K_cmol");
            list.Add("Na_cmol");
            list.Add("GTRI");
            list.Add("ECR");
            list.Add("Exchangeable_Acidity");
            list.Add("Exchangeable_Al");
            list.Add("Exchangeable_H");
            list.Add("ECE");
            list.Add("TDS");
            list.Add("Mn_Index");
            list.Add("Zn_Index");
            list.Add("TKN");
            list.Add("SAR");
            list.Add("Mg_Sat");
            list.Add("Na_Sat");
            list.Add("Excess_Lime_Rating");
            list.Add("PH_Woodruff_Buffer");
            list.Add("EC_Sat_Paste");
            list.Add("KCL_Nitrate");
            list.Add("KCL_Ammoniacal");
            list.Add("Mg_H3A");
            list.Add("P_M3");
            list.Add("S_M3");
            list.Add("Al_M3");
            list.Add("B_M3");
            list.Add("Ca_M3");
            list.Add("Ca_MEQ");
            list.Add("Cl_SubSoil");
            list.Add("Cu_M3");
            list.Add("ExcessLime_SubSoil");
            list.Add("Fe_M3");
            list.Add("Field_Capacity");
            list.Add("H_MEQ");
            list.Add("H2O_Ammoniacal_SubSoil");
            list.Add("H2O_Ammoniacal_d3");
            list.Add("IcP_P_M3");
            list.Add("K_M3");
            list.Add("K_MEQ");
            list.Add("Mg_M3");
            list.Add("Mg_MEQ");
            list.Add("Mn_M3");
            list.Add("N_Mineralizable");
            list.Add("Na_H3A");
            list.Add("Na_M3");
            list.Add("Na_MEQ");
            list.Add("NO3_0_24in");
            list.Add("NO3_24in_below");
            list.Add("NO3_d3");
            list.Add("NO3_d4");
            list.Add("S_H3A");
            list.Add("Zn_M3");
            list.Add("PH_Buffer_Sikora_2");
            list.Add("pH_KCL");
            list.Add("T_Value");
            list.Add("SoilMoisture_Percent");
            list.Add("Total_P_ppm");
            list.Add("Total_Zn_ppm");
            list.Add("Total_C_Percent");
            list.Add("PermanentWiltingPoint_Percent");
            list.Add("Total_N_Percent");
            list.Add("H3A_Nitrate_ppm");
            list.Add("POX_C_ppm");
            list.Add("Al_Sat_Percent");
            list.Add("Al_cmol");
            list.Add("S_KCL_ppm");
            list.Add("S_MCP_ppm");
            list.Add("Carbonate_Percent");
            list.Add("P_Environmental_Risk_Index");
            list.Add("Grass_Tetany_Risk_Index");
            list.Add("SoilColour");
            list.Add("K_Colwell");
            list.Add("Ca_MEQ_SatPaste");
            list.Add("K_MEQ_SatPaste");
            list.Add("Mg_MEQ_SatPaste");
            list.Add("Na_MEQ_SatPaste");
            list.Add("Total_Iron");
            list.Add("Total_Aluminum");
            list.Add("Total_Sodium");
            list.Add("Calcium_pH_Corrected_ppm");
            list.Add("CEC_pH_Corrected");
            list.Add("BaseSaturation");
            list.Add("BaseSaturation_pH_Corrected");
            // Last heading, paired with the final value appended by AddValuesToList.
            list.Add("pH_1To5Water");
        }
    }
}
