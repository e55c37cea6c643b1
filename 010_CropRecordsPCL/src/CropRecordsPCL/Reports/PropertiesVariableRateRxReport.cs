/*
 * Holds the data behind a variable-rate prescription report, which is written out as XML and laid
 * out by a set of XSL stylesheets. VariableRateRxReportXML lists those stylesheets in its
 * constructor and serializes itself together with its list of VariableRateRxReportProperties. Each
 * properties object carries the field, zone, product, notes and soil-test values for one report.
 * Several of its properties only compute text from other members in their getters and throw away
 * anything assigned; they still have a public setter, which lets XmlSerializer write them out.
 * VariableRateRxReportSoilTestProperties is a flat record of soil-test values, all strings, and a
 * few are renamed in the XML.
 */
using CropRecordsPCL.Models;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using CropRecordsPCL.Models.SoilTest;
using CropRecordsPCL.Models.SoilTest.SoilTestsConsolidator;
using RenraTec.Reports;

namespace CropRecordsPCL.Reports
{
    /// <summary>
    /// Sets the XML type name of this class to Properties, so items of ReportProperties are written
    /// as Properties elements.
    /// </summary>
    [XmlType("Properties")]
    public class VariableRateRxReportProperties
    {
        public string FarmCountry { get; set; } = string.Empty;
        public string Logo { get; set; } = string.Empty;
        public string FarmName { get; set; } = string.Empty;
        public string Date { get; set; } = string.Empty;
        public string ConsultantInfoLine1 { get; set; } = string.Empty;
        public string ConsultantInfoLine2 { get; set; } = string.Empty;
        /// <summary>
        /// Drives the computed RxAcres and ProductName1 to ProductName5, so those values change
        /// whenever rows are added or edited.
        /// </summary>
        public List<VariableRateRxReportZone> ZoneRows { get; set; } = new();
        public List<VariableRateRxReportProductSummary> ProductSummaries { get; set; } = [];
        public bool IsMetric { get; set; }
        public bool IsFungicide { get; set; }
        /// <summary>
        /// Starts at 10 and is never recomputed from ZoneRows, so it can differ from the real
        /// number of zone rows unless it is set.
        /// </summary>
        public int NumZones { get; set; } = 10;
        public int ActualsColumnsToShow { get; set; }
        public string FieldName { get; set; } = string.Empty;
        public string LandLocation { get; set; } = string.Empty;
        public string CurrentCrop { get; set; } = string.Empty;
        public string CurrentCropYear { get; set; } = string.Empty;
        public string LastCrop { get; set; } = string.Empty;
        public string LastCropYear { get; set; } = string.Empty;
        public string VRMap1Path { get; set; } = string.Empty;
        public string VRLegend1Path { get; set; } = string.Empty;
        public string VRMap2Path { get; set; } = string.Empty;
        public string Map2Name { get; set; } = string.Empty;
        /// <summary>
        /// Sums ZoneAcres over every zone row and formats the total with one optional decimal: rows
        /// of 12.34 and 7.5 give 19.84, shown as "19.8". An empty list gives "0". The decimal
        /// separator follows the current culture.
        /// </summary>
        public string RxAcres { 
            get => ZoneRows.Sum(zr => zr.ZoneAcres).ToString("0.#");
            // The empty setter drops any assigned value, so a deserialized RxAcres is always
            // recomputed from ZoneRows.
            set { } 
        }
        public string PrescriptionFileName { get; set; } = string.Empty;
        public string MachineController { get; set; } = string.Empty;
        public string Product1Unit { get; set; } = "";
        /// <summary>
        /// Layer indexes 0 to 4 back ProductName1 to ProductName5. Every name is read from the
        /// product list of the first zone row only.
        /// </summary>
        public string ProductName1
        {
            get => ProductNameForLayer(0);
            set { }
        }

        public string ProductName2
        {
            get => ProductNameForLayer(1);
            set { }
        }

        public string ProductName3
        {
            get => ProductNameForLayer(2);
            set { }
        }

        public string ProductName4
        {
            get => ProductNameForLayer(3);
            set { }
        }
        public string ProductName5
        {
            get => ProductNameForLayer(4);
            set { }
        }

        /// <summary>
        /// Keeps the text as it was assigned; only the getter reformats it.
        /// </summary>
        private string _yieldGoalAverage = string.Empty;
        public string YieldGoalAverage
        {
            // Reads through truncateNumber: a stored "42.37" comes back as "42.4", "5" as "5", and
            // text that does not parse as a number comes back as an empty string.
            get => truncateNumber(_yieldGoalAverage);
            set => _yieldGoalAverage = value;
        }

