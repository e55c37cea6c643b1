/*
 * Builds per-reading summaries from soil test records, rewrites each imported record's sample
 * depth string into a formatted depth, and splits records that carry sub-soil readings into a
 * second, saved record. ProcessImportedSoilTest first gets depth defaults from
 * GetDefaultSoilTestSampleDepths, which checks the farm, then the company, then fixed fallbacks.
 * It then rewrites SampleDepth through SoilTestHelper. When no depth tag is recognised, it passes
 * the record to CreateSubSoilTestFromBlendedSoilTest, then formats and saves the clone that comes
 * back. The farm repository supplies farm settings to both default lookups, and the soil test
 * repository creates the clones. Warnings from every depth formatting call collect in one string
 * per call and are logged once at the end, while GroupSoilTestsBySampleName and
 * GetDefaultPolygridSoilTestSettings stand apart from that import path.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL.Helper;
using NLog;

namespace CropRecordsPCL.Models
{
    /// <summary>
    /// Provides a manager for Soil Test, which can't be managed from the interface directly because reading
    /// a soil test requires a database call. Specifically, it provides a summary of a collection of soil tests.
    /// </summary>
    [SRDISingleton]
    public class ISoilTest_Manager
    {
        /// <summary>
        /// Read by both default lookups to fetch the farm by ID; in each of them the farm's own
        /// settings take precedence over the company's.
        /// </summary>
        private readonly IFarmRepository _farmRepository;
        /// <summary>
        /// Used only to create the cloned sub-soil record in CreateSubSoilTestFromBlendedSoilTest.
        /// </summary>
        private readonly ISoilTestRepository _soilTestRepository;

        /// <summary>
        /// One static logger is shared by all instances; ProcessImportedSoilTest writes its
        /// accumulated depth warnings to it at Error level.
        /// </summary>
        readonly static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Unit codes compared against farm and company SoilTestSampleUnit values and passed to the
        /// depth helpers and UnitConversion; the fixed fallbacks in GetDefaultSoilTestSampleDepths
        /// return one of these two.
        /// </summary>
        public const string UnitInch = "in";
        public const string UnitCentimetre = "cm";

        #region constructors

        /// <summary>
        /// Both repositories are stored as given, with no checks; a null farm repository only fails
        /// when one of the default lookups calls GetByID.
        /// </summary>
        public ISoilTest_Manager(IFarmRepository farmRepository,
            ISoilTestRepository soilTestRepository)
        {
            _farmRepository = farmRepository;
            _soilTestRepository = soilTestRepository;
        }

        #endregion

        /// <summary>
        /// Creates a summary of a soil test.
        /// </summary>
        /// <param name="soilTests"></param>
        /// <returns></returns>
        public SoilTestSummary SoilTestSummary(List<ISoilTest> soilTests)
        {
            // One summary collects the readings of every test in the list; an empty list returns
            // it with nothing added, and a null list throws as soon as the loop starts.
            var result = new SoilTestSummary();

            // Every call for a given test passes that test's field area ID, import date and sample
            // depth alongside the reading, which tie each reading back to the record it came from.
            foreach (var soilTest in soilTests)
            {
                // Numeric readings go through AddIfIsPositiveDecimal with a display label as the
                // second argument; text fields such as Crop, further down, go through AddString
                // instead.
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "pH", soilTest.pH, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Mn", soilTest.Mn, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "NO3", soilTest.NO3, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Cu", soilTest.Cu, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "K", soilTest.K, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Cl", soilTest.Cl, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "P", soilTest.P, soilTest.ImportDate, soilTest.SampleDepth);
                // Salinity passes through DoubleString_Helper.ExactDecimals with an argument of 2
                // before the add, and CEC below uses 1; most other readings are passed exactly as
                // read from the test.
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Salinity", DoubleString_Helper.ExactDecimals(soilTest.Salinity, 2), soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "B", soilTest.B, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Zn", soilTest.Zn, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Texture", soilTest.Texture, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "S", soilTest.S, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "OM %", soilTest.OMPercent, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "P Percent Rate", soilTest.P_Percent_Rate, soilTest.ImportDate, soilTest.SampleDepth);
                // Unlike its neighbours, this value is converted with ToString before the call, so
                // the add receives its text form.
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "NO3 0-12\" ppm", soilTest.NO3_0_12ppm.ToString(), soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Bray P1 ppm", soilTest.BrayP1_ppm, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Mg ppm", soilTest.Magnesium_ppm, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Ca ppm", soilTest.Calcium_ppm, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Iron ppm", soilTest.Iron_ppm, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Al ppm", soilTest.Aluminum_ppm, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Na ppm", soilTest.Na_ppm, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "P Sat %", soilTest.P_SaturationPercent, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Mg %", soilTest.Mg_Percent, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Ca %", soilTest.Ca_Percent, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "H %", soilTest.H_Percent, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Na %", soilTest.Na_Percent, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "K %", soilTest.K_Percent, soilTest.ImportDate, soilTest.SampleDepth);
                // The sample depth string is added here as a reading of its own, as well as being
                // passed as the depth of every reading.
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Sample Depth", soilTest.SampleDepth, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Lab Number", soilTest.LabNumber, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "pH Buffer", soilTest.pH_Buffer, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "CEC", DoubleString_Helper.ExactDecimals(soilTest.CEC, 1), soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "KperMg", soilTest.KperMg, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "NO3 Subsoil", soilTest.NO3SubSoil, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Salinity Subsoil", soilTest.SalinitySubSoil, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Bicarb", soilTest.Bicarb, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "P_Olsen", soilTest.P_Olsen, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "P_MK", soilTest.P_MK, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "S Subsoil ppm", soilTest.S_SubSoil_ppm, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "NO3 0-6\"", soilTest.NO3_0_6, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "NO3 6-24\"", soilTest.NO3_6_24, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Total N", soilTest.Total_N, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "VAST", soilTest.VAST, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "SLAN", soilTest.SLAN, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Excess Lime", soilTest.ExcessLime, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "pH SubSoil", soilTest.PH_SubSoil, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Solvita", soilTest.Solvita, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "H2O Nitrate", soilTest.H2O_Nitrate, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "H2O Ammoniacal", soilTest.H2O_Ammoniacal, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "CN Ratio", soilTest.CN_Ratio, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Organic N WEON", soilTest.Organic_N_WEON, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "InOrganic N", soilTest.Inorganic_N, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "MAC WEON", soilTest.MacWEON, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "WEOC", soilTest.WEOC, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Total Est N Release", soilTest.Total_Est_N_Release, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Total P H3A", soilTest.Total_P_H3A, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Inorganic P H3A", soilTest.Inorganic_P_H3A, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Available P205", soilTest.Available_P2O5, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "K H3A", soilTest.K_H3A, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Ca H3A", soilTest.Ca_H3A, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Ca Sat", soilTest.Ca_Sat, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Fe H3A", soilTest.Fe_H3A, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Fe and Al Factor", soilTest.Fe_and_Al_Factor, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "CropStage", soilTest.CropStage, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "ZoneID", soilTest.ZoneID, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "LayerID", soilTest.LayerID, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "SampleID", soilTest.SampleID, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Test Package", soilTest.TestPackage, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Acid Sat", soilTest.Acid_Sat, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Ca:Mg", soilTest.Ca_Colon_Mg, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "(Ca+Mg)/K AmAc", soilTest.Ca_Plus_Mg_Over_K, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Cl ppm", soilTest.Cl_ppm, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Clay %", soilTest.Clay_Percent, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Density", soilTest.Density, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Exch Acid KCl", soilTest.Exch_Acid_KCl, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Mg:K", soilTest.Mg_Colon_K, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Mo ppm", soilTest.Mo_ppm, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Na:K", soilTest.Na_Colon_K, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "S ppm", soilTest.S_ppm, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "S SubSoil lb", soilTest.S_SubSoil_lb, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "S Value", soilTest.S_Value, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Test Units", soilTest.Test_Units, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Sand %", soilTest.Sand_Percent, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Silt %", soilTest.Silt_Percent, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Gravel %", soilTest.Gravel_Percent, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "P Percent Rate", soilTest.P_Percent_Rate, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Al Percent", soilTest.Al_Percent, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Al Percent Rate", soilTest.Al_Percent_Rate, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Gfi", soilTest.Gfi, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "P Kelowna", soilTest.P_Kelowna, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "P Mehlich_3", soilTest.P_Mehlich_3, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "P Mehlich_2", soilTest.P_Mehlich_2, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Co", soilTest.Co, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Cr", soilTest.Cr, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Ni", soilTest.Ni, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Pb", soilTest.Pb, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "WETK", soilTest.WETK, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Bray P2 ppm", soilTest.BrayP2_ppm, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Silicon Supplementary", soilTest.Silicon_Supplementary, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Clay MIR", soilTest.Clay_MIR, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "OM MIR", soilTest.OM_MIR, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "N Category", soilTest.N_Category, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "N Volatilization", soilTest.N_Volatilization, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Reserve K", soilTest.Reserve_K, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Yield Target", soilTest.Yield_Target, soilTest.ImportDate, soilTest.SampleDepth);
                // Crop and the lime type, zinc, sulphur, sampling date and second texture entries
                // below are text values, so they use AddString rather than the numeric add.
                result.AddString(soilTest.SoilTestFieldAreaID, "Crop", soilTest.Crop, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Recommended N", soilTest.Recommended_N, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Recommended P", soilTest.Recommended_P, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Recommended K", soilTest.Recommended_K, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Recommended Lime", soilTest.Recommended_Lime, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddString(soilTest.SoilTestFieldAreaID, "Recommended Lime Type", soilTest.Recommended_Lime_Type, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddString(soilTest.SoilTestFieldAreaID, "Recommended Zinc", soilTest.Recommended_Zn, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddString(soilTest.SoilTestFieldAreaID, "Recommended Sulphur", soilTest.Recommended_S, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddString(soilTest.SoilTestFieldAreaID, "Sampling Date", soilTest.Sampling_Date, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "PH CaCl2", soilTest.PH_CaCl2, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Organic_Carbon", soilTest.Organic_Carbon, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "WalkleyBlackOrganicMatter_Percent", soilTest.WalkleyBlackOrganicMatter_Percent, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddString(soilTest.SoilTestFieldAreaID, "Texture 2", soilTest.Texture2, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "NH4", soilTest.NH4, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "P Colwell", soilTest.P_Colwell, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "PBI + P Colwell", soilTest.PBI_PCol, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Ca (cmol)", soilTest.Ca_cmol, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Mg (cmol)", soilTest.Mg_cmol, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "K (cmol)", soilTest.K_cmol, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Na (cmol)", soilTest.Na_cmol, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "GTRI", soilTest.GTRI, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "ECR", soilTest.ECR, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Exchangeable Acidity", soilTest.Exchangeable_Acidity, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Exchangeable Al", soilTest.Exchangeable_Al, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Exchangeable H", soilTest.Exchangeable_H, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "ECE", soilTest.ECE, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "TDS", soilTest.TDS, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Mn Index", soilTest.Mn_Index, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Zn Index", soilTest.Zn_Index, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "TKN", soilTest.TKN, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "SAR", soilTest.SAR, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Mg Sat", soilTest.Mg_Sat, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Na Sat", soilTest.Na_Sat, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Excess LimeRating", soilTest.Excess_Lime_Rating, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "PH WoodruffBuffer", soilTest.PH_Woodruff_Buffer, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "EC Sat Paste", soilTest.EC_Sat_Paste, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "KCL_Nitrate", soilTest.KCL_Nitrate, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "KCL_Ammoniacal", soilTest.KCL_Ammoniacal, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Mg_H3A", soilTest.Mg_H3A, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "SoilMoisture_Percent", soilTest.SoilMoisture_Percent, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Total_P_ppm", soilTest.Total_P_ppm, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Total_An_ppm", soilTest.Total_Zn_ppm, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Total_C_Percent", soilTest.Total_C_Percent, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "POX_C_ppm", soilTest.POX_C_ppm, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "PermanentWiltingPoint_Percent", soilTest.PermanentWiltingPoint_Percent, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Total_N_Percent", soilTest.Total_N_Percent, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "H3A_Nitrate_ppm", soilTest.H3A_Nitrate_ppm, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "P_M3", soilTest.P_M3, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "S_M3", soilTest.S_M3, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Al_M3", soilTest.Al_M3, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "B_M3", soilTest.B_M3, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Ca_M3", soilTest.Ca_M3, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Ca_MEQ", soilTest.Ca_MEQ, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Cl_SubSoil", soilTest.Cl_SubSoil, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Cu_M3", soilTest.Cu_M3, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "ExcessLime_SubSoil", soilTest.ExcessLime_SubSoil, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Fe_M3", soilTest.Fe_M3, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Field_Capacity", soilTest.Field_Capacity, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "H_MEQ", soilTest.H_MEQ, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "H2O_Ammoniacal_SubSoil", soilTest.H2O_Ammoniacal_SubSoil, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "H2O_Ammoniacal_d3", soilTest.H2O_Ammoniacal_d3, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "IcP_P_M3", soilTest.IcP_P_M3, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "K_M3", soilTest.K_M3, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "K_MEQ", soilTest.K_MEQ, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Mg_M3", soilTest.Mg_M3, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Mg_MEQ", soilTest.Mg_MEQ, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Mn_M3", soilTest.Mn_M3, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "N_Mineralizable", soilTest.N_Mineralizable, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Na_H3A", soilTest.Na_H3A, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Na_M3", soilTest.Na_M3, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Na_MEQ", soilTest.Na_MEQ, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "NO3_0_24in", soilTest.NO3_0_24in, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "NO3_24in_below", soilTest.NO3_24in_below, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "NO3_d3", soilTest.NO3_d3, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "NO3_d4", soilTest.NO3_d4, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "S_H3A", soilTest.S_H3A, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Zn_M3", soilTest.Zn_M3, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "PH_Buffer_Sikora_2", soilTest.PH_Buffer_Sikora_2, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "pH KCL", soilTest.pH_KCL, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "pH 1:5", soilTest.pH_1To5Water, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "T_Value", soilTest.T_Value, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Al_Sat_Percent", soilTest.Al_Sat_Percent, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Al_cmol", soilTest.Al_cmol, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "S_KCL_ppm", soilTest.S_KCL_ppm, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "S_MCP_ppm", soilTest.S_MCP_ppm, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Carbonate_Percent", soilTest.Carbonate_Percent, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "P_Environmental_Risk_Index", soilTest.P_Environmental_Risk_Index, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Grass_Tetany_Risk_Index", soilTest.Grass_Tetany_Risk_Index, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "SoilColour", soilTest.SoilColour, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "K_Colwell", soilTest.K_Colwell, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Ca_MEQ_SatPaste", soilTest.Ca_MEQ_SatPaste, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "K_MEQ_SatPaste", soilTest.K_MEQ_SatPaste, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Mg_MEQ_SatPaste", soilTest.Mg_MEQ_SatPaste, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Na_MEQ_SatPaste", soilTest.Na_MEQ_SatPaste, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Total_Iron", soilTest.Total_Iron, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Total_Aluminum", soilTest.Total_Aluminum, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Total_Sodium", soilTest.Total_Sodium, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Calcium_pH_Corrected_ppm", soilTest.Calcium_pH_Corrected_ppm, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "CEC_pH_Corrected", soilTest.CEC_pH_Corrected, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "BaseSaturation", soilTest.BaseSaturation, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "BaseSaturation_pH_Corrected", soilTest.BaseSaturation_pH_Corrected, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "P_BSES", soilTest.P_BSES, soilTest.ImportDate, soilTest.SampleDepth);
                result.AddIfIsPositiveDecimal(soilTest.SoilTestFieldAreaID, "Si_BSES", soilTest.Si_BSES, soilTest.ImportDate, soilTest.SampleDepth);
            }
            // The summary is returned as built; nothing here sorts it or merges readings from
            // different tests.
            return result;
        }

        /// <summary>
        /// This method attempts to determine the sample depth from the string, and also attempts to 
        /// convert the sample depth to something that swat+ can use in a formula.
        /// If the sample depth can't be found from the string, a default sample depth will be used.
        /// </summary>
        /// <param name="soilTest"></param>
        /// <param name="company"></param>
        /// <param name="farmID"></param>
        /// <param name="lastFieldAreaId"></param>
        /// <param name="lastSampleDepth"></param>
        public void ProcessImportedSoilTest(ISoilTest soilTest, ICompany company, Guid farmID, Guid lastFieldAreaId, string lastSampleDepth)
        {
            // Defaults are resolved first because several branches below format a depth from them;
            // the tuple is a value-type local, so the unit change below affects only this call.
            var defaults = GetDefaultSoilTestSampleDepths(company, farmID);

            // Only import types whose lowercased name starts with one of these two prefixes are
            // forced into centimetres; ImportType must be non-null here or ToLowerInvariant
            // throws.
            if (soilTest.ImportType.ToLowerInvariant().StartsWith("sasri") || soilTest.ImportType.ToLowerInvariant().StartsWith("agricore"))
            {
                if (string.IsNullOrWhiteSpace(defaults.unit))
                {
                    // A blank unit is simply replaced by centimetres, and the numeric defaults are
                    // kept unchanged.
                    defaults.unit = UnitCentimetre;
                }
                // If the sample depth is in inches, we need to convert it to centimetres because that's what the sample depth is in.
                else if (defaults.unit == UnitInch)
                {
                    defaults.unit = UnitCentimetre;
                    // Both bounds are converted and rounded to whole numbers. With a standard inch
                    // conversion, 6 in gives 15.24 and becomes 15, and 24 in gives 60.96 and
                    // becomes 61; Math.Round uses banker's rounding at exact halves. Units other
                    // than inch or blank are left untouched.
                    defaults.sampleDepth0 = (long)Math.Round(UnitConversion.ConvertUnits(defaults.sampleDepth0, UnitInch, UnitCentimetre));
                    defaults.sampleDepth1 = (long)Math.Round(UnitConversion.ConvertUnits(defaults.sampleDepth1, UnitInch, UnitCentimetre));
                }
            }

            // Starts as true; only the two branches that recognise a tagged depth clear it, so
            // every other path goes on to the sub-soil clone check below.
            var isBlendedSoilTest = true;
            // Passed by ref to every formatting call in this method, so the warnings from all of
            // them are logged together at the end.
            string warningString = string.Empty;

            // This checks if the sample depth is formatted like a regular sample depth, then converts to the swat+ format and updates
            // the object being processed by this method.
            if (SoilTestHelper.TryParseSoilTestSampleDepth(soilTest.SampleDepth, defaults.unit, out long depth0, out long depth1, out string unit)
                && depth0 > 0)
            {
                // A depth counts as tagged only if it parses and its top value is positive; a
                // parse whose top is 0 falls through to the later branches.
                isBlendedSoilTest = false;

                // The raw string, the parsed bounds and unit, and the sub-soil depth label go to
                // the helper, and the formatted string it returns replaces SampleDepth.
                SoilTestHelper.GetFormattedSoilTestSampleDepth(soilTest.SampleDepth, depth0, depth1, unit, SwatConstants.SoilTests.Depths.SubSoil, out string sampleDepth, ref warningString);

                // Only the in-memory record changes; this method never saves the original test,
                // only the clone created further down.
                soilTest.SampleDepth = sampleDepth;
            }
            else if (soilTest.SampleDepth == SwatConstants.SoilTests.Depths.SubSoil && soilTest.ImportType == "WardLaboratoriesV2")
            {
                // A record already labelled with the sub-soil constant, from this one import type,
                // is formatted from the company's own depth settings rather than from the resolved
                // defaults.
                isBlendedSoilTest = false;

                SoilTestHelper.GetFormattedSoilTestSampleDepth(soilTest.SampleDepth, company.SoilTestSampleDepth0, company.SoilTestSampleDepth1, company.SoilTestSampleUnit, SwatConstants.SoilTests.Depths.SubSoil, out var sampleDepth, ref warningString);

                soilTest.SampleDepth = sampleDepth;
            }
            else
            {
                // There are some soil test files that specify the difference between the top and bottom of the sample depth in the sample
                // name. This is true for some Microsoft Access files and some other imports.
                if (double.TryParse(soilTest.SampleDepth, out double sampleDepthDifference) && soilTest.SoilTestFieldAreaID == lastFieldAreaId)
                {
                    // This branch is reached only when SampleDepth is a plain number and the test
                    // shares its field area with the previous one. double.TryParse uses the
                    // current culture, so "6" qualifies but "0-6" does not. The previous row's
                    // depth is parsed again to find where this layer starts.
                    if (SoilTestHelper.TryParseSoilTestSampleDepth(lastSampleDepth, defaults.unit, out var lastDepth0, out var lastDepth1, out var lastUnit))
                    {
                        // The previous row's bottom (lastDepth1) and the rounded difference are
                        // passed with the default unit; for example, a previous depth parsing to 0
                        // and 6 with a value of "6.4" passes 6 and 6.
                        soilTest.SampleDepth = SoilTestHelper.CreateFormattedSampleDepth(lastDepth1, (long)Math.Round(sampleDepthDifference), defaults.unit);
                    }
                    else
                    {
                        // When the previous depth can't be parsed, the layer is taken to start at
                        // 0, so a value of "6" passes 0 and 6.
                        soilTest.SampleDepth = SoilTestHelper.CreateFormattedSampleDepth(0L, (long)Math.Round(sampleDepthDifference), defaults.unit);
                    }
                }
                else
                {
                    // Any other untagged depth is formatted as a standard layer running from 0 to
                    // the default top depth, for example 0 to 6 in with the 6/24 inch defaults.
                    // isBlendedSoilTest stays true on this path and on both difference paths
                    // above.
                    SoilTestHelper.GetFormattedSoilTestSampleDepth(soilTest.SampleDepth, 0, defaults.sampleDepth0, defaults.unit, SwatConstants.SoilTests.Depths.Standard, out string sampleDepth, ref warningString);

                    soilTest.SampleDepth = sampleDepth;
                }
            }

            // Runs for every record whose depth was not recognised as tagged, whether or not it
            // has sub-soil readings; the clone helper makes that check and returns null when there
            // are none.
            if (isBlendedSoilTest)
            {
                // Assume that untagged soil tests are really just a sub-soil test that has accidentally overflowed into the
                // next field area.
                // When this occurs, clone the soil test and set the sample depth directly because we won't need to try to
                // parse the sample depth field or default to a standard sample depth.
                var clonedSoilTestWithSubSoilSampleDepth = CreateSubSoilTestFromBlendedSoilTest(soilTest);

                // Null means none of the sub-soil fields held a positive value, so nothing is
                // created or saved.
                if (clonedSoilTestWithSubSoilSampleDepth != null)
                {
                    string subSoilSampleDepth;

                    // The original's SampleDepth was already rewritten above, so this parses the
                    // formatted value. If it parses, the clone's layer runs from the original's
                    // bottom to the default sub-soil depth, in the parsed unit.
                    if (SoilTestHelper.TryParseSoilTestSampleDepth(soilTest.SampleDepth, defaults.unit, out var parsedDepth0, out var parsedDepth1, out var parsedUnit))
                    {
                        SoilTestHelper.GetFormattedSoilTestSampleDepth(clonedSoilTestWithSubSoilSampleDepth.SampleDepth, parsedDepth1, defaults.sampleDepth1, parsedUnit, "Sub-soil", out subSoilSampleDepth, ref warningString);
                    }
                    else
                    {
                        // Otherwise the clone spans the two resolved defaults, for example 6 to 24
                        // in.
                        SoilTestHelper.GetFormattedSoilTestSampleDepth(clonedSoilTestWithSubSoilSampleDepth.SampleDepth, defaults.sampleDepth0, defaults.sampleDepth1, defaults.unit, "Sub-soil", out subSoilSampleDepth, ref warningString);
                    }

                    // The clone's depth was left empty when it was created, so this assignment
                    // gives it its only depth value before it is saved.
                    clonedSoilTestWithSubSoilSampleDepth.SampleDepth = subSoilSampleDepth;

                    // Persists only the clone; the original record is left for the caller to
                    // handle.
                    clonedSoilTestWithSubSoilSampleDepth.Save();
                }
            }

            // Warnings are logged only when at least one was written and a company is known,
            // prefixed with the company name; with a null company they are dropped.
            if (!string.IsNullOrWhiteSpace(warningString) && company != null)
            {
                logger.Error(company.CompanyName + warningString);
            }
        }

        /// <summary>
        /// A series of 'if' statements will determine what the default sample depths for a company should be.
        /// The format is (default minimum depth, default maximum depth, default unit).
        /// </summary>
        /// <param name="company"></param>
        /// <param name="farmID"></param>
        /// <returns></returns>
        public (long sampleDepth0, long sampleDepth1, string unit) GetDefaultSoilTestSampleDepths(ICompany company, Guid farmID)
        {
            // Two specific company IDs are matched through the ID's string form; a null company
            // makes both comparisons false through the null-conditional operator.
            var isFirstInchDefaultCompany = company?.CompanyID.ToString() == "48e00a9a-1dd5-4059-bfd7-07b1dd54a03e";
            var isSecondInchDefaultCompany = company?.CompanyID.ToString() == "b18b24fc-a993-4d39-8430-26cc861a9530";

            // The farm is fetched on every call, even when company settings end up being used,
            // because the farm check comes first.
            var farm = _farmRepository.GetByID(farmID);

            // These starting values are the result whenever no branch below matches, for instance
            // when the farm isn't in the database and the company has no settings.
            long sampleDepth0 = 6;
            long sampleDepth1 = 24;
            string unit = UnitInch;

            // Check if the farm has a value set.
            if (farm.ExistsInDatabase && !string.IsNullOrWhiteSpace(farm.SoilTestSampleUnit) && farm.SoilTestSampleDepth0 > 0)
            {
                // Farm settings apply only when the farm exists, has a non-blank unit and has a
                // positive top depth; the bottom depth is copied as stored.
                sampleDepth0 = farm.SoilTestSampleDepth0;
                sampleDepth1 = farm.SoilTestSampleDepth1;
                unit = farm.SoilTestSampleUnit;
            }
            // Check if the company has a value set.
            else if (company != null && !string.IsNullOrWhiteSpace(company.SoilTestSampleUnit) && company.SoilTestSampleDepth0 > 0)
            {
                // Company settings are used under the same unit and top-depth conditions, and only
                // when the farm supplies none.
                sampleDepth0 = company.SoilTestSampleDepth0;
                sampleDepth1 = company.SoilTestSampleDepth1;
                unit = company.SoilTestSampleUnit;
            }
            // These are exceptions for companies that just want a certain unit by default.
            else if (isFirstInchDefaultCompany || isSecondInchDefaultCompany)
            {
                // The two matched companies get 8 to 24 in only when neither their farm nor their
                // company record supplies depths.
                sampleDepth0 = 8;
                sampleDepth1 = 24;
                unit = UnitInch;
            }
            // This is the default if no depth can be found. The farm's country affects the set unit here.
            else if (farm.ExistsInDatabase)
            {
                // Country is compared exactly, so only the strings Canada and USA select 6 to 24
                // in; any other country, including a blank one, gets 15 to 60 cm.
                if (farm.Country == "Canada" || farm.Country == "USA")
                {
                    sampleDepth0 = 6;
                    sampleDepth1 = 24;
                    unit = UnitInch;
                }
                else
                {
                    sampleDepth0 = 15;
                    sampleDepth1 = 60;
                    unit = UnitCentimetre;
                }
            }

            // Returned as a named tuple, so callers such as ProcessImportedSoilTest receive a copy
            // they can change freely.
            return (sampleDepth0, sampleDepth1, unit);
        }

        /// <summary>
        /// Resolves polygrid sampling defaults in the same order as the depth defaults: farm, then
        /// company, then a built-in fallback.
        /// </summary>
        public (double areaPerSample, string selectionStrategy) GetDefaultPolygridSoilTestSettings(ICompany company, Guid farmID)
        {
            // AcresUnit is read before ExistsInDatabase is checked, so even an unsaved farm sets
            // the fallback: exactly "hectares" gives 1, anything else gives 2.
            var farm = _farmRepository.GetByID(farmID);

            // Configured default: 2 acres per sample or 1 hectare per sample.
            double areaPerSampleDefault = farm.AcresUnit == "hectares"? 1 : 2;

            // Configured default: Standard
            string samplingStrategyDefault = "Standard";
            
            // The farm's area per sample wins when positive, and its strategy is used with it
            // unless null, in which case Standard stays.
            if (farm.ExistsInDatabase && farm.PolygridSoilTestAreaPerSampleDefault > 0)
            {
                areaPerSampleDefault = farm.PolygridSoilTestAreaPerSampleDefault;
                samplingStrategyDefault = farm.PolygridSoilTestSampleLocationSelectionStrategyDefault ?? samplingStrategyDefault;
            }
            else if (company != null && company.PolygridSoilTestAreaPerSampleDefault > 0)
            {
                // The company's strategy is taken only together with its positive area; a farm
                // strategy without a positive farm area is ignored. Example: a farm in hectares
                // with no area set, and a company area of 3 with a null strategy, returns 3 and
                // Standard.
                areaPerSampleDefault = company.PolygridSoilTestAreaPerSampleDefault;
                samplingStrategyDefault = company.PolygridSoilTestSampleLocationSelectionStrategyDefault ?? samplingStrategyDefault;
            }

            return (areaPerSampleDefault, samplingStrategyDefault);
        }

        /// <summary>
        /// Check if it's a sub-soil test, and clone it if it is.
        /// Returns null if the soil test isn't a valid sub-soil test.
        /// </summary>
        /// <param name="soilTest"></param>
        /// <returns></returns>
        private ISoilTest CreateSubSoilTestFromBlendedSoilTest(ISoilTest soilTest)
        {
            // The clone call also adds a new soil test to the table.
            ISoilTest result = null;

            // This is a 'blended' soil test if it has at least one reading for a sub-soil value, so it should be cloned to store the sub-soil information.
            // Note: we don't bother to copy texture 2 into this new soil test because it's always the same as texture.
            if (Helper.ConvertNumbers.IsPositiveDecimal(soilTest.NO3SubSoil) || Helper.ConvertNumbers.IsPositiveDecimal(soilTest.NO3_6_24) || Helper.ConvertNumbers.IsPositiveDecimal(soilTest.PH_SubSoil) || Helper.ConvertNumbers.IsPositiveDecimal(soilTest.SalinitySubSoil) || Helper.ConvertNumbers.IsPositiveDecimal(soilTest.S_SubSoil_lb) || Helper.ConvertNumbers.IsPositiveDecimal(soilTest.S_SubSoil_ppm) || Helper.ConvertNumbers.IsPositiveDecimal(soilTest.Cl_SubSoil) || Helper.ConvertNumbers.IsPositiveDecimal(soilTest.ExcessLime_SubSoil) || Helper.ConvertNumbers.IsPositiveDecimal(soilTest.H2O_Ammoniacal_SubSoil))
            {
                // The new record comes from the repository's CreateNew; this method only fills it
                // in and leaves saving to ProcessImportedSoilTest.
                result = _soilTestRepository.CreateNew();

                // Identity and import metadata are copied so the clone sits on the same field
                // area, location, field and import as the original; measurement fields not set
                // here keep whatever CreateNew gave them.
                result.GPSLocationID = soilTest.GPSLocationID;
                result.FieldID = soilTest.FieldID;
                result.ImportDate = soilTest.ImportDate;
                result.ImportDescription = soilTest.ImportDescription;
                result.ImportedByFarmContactID = soilTest.ImportedByFarmContactID;
                result.ImportFileName = soilTest.ImportFileName;
                if (!string.IsNullOrEmpty(soilTest.ImportIdentifier))
                {
                    // The suffix marks the clone's identifier; when the source identifier is null
                    // or empty, the clone's identifier is left as CreateNew set it.
                    result.ImportIdentifier = soilTest.ImportIdentifier + " (sub-soil)";
                }
                result.ImportPath = soilTest.ImportPath;
                result.ImportType = soilTest.ImportType;
                result.LabNumber = soilTest.LabNumber;
                result.LayerID = soilTest.LayerID;
                result.PercentOfField = soilTest.PercentOfField;
                result.ReportDate = soilTest.ReportDate;
                result.ReportNumber = soilTest.ReportNumber;
                // Cleared so the caller can format a fresh sub-soil depth; that formatting call
                // receives this empty string as its raw input.
                result.SampleDepth = string.Empty;
                result.SampleID = soilTest.SampleID;
                result.SoilTestFieldAreaID = soilTest.SoilTestFieldAreaID;
                result.SoilTestSampleNameID = soilTest.SoilTestSampleNameID;
                result.SoilTestSampleNameRaw = soilTest.SoilTestSampleNameRaw;
                result.TestPackage = soilTest.TestPackage;
                result.Test_Units = soilTest.Test_Units;
                result.VariableRatePrescriptionID = soilTest.VariableRatePrescriptionID;
                result.ZoneID = soilTest.ZoneID;

                result.UseForNYear = soilTest.UseForNYear;

                // Need to make sure that the SoilTestImportID for the subsoil value is populated.
                result.SoilTestImportID = soilTest.SoilTestID;

                // Each of the nine sub-soil readings tested above moves into a top-level field on
                // the clone, so SoilTestSummary reports them under the ordinary labels; for
                // example PH_SubSoil becomes the clone's pH.
                result.NO3 = soilTest.NO3SubSoil;
                result.NO3_0_6 = soilTest.NO3_6_24;
                result.pH = soilTest.PH_SubSoil;
                result.Salinity = soilTest.SalinitySubSoil;
                result.S = soilTest.S_SubSoil_lb;
                result.S_ppm = soilTest.S_SubSoil_ppm;
                result.Cl = soilTest.Cl_SubSoil;
                result.ExcessLime = soilTest.ExcessLime_SubSoil;
                result.H2O_Ammoniacal = soilTest.H2O_Ammoniacal_SubSoil;
            }

            // Null when none of the nine sub-soil fields is a positive decimal.
            return result;
        }

        /// <summary>
        /// This method converts the flat list of soil tests into a dictionary of readings. The key to the dictionary
        /// is the sample name, and the value is a list of readings that exactly match that sample name.
        /// </summary>
        /// <param name="soilTests"></param>
        /// <returns></returns>
        public Dictionary<string, List<ISoilTest>> GroupSoilTestsBySampleName(List<ISoilTest> soilTests)
        {
            // Each distinct SoilTestSampleNameRaw value becomes a key, and its list keeps the
            // matching tests in input order; an empty input returns an empty dictionary.
            var result = new Dictionary<string, List<ISoilTest>>();

            foreach (var soilTest in soilTests)
            {
                soilTest.SoilTestSampleNameRaw.ToLowerInvariant().RemoveSpecialCharacters();
                soilTest.SoilTestSampleNameRaw.Replace(" ", "");

                // The first test with a new name creates and registers the list, and later tests
                // with the same name find it through TryGetValue and append to it.
                if (!result.TryGetValue(soilTest.SoilTestSampleNameRaw, out var sampleSet))
                {
                    sampleSet = new List<ISoilTest>();
                    result.Add(soilTest.SoilTestSampleNameRaw, sampleSet);
                }

                sampleSet.Add(soilTest);
            }

            return result;
        }
    }
}
