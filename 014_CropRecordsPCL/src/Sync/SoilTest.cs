/*
 * Holds one soil test result row in two layouts that Newtonsoft.Json serializes in opt-in mode, so
 * only members marked JsonProperty reach the JSON. Obj_SoilTest_V1 sets its defaults in a
 * constructor, while Obj_SoilTest_V2 gives the same members the same defaults through property
 * initializers and appends further string result columns, text sample identifiers and a
 * SoilTestImportID key. Each row links by Guid to a field, a field area, a sample name and a GPS
 * location, records the details of its import, and keeps every lab value as a string. In both
 * layouts RowID is an unserialized alias of SoilTestID.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_SoilTest_V1 : ISyncObject
    {
        /// <summary>
        /// The getter and setter both go straight to SoilTestID, so writing RowID replaces the
        /// test's own key. Because it lacks JsonProperty, it never appears in the JSON, and the key
        /// is carried only under SoilTestID.
        /// </summary>
        public Guid RowID { get => SoilTestID; set => SoilTestID = value;  }

        /// <summary>
        /// Starts as Guid.Empty, so two freshly built rows share the same key until a caller
        /// assigns a new Guid.
        /// </summary>
        [JsonProperty]
        public Guid SoilTestID { get; set; }
        /// <summary>
        /// SoilTestFieldAreaID, SoilTestSampleNameID, FieldID and GPSLocationID are plain Guids
        /// with no attribute tying them to other types, so nothing in this class checks that they
        /// point at an existing row.
        /// </summary>
        [JsonProperty]
        public Guid SoilTestFieldAreaID { get; set; }
        [JsonProperty]
        public Guid SoilTestSampleNameID { get; set; }
        [JsonProperty]
        public Guid FieldID { get; set; }
        [JsonProperty]
        public Guid GPSLocationID { get; set; }
        /// <summary>
        /// Kept as text next to the SoilTestSampleNameID key, so a row can hold text here even
        /// while that key is still Guid.Empty.
        /// </summary>
        [JsonProperty]
        public string SoilTestSampleNameRaw { get; set; }
        [JsonProperty]
        public string ReportNumber { get; set; }
        /// <summary>
        /// When the JSON gives no value, this stays at the UTC time the object was built rather
        /// than DateTime.MinValue, so a missing report date reads as a recent one.
        /// </summary>
        [JsonProperty]
        public DateTime ReportDate { get; set; }
        /// <summary>
        /// Held as a string, so nothing here checks that it parses as a number.
        /// </summary>
        [JsonProperty]
        public string PercentOfField { get; set; }
        /// <summary>
        /// The import path, type, file name, date and description sit on every test row, so rows
        /// from the same import each repeat them.
        /// </summary>
        [JsonProperty]
        public string ImportPath { get; set; }
        [JsonProperty]
        public string ImportType { get; set; }
        [JsonProperty]
        public string ImportFileName { get; set; }
        /// <summary>
        /// It is read from the clock separately from ReportDate, so on a new object the two
        /// defaults can differ by a few ticks.
        /// </summary>
        [JsonProperty]
        public DateTime ImportDate { get; set; }
        [JsonProperty]
        public string ImportDescription { get; set; }

        [JsonProperty]
        public string UseForNYear { get; set; }
        /// <summary>
        /// From here on the lab values are strings, so each keeps the text it was given, for
        /// example "6.8" or "&lt;0.5", with no parsing in this class. An empty string marks a value
        /// that was never set.
        /// </summary>
        [JsonProperty]
        public string OMPercent { get; set; }
        [JsonProperty]
        public string P { get; set; }
        [JsonProperty]
        public string pH { get; set; }
        [JsonProperty]
        public string NO3 { get; set; }
        [JsonProperty]
        public string K { get; set; }
        [JsonProperty]
        public string Cu { get; set; }
        [JsonProperty]
        public string B { get; set; }
        [JsonProperty]
        public string Mn { get; set; }
        [JsonProperty]
        public string Zn { get; set; }
        [JsonProperty]
        public string S { get; set; }
        [JsonProperty]
        public string Cl { get; set; }
        [JsonProperty]
        public string Salinity { get; set; }
        [JsonProperty]
        public string Texture { get; set; }
        /// <summary>No longer used 5/7/2020</summary>
        [Obsolete("NO3_0_12ppm is no longer used)",true)]
        [JsonProperty]
        public int NO3_0_12ppm { get; set; }
        [JsonProperty]
        public string BrayP1_ppm { get; set; }
        [JsonProperty]
        public string Magnesium_ppm { get; set; }
        [JsonProperty]
        public string Calcium_ppm { get; set; }
        [JsonProperty]
        public string Iron_ppm { get; set; }
        [JsonProperty]
        public string Aluminum_ppm { get; set; }
        [JsonProperty]
        public string Na_ppm { get; set; }
        [JsonProperty]
        public string P_SaturationPercent { get; set; }
        [JsonProperty]
        public string Mg_Percent { get; set; }
        [JsonProperty]
        public string Ca_Percent { get; set; }
        [JsonProperty]
        public string H_Percent { get; set; }
        [JsonProperty]
        public string Na_Percent { get; set; }
        [JsonProperty]
        public string K_Percent { get; set; }
        /// <summary>
        /// This is text as well, so any depth and unit stay exactly as written.
        /// </summary>
        [JsonProperty]
        public string SampleDepth { get; set; }
        [JsonProperty]
        public string LabNumber { get; set; }
        [JsonProperty]
        public string pH_Buffer { get; set; }
        [JsonProperty]
        public string KperMg { get; set; }
        [JsonProperty]
        public string CEC { get; set; }
        [JsonProperty]
        public string NO3SubSoil { get; set; }
        [JsonProperty]
        public string SalinitySubSoil { get; set; }
        [JsonProperty]
        public string Bicarb { get; set; }
        [JsonProperty]
        public string P_Olsen { get; set; }
        [JsonProperty]
        public string P_MK { get; set; }
        [JsonProperty]
        public string S_SubSoil_ppm { get; set; }
        [JsonProperty]
        public Guid ImportedByFarmContactID { get; set; }

        [JsonProperty]
        public Guid VariableRatePrescriptionID { get; set; }  // the variable rate used with the $ per acre settings ie what the customer is currently using.

        /// <summary>
        /// Assigns "" to every string, Guid.Empty to every Guid and the current UTC time to both
        /// dates. NO3_0_12ppm is left alone because its Obsolete attribute has error set to true,
        /// so any source reference to it fails to compile. Newtonsoft.Json still reads and writes
        /// it through reflection, and it keeps the int default of 0 when nothing sets it.
        /// </summary>
        public Obj_SoilTest_V1()
        {
            SoilTestID = Guid.Empty;
            SoilTestFieldAreaID = Guid.Empty;
            SoilTestSampleNameID = Guid.Empty;
            FieldID = Guid.Empty;
            GPSLocationID = Guid.Empty;
            SoilTestSampleNameRaw = "";
            ReportNumber = "";
            ReportDate = DateTime.UtcNow;
            PercentOfField = "";
            ImportPath = "";
            ImportType = "";
            ImportFileName = "";
            ImportDate = DateTime.UtcNow;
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
            pH_Buffer = "";
            KperMg = "";
            CEC = "";
            NO3SubSoil = "";
            SalinitySubSoil = "";
            Bicarb = "";
            P_Olsen = "";
            P_MK = "";
            S_SubSoil_ppm = "";
            ImportedByFarmContactID = Guid.Empty;
            VariableRatePrescriptionID = Guid.Empty;
        }
    }

    /// <summary>
    /// Carries every V1 member under the same name with the same default, so V1 JSON fills a V2
    /// object and leaves each added member at its initializer value. When V2 JSON is read into V1,
    /// the added properties are skipped, since Newtonsoft.Json ignores unknown members unless
    /// MissingMemberHandling is changed.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_SoilTest_V2 : ISyncObject
    {
        /// <summary>
        /// This is the same alias as in V1: it reads and writes SoilTestID and is not serialized.
        /// </summary>
        public Guid RowID { get => SoilTestID; set => SoilTestID = value; }

        [JsonProperty]
        public Guid SoilTestID { get; set; } = Guid.Empty;
        [JsonProperty]
        public Guid SoilTestFieldAreaID { get; set; } = Guid.Empty;
        [JsonProperty]
        public Guid SoilTestSampleNameID { get; set; } = Guid.Empty;
        [JsonProperty]
        public Guid FieldID { get; set; } = Guid.Empty;
        [JsonProperty]
        public Guid GPSLocationID { get; set; } = Guid.Empty;
        [JsonProperty]
        public string SoilTestSampleNameRaw { get; set; } = "";
        [JsonProperty]
        public string ReportNumber { get; set; } = "";
        /// <summary>
        /// Initializers run on every construction, including the one Newtonsoft.Json makes before
        /// filling in values, so an absent ReportDate again becomes the current UTC time. That time
        /// is read separately from the one ImportDate gets.
        /// </summary>
        [JsonProperty]
        public DateTime ReportDate { get; set; } = DateTime.UtcNow;
        [JsonProperty]
        public string PercentOfField { get; set; } = "";
        [JsonProperty]
        public string ImportPath { get; set; } = "";
        [JsonProperty]
        public string ImportType { get; set; } = "";
        [JsonProperty]
        public string ImportFileName { get; set; } = "";
        [JsonProperty]
        public DateTime ImportDate { get; set; } = DateTime.UtcNow;
        [JsonProperty]
        public string ImportDescription { get; set; } = "";
        [JsonProperty]
        public string UseForNYear { get; set; } = "";
        [JsonProperty]
        public string OMPercent { get; set; } = "";
        [JsonProperty]
        public string P { get; set; } = "";
        [JsonProperty]
        public string pH { get; set; } = "";
        [JsonProperty]
        public string NO3 { get; set; } = "";
        [JsonProperty]
        public string K { get; set; } = "";
        [JsonProperty]
        public string Cu { get; set; } = "";
        [JsonProperty]
        public string B { get; set; } = "";
        [JsonProperty]
        public string Mn { get; set; } = "";
        [JsonProperty]
        public string Zn { get; set; } = "";
        [JsonProperty]
        public string S { get; set; } = "";
        [JsonProperty]
        public string Cl { get; set; } = "";
        [JsonProperty]
        public string Salinity { get; set; } = "";
        [JsonProperty]
        public string Texture { get; set; } = "";
        /// <summary>No longer used 5/7/2020</summary>
        [Obsolete("NO3_0_12ppm is no longer used)", true)]
        [JsonProperty]
        public int NO3_0_12ppm { get; set; } = 0;
        [JsonProperty]
        public string BrayP1_ppm { get; set; } = "";
        [JsonProperty]
        public string Magnesium_ppm { get; set; } = "";
        [JsonProperty]
        public string Calcium_ppm { get; set; } = "";
        [JsonProperty]
        public string Iron_ppm { get; set; } = "";
        [JsonProperty]
        public string Aluminum_ppm { get; set; } = "";
        [JsonProperty]
        public string Na_ppm { get; set; } = "";
        [JsonProperty]
        public string P_SaturationPercent { get; set; } = "";
        [JsonProperty]
        public string Mg_Percent { get; set; } = "";
        [JsonProperty]
        public string Ca_Percent { get; set; } = "";
        [JsonProperty]
        public string H_Percent { get; set; } = "";
        [JsonProperty]
        public string Na_Percent { get; set; } = "";
        [JsonProperty]
        public string K_Percent { get; set; } = "";
        [JsonProperty]
        public string SampleDepth { get; set; } = "";
        [JsonProperty]
        public string LabNumber { get; set; } = "";
        [JsonProperty]
        public string pH_Buffer { get; set; } = "";
        [JsonProperty]
        public string KperMg { get; set; } = "";
        [JsonProperty]
        public string CEC { get; set; } = "";
        [JsonProperty]
        public string NO3SubSoil { get; set; } = "";
        [JsonProperty]
        public string SalinitySubSoil { get; set; } = "";
        [JsonProperty]
        public string Bicarb { get; set; } = "";
        [JsonProperty]
        public string P_Olsen { get; set; } = "";
        [JsonProperty]
        public string P_MK { get; set; } = "";
        [JsonProperty]
        public string S_SubSoil_ppm { get; set; } = "";
        [JsonProperty]
        public Guid ImportedByFarmContactID { get; set; } = Guid.Empty;
        [JsonProperty]
        public Guid VariableRatePrescriptionID { get; set; } = Guid.Empty;  // the variable rate used with the $ per acre settings ie what the customer is currently using.

        // NEW ADDED in Ver 2024.07
        [JsonProperty]
        public string NO3_0_6 { get; set; } = "";
        /// <summary>
        /// This member and the string members around it exist only in V2, so a row filled from V1
        /// JSON holds "" in every one of them.
        /// </summary>
        [JsonProperty]
        public string NO3_6_24 { get; set; } = "";
        [JsonProperty]
        public string Total_N { get; set; } = "";
        [JsonProperty]
        public string VAST { get; set; } = "";
        [JsonProperty]
        public string SLAN { get; set; } = "";
        [JsonProperty]
        public string ExcessLime { get; set; } = "";
        [JsonProperty]
        public string PH_SubSoil { get; set; } = "";
        [JsonProperty]
        public string Solvita { get; set; } = "";
        [JsonProperty]
        public string H2O_Nitrate { get; set; } = "";
        [JsonProperty]
        public string H2O_Ammoniacal { get; set; } = "";
        [JsonProperty]
        public string CN_Ratio { get; set; } = "";
        [JsonProperty]
        public string Organic_N_WEON { get; set; } = "";
        [JsonProperty]
        public string Inorganic_N { get; set; } = "";
        [JsonProperty]
        public string MacWEON { get; set; } = "";
        [JsonProperty]
        public string WEOC { get; set; } = "";
        [JsonProperty]
        public string Total_Est_N_Release { get; set; } = "";
        [JsonProperty]
        public string Total_P_H3A { get; set; } = "";
        [JsonProperty]
        public string Inorganic_P_H3A { get; set; } = "";
        [JsonProperty]
        public string Organic_P_H3A { get; set; } = "";
        [JsonProperty]
        public string Available_P2O5 { get; set; } = "";
        [JsonProperty]
        public string K_H3A { get; set; } = "";
        [JsonProperty]
        public string Ca_H3A { get; set; } = "";
        [JsonProperty]
        public string Ca_Sat { get; set; } = "";
        [JsonProperty]
        public string Fe_H3A { get; set; } = "";
        [JsonProperty]
        public string Al_H3A { get; set; } = "";
        [JsonProperty]
        public string Fe_and_Al_Factor { get; set; } = "";
        [JsonProperty]
        public string CropStage { get; set; } = "";
        /// <summary>
        /// ZoneID, LayerID and SampleID are strings rather than Guids, so they accept identifiers
        /// in any text form and are not checked against the Guid keys of this class.
        /// </summary>
        [JsonProperty]
        public string ZoneID { get; set; } = "";
        [JsonProperty]
        public string LayerID { get; set; } = "";
        [JsonProperty]
        public string SampleID { get; set; } = "";
        [JsonProperty]
        public string TestPackage { get; set; } = "";
        /// <summary>
        /// This is the only Guid member that V2 adds. Like the older keys it stays Guid.Empty until
        /// assigned, and V1 rows deserialized into this class keep that value.
        /// </summary>
        [JsonProperty]
        public Guid SoilTestImportID { get; set; } = Guid.Empty;

    }
}
