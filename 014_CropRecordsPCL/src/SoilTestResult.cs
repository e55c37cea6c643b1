/*
 * Holds one soil test result as text: the units, a dictionary of raw import results keyed by
 * string, a SourceFileSHA1 string, and a long list of named measurements and recommendations.
 * Every one of these strings defaults to empty. Nothing here parses, validates or converts values,
 * so numbers and dates keep whatever text they were given. Because strings start empty and not
 * null, any property can be read without a null check. A serializer configured with
 * SkipEmptyStringsContractResolver leaves out every property that was never assigned.
 */
using System.Collections.Generic;

namespace CropRecordsPCL
{
    public class SoilTestResult
    {

        /// <summary>
        /// Plain text, with no fixed set of allowed values in this class.
        /// </summary>
        public string Test_Units { get; set; } = string.Empty;

        /// <summary>
        /// Starts as an empty dictionary, so entries can be added directly. Keys use the default
        /// case-sensitive string comparison, so keys that differ only in case are separate entries.
        /// </summary>
        public Dictionary<string, SoilTestRawImportResult> RawResults { get; set; } = [];

        /// <summary>
        /// Stored as text with no length or format check, and empty until assigned.
        /// </summary>
        public string SourceFileSHA1 { get; set; } = string.Empty;


        /// <summary>
        /// From here on every property is a string defaulting to empty. An empty value therefore
        /// means either not set or a blank that was reported, and the two cannot be told apart.
        /// </summary>
        public string Mo_ppm { get; set; } = string.Empty;
        public string Clay_Percent { get; set; } = string.Empty;
        public string Exch_Acid_KCl { get; set; } = string.Empty;
        public string Acid_Sat { get; set; } = string.Empty;
        /// <summary>
        /// Values such as this one are stored exactly as received; no property in this class is
        /// computed from another.
        /// </summary>
        public string Ca_Colon_Mg { get; set; } = string.Empty;
        public string Ca_Plus_Mg_Over_K { get; set; } = string.Empty;
        public string Mg_Colon_K { get; set; } = string.Empty;
        public string S_Value { get; set; } = string.Empty;
        public string Na_Colon_K { get; set; } = string.Empty;
        public string Density { get; set; } = string.Empty;
        public string S_ppm { get; set; } = string.Empty;
        public string Cl_ppm { get; set; } = string.Empty;
        public string S_SubSoil_lb { get; set; } = string.Empty;
        public string Sand_Percent { get; set; } = string.Empty;
        public string Silt_Percent { get; set; } = string.Empty;
        public string Gravel_Percent { get; set; } = string.Empty;
        public string P_Percent_Rate { get; set; } = string.Empty;
        public string Al_Percent { get; set; } = string.Empty;
        public string Al_Percent_Rate { get; set; } = string.Empty;
        public string Gfi { get; set; } = string.Empty;
        public string P_Kelowna { get; set; } = string.Empty;
        public string P_Mehlich_3 { get; set; } = string.Empty;
        public string P_Mehlich_2 { get; set; } = string.Empty;
        public string Co { get; set; } = string.Empty;
        public string Cr { get; set; } = string.Empty;
        public string Ni { get; set; } = string.Empty;
        public string Pb { get; set; } = string.Empty;
        public string WETK { get; set; } = string.Empty;
        public string BrayP2_ppm { get; set; } = string.Empty;
        public string Silicon_Supplementary { get; set; } = string.Empty;
        public string Clay_MIR { get; set; } = string.Empty;
        public string OM_MIR { get; set; } = string.Empty;
        public string N_Category { get; set; } = string.Empty;
        public string N_Volatilization { get; set; } = string.Empty;
        public string Reserve_K { get; set; } = string.Empty;
        /// <summary>
        /// Yield_Target, Crop and the Recommended_ values that follow sit beside the measurements
        /// as plain strings, and none of them is derived from the measurement properties here.
        /// </summary>
        public string Yield_Target { get; set; } = string.Empty;
        public string Crop { get; set; } = string.Empty;
        public string Recommended_N { get; set; } = string.Empty;
        public string Recommended_P { get; set; } = string.Empty;
        public string Recommended_K { get; set; } = string.Empty;
        public string Recommended_Lime { get; set; } = string.Empty;
        public string Recommended_Lime_Type { get; set; } = string.Empty;
        public string Recommended_Zn { get; set; } = string.Empty;
        public string Recommended_S { get; set; } = string.Empty;
        /// <summary>
        /// Kept as text, not DateTime, so no parsing, time zone or culture handling happens here,
        /// and sorting by it compares text.
        /// </summary>
        public string Sampling_Date { get; set; } = string.Empty;
        /// <summary>
        /// This name begins with lowercase pH, while PH_CaCl2 uses PH. Serialized names keep this
        /// casing, so code that matches names must use each one exactly.
        /// </summary>
        public string pH_1To5Water { get; set; } = string.Empty;
        public string PH_CaCl2 { get; set; } = string.Empty;
        public string Organic_Carbon { get; set; } = string.Empty;
        public string WalkleyBlackOrganicMatter_Percent { get; set; } = string.Empty;
        public string Texture2 { get; set; } = string.Empty;
        public string NH4 { get; set; } = string.Empty;
        public string P_Colwell { get; set; } = string.Empty;
        public string PBI_PCol { get; set; } = string.Empty;
        public string Ca_cmol { get; set; } = string.Empty;
        public string Mg_cmol { get; set; } = string.Empty;
        public string K_cmol { get; set; } = string.Empty;
        public string Na_cmol { get; set; } = string.Empty;
        public string GTRI { get; set; } = string.Empty;
        public string ECR { get; set; } = string.Empty;
        public string Exchangeable_Acidity { get; set; } = string.Empty;
        public string Exchangeable_Al { get; set; } = string.Empty;
        public string Exchangeable_H { get; set; } = string.Empty;
        public string ECE { get; set; } = string.Empty;
        public string TDS { get; set; } = string.Empty;
        public string Mn_Index { get; set; } = string.Empty;
        public string Zn_Index { get; set; } = string.Empty;
        public string TKN { get; set; } = string.Empty;
        public string SAR { get; set; } = string.Empty;
        public string Mg_Sat { get; set; } = string.Empty;
        public string Na_Sat { get; set; } = string.Empty;
        public string Excess_Lime_Rating { get; set; } = string.Empty;
        public string PH_Woodruff_Buffer { get; set; } = string.Empty;
        public string EC_Sat_Paste { get; set; } = string.Empty;
        public string KCL_Nitrate { get; set; } = string.Empty;
        public string KCL_Ammoniacal { get; set; } = string.Empty;
        public string Mg_H3A { get; set; } = string.Empty;
        public string SoilMoisture_Percent { get; set; } = string.Empty;
        public string Total_P_ppm { get; set; } = string.Empty;
        public string Total_Zn_ppm { get; set; } = string.Empty;
        public string Total_C_Percent { get; set; } = string.Empty;
        public string POX_C_ppm { get; set; } = string.Empty;
        public string PermanentWiltingPoint_Percent { get; set; } = string.Empty;
        public string Total_N_Percent { get; set; } = string.Empty;
        public string H3A_Nitrate_ppm { get; set; } = string.Empty;
        public string P_M3 { get; set; } = string.Empty;
        public string S_M3 { get; set; } = string.Empty;
        public string Al_M3 { get; set; } = string.Empty;
        public string B_M3 { get; set; } = string.Empty;
        public string Ca_M3 { get; set; } = string.Empty;
        public string Ca_MEQ { get; set; } = string.Empty;
        public string Cl_SubSoil { get; set; } = string.Empty;
        public string Cu_M3 { get; set; } = string.Empty;
        public string ExcessLime_SubSoil { get; set; } = string.Empty;
        public string Fe_M3 { get; set; } = string.Empty;
        public string Field_Capacity { get; set; } = string.Empty;
        public string H_MEQ { get; set; } = string.Empty;
        public string H2O_Ammoniacal_SubSoil { get; set; } = string.Empty;
        public string H2O_Ammoniacal_d3 { get; set; } = string.Empty;
        public string IcP_P_M3 { get; set; } = string.Empty;
        public string K_M3 { get; set; } = string.Empty;
        public string K_MEQ { get; set; } = string.Empty;
        public string Mg_M3 { get; set; } = string.Empty;
        public string Mg_MEQ { get; set; } = string.Empty;
        public string Mn_M3 { get; set; } = string.Empty;
        public string N_Mineralizable { get; set; } = string.Empty;
        public string Na_H3A { get; set; } = string.Empty;
        public string Na_M3 { get; set; } = string.Empty;
        public string Na_MEQ { get; set; } = string.Empty;
        /// <summary>
        /// Like the rest, this holds text only. With default Newtonsoft.Json settings, the JSON
        /// property name is this C# name unchanged.
        /// </summary>
        public string NO3_0_24in { get; set; } = string.Empty;
        public string NO3_24in_below { get; set; } = string.Empty;
        public string NO3_d3 { get; set; } = string.Empty;
        public string NO3_d4 { get; set; } = string.Empty;
        public string S_H3A { get; set; } = string.Empty;
        public string Zn_M3 { get; set; } = string.Empty;
        public string PH_Buffer_Sikora_2 { get; set; } = string.Empty;
        public string pH_KCL { get; set; } = string.Empty;
        public string T_Value { get; set; } = string.Empty;
        public string Al_Sat_Percent { get; set; } = string.Empty;
        public string Al_cmol { get; set; } = string.Empty;
        public string S_KCL_ppm { get; set; } = string.Empty;
        public string S_MCP_ppm { get; set; } = string.Empty;
        public string Carbonate_Percent { get; set; } = string.Empty;
        public string P_Environmental_Risk_Index { get; set; } = string.Empty;
        public string Grass_Tetany_Risk_Index { get; set; } = string.Empty;
        public string SoilColour { get; set; } = string.Empty;
        public string K_Colwell { get; set; } = string.Empty;
        public string Ca_MEQ_SatPaste { get; set; } = string.Empty;
        public string K_MEQ_SatPaste { get; set; } = string.Empty;
        public string Mg_MEQ_SatPaste { get; set; } = string.Empty;
        public string Na_MEQ_SatPaste { get; set; } = string.Empty;
        public string Total_Iron { get; set; } = string.Empty;
        public string Total_Aluminum { get; set; } = string.Empty;
        public string Total_Sodium { get; set; } = string.Empty;
        public string Calcium_pH_Corrected_ppm { get; set; } = string.Empty;
        public string CEC_pH_Corrected { get; set; } = string.Empty;
        public string BaseSaturation { get; set; } = string.Empty;
        public string BaseSaturation_pH_Corrected { get; set; } = string.Empty;
        public string P_BSES { get; set; } = string.Empty;
        public string Si_BSES { get; set; } = string.Empty;
        /// <summary>
        /// Start and end depth are separate strings. Nothing checks that both are set together or
        /// that the start comes before the end.
        /// </summary>
        public string SampleDepthStart { get; set; } = string.Empty;
        public string SampleDepthEnd { get; set; } = string.Empty;



    }

}
