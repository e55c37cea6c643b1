/*
 * Holds one soil test result for JSON sync. It carries links to the field, sample area, sample
 * name, GPS location, prescription and import batch, plus report and import details and a long
 * list of lab measurements. Apart from the retired NO3_0_12ppm, each lab value is text that
 * defaults to "", so an unreported value stays blank instead of becoming zero. Defaults come from
 * property initializers, which run before Newtonsoft reads values, so members missing from the
 * JSON keep them. RowID aliases SoilTestID and, lacking [JsonProperty], is not serialized.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync;

[JsonObject(MemberSerialization.OptIn)]
public class Obj_SoilTest_V3 : ISyncObject
{
    public Guid RowID
    {
        get => SoilTestID;
        set => SoilTestID = value;
    }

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
    /// ReportDate and ImportDate start at the UTC time the object is built. A record read from JSON
    /// without these members therefore carries the read time.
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

    /// <summary>
    /// Units such as _ppm and _Percent appear only in the member names. The values are free text,
    /// and nothing here checks or converts units.
    /// </summary>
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

    /// <summary>
    /// Because error is true, any source reference to NO3_0_12ppm fails to compile. Newtonsoft
    /// reaches members by reflection, so [JsonProperty] still writes this value (0 unless set) and
    /// reads it back.
    /// </summary>
    [Obsolete("NO3_0_12ppm is no longer used)", true)]
    [JsonProperty]
    public int NO3_0_12ppm { get; set; }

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

    /// <summary>
    /// ImportedByFarmContactID, VariableRatePrescriptionID and SoilTestImportID stay Guid.Empty
    /// until they are set.
    /// </summary>
    [JsonProperty]
    public Guid ImportedByFarmContactID { get; set; } = Guid.Empty;

    [JsonProperty]
    public Guid VariableRatePrescriptionID { get; set; } = Guid.Empty;

    /// <summary>
    /// NO3_0_6 and NO3_6_24 are separate text values alongside NO3 and NO3SubSoil. Nothing in this
    /// class links or adds them.
    /// </summary>
    [JsonProperty]
    public string NO3_0_6 { get; set; } = "";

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

    /// <summary>
    /// The _H3A values are text fields kept apart from P, K, Ca and the other plain-named values.
    /// Nothing here derives one from another.
    /// </summary>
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
    /// ZoneID, LayerID and SampleID are strings, unlike the Guid-typed ID members, so they can hold
    /// any text identifier.
    /// </summary>
    [JsonProperty]
    public string ZoneID { get; set; } = "";

    [JsonProperty]
    public string LayerID { get; set; } = "";

    [JsonProperty]
    public string SampleID { get; set; } = "";

    [JsonProperty]
    public string TestPackage { get; set; } = "";

    [JsonProperty]
    public Guid SoilTestImportID { get; set; } = Guid.Empty;

    /// <summary>
    /// Result_JSON is an ordinary string. Newtonsoft writes it as one escaped string value inside
    /// this record, not as a nested object.
    /// </summary>
    [JsonProperty]
    public string Result_JSON { get; set; } = "";
}