        /// <summary>
        /// Product1Avg to Product5Avg use the same pattern: the raw text is stored and formatted on
        /// every read. A value that is not numeric is therefore lost on output but kept in the
        /// backing field.
        /// </summary>
        private string _product1Avg = string.Empty;
        public string Product1Avg
        {
            get => truncateNumber(_product1Avg);
            set => _product1Avg = value;
        }

        private string _product2Avg = string.Empty;
        public string Product2Avg
        {
            get => truncateNumber(_product2Avg);
            set => _product2Avg = value;
        }

        private string _product3Avg = string.Empty;
        public string Product3Avg
        {
            get => truncateNumber(_product3Avg);
            set => _product3Avg = value;
        }

        private string _product4Avg = string.Empty;
        public string Product4Avg
        {
            get => truncateNumber(_product4Avg);
            set => _product4Avg = value;
        }

        private string _product5Avg = string.Empty;
        public string Product5Avg
        {
            get => truncateNumber(_product5Avg);
            set => _product5Avg = value;
        }

        /// <summary>
        /// Raw warning text. The report can use the shortened form below to fit a fixed width.
        /// </summary>
        public string VRWarnings { get; set; } = string.Empty;

        public string VRWarningsTruncated
        {
            get
            {
                // Text of 60 or more characters is cut to its first 57 plus "...", 60 characters
                // in total. A 75-character warning becomes 60 characters, one of exactly 60 is
                // still cut, and one of 59 is left unchanged.
                return VRWarnings.Length >= 60 ? VRWarnings.Substring(0, 57) + "..." : VRWarnings;
            }
            // Assignments are ignored; the value always comes from VRWarnings.
            set { }
        }

        public string Notes { get; set; } = string.Empty;
        public string NotesTruncated
        {
            get
            {
                // Same rule as VRWarningsTruncated with a limit of 160: Notes of 160 or more
                // characters become the first 157 plus "...", so the result is never longer than
                // 160.
                return Notes.Length >= 160 ? Notes.Substring(0, 157) + "..." : Notes;
            }
            set { }
        }

        /// <summary>
        /// Starts at 1. The report constructor registers stylesheets for soil-test formats 1, 2 and
        /// 3.
        /// </summary>
        public int SoilTestFormat { get; set; } = 1;

        /// <summary>
        /// Report-level headings and years for the three N columns. Each soil-test record repeats
        /// the same three title and year pairs next to its own N values.
        /// </summary>
        public string N1Title { get; set; } = string.Empty;
        public string N1Year { get; set; } = string.Empty;
        public string N2Title { get; set; } = string.Empty;
        public string N2Year { get; set; } = string.Empty;
        public string N3Title { get; set; } = string.Empty;
        public string N3Year { get; set; } = string.Empty;
        /// <summary>
        /// Per-area soil-test rows for the report. CustomSoilTestRows below holds a consolidated
        /// field result separately, starting from a new empty instance.
        /// </summary>
        public List<VariableRateMapReportSoilTest> SoilTests { get; set; } = [];
        public FieldConsolidatedSoilTestResult CustomSoilTestRows { get; set; } = new();
        
        public string PTestMethod { get; set; } = string.Empty;
        public string PercentOfFieldOff { get; set; } = string.Empty;
        public string YieldGoalUnits { get; set; } = string.Empty;

        public string AcresUnitHeading { get; set; } = string.Empty;
        public string AcresUnitHeadingShort { get; set; } = string.Empty;

