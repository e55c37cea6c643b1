/*
 * Defines versioned record shapes that Newtonsoft.Json converts to and from JSON for
 * synchronisation: tissue-test lab results, company fertilizer limits, company variable-rate crop
 * types and farm fertilizer rate limits. Each class opts into serialization member by member. Each
 * exposes a RowID that reads and writes its own primary-key Guid. Each has a parameterless
 * constructor that assigns starting values, and because that constructor runs before JSON values
 * are applied, members missing from an incoming payload keep those values. A later version of a
 * record repeats the earlier version's members and adds new ones rather than inheriting from it.
 */
using System;
using System.ComponentModel;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    #region Obj_TissueTest_V1

    /// <summary>
    /// With MemberSerialization.OptIn only members marked [JsonProperty] are written or read, so
    /// RowID is left out of the JSON and any new property needs the attribute to travel. Property
    /// names become the JSON keys, so renaming one changes the wire format and stops it matching
    /// payloads that use the old key.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_TissueTest_V1 : ISyncObject
    {
        /// <summary>
        /// Gives each member a starting value so a new or partly deserialized record has no null
        /// strings: strings become "", IDs become Guid.Empty and the two dates become the moment of
        /// construction.
        /// </summary>
        public Obj_TissueTest_V1()
        {
            TissueTestID = Guid.Empty;
            TissueTestFieldAreaID = Guid.Empty;
            TissueTestSampleNameID = Guid.Empty;
            FieldID = Guid.Empty;
            GPSLocationID = Guid.Empty;
            ReportNumber = "";
            // DateTime.UtcNow yields a UTC-kind timestamp taken when the object is built. If a
            // payload omits ReportDate or ImportDate, the record keeps that construction time
            // rather than a fixed default, so two deserializations of the same payload can differ
            // in these fields.
            ReportDate = DateTime.UtcNow;
            ImportPath = "";
            ImportType = "";
            ImportFileName = "";
            ImportDate = DateTime.UtcNow;
            ImportDescription = "";
            SampleID = "";
            LabNumber = "";
            GrowthStage = "";
            // Nutrient readings, interpretations and low/high bounds are all strings defaulting to
            // "". An element with no reading stays empty rather than 0, and a value such as "0.35"
            // passes through as written, since nothing in these types converts it to a number.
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
        }

        /// <summary>
        /// RowID has no [JsonProperty], so it never appears in the JSON itself. It reads and writes
        /// TissueTestID directly, so setting either one changes the other.
        /// </summary>
        public Guid RowID { get => TissueTestID; set => TissueTestID = value; }
        [JsonProperty] public Guid TissueTestID { get; set; }
        [JsonProperty] public Guid TissueTestFieldAreaID { get; set; }
        [JsonProperty] public Guid TissueTestSampleNameID { get; set; }
        [JsonProperty] public Guid FieldID { get; set; }

        [JsonProperty] public Guid GPSLocationID { get; set; }
        [JsonProperty] public string ReportNumber { get; set; }
        [JsonProperty] public DateTime ReportDate { get; set; }
        /// <summary>
        /// The import path, type, file name, date and description are plain values carried with the
        /// record; nothing in this class opens or checks the file they describe.
        /// </summary>
        [JsonProperty] public string ImportPath { get; set; }
        [JsonProperty] public string ImportType { get; set; }
        [JsonProperty] public string ImportFileName { get; set; }
        [JsonProperty] public DateTime ImportDate { get; set; }
        [JsonProperty] public string ImportDescription { get; set; }
        [JsonProperty] public string SampleID { get; set; }
        [JsonProperty] public string LabNumber { get; set; }
        [JsonProperty] public string GrowthStage { get; set; }
        /// <summary>
        /// The percent and ppm members cover thirteen elements in a fixed order: Ca, K, Mg, N, Na,
        /// P, S, Cl, B, Cu, Fe, Mn, Zn. The Interp, _Low and _High groups repeat that order, so
        /// adding an element means adding it to every group and to the constructor.
        /// </summary>
        [JsonProperty] public string Ca_Percent { get; set; }
        [JsonProperty] public string K_Percent { get; set; }
        [JsonProperty] public string Mg_Percent { get; set; }
        [JsonProperty] public string N_Percent { get; set; }
        [JsonProperty] public string Na_Percent { get; set; }
        [JsonProperty] public string P_Percent { get; set; }
        [JsonProperty] public string S_Percent { get; set; }
        [JsonProperty] public string Cl_Percent { get; set; }
        [JsonProperty] public string B_ppm { get; set; }
        [JsonProperty] public string Cu_ppm { get; set; }
        [JsonProperty] public string Fe_ppm { get; set; }
        [JsonProperty] public string Mn_ppm { get; set; }
        [JsonProperty] public string Zn_ppm { get; set; }
        /// <summary>
        /// Interp strings default to "" like the readings, so a report without interpretations
        /// round-trips with empty values rather than nulls.
        /// </summary>
        [JsonProperty] public string Ca_Interp { get; set; }
        [JsonProperty] public string K_Interp { get; set; }
        [JsonProperty] public string Mg_Interp { get; set; }
        [JsonProperty] public string N_Interp { get; set; }
        [JsonProperty] public string Na_Interp { get; set; }
        [JsonProperty] public string P_Interp { get; set; }
        [JsonProperty] public string S_Interp { get; set; }
        [JsonProperty] public string Cl_Interp { get; set; }
        [JsonProperty] public string B_Interp { get; set; }
        [JsonProperty] public string Cu_Interp { get; set; }
        [JsonProperty] public string Fe_Interp { get; set; }
        [JsonProperty] public string Mn_Interp { get; set; }
        [JsonProperty] public string Zn_Interp { get; set; }
        /// <summary>
        /// The _Low and _High bounds are stored beside each reading as separate strings; no
        /// comparison between a reading and its bounds happens in this type.
        /// </summary>
        [JsonProperty] public string Ca_Percent_Low { get; set; }
        [JsonProperty] public string K_Percent_Low { get; set; }
        [JsonProperty] public string Mg_Percent_Low { get; set; }
        [JsonProperty] public string N_Percent_Low { get; set; }
        [JsonProperty] public string Na_Percent_Low { get; set; }
        [JsonProperty] public string P_Percent_Low { get; set; }
        [JsonProperty] public string S_Percent_Low { get; set; }
        [JsonProperty] public string Cl_Percent_Low { get; set; }
        [JsonProperty] public string B_ppm_Low { get; set; }
        [JsonProperty] public string Cu_ppm_Low { get; set; }
        [JsonProperty] public string Fe_ppm_Low { get; set; }
        [JsonProperty] public string Mn_ppm_Low { get; set; }
        [JsonProperty] public string Zn_ppm_Low { get; set; }
        [JsonProperty] public string Ca_Percent_High { get; set; }
        [JsonProperty] public string K_Percent_High { get; set; }
        [JsonProperty] public string Mg_Percent_High { get; set; }
        [JsonProperty] public string N_Percent_High { get; set; }
        [JsonProperty] public string Na_Percent_High { get; set; }
        [JsonProperty] public string P_Percent_High { get; set; }
        [JsonProperty] public string S_Percent_High { get; set; }
        [JsonProperty] public string Cl_Percent_High { get; set; }
        [JsonProperty] public string B_ppm_High { get; set; }
        [JsonProperty] public string Cu_ppm_High { get; set; }
        [JsonProperty] public string Fe_ppm_High { get; set; }
        [JsonProperty] public string Mn_ppm_High { get; set; }
        [JsonProperty] public string Zn_ppm_High { get; set; }
        [JsonProperty] public string Crop { get; set; }
        [JsonProperty] public Guid ImportedByFarmContactID { get; set; }
    }

    #endregion



    #region Obj_TissueTest_V2

    /// <summary>
    /// Holds the members of V1 plus Result_JSON. It does not derive from Obj_TissueTest_V1, so a
    /// change to a shared member has to be made in both classes to keep the two shapes aligned.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_TissueTest_V2 : ISyncObject
    {
        /// <summary>
        /// Uses the same defaults as the V1 constructor, with Result_JSON also set to "".
        /// </summary>
        public Obj_TissueTest_V2()
        {
            TissueTestID = Guid.Empty;
            TissueTestFieldAreaID = Guid.Empty;
            TissueTestSampleNameID = Guid.Empty;
            FieldID = Guid.Empty;
            GPSLocationID = Guid.Empty;
            ReportNumber = "";
            ReportDate = DateTime.UtcNow;
            ImportPath = "";
            ImportType = "";
            ImportFileName = "";
            ImportDate = DateTime.UtcNow;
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
            // The property initializer on Result_JSON runs before this constructor body, and both
            // give "". A V1-shaped payload that lacks this key therefore leaves it at "" after
            // deserialization.
            Result_JSON = "";
            ImportedByFarmContactID = Guid.Empty;
        }

        public Guid RowID { get => TissueTestID; set => TissueTestID = value; }
        [JsonProperty] public Guid TissueTestID { get; set; }
        [JsonProperty] public Guid TissueTestFieldAreaID { get; set; }
        [JsonProperty] public Guid TissueTestSampleNameID { get; set; }
        [JsonProperty] public Guid FieldID { get; set; }
        [JsonProperty] public Guid GPSLocationID { get; set; }
        [JsonProperty] public string ReportNumber { get; set; }
        [JsonProperty] public DateTime ReportDate { get; set; }
        [JsonProperty] public string ImportPath { get; set; }
        [JsonProperty] public string ImportType { get; set; }
        [JsonProperty] public string ImportFileName { get; set; }
        [JsonProperty] public DateTime ImportDate { get; set; }
        [JsonProperty] public string ImportDescription { get; set; }
        [JsonProperty] public string SampleID { get; set; }
        [JsonProperty] public string LabNumber { get; set; }
        [JsonProperty] public string GrowthStage { get; set; }
        [JsonProperty] public string Ca_Percent { get; set; }
        [JsonProperty] public string K_Percent { get; set; }
        [JsonProperty] public string Mg_Percent { get; set; }
        [JsonProperty] public string N_Percent { get; set; }
        [JsonProperty] public string Na_Percent { get; set; }
        [JsonProperty] public string P_Percent { get; set; }
        [JsonProperty] public string S_Percent { get; set; }
        [JsonProperty] public string Cl_Percent { get; set; }
        [JsonProperty] public string B_ppm { get; set; }
        [JsonProperty] public string Cu_ppm { get; set; }
        [JsonProperty] public string Fe_ppm { get; set; }
        [JsonProperty] public string Mn_ppm { get; set; }
        [JsonProperty] public string Zn_ppm { get; set; }
        [JsonProperty] public string Ca_Interp { get; set; }
        [JsonProperty] public string K_Interp { get; set; }
        [JsonProperty] public string Mg_Interp { get; set; }
        [JsonProperty] public string N_Interp { get; set; }
        [JsonProperty] public string Na_Interp { get; set; }
        [JsonProperty] public string P_Interp { get; set; }
        [JsonProperty] public string S_Interp { get; set; }
        [JsonProperty] public string Cl_Interp { get; set; }
        [JsonProperty] public string B_Interp { get; set; }
        [JsonProperty] public string Cu_Interp { get; set; }
        [JsonProperty] public string Fe_Interp { get; set; }
        [JsonProperty] public string Mn_Interp { get; set; }
        [JsonProperty] public string Zn_Interp { get; set; }
        [JsonProperty] public string Ca_Percent_Low { get; set; }
        [JsonProperty] public string K_Percent_Low { get; set; }
        [JsonProperty] public string Mg_Percent_Low { get; set; }
        [JsonProperty] public string N_Percent_Low { get; set; }
        [JsonProperty] public string Na_Percent_Low { get; set; }
        [JsonProperty] public string P_Percent_Low { get; set; }
        [JsonProperty] public string S_Percent_Low { get; set; }
        [JsonProperty] public string Cl_Percent_Low { get; set; }
        [JsonProperty] public string B_ppm_Low { get; set; }
        [JsonProperty] public string Cu_ppm_Low { get; set; }
        [JsonProperty] public string Fe_ppm_Low { get; set; }
        [JsonProperty] public string Mn_ppm_Low { get; set; }
        [JsonProperty] public string Zn_ppm_Low { get; set; }
        [JsonProperty] public string Ca_Percent_High { get; set; }
        [JsonProperty] public string K_Percent_High { get; set; }
        [JsonProperty] public string Mg_Percent_High { get; set; }
        [JsonProperty] public string N_Percent_High { get; set; }
        [JsonProperty] public string Na_Percent_High { get; set; }
        [JsonProperty] public string P_Percent_High { get; set; }
        [JsonProperty] public string S_Percent_High { get; set; }
        [JsonProperty] public string Cl_Percent_High { get; set; }
        [JsonProperty] public string B_ppm_High { get; set; }
        [JsonProperty] public string Cu_ppm_High { get; set; }
        [JsonProperty] public string Fe_ppm_High { get; set; }
        [JsonProperty] public string Mn_ppm_High { get; set; }
        [JsonProperty] public string Zn_ppm_High { get; set; }
        [JsonProperty] public string Crop { get; set; }
        [JsonProperty] public Guid ImportedByFarmContactID { get; set; }
        /// <summary>
        /// A string that holds JSON is serialized as an escaped JSON string, not as a nested
        /// object. For example, the text {"a":1} is written as "{\"a\":1}" and read back as the
        /// same text, so callers must parse its contents themselves.
        /// </summary>
        [JsonProperty] public string Result_JSON { get; set; } = "";
    }

    #endregion



    #region Obj_CompanyFertilizerLimits_V1
    /// <summary>
    /// Company-level fertilizer limit. It holds a numeric base maximum rate with its unit stored
    /// separately, a product name, and a limit table carried as JSON text with its own version
    /// string.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_CompanyFertilizerLimits_V1 : ISyncObject
    {
        public Obj_CompanyFertilizerLimits_V1()
        {
            CompanyFertilizerLimitID = Guid.Empty;
            CompanyID = Guid.Empty;
            // BaseMaxRate is a double with no unit of its own and is meaningful only together with
            // BaseMaxRateUnit. That unit defaults to "", so a default record reads as 0 in an
            // unspecified unit.
            BaseMaxRate = 0;
            Product = "";
            FertilizerLimitTableJson = "";
            BaseMaxRateUnit = "";
            FertilizerLimitTableJsonVersion = "";
        }

        /// <summary>
        /// Maps RowID onto CompanyFertilizerLimitID the same way the tissue-test classes do, and
        /// likewise keeps it out of the JSON.
        /// </summary>
        public Guid RowID { get => CompanyFertilizerLimitID; set => CompanyFertilizerLimitID = value; }
        [JsonProperty] public Guid CompanyFertilizerLimitID { get; set; }
        [JsonProperty] public Guid CompanyID { get; set; }
        /// <summary>
        /// Because this is a double rather than a string, a payload that omits it leaves the
        /// constructor's 0, which cannot be told apart from an explicit 0.
        /// </summary>
        [JsonProperty] public double BaseMaxRate { get; set; }
        [JsonProperty] public string BaseMaxRateUnit { get; set; }
        [JsonProperty] public string Product { get; set; }
        /// <summary>
        /// As with Result_JSON, this table travels as an escaped string.
        /// FertilizerLimitTableJsonVersion is a separate plain string, and nothing in this class
        /// checks it against the table's contents.
        /// </summary>
        [JsonProperty] public string FertilizerLimitTableJson { get; set; }
        [JsonProperty] public string FertilizerLimitTableJsonVersion { get; set; }   
    }
    #endregion

    #region Obj_CompanyVRCropTypes_V1

    /// <summary>
    /// Smallest version of the company crop-type record: its own ID, the owning company's ID and
    /// the crop type name.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_CompanyVRCropTypes_V1 : ISyncObject
    {
        public Obj_CompanyVRCropTypes_V1()
        {
            CompanyVRCropTypeID = Guid.Empty;
            CompanyID = Guid.Empty;
            VRCropType = "";
        }

        /// <summary>
        /// RowID mirrors CompanyVRCropTypeID here and in V2 and V3, so all three versions key their
        /// rows by the same property.
        /// </summary>
        public Guid RowID { get => CompanyVRCropTypeID; set => CompanyVRCropTypeID = value; }
        [JsonProperty] public Guid CompanyVRCropTypeID { get; set; }
        [JsonProperty] public Guid CompanyID { get; set; }
        [JsonProperty] public string VRCropType { get; set; }
    }

    #endregion

    #region Obj_CompanyVRCropTypes_V2

    /// <summary>
    /// Adds ten per-zone rates and one unit string to the V1 members. The zones are separate
    /// properties, not an array, so code that loops over zones must map an index such as 3 to
    /// Zone3Rate itself.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_CompanyVRCropTypes_V2 : ISyncObject
    {
        public Obj_CompanyVRCropTypes_V2()
        {
            CompanyVRCropTypeID = Guid.Empty;
            CompanyID = Guid.Empty;
            VRCropType = "";

            // Every zone rate starts at 0, so a zone the payload does not mention reads the same
            // as a zone explicitly set to 0.
            Zone1Rate = 0;
            Zone2Rate = 0;
            Zone3Rate = 0;
            Zone4Rate = 0;
            Zone5Rate = 0;
            Zone6Rate = 0;
            Zone7Rate = 0;
            Zone8Rate = 0;
            Zone9Rate = 0;
            Zone10Rate = 0;
            // ZoneRateUnit is a single value covering all ten rates; there is no per-zone unit.
            ZoneRateUnit = "";
        }

        public Guid RowID { get => CompanyVRCropTypeID; set => CompanyVRCropTypeID = value; }
        [JsonProperty] public Guid CompanyVRCropTypeID { get; set; }
        [JsonProperty] public Guid CompanyID { get; set; }
        [JsonProperty] public string VRCropType { get; set; }
        /// <summary>
        /// Zone numbering runs from 1 to 10, so a zero-based loop index i corresponds to
        /// Zone(i+1)Rate.
        /// </summary>
        [JsonProperty] public double Zone1Rate { get; set; }
        [JsonProperty] public double Zone2Rate { get; set; }
        [JsonProperty] public double Zone3Rate { get; set; }
        [JsonProperty] public double Zone4Rate { get; set; }
        [JsonProperty] public double Zone5Rate { get; set; }
        [JsonProperty] public double Zone6Rate { get; set; }
        [JsonProperty] public double Zone7Rate { get; set; }
        [JsonProperty] public double Zone8Rate { get; set; }
        [JsonProperty] public double Zone9Rate { get; set; }
        [JsonProperty] public double Zone10Rate { get; set; }
        [JsonProperty] public string ZoneRateUnit { get; set; }
    }

    #endregion

    #region Obj_CompanyVRCropTypes_V3

    /// <summary>
    /// Adds DefaultRate to the V2 members and is otherwise identical to V2. Like the other
    /// versions, it is a standalone class rather than a subclass.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_CompanyVRCropTypes_V3 : ISyncObject
    {
        public Obj_CompanyVRCropTypes_V3()
        {
            CompanyVRCropTypeID = Guid.Empty;
            CompanyID = Guid.Empty;
            VRCropType = "";

            Zone1Rate = 0;
            Zone2Rate = 0;
            Zone3Rate = 0;
            Zone4Rate = 0;
            Zone5Rate = 0;
            Zone6Rate = 0;
            Zone7Rate = 0;
            Zone8Rate = 0;
            Zone9Rate = 0;
            Zone10Rate = 0;
            ZoneRateUnit = "";
            // DefaultRate also starts at 0, so a V2-shaped payload deserialized into this class
            // leaves it at 0.
            DefaultRate = 0;
        }

        public Guid RowID { get => CompanyVRCropTypeID; set => CompanyVRCropTypeID = value; }
        [JsonProperty] public Guid CompanyVRCropTypeID { get; set; }
        [JsonProperty] public Guid CompanyID { get; set; }
        [JsonProperty] public string VRCropType { get; set; }

        [JsonProperty] public double Zone1Rate { get; set; }
        [JsonProperty] public double Zone2Rate { get; set; }
        [JsonProperty] public double Zone3Rate { get; set; }
        [JsonProperty] public double Zone4Rate { get; set; }
        [JsonProperty] public double Zone5Rate { get; set; }
        [JsonProperty] public double Zone6Rate { get; set; }
        [JsonProperty] public double Zone7Rate { get; set; }
        [JsonProperty] public double Zone8Rate { get; set; }
        [JsonProperty] public double Zone9Rate { get; set; }
        [JsonProperty] public double Zone10Rate { get; set; }
        [JsonProperty] public string ZoneRateUnit { get; set; }

        [JsonProperty] public double DefaultRate { get; set; }
    }

    #endregion


    #region Obj_FarmFertilizerRateLimits_V1

    /// <summary>
    /// Farm-level rate limit row that links a farm to a fertilizer or blend by ID. It also holds
    /// text fields for category, product, aggressiveness and soil moisture rating.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FarmFertilizerRateLimits_V1 : ISyncObject
    {
        /// <summary>
        /// Assigns defaults in a different order from the property declarations. The order has no
        /// effect because each assignment is independent of the others.
        /// </summary>
        public Obj_FarmFertilizerRateLimits_V1()
        {
            FarmFertilizerRateLimitID = Guid.Empty;
            FertilizerID = Guid.Empty;
            FarmID = Guid.Empty;
            Category = "";
            Product = "";
            Aggressiveness = "";
            BlendID = Guid.Empty;
            SoilMoistureRating = "";

        }

        /// <summary>
        /// RowID reads and writes FarmFertilizerRateLimitID. FarmID, FertilizerID and BlendID are
        /// ordinary serialized Guids and are not tied to RowID.
        /// </summary>
        public Guid RowID { get => FarmFertilizerRateLimitID; set => FarmFertilizerRateLimitID = value; }
        [JsonProperty] public Guid FarmFertilizerRateLimitID { get; set; }
        [JsonProperty] public Guid FarmID { get; set; }
        [JsonProperty] public Guid FertilizerID { get; set; }
        /// <summary>
        /// FertilizerID and BlendID both start at Guid.Empty, and nothing in this class requires
        /// one, both or neither of them to be set.
        /// </summary>
        [JsonProperty] public Guid BlendID { get; set; }
        [JsonProperty] public string Category { get; set; }
        [JsonProperty] public string Product { get; set; }
        [JsonProperty] public string Aggressiveness { get; set; }

        /// <summary>
        /// SoilMoistureRating is free text defaulting to "". No set of allowed values is enforced
        /// here, and the same holds for Category, Product and Aggressiveness.
        /// </summary>
        [JsonProperty] public string SoilMoistureRating { get; set; }
    }

    #endregion
}
