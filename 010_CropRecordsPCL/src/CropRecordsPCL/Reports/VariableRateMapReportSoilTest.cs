/*
 * Carries the results of a single soil test as one flat record that XmlSerializer can write to and
 * read from XML. ReportDate is the only typed member; every other value is plain text that starts
 * as an empty string, so nothing is parsed, converted or checked here. Members become child
 * elements named after the members themselves, except four whose element names are set by
 * attributes. The class has no methods or shared state, so callers fill or read it in any order
 * and handle any meaning of the text themselves.
 */
using System;
using System.Xml.Serialization;

namespace CropRecordsPCL.Reports
{
    /// <summary>
    /// Gives this type the XML name SoilTest, so the serializer uses that name instead of the class
    /// name; renaming the class leaves the XML unchanged, but changing this string breaks existing
    /// files that use the old name.
    /// </summary>
    [XmlType("SoilTest")]
    public class VariableRateMapReportSoilTest
    {
        /// <summary>
        /// Being a non-nullable DateTime, this member is always written as an XML date-time value;
        /// on reading, a missing element leaves it at DateTime.MinValue, and text that is not a
        /// valid date makes deserialization throw instead of being kept as a string.
        /// </summary>
        public DateTime ReportDate {get;set;}
        /// <summary>
        /// The element is named FieldArea, not FieldAreaName, so this property can be renamed
        /// freely, but the attribute string must stay as it is for existing XML to keep loading
        /// into it.
        /// </summary>
        [XmlElement("FieldArea")]
        public string FieldAreaName {get;set;} = "";
        /// <summary>
        /// Every string member starts as an empty string instead of null, so each one is written as
        /// an element (empty if unset) instead of being left out. An element that is missing when
        /// reading leaves the value at its empty default, so readers never meet null unless a
        /// caller sets it.
        /// </summary>
        public string PercentOfField {get;set;} = "";
        public string N1 {get;set;} = "";
        public string N2 {get;set;} = "";
        public string N3 {get;set;} = "";
        public string Texture {get;set;} = "";
        public string Salinity {get;set;} = "";
        /// <summary>
        /// Stored as free text, unlike ReportDate, so whatever appears in the XML is kept exactly
        /// as written, whether or not it parses as a date.
        /// </summary>
        public string CMPTDate {get;set;} = "";
        /// <summary>
        /// The element name OM is fixed by this attribute while the property carries the longer
        /// name, so searches of the XML and of the code need both names.
        /// </summary>
        [XmlElement("OM")]
        public string OMPercent {get;set;} = "";
        public string PH {get;set;} = "";
        public string pH_1To5Water {get;set;} = "";
        public string P {get;set;} = "";
        public string K {get;set;} = "";
        public string Cu {get;set;} = "";
        public string B {get;set;} = "";
        public string Mn {get;set;} = "";
        public string Zn {get;set;} = "";
        public string S {get;set;} = "";
        public string Cl {get;set;} = "";
        /// <summary>
        /// This and Magnesium_ppm below map to the short element names Ca and Mg. They do not clash
        /// with the separate Ca_* and Mg_* members, because those keep their own full member names
        /// as element names.
        /// </summary>
        [XmlElement("Ca")]
        public string Calcium_ppm {get;set;} = "";
        [XmlElement("Mg")]
        public string Magnesium_ppm {get;set;} = "";
        public string CEC {get;set;} = "";
        public string NO3_0_6 {get;set;} = "";
        public string NO3_6_24 {get;set;} = "";
        public string Total_N {get;set;} = "";
        public string NO3 {get;set;} = "";
        public string NO3_SubSoil {get;set;} = "";
        public string VAST {get;set;} = "";
        public string SLAN {get;set;} = "";
        public string P_Bray {get;set;} = "";
        public string P_Olsen {get;set;} = "";
        public string Fe {get;set;} = "";
        public string Al {get;set;} = "";
        public string Na {get;set;} = "";
        public string Salinity_SubSoil {get;set;} = "";
        public string ExcessLime {get;set;} = "";
        public string PH_SubSoil {get;set;} = "";
        public string PH_Buffer {get;set;} = "";
        public string Solvita {get;set;} = "";
        public string H2O_Nitrate {get;set;} = "";
        public string H2O_Ammoniacal {get;set;} = "";
        public string CN_Ratio {get;set;} = "";
        public string Organic_N_WEON {get;set;} = "";
        public string Inorganic_N {get;set;} = "";
        public string MacWEON {get;set;} = "";
        public string WEOC {get;set;} = "";
        public string Total_Est_N_Release {get;set;} = "";
        public string Total_P_H3A {get;set;} = "";
        public string Inorganic_P_H3A {get;set;} = "";
        public string Organic_P_H3A {get;set;} = "";
        public string Available_P2O5 {get;set;} = "";
        public string P_Sat {get;set;} = "";
        public string K_H3A {get;set;} = "";
        public string Ca_H3A {get;set;} = "";
        public string Ca_Sat {get;set;} = "";
        public string Fe_H3A {get;set;} = "";
        public string Al_H3A {get;set;} = "";
        public string Fe_and_Al_Factor {get;set;} = "";
        public string K_Percent {get;set;} = "";
        public string Mg_Percent {get;set;} = "";
        public string Ca_Percent {get;set;} = "";
        public string Na_Percent {get;set;} = "";
        public string H_Percent {get;set;} = "";
        public string SampleDepth {get;set;} = "";
        public string KperMg {get;set;} = "";
        public string S_SubSoil_ppm {get;set;} = "";
        public string Mo_ppm {get;set;} = "";
        public string Clay_Percent {get;set;} = "";
        public string Exch_Acid_KCl {get;set;} = "";
        public string Acid_Sat {get;set;} = "";
        public string Ca_Colon_Mg {get;set;} = "";
        public string Ca_Plus_Mg_Over_K {get;set;} = "";
        public string Mg_Colon_K {get;set;} = "";
        public string S_Value {get;set;} = "";
        public string Na_Colon_K {get;set;} = "";
        public string Density {get;set;} = "";
        public string S_ppm {get;set;} = "";
        public string Cl_ppm {get;set;} = "";
        public string S_SubSoil_lb {get;set;} = "";
        public string N_Total_Consolidated_lb {get;set;} = "";
        /// <summary>
        /// Each *_Consolidated value is paired by name with a *_ConsolidatedUnit string, but the
        /// class does not link them; a caller that sets or copies one should handle the other too,
        /// or the value and its unit text will not match.
        /// </summary>
        public string NO3_Consolidated {get;set;} = "";
        public string NO3_ConsolidatedUnit {get;set;} = "";
        public string NO3Subsoil_Consolidated {get;set;} = "";
        public string NO3Subsoil_ConsolidatedUnit {get;set;} = "";
        public string S_Consolidated {get;set;} = "";
        public string S_ConsolidatedUnit {get;set;} = "";
        public string SSubsoil_Consolidated {get;set;} = "";
        public string SSubsoil_ConsolidatedUnit {get;set;} = "";
        public string Cl_Consolidated {get;set;} = "";
        public string Cl_ConsolidatedUnit {get;set;} = "";
        public string Sand_Percent {get;set;} = "";
        public string Silt_Percent {get;set;} = "";
        public string Gravel_Percent {get;set;} = "";
        public string P_Percent_Rate {get;set;} = "";
        public string Al_Percent {get;set;} = "";
        public string Al_Percent_Rate {get;set;} = "";
        public string Gfi {get;set;} = "";
        public string P_Kelowna {get;set;} = "";
        public string P_Mehlich_3 {get;set;} = "";
        public string P_Mehlich_2 {get;set;} = "";
        public string Co {get;set;} = "";
        public string Cr {get;set;} = "";
        public string Ni {get;set;} = "";
        public string Pb {get;set;} = "";
        public string WETK {get;set;} = "";
        public string P_Bray_2 {get;set;} = "";
        public string Silicon_Supplementary {get;set;} = "";
        public string Clay_MIR {get;set;} = "";
        public string OM_MIR {get;set;} = "";
        public string N_Category {get;set;} = "";
        public string N_Volatilization {get;set;} = "";
        public string Reserve_K {get;set;} = "";
        public string Yield_Target {get;set;} = "";
        public string Crop {get;set;} = "";
        public string Recommended_N {get;set;} = "";
        public string Recommended_P {get;set;} = "";
        public string Recommended_K {get;set;} = "";
        public string Recommended_Lime {get;set;} = "";
        public string Recommended_Lime_Type {get;set;} = "";
        public string Recommended_Zn {get;set;} = "";
        public string Recommended_S {get;set;} = "";
        /// <summary>
        /// Like CMPTDate, this date is kept as raw text and is separate from the typed ReportDate,
        /// so the two can differ and nothing here keeps them in step.
        /// </summary>
        public string Sampling_Date {get;set;} = "";
        public string PH_CaCl2 {get;set;} = "";
        public string Organic_Carbon {get;set;} = "";
        public string WalkleyBlackOrganicMatter_Percent {get;set;} = "";
        public string Texture2 {get;set;} = "";
        public string NH4 {get;set;} = "";
        public string P_Colwell {get;set;} = "";
        public string PBI_PCol {get;set;} = "";
        public string Ca_cmol {get;set;} = "";
        public string Mg_cmol {get;set;} = "";
        public string K_cmol {get;set;} = "";
        public string Na_cmol {get;set;} = "";
        public string GTRI {get;set;} = "";
        public string ECR {get;set;} = "";
        public string Exchangeable_Acidity {get;set;} = "";
        public string Exchangeable_Al {get;set;} = "";
        public string Exchangeable_H {get;set;} = "";
        public string ECE {get;set;} = "";
        public string TDS {get;set;} = "";
        /// <summary>
        /// Mn_Index and Zn_Index are public fields, not properties. XmlSerializer still writes and
        /// reads public fields as elements, so they round-trip like the rest, but anything that
        /// looks only at properties, such as reflection over GetProperties, will miss these two.
        /// </summary>
        public string Mn_Index = "";
        public string Zn_Index = "";
        public string TKN {get;set;} = "";
        public string SAR {get;set;} = "";
        public string Mg_Sat {get;set;} = "";
        public string Na_Sat {get;set;} = "";
        public string Excess_Lime_Rating {get;set;} = "";
        public string PH_Woodruff_Buffer {get;set;} = "";
        public string EC_Sat_Paste {get;set;} = "";
        public string KCL_Nitrate {get;set;} = "";
        public string KCL_Ammoniacal {get;set;} = "";
        public string Mg_H3A {get;set;} = "";
        public string SoilMoisture_Percent {get;set;} = "";
        public string Total_P_ppm {get;set;} = "";
        public string Total_Zn_ppm {get;set;} = "";
        public string Total_C_Percent {get;set;} = "";
        public string PermanentWiltingPoint_Percent {get;set;} = "";
        public string Total_N_Percent {get;set;} = "";
        public string H3A_Nitrate_ppm {get;set;} = "";
        public string POX_C_ppm {get;set;} = "";
        public string P_M3 {get;set;} = "";
        public string S_M3 {get;set;} = "";
        public string Al_M3 {get;set;} = "";
        public string B_M3 {get;set;} = "";
        public string Ca_M3 {get;set;} = "";
        public string Ca_MEQ {get;set;} = "";
        public string Cl_SubSoil {get;set;} = "";
        public string Cu_M3 {get;set;} = "";
        public string ExcessLime_SubSoil {get;set;} = "";
        public string Fe_M3 {get;set;} = "";
        public string Field_Capacity {get;set;} = "";
        public string H_MEQ {get;set;} = "";
        public string H2O_Ammoniacal_SubSoil {get;set;} = "";
        public string H2O_Ammoniacal_d3 {get;set;} = "";
        public string IcP_P_M3 {get;set;} = "";
        public string K_M3 {get;set;} = "";
        public string K_MEQ {get;set;} = "";
        public string Mg_M3 {get;set;} = "";
        public string Mg_MEQ {get;set;} = "";
        public string Mn_M3 {get;set;} = "";
        public string N_Mineralizable {get;set;} = "";
        public string Na_H3A {get;set;} = "";
        public string Na_M3 {get;set;} = "";
        public string Na_MEQ {get;set;} = "";
        public string NO3_0_24in {get;set;} = "";
        public string NO3_24in_below {get;set;} = "";
        public string NO3_d3 {get;set;} = "";
        public string NO3_d4 {get;set;} = "";
        public string S_H3A {get;set;} = "";
        public string Zn_M3 {get;set;} = "";
        public string PH_Buffer_Sikora_2 {get;set;} = "";
        public string pH_KCL {get;set;} = "";
        public string T_Value {get;set;} = "";
        public string Al_Sat_Percent {get;set;} = "";
        public string Al_cmol {get;set;} = "";
        public string S_KCL_ppm {get;set;} = "";
        public string S_MCP_ppm {get;set;} = "";
        public string Carbonate_Percent {get;set;} = "";
        public string P_Environmental_Risk_Index {get;set;} = "";
        public string Grass_Tetany_Risk_Index {get;set;} = "";
        public string SoilColour {get;set;} = "";
        public string K_Colwell {get;set;} = "";
        public string Ca_MEQ_SatPaste {get;set;} = "";
        public string K_MEQ_SatPaste {get;set;} = "";
        public string Mg_MEQ_SatPaste {get;set;} = "";
        public string Na_MEQ_SatPaste {get;set;} = "";
        public string Total_Iron {get;set;} = "";
        public string Total_Aluminum {get;set;} = "";
        /// <summary>
        /// New members added at the end should keep the empty-string default, so XML written before
        /// they existed still loads, with those values left empty instead of null.
        /// </summary>
        public string Total_Sodium {get;set;} = "";

    }
}