        /// <summary>
        /// NutrientAverageString renders this object through ToNutrientString on every read, so
        /// changing this object changes that string.
        /// </summary>
        public NutrientsDto ApplicationActualsAverage { get; set; } = new();
        public string NutrientAverageString
        {
            // The getter builds the text from ApplicationActualsAverage, and the empty setter
            // keeps deserialization from overriding it.
            get => ApplicationActualsAverage.ToNutrientString();
            set { }
        }
        public NutrientsDto CropPlantingActualsAverage { get; set; } = new();
        public string CropPlantingActualsAverageString
        {
            // Same derived, read-only-in-effect pattern as NutrientAverageString, for the crop
            // planting actuals.
            get => CropPlantingActualsAverage.ToNutrientString();
            set { }
        }
        /// <summary>Truncate number to one decimal place</summary>
        private string truncateNumber(string value)
        {
            // Parses with the current culture. The "0.#" format then rounds to at most one decimal
            // and drops a trailing zero: "7.96" gives "8", "3.40" gives "3.4". Input that is empty
            // or not numeric returns an empty string.
            if (double.TryParse(value, out var num))
            {
                return $"{num:0.#}";
            }
            return string.Empty;
        }
        private static double RoundUp(double value, int decimalPlaces)
        {
            // Scales by 10 to the power decimalPlaces, takes the ceiling and scales back, so the
            // result is rounded toward positive infinity: RoundUp(2.341, 1) gives ceil(23.41) =
            // 24, which is 2.4. RoundUp(-2.349, 1) gives ceil(-23.49) = -23, which is -2.3.
            var scale = System.Math.Pow(10, decimalPlaces);
            return System.Math.Ceiling(value * scale) / scale;
        }
        /// <summary>
        /// Uses short tons only when the farm is not metric and FarmCountry is not exactly "Canada"
        /// (case-sensitive); every other case uses metric tonnes. Because this has no setter,
        /// XmlSerializer does not write it.
        /// </summary>
        public WeightUnit FarmWeightUnit => !IsMetric && FarmCountry != "Canada" ? new Tons() : new Tonnes();
        /// <summary>
        /// Applies the same test as FarmWeightUnit, so the short label always matches the chosen
        /// unit: "ton" for Tons, "t" for Tonnes.
        /// </summary>
        public string FarmWeightUnitShort => !IsMetric && FarmCountry != "Canada" ? "ton" : "t";

