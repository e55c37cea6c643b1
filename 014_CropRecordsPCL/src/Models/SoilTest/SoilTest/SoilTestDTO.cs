/*
 * Defines the soil-test data shapes that travel together in one consolidated payload: test rows,
 * backfilled nutrient values and yearly N history per field area. Backfilled nutrients can be
 * indexed through a lookup keyed on field area, depth and nutrient name. The ToLookup extension
 * builds that lookup from any sequence, and a later entry with the same key replaces an earlier
 * one. SoilTestDto holds lab results mostly as strings, one property per reported measure, and
 * implements the shared soil-test property interface.
 */
using System.Diagnostics.CodeAnalysis;

namespace CropRecordsPCL.Models.SoilTest.SoilTest
{
    /// <summary>
    /// One nutrient value for a field area at a given depth, tagged with the import date it came
    /// from. Depth, Nutrient and Value default to empty strings, so a default instance still forms
    /// a usable lookup key.
    /// </summary>
    public class BackfilledNutrient
    {
        public Guid FieldAreaId { get; set; }

        public DateTime SourceImportDate { get; set; }

        public string Depth { get; set; } = string.Empty;

        public string Nutrient { get; set; } = string.Empty;

        /// <summary>
        /// Kept as text, like the lab results in SoilTestDto, so no numeric parsing or unit
        /// conversion happens here.
        /// </summary>
        public string Value { get; set; } = string.Empty;
    }

    public static class BackfilledNutrientExtensions
    {
        /// <summary>
        /// Adds every element in enumeration order, so for duplicate keys the last one wins: two
        /// entries for the same field area, depth "0-6" and nutrient "P" give Count 1, holding the
        /// second. This does not clash with LINQ's ToLookup, which needs a key selector. An empty
        /// sequence gives an empty lookup, and a null sequence throws when the loop starts.
        /// </summary>
        public static BackfilledNutrientLookup ToLookup(this IEnumerable<BackfilledNutrient> nutrients)
        {
            var lookup = new BackfilledNutrientLookup();

            foreach (var nutrient in nutrients)
            {
                lookup.Add(nutrient);
            }

            return lookup;
        }
    }

    /// <summary>
    /// Wraps a dictionary with a three-part tuple key, so callers look up values by field area,
    /// depth and nutrient without building the key themselves. Tuple equality compares each part,
    /// and strings compare with default ordinal, case-sensitive equality. That makes "P" and "p",
    /// or "0-6" and "0 - 6", different keys.
    /// </summary>
    public class BackfilledNutrientLookup
    {
        private readonly Dictionary<(Guid FieldAreaId, string Depth, string Nutrient), BackfilledNutrient> _data = new();

        public void Add(BackfilledNutrient nutrient)
        {
            // The indexer assignment inserts or overwrites, so adding a duplicate key never throws
            // and keeps only the newest entry. The key is read when the entry is added, so
            // changing the entry's properties afterwards leaves it filed under the old key.
            _data[(nutrient.FieldAreaId, nutrient.Depth, nutrient.Nutrient)] = nutrient;
        }

        /// <summary>
        /// Returns true after removing an entry with that exact key, and false when none matches.
        /// </summary>
        public bool Remove(Guid fieldAreaId, string depth, string nutrient)
        {
            return _data.Remove((fieldAreaId, depth, nutrient));
        }

        /// <summary>
        /// NotNullWhen(true) tells nullable analysis that value is non-null when this returns true;
        /// on false it comes back null.
        /// </summary>
        public bool TryGetValue(Guid fieldAreaId, string depth, string nutrient, [NotNullWhen(true)] out BackfilledNutrient? value)
        {
            return _data.TryGetValue((fieldAreaId, depth, nutrient), out value);
        }

        /// <summary>
        /// Copies the values into a new array, so later Add or Remove calls do not change it. Order
        /// follows the dictionary's enumeration and is not sorted.
        /// </summary>
        public BackfilledNutrient[] ToArray()
        {
            return _data.Values.ToArray();
        }

        public int Count => _data.Count;