        private string ProductNameForLayer(int layerIndex)
        {
            // Returns null when there are no zone rows, or when the first zone has fewer products
            // than layerIndex + 1. Either case ends in an empty name rather than an exception.
            var prescriptionLayer = ZoneRows.FirstOrDefault()?.ZoneProducts.ElementAtOrDefault(layerIndex);
            return prescriptionLayer?.ProductName ?? string.Empty;
        }
    }
        /// <summary>
        /// Sets the XML type name of this class to SoilTestProperties. Every value is a string that
        /// starts empty, so a missing result is written as an empty element rather than being left
        /// out.
        /// </summary>
        [XmlType("SoilTestProperties")]
    public class VariableRateRxReportSoilTestProperties
    {
        /// <summary>
        /// N1 to N3 each pair a value with its own title and year, matching the column headings of
        /// the report-level properties.
        /// </summary>
        public string N1Title { get; set; } = string.Empty;
        public string N1Year { get; set; } = string.Empty;
        public string N1 { get; set; } = string.Empty;
        public string N2Title { get; set; } = string.Empty;
        public string N2Year { get; set; } = string.Empty;
        public string N2 { get; set; } = string.Empty;
        public string N3Title { get; set; } = string.Empty;
        public string N3Year { get; set; } = string.Empty;
        public string N3 { get; set; } = string.Empty;
        /// <summary>
        /// Written as FieldArea in the XML even though the member is named FieldAreaName.
        /// </summary>
        [XmlElement("FieldArea")] public string FieldAreaName { get; set; } = string.Empty;
        public string PercentOfField { get; set; } = string.Empty;
        public string Texture { get; set; } = string.Empty;
        public string Salinity { get; set; } = string.Empty;
        public string CMPTDate { get; set; } = string.Empty;
        /// <summary>Organic Matter</summary>
        [XmlElement("OM")]
        public string OMPercent { get; set; } = string.Empty;
        public string PH { get; set; } = string.Empty;
        public string pH_1To5Water { get; set; } = string.Empty;
        /// <summary>Phosphorus</summary>
        public string P { get; set; } = string.Empty;
        /// <summary>Potassium</summary>
        public string K { get; set; } = string.Empty;
        public string Cu { get; set; } = string.Empty;
        /// <summary>Boron</summary>
        public string B { get; set; } = string.Empty;
        /// <summary>Manganese</summary>
        public string Mn { get; set; } = string.Empty;
        public string Zn { get; set; } = string.Empty;
        public string S { get; set; } = string.Empty;
        /// <summary>Chlorine</summary>
        public string Cl { get; set; } = string.Empty;
        /// <summary>
        /// Calcium_ppm and Magnesium_ppm are written as Ca and Mg.
        /// </summary>
        [XmlElement("Ca")] public string Calcium_ppm { get; set; } = string.Empty;
        [XmlElement("Mg")] public string Magnesium_ppm { get; set; } = string.Empty;
        public string CEC { get; set; } = string.Empty;
        public string NO3_0_6 { get; set; } = string.Empty;
        public string NO3_6_24 { get; set; } = string.Empty;
        public string Total_N { get; set; } = string.Empty;
        public string NO3 { get; set; } = string.Empty;
        public string NO3_SubSoil { get; set; } = string.Empty;
        public string VAST { get; set; } = string.Empty;
        public string SLAN { get; set; } = string.Empty;
        public string P_Bray { get; set; } = string.Empty;
        public string P_Olsen { get; set; } = string.Empty;
        public string Fe { get; set; } = string.Empty;
        public string Al { get; set; } = string.Empty;
        public string Na { get; set; } = string.Empty;
        public string Salinity_SubSoil { get; set; } = string.Empty;
        public string ExcessLime { get; set; } = string.Empty;
        public string PH_SubSoil { get; set; } = string.Empty;
        public string PH_Buffer { get; set; } = string.Empty;
        public string Solvita { get; set; } = string.Empty;
        public string H2O_Nitrate { get; set; } = string.Empty;
        public string H2O_Ammoniacal { get; set; } = string.Empty;
        public string CN_Ratio { get; set; } = string.Empty;
        public string Organic_N_WEON { get; set; } = string.Empty;
        public string Inorganic_N { get; set; } = string.Empty;
        public string MacWEON { get; set; } = string.Empty;
        public string WEOC { get; set; } = string.Empty;
        public string Total_Est_N_Release { get; set; } = string.Empty;
        public string Total_P_H3A { get; set; } = string.Empty;
        public string Inorganic_P_H3A { get; set; } = string.Empty;
        public string Organic_P_H3A { get; set; } = string.Empty;
        public string Available_P2O5 { get; set; } = string.Empty;
        public string P_Sat { get; set; } = string.Empty;
        public string K_H3A { get; set; } = string.Empty;
        public string Ca_H3A { get; set; } = string.Empty;
        public string Ca_Sat { get; set; } = string.Empty;
        public string Fe_H3A { get; set; } = string.Empty;
        public string Al_H3A { get; set; } = string.Empty;
        public string Fe_and_Al_Factor { get; set; } = string.Empty;
        public string K_Percent { get; set; } = string.Empty;
        public string Mg_Percent { get; set; } = string.Empty;
        public string Ca_Percent { get; set; } = string.Empty;
        public string Na_Percent { get; set; } = string.Empty;
        public string H_Percent { get; set; } = string.Empty;
        public string SampleDepth { get; set; } = string.Empty;
        public string KperMg { get; set; } = string.Empty;
        public string S_SubSoil_ppm { get; set; } = string.Empty;
        public string Mo_ppm { get; set; } = string.Empty;
        public string Clay_Percent { get; set; } = string.Empty;
        public string Exch_Acid_KCl { get; set; } = string.Empty;
        public string Acid_Sat { get; set; } = string.Empty;
        public string Ca_Colon_Mg { get; set; } = string.Empty;
        public string Ca_Plus_Mg_Over_K { get; set; } = string.Empty;
        public string Mg_Colon_K { get; set; } = string.Empty;
        public string S_Value { get; set; } = string.Empty;
        public string Na_Colon_K { get; set; } = string.Empty;
        public string Density { get; set; } = string.Empty;
        public string S_ppm { get; set; } = string.Empty;
        public string Cl_ppm { get; set; } = string.Empty;
        public string S_SubSoil_lb { get; set; } = string.Empty;
        /// <summary>
        /// The consolidated values below each pair a number with a separate unit string, so the
        /// report can show them in whatever unit was chosen during consolidation.
        /// </summary>
        public string N_Total_Consolidated_lb { get; set; } = string.Empty;
        public string NO3_Consolidated { get; set; } = string.Empty;
        public string NO3_ConsolidatedUnit { get; set; } = string.Empty;
        public string NO3Subsoil_Consolidated { get; set; } = string.Empty;
        public string NO3Subsoil_ConsolidatedUnit { get; set; } = string.Empty;
        public string S_Consolidated { get; set; } = string.Empty;
        public string S_ConsolidatedUnit { get; set; } = string.Empty;
        public string SSubsoil_Consolidated { get; set; } = string.Empty;
        public string SSubsoil_ConsolidatedUnit { get; set; } = string.Empty;
        public string Cl_Consolidated { get; set; } = string.Empty;
        public string Cl_ConsolidatedUnit { get; set; } = string.Empty;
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
        public string P_Bray_2 { get; set; } = string.Empty;
        public string Silicon_Supplementary { get; set; } = string.Empty;
        public string Clay_MIR { get; set; } = string.Empty;
        public string OM_MIR { get; set; } = string.Empty;
        public string N_Category { get; set; } = string.Empty;
        public string N_Volatilization { get; set; } = string.Empty;
        public string Reserve_K { get; set; } = string.Empty;
        public string Yield_Target { get; set; } = string.Empty;
        public string Crop { get; set; } = string.Empty;
        public string Recommended_N { get; set; } = string.Empty;
        public string Recommended_P { get; set; } = string.Empty;
        public string Recommended_K { get; set; } = string.Empty;
        public string Recommended_Lime { get; set; } = string.Empty;
        public string Recommended_Lime_Type { get; set; } = string.Empty;
        public string Recommended_Zn { get; set; } = string.Empty;
        public string Recommended_S { get; set; } = string.Empty;
        public string Sampling_Date { get; set; } = string.Empty;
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
        /// <summary>
        /// Mn_Index and Zn_Index are public fields rather than properties. XmlSerializer still
        /// writes public fields, so they appear in the XML like the properties around them.
        /// </summary>
        public string Mn_Index = string.Empty;
        public string Zn_Index = string.Empty;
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
        public string PermanentWiltingPoint_Percent { get; set; } = string.Empty;
        public string Total_N_Percent { get; set; } = string.Empty;
        public string H3A_Nitrate_ppm { get; set; } = string.Empty;
        public string POX_C_ppm { get; set; } = string.Empty;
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
    }
    /// <summary>
    /// Sets the XML type name of the report root to Report. The class builds on GenericReport for
    /// its report name, stylesheet list and serialization.
    /// </summary>
    [XmlType("Report")]
    public class VariableRateRxReportXML : GenericReport
    {
        /// <summary>
        /// Sets the base report name to "RxReport", sets xslIsGenerated to false and registers the
        /// stylesheet resources by path. The list includes the main and template sheets,
        /// Master.xsl, the header, field summary, standard, fungicide, footer, soil test and
        /// product summary sections, and one sheet for each soil-test format.
        /// </summary>
        public VariableRateRxReportXML()
        {
            ReportName = "RxReport";
            xslIsGenerated = false;
            xslFileResources.Add("VariableRateRxReport/VariableRateRxReport.xsl");
            xslFileResources.Add("VariableRateRxReport/VariableRateRxReportTemplate.xsl");
            xslFileResources.Add("Master.xsl");
            xslFileResources.Add("VariableRateRxReport/VariableRateRxReport_Header.xsl");
            xslFileResources.Add("VariableRateRxReport/VariableRateRxReport_FieldSummary.xsl");
            xslFileResources.Add("VariableRateRxReport/VariableRateRxReport_Standard.xsl");
            xslFileResources.Add("VariableRateRxReport/VariableRateRxReport_Fungicide.xsl");
            xslFileResources.Add("VariableRateRxReport/VariableRateRxReport_Footer.xsl");
            xslFileResources.Add("VariableRateRxReport/VariableRateRxReport_SoilTests.xsl");
            xslFileResources.Add("VariableRateRxReport/VariableRateRxReport_ProductSummary.xsl");
            xslFileResources.Add("VariableRateRxReport/VariableRateRxReport_SoilTestFormats/VariableRateRxReport_SoilTest_Format1.xsl");
            xslFileResources.Add("VariableRateRxReport/VariableRateRxReport_SoilTestFormats/VariableRateRxReport_SoilTest_Format2.xsl");
            xslFileResources.Add("VariableRateRxReport/VariableRateRxReport_SoilTestFormats/VariableRateRxReport_SoilTest_Format3.xsl");
        }
        
        /// <summary>
        /// Each item is one VariableRateRxReportProperties, so one report can carry several fields'
        /// prescriptions. It starts empty and is filled by callers before toXML is called.
        /// </summary>
        public List<VariableRateRxReportProperties> ReportProperties { get; set; } = new();

        public override string toXML()
        {
            // Passes this class's own type to SerializeObject rather than the GenericReport base
            // type.
            return SerializeObject(typeof(VariableRateRxReportXML));
        }
    }
}