        /// <summary>
        /// Evaluated afresh on each enumeration, yielding each distinct nutrient name across all
        /// field areas and depths. If two field areas both hold "K", it yields "K" once. Changing
        /// the lookup while enumerating this sequence throws, as with any dictionary enumeration.
        /// </summary>
        public IEnumerable<string> Nutrients => _data.Values.Select(x => x.Nutrient).Distinct();
    }

    public class NHistoryYear
    {
        public int Year { get; set; }

        public double NValue { get; set; }
    }

    /// <summary>
    /// Groups yearly N values under one field area; Years starts as an empty array rather than
    /// null.
    /// </summary>
    public class NHistoryForArea
    {
        public Guid FieldAreaId { get; set; }

        public NHistoryYear[] Years { get; set; } = Array.Empty<NHistoryYear>();
    }

    /// <summary>
    /// Bundles the three collections sent together. Each array defaults to empty, so consumers can
    /// iterate a missing part without a null check. DefaultDepthUnit is "in" unless the sender sets
    /// another unit.
    /// </summary>
    public class SoilTestConsolidatedDTO
    {
        public SoilTestDto[] SoilTests { get; set; } = Array.Empty<SoilTestDto>();

        public BackfilledNutrient[] BackfilledNutrients { get; set; } = Array.Empty<BackfilledNutrient>();

        public NHistoryForArea[] NHistory { get; set; } = Array.Empty<NHistoryForArea>();
        
        public string DefaultDepthUnit { get; set; } = "in";
    }

    /// <summary>
    /// Flat record of one soil-test row: identifying Guids, import metadata and one property per
    /// lab measure, usable through ISoilTestProperties. Its string properties have no initializer,
    /// so each is null until set, unlike the empty-string defaults in the other models here.
    /// </summary>
    public class SoilTestDto : ISoilTestProperties
    {
        public Guid SoilTestID { get; set; }

        public Guid SoilTestFieldAreaID { get; set; }


        public Guid SoilTestSampleNameID { get; set; }

        public Guid FieldID { get; set; }

        public Guid SoilTestImportID { get; set; }


        public Guid GPSLocationID { get; set; }

        public Guid ImportedByFarmContactID { get; set; }

        public Guid VariableRatePrescriptionID { get; set; }

        public string SampleID { get; set; }

        public string SoilTestSampleNameRaw { get; set; }

        public string ReportNumber { get; set; }

        public DateTime ReportDate { get; set; }

        public string TestPackage { get; set; }

        public double PercentOfField { get; set; }

        public string ImportPath { get; set; }

        public string ImportType { get; set; }

        public string ImportFileName { get; set; }

        public string ImportIdentifier { get; set; }

        public DateTime ImportDate { get; set; }

        public string ImportDescription { get; set; }

        public string UseForNYear { get; set; }

        #region Nutrient Results

        /// <summary>
        /// Results are stored as raw strings, so whatever text the lab produced is kept as is;
        /// converting it to numbers is left to the reader.
        /// </summary>
        public string pH { get; set; }

        public string Mn { get; set; }

        public string NO3 { get; set; }

        public string Cu { get; set; }

        public string K { get; set; }

        public string Cl { get; set; }

        public string P { get; set; }

        public string Salinity { get; set; }

        public string B { get; set; }

        public string Zn { get; set; }

        public string Texture { get; set; }

        // AKA S
        public string S { get; set; }

        public string OMPercent { get; set; }

        /// <summary>
        /// The only int among the results: it defaults to 0, so an unset value cannot be told apart
        /// from a measured zero. It also cannot hold a blank or text result the way the string
        /// fields can.
        /// </summary>
        public int NO3_0_12ppm { get; set; }


        public string BrayP1_ppm { get; set; }

        public string Magnesium_ppm { get; set; }

        public string Calcium_ppm { get; set; }

        public string Calcium_pH_Corrected_ppm { get; set; }

        public string Iron_ppm { get; set; }

        public string Aluminum_ppm { get; set; }

        public string Na_ppm { get; set; }

        public string P_SaturationPercent { get; set; }

        public string Mg_Percent { get; set; }

        public string Ca_Percent { get; set; }

        public string H_Percent { get; set; }

        public string Na_Percent { get; set; }

        public string K_Percent { get; set; }

        /// <summary>
        /// Free text here, whereas BackfilledNutrient.Depth is part of the lookup key and must
        /// match exactly.
        /// </summary>
        public string SampleDepth { get; set; }

        public string LabNumber { get; set; }

        public string pH_Buffer { get; set; }

        public string CEC { get; set; }

        public string CEC_pH_Corrected { get; set; }

        public string BaseSaturation { get; set; }

        public string BaseSaturation_pH_Corrected { get; set; }

        public string KperMg { get; set; }

        public string NO3SubSoil { get; set; }

        public string SalinitySubSoil { get; set; }

        public string Bicarb { get; set; }

        public string P_Olsen { get; set; }

        public string P_MK { get; set; }

        // AKA S
        public string S_SubSoil_ppm { get; set; }

        public string NO3_0_6 { get; set; }

        public string NO3_6_24 { get; set; }

        public string Total_N { get; set; }

        public string VAST { get; set; }

        public string SLAN { get; set; }

        public string ExcessLime { get; set; }

        public string PH_SubSoil { get; set; }

        public string Solvita { get; set; }

        public string H2O_Nitrate { get; set; }

        public string H2O_Ammoniacal { get; set; }

        public string CN_Ratio { get; set; }

        public string Organic_N_WEON { get; set; }

        public string Inorganic_N { get; set; }


        public string MacWEON { get; set; }

        public string WEOC { get; set; }

        public string Total_Est_N_Release { get; set; }

        public string Total_P_H3A { get; set; }

        public string Inorganic_P_H3A { get; set; }

        public string Organic_P_H3A { get; set; }

        public string Available_P2O5 { get; set; }

        public string K_H3A { get; set; }

        public string Ca_H3A { get; set; }

        public string Ca_Sat { get; set; }

        public string Fe_H3A { get; set; }

        public string Al_H3A { get; set; }

        public string Fe_and_Al_Factor { get; set; }

        public string CropStage { get; set; }

        public string ZoneID { get; set; }

        public string LayerID { get; set; }

        public string Acid_Sat { get; set; }

        public string Ca_Colon_Mg { get; set; }

        public string Ca_Plus_Mg_Over_K { get; set; }

        public string Cl_ppm { get; set; }

        public string Clay_Percent { get; set; }

        public string Density { get; set; }

        public string Exch_Acid_KCl { get; set; }

        public string Mg_Colon_K { get; set; }

        public string Mo_ppm { get; set; }

        public string Na_Colon_K { get; set; }

        public string S_ppm { get; set; }

        public string S_SubSoil_lb { get; set; }

        public string S_Value { get; set; }

        public string Test_Units { get; set; }

        public string Sand_Percent { get; set; }

        public string Silt_Percent { get; set; }

        public string Gravel_Percent { get; set; }

        public string P_Percent_Rate { get; set; }

        public string Al_Percent { get; set; }

        public string Al_Percent_Rate { get; set; }

        public string Gfi { get; set; }

        public string P_Kelowna { get; set; }

        public string P_Mehlich_3 { get; set; }

        public string P_Mehlich_2 { get; set; }

        public string P_BSES { get; set; }

        public string Co { get; set; }

        public string Cr { get; set; }

        public string Ni { get; set; }

        public string Pb { get; set; }

        public string BrayP2_ppm { get; set; }

        public string WETK { get; set; }

        // ReSharper disable once InconsistentNaming
        public string Silicon_Supplementary { get; set; }

        public string Si_BSES { get; set; }

        public string Clay_MIR { get; set; }

        public string OM_MIR { get; set; }

        public string N_Category { get; set; }

        public string N_Volatilization { get; set; }

        public string Reserve_K { get; set; }

        public string Yield_Target { get; set; }

        public string Crop { get; set; }

        public string Recommended_N { get; set; }

        public string Recommended_P { get; set; }

        public string Recommended_K { get; set; }

        public string Recommended_Lime { get; set; }

        public string Recommended_Lime_Type { get; set; }

        public string Recommended_Zn { get; set; }

        public string Recommended_S { get; set; }

        // Added from SI12 analysis:

        public string Sampling_Date { get; set; }

        public string PH_CaCl2 { get; set; }

        public string Organic_Carbon { get; set; }

        public string WalkleyBlackOrganicMatter_Percent { get; set; }

        public string Texture2 { get; set; }

        public string NH4 { get; set; }

        public string P_Colwell { get; set; }

        public string PBI_PCol { get; set; }

        public string Ca_cmol { get; set; }

        public string Mg_cmol { get; set; }

        public string K_cmol { get; set; }

        public string Na_cmol { get; set; }

        public string GTRI { get; set; }

        public string ECR { get; set; }

        public string Exchangeable_Acidity { get; set; }

        public string Exchangeable_Al { get; set; }

        public string Exchangeable_H { get; set; }

        public string ECE { get; set; }

        public string TDS { get; set; }

        public string Mn_Index { get; set; }

        public string Zn_Index { get; set; }

        public string TKN { get; set; }

        public string SAR { get; set; }

        public string Mg_Sat { get; set; }

        public string Na_Sat { get; set; }

        public string Excess_Lime_Rating { get; set; }

        public string PH_Woodruff_Buffer { get; set; }

        public string EC_Sat_Paste { get; set; }

        public string KCL_Nitrate { get; set; }

        public string KCL_Ammoniacal { get; set; }

        public string Mg_H3A { get; set; }

        public string SoilMoisture_Percent { get; set; }

        public string Total_P_ppm { get; set; }

        public string Total_Zn_ppm { get; set; }

        public string Total_C_Percent { get; set; }

        public string POX_C_ppm { get; set; }

        public string PermanentWiltingPoint_Percent { get; set; }

        public string Total_N_Percent { get; set; }

        public string H3A_Nitrate_ppm { get; set; }

        public string P_M3 { get; set; }

        public string S_M3 { get; set; }

        public string Al_M3 { get; set; }

        public string B_M3 { get; set; }

        public string Ca_M3 { get; set; }

        public string Ca_MEQ { get; set; }

        public string Cl_SubSoil { get; set; }

        public string Cu_M3 { get; set; }

        public string ExcessLime_SubSoil { get; set; }

        public string Fe_M3 { get; set; }

        public string Field_Capacity { get; set; }

        public string H_MEQ { get; set; }

        public string H2O_Ammoniacal_SubSoil { get; set; }

        public string H2O_Ammoniacal_d3 { get; set; }

        public string IcP_P_M3 { get; set; }

        public string K_M3 { get; set; }

        public string K_MEQ { get; set; }

        public string Mg_M3 { get; set; }

        public string Mg_MEQ { get; set; }

        public string Mn_M3 { get; set; }

        public string N_Mineralizable { get; set; }

        public string Na_H3A { get; set; }

        public string Na_M3 { get; set; }

        public string Na_MEQ { get; set; }

        public string NO3_0_24in { get; set; }

        public string NO3_24in_below { get; set; }

        public string NO3_d3 { get; set; }

        public string NO3_d4 { get; set; }

        public string S_H3A { get; set; }

        public string Zn_M3 { get; set; }

        public string PH_Buffer_Sikora_2 { get; set; }

        public string pH_KCL { get; set; }

        public string pH_1To5Water { get; set; }

        public string T_Value { get; set; }

        public string Al_Sat_Percent { get; set; }

        public string Al_cmol { get; set; }

        public string S_KCL_ppm { get; set; }

        public string S_MCP_ppm { get; set; }

        public string Carbonate_Percent { get; set; }

        public string P_Environmental_Risk_Index { get; set; }

        public string Grass_Tetany_Risk_Index { get; set; }

        public string SoilColour { get; set; }


        public string K_Colwell { get; set; }

        public string Ca_MEQ_SatPaste { get; set; }

        public string K_MEQ_SatPaste { get; set; }

        public string Mg_MEQ_SatPaste { get; set; }

        public string Na_MEQ_SatPaste { get; set; }

        public string Total_Iron { get; set; }

        public string Total_Aluminum { get; set; }

        public string Total_Sodium { get; set; }

        #endregion
    }
}
