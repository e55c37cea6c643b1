/*
 * Builds one soil test row of the variable rate map report for a single field area. GetSoilTestRow
 * loads the area's soil tests from the field repository and picks the most recent one at the
 * prescription date. That test supplies the test date and a first set of nutrient values. It then
 * calls SetNutrients, which asks the nutrients summary generator for the same date and fills the
 * full set of soil columns. Last, the prescription manager supplies N values for up to three
 * years, and every value is stored on the row as a display string.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.SoilTest.NutrientsSummary;
using CropRecordsPCL.NutrientPPM;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsPCL.Reports
{
    /// <summary>
    /// Holds only the three collaborators passed to the constructor, which are assigned there and
    /// nowhere else, so no state carries over from one row to the next.
    /// </summary>
    [SRDISingletonAsInterfaces]
    public class VariableRateMapReportSoilTestLoader : IVariableRateMapReportSoilTestLoader
    {
        /// <summary>
        /// Source of the field area's soil test list and of the most recent test at a date; every
        /// later lookup in GetSoilTestRow starts from the list it returns.
        /// </summary>
        IFieldRepository _fieldRepository;
        /// <summary>
        /// Produces the nutrient summary read by both GetSoilTestRow and SetNutrients.
        /// </summary>
        INutrientsSummaryListGenerator _nutrientsSummaryListGenerator;
        /// <summary>
        /// Supplies the per-year N values for the N1 to N3 columns.
        /// </summary>
        IVariableRatePrescription_Manager _variableRatePrescriptionManager;
        public VariableRateMapReportSoilTestLoader(IFieldRepository fieldRepository, INutrientsSummaryListGenerator nutrientsSummaryListGenerator, IVariableRatePrescription_Manager variableRatePrescriptionManager)
        {
            _fieldRepository = fieldRepository;
            _nutrientsSummaryListGenerator = nutrientsSummaryListGenerator;
            _variableRatePrescriptionManager = variableRatePrescriptionManager;
        }

        /// <summary>
        /// Always returns a new row, even when the field area has no soil test at the prescription
        /// date.
        /// </summary>
        public VariableRateMapReportSoilTest GetSoilTestRow(ISoilTestFieldArea soilTestFieldArea, double percentOfField, IVariableRatePrescription variableRatePrescription, IField field, IFarm farm, bool use_P_Olsen, int maxSoilTestNYear, List<int> mostRecentThreeNYears)
        {
            VariableRateMapReportSoilTest soilTestRow = new VariableRateMapReportSoilTest();

            // The format "0" rounds to a whole number: 37.6 becomes "38" and 12.4 becomes "12".
            soilTestRow.PercentOfField = percentOfField.ToString("0");

            Guid soilTestFieldAreaID = soilTestFieldArea.SoilTestFieldAreaID;
            soilTestRow.FieldAreaName = soilTestFieldArea.FieldArea;
            // This one list feeds the most recent test lookups, the nutrient summaries, the
            // texture lookup and the N loop.
            var listoFsoilTests = _fieldRepository.SoilTestsForFieldArea(field, soilTestFieldAreaID);
            var soilTest = _fieldRepository.MostRecentSoilTestForFieldAreaAtDate(field, listoFsoilTests, variableRatePrescription.PrescriptionDate);

            // Prefers the most recent complete test for the date; when none exists it falls back
            // to the plain most recent test, so soilTestWithN is non-null whenever soilTest is,
            // which the block below relies on.
            var soilTestWithN = IField_Manager.MostRecentCompleteSoilTestsForFieldAreaAtDate(field, listoFsoilTests, variableRatePrescription.PrescriptionDate);
            if (soilTestWithN == null) soilTestWithN = soilTest;


            // Without a soil test at the prescription date, CMPTDate and this first nutrient block
            // stay unset; the texture, SetNutrients and N steps after it run either way.
            if (soilTest != null)
            {
                // ReportDate is moved to the farm's local time before formatting, so the shown day
                // follows the farm's clock; the format gives an abbreviated month name, a
                // two-digit day and a four-digit year.
                DateTime cmptDateLocal = soilTestWithN.ReportDate.ToFarmLocalTime(farm);
                soilTestRow.CMPTDate = cmptDateLocal.ToString("MMM dd, yyyy");

                // The generator gets the whole list and the prescription date, not the single test
                // picked above, so these values need not come from soilTest.
                var nutrientAverages = _nutrientsSummaryListGenerator.GetMostRecentNutrientsForFieldAreaAtDate(listoFsoilTests, variableRatePrescription.PrescriptionDate);
                string omPercent = nutrientAverages.OMPercent;
                string pH = nutrientAverages.pH;

                string P = nutrientAverages.P;
                string K = nutrientAverages.K;
                string S = nutrientAverages.S;
                string Cl = nutrientAverages.Cl;
                string Zn = nutrientAverages.Zn;
                string Cu = nutrientAverages.Cu;
                string B = nutrientAverages.B;
                string salinity = nutrientAverages.Salinity;
                string calcium_ppm = nutrientAverages.Calcium_ppm;
                string magnesium_ppm = nutrientAverages.Magnesium_ppm;
                string cec = nutrientAverages.CEC;
                string mn = nutrientAverages.Mn;

                // A value that fails to parse, null included, shows as 0.0: an OM of "3.46"
                // becomes "3.5" and a blank one becomes "0.0".
                double omPercentDouble = 0;
                if (double.TryParse(omPercent, out omPercentDouble) == false) omPercentDouble = 0;
                soilTestRow.OMPercent = String.Format("{0:0.0}", omPercentDouble);

                double pHdouble = 0;
                if (double.TryParse(pH, out pHdouble) == false) pHdouble = 0;
                soilTestRow.PH = String.Format("{0:0.0}", pHdouble);

                // P through Mn are copied as returned, with no parsing or rounding.
                soilTestRow.P = P;
                soilTestRow.K = K;
                soilTestRow.S = S;
                soilTestRow.Cl = Cl;
                soilTestRow.Calcium_ppm = calcium_ppm;
                soilTestRow.Magnesium_ppm = magnesium_ppm;
                soilTestRow.CEC = cec;
                soilTestRow.Mn = mn;

                // Zn, Cu and B follow the same rule as OM and pH: one decimal, and 0.0 for
                // anything that does not parse.
                double ZnDouble = 0;
                if (double.TryParse(Zn, out ZnDouble) == false) ZnDouble = 0;
                soilTestRow.Zn = String.Format("{0:0.0}", ZnDouble);

                double CuDouble = 0;
                if (double.TryParse(Cu, out CuDouble) == false) CuDouble = 0;
                soilTestRow.Cu = String.Format("{0:0.0}", CuDouble);

                double BDouble = 0;
                if (double.TryParse(B, out BDouble) == false) BDouble = 0;
                soilTestRow.B = String.Format("{0:0.0}", BDouble);

                double salinityDouble = 0;
                // Only an exact empty string skips parsing. A null or non-numeric salinity stays 0,
                // like the nutrients above.
                if (String.Compare(salinity, "") != 0)
                {
                    if (!double.TryParse(salinity, out salinityDouble)) salinityDouble = 0;
                }
                // Salinity shows two decimals, so 0.456 becomes "0.46".
                soilTestRow.Salinity = String.Format("{0:0.00}", salinityDouble);
            }


            // Texture comes only from a test that the prescription resolves from this list and
            // that is flagged as existing in the database.
            var soilTestForFieldAreaAndNYear = variableRatePrescription.ISoilTestForFieldArea(listoFsoilTests);
            if (soilTestForFieldAreaAndNYear != null && soilTestForFieldAreaAndNYear.ExistsInDatabase == true)
            {
                soilTestRow.Texture = soilTestForFieldAreaAndNYear.Texture;
            }

            // SetNutrients writes its own values for OMPercent, PH, P, K, S, Cl, Zn, Cu, B,
            // Salinity, Calcium_ppm, Magnesium_ppm, CEC, Mn and Texture, replacing those set
            // above. CMPTDate and PercentOfField keep the values given here.
            SetNutrients(variableRatePrescription, use_P_Olsen, soilTestRow, listoFsoilTests);

            // nYearIndex maps the position in mostRecentThreeNYears onto N1, N2 and N3. Only the
            // first three positions are stored, and an empty list leaves all three columns unset.
            int nYearIndex = 0;
            foreach (int nYear in mostRecentThreeNYears)
            {
                // The N lookup is handed a fresh List built from the soil tests on each pass.
                string nValue = _variableRatePrescriptionManager.GetNForFieldAreaAndYear(variableRatePrescription, listoFsoilTests.ToList(), nYear);
                // LimitDecimals with 0 limits each N value to no decimal places before it is
                // placed by position.
                nValue = DoubleString_Helper.LimitDecimals(nValue, 0);
                if (nYearIndex == 0)
                {
                    soilTestRow.N1 = nValue;
                }
                else if (nYearIndex == 1)
                {
                    soilTestRow.N2 = nValue;
                }
                else if (nYearIndex == 2)
                {
                    soilTestRow.N3 = nValue;
                }
                // Advanced on every pass, so the third year listed always lands in N3.
                nYearIndex++;
            }

            return soilTestRow;

        }

        /// <summary>
        /// Fills nearly every soil column of the row from one nutrient summary for the area at the
        /// prescription date. Numeric columns go through DoubleString_Helper with a fixed number of
        /// decimals per column; many others are copied unchanged as strings.
        /// </summary>
        private void SetNutrients(IVariableRatePrescription variableRatePrescription, bool Use_P_Olsen, VariableRateMapReportSoilTest soilTestRow, List<ISoilTest> allSoilTestsForFieldArea)
        {
            var nutri = _nutrientsSummaryListGenerator.GetMostRecentNutrientsForFieldAreaAtDate(allSoilTestsForFieldArea, variableRatePrescription.PrescriptionDate);
            string boronRaw = nutri.B;
            string saliniyRaw = nutri.Salinity;

            // OM, both pH readings, Zn and Cu go through ExactDecimals with one decimal rather
            // than LimitDecimals.
            soilTestRow.OMPercent = DoubleString_Helper.ExactDecimals(nutri.OMPercent, 1);
            soilTestRow.PH = DoubleString_Helper.ExactDecimals(nutri.pH, 1);
            soilTestRow.pH_1To5Water = DoubleString_Helper.ExactDecimals(nutri.pH_1To5Water, 1);

            // P is empty when the consolidated value is blank. Otherwise it is the value limited
            // to 0 decimals, followed by its source in brackets when one is given: a value of "23"
            // with source "Olsen" gives "23 (Olsen)".
            soilTestRow.P = String.IsNullOrWhiteSpace(nutri.P_Consolidated) == true ? String.Empty : String.IsNullOrWhiteSpace(nutri.P_ConsolidatedSource) == true ? DoubleString_Helper.LimitDecimals(nutri.P_Consolidated, 0) : DoubleString_Helper.LimitDecimals(nutri.P_Consolidated, 0) + " (" + nutri.P_ConsolidatedSource + ")";

            soilTestRow.K = DoubleString_Helper.LimitDecimals(nutri.K, 0);


            // SampleDepth is stored on the row first because the depth range below is read back
            // from the row.
            soilTestRow.SampleDepth = nutri.SampleDepth;
            // GetSampleDepthInInches turns the depth text into a minimum (Item1) and maximum
            // (Item2) in inches, with 8 and 24 passed as its other two arguments.
            var depth = CropRecordsPCL.Models.SoilTestHelper.GetSampleDepthInInches(soilTestRow.SampleDepth, 8, 24);
            double sampleDepthMinInches = depth.Item1;
            double sampleDepthMaxInches = depth.Item2;

            // S and Cl are converted from their consolidated value and unit into pounds over that
            // depth range, then shown as whole numbers. A different sample depth therefore changes
            // these two columns even for the same lab reading.
            var Ssample = NutrientWeightPerAcreCalculator.ConvertNutrientToPounds(nutri.S_Consolidated, nutri.S_ConsolidatedUnit, sampleDepthMinInches, sampleDepthMaxInches);
            soilTestRow.S = DoubleString_Helper.LimitDecimals(Ssample, 0);

            var Clsample = NutrientWeightPerAcreCalculator.ConvertNutrientToPounds(nutri.Cl_Consolidated, nutri.Cl_ConsolidatedUnit, sampleDepthMinInches, sampleDepthMaxInches);
            soilTestRow.Cl = DoubleString_Helper.LimitDecimals(Clsample, 0);

            soilTestRow.Zn = DoubleString_Helper.ExactDecimals(nutri.Zn, 1);
            soilTestRow.Cu = DoubleString_Helper.ExactDecimals(nutri.Cu, 1);


            // Boron shows one decimal, with 0.0 for null, blank or non-numeric text.
            double boronDouble = 0;
            if (double.TryParse(boronRaw, out boronDouble) == false) boronDouble = 0;
            soilTestRow.B = string.Format("{0:0.0}", boronDouble);

            // Only an exact empty string gives 0.00 here. Any other salinity text goes to
            // double.Parse, which throws on null or non-numeric input, unlike the TryParse used
            // for salinity in GetSoilTestRow.
            double salinityDouble = 0;
            if (string.Compare(saliniyRaw, "") != 0)
            {
                salinityDouble = double.Parse(saliniyRaw);
            }
            soilTestRow.Salinity = string.Format("{0:0.00}", salinityDouble);

            // The nitrate and nitrogen figures, VAST, SLAN, the P extractions and the cation ppm
            // values are limited to whole numbers.
            soilTestRow.NO3_0_6 = DoubleString_Helper.LimitDecimals(nutri.NO3_0_6, 0);
            soilTestRow.NO3_6_24 = DoubleString_Helper.LimitDecimals(nutri.NO3_6_24, 0);
            soilTestRow.Total_N = DoubleString_Helper.LimitDecimals(nutri.Total_N, 0);
            soilTestRow.NO3 = DoubleString_Helper.LimitDecimals(nutri.NO3, 0);
            soilTestRow.NO3_SubSoil = DoubleString_Helper.LimitDecimals(nutri.NO3Subsoil, 0);
            soilTestRow.VAST = DoubleString_Helper.LimitDecimals(nutri.VAST, 0);
            soilTestRow.SLAN = DoubleString_Helper.LimitDecimals(nutri.SLAN, 0);
            soilTestRow.P_Bray = DoubleString_Helper.LimitDecimals(nutri.P_Bray, 0);
            soilTestRow.P_Olsen = DoubleString_Helper.LimitDecimals(nutri.P_Olsen, 0);
            soilTestRow.Calcium_ppm = DoubleString_Helper.LimitDecimals(nutri.Calcium_ppm, 0);
            soilTestRow.Magnesium_ppm = DoubleString_Helper.LimitDecimals(nutri.Magnesium_ppm, 0);
            soilTestRow.Mn = DoubleString_Helper.LimitDecimals(nutri.Mn, 0);
            soilTestRow.Fe = DoubleString_Helper.LimitDecimals(nutri.Fe, 0);
            soilTestRow.Al = DoubleString_Helper.LimitDecimals(nutri.Al, 0);
            soilTestRow.Na = DoubleString_Helper.LimitDecimals(nutri.Na, 0);
            // Subsoil salinity keeps two decimals, as topsoil salinity does. Excess lime, subsoil
            // pH, buffer pH, CEC and the C:N ratio keep one.
            soilTestRow.Salinity_SubSoil = DoubleString_Helper.LimitDecimals(nutri.SalinitySubSoil, 2);
            soilTestRow.ExcessLime = DoubleString_Helper.LimitDecimals(nutri.ExcessLime, 1);
            soilTestRow.PH_SubSoil = DoubleString_Helper.LimitDecimals(nutri.PH_SubSoil, 1);
            soilTestRow.PH_Buffer = DoubleString_Helper.LimitDecimals(nutri.PH_Buffer, 1);
            soilTestRow.CEC = DoubleString_Helper.LimitDecimals(nutri.CEC, 1);
            soilTestRow.Solvita = DoubleString_Helper.LimitDecimals(nutri.Solvita, 0);
            soilTestRow.H2O_Nitrate = DoubleString_Helper.LimitDecimals(nutri.H2O_Nitrate, 0);
            soilTestRow.H2O_Ammoniacal = DoubleString_Helper.LimitDecimals(nutri.H2O_Ammoniacal, 0);
            soilTestRow.CN_Ratio = DoubleString_Helper.LimitDecimals(nutri.CN_Ratio, 1);

            // This group is limited to whole numbers, except the three H3A phosphorus forms and
            // the base cation percentages from K_Percent to H_Percent, which keep one decimal.
            soilTestRow.Organic_N_WEON = DoubleString_Helper.LimitDecimals(nutri.Organic_N_WEON, 0);
            soilTestRow.Inorganic_N = DoubleString_Helper.LimitDecimals(nutri.Inorganic_N, 0);
            soilTestRow.MacWEON = DoubleString_Helper.LimitDecimals(nutri.MacWEON, 0);
            soilTestRow.WEOC = DoubleString_Helper.LimitDecimals(nutri.WEOC, 0);
            soilTestRow.Total_Est_N_Release = DoubleString_Helper.LimitDecimals(nutri.Total_Est_N_Release, 0);
            soilTestRow.Total_P_H3A = DoubleString_Helper.LimitDecimals(nutri.Total_P_H3A, 1);
            soilTestRow.Inorganic_P_H3A = DoubleString_Helper.LimitDecimals(nutri.Inorganic_P_H3A, 1);
            soilTestRow.Organic_P_H3A = DoubleString_Helper.LimitDecimals(nutri.Organic_P_H3A, 1);
            soilTestRow.Available_P2O5 = DoubleString_Helper.LimitDecimals(nutri.Available_P2O5, 0);
            soilTestRow.P_Sat = DoubleString_Helper.LimitDecimals(nutri.P_Sat, 0);
            soilTestRow.K_H3A = DoubleString_Helper.LimitDecimals(nutri.K_H3A, 0);
            soilTestRow.Ca_H3A = DoubleString_Helper.LimitDecimals(nutri.Ca_H3A, 0);
            soilTestRow.Ca_Sat = DoubleString_Helper.LimitDecimals(nutri.Ca_Sat, 0);
            soilTestRow.Fe_H3A = DoubleString_Helper.LimitDecimals(nutri.Fe_H3A, 0);
            soilTestRow.Al_H3A = DoubleString_Helper.LimitDecimals(nutri.Al_H3A, 0);
            soilTestRow.Fe_and_Al_Factor = DoubleString_Helper.LimitDecimals(nutri.Fe_and_Al_Factor, 0);
            soilTestRow.K_Percent = DoubleString_Helper.LimitDecimals(nutri.K_Percent, 1);
            soilTestRow.Mg_Percent = DoubleString_Helper.LimitDecimals(nutri.Mg_Percent, 1);
            soilTestRow.Ca_Percent = DoubleString_Helper.LimitDecimals(nutri.Ca_Percent, 1);
            soilTestRow.Na_Percent = DoubleString_Helper.LimitDecimals(nutri.Na_Percent, 1);
            soilTestRow.H_Percent = DoubleString_Helper.LimitDecimals(nutri.H_Percent, 1);
            // Ratios, clay, acidity, S value and density are copied as text without rounding.
            soilTestRow.KperMg = nutri.KperMg;
            soilTestRow.Clay_Percent = nutri.Clay_Percent;
            soilTestRow.Exch_Acid_KCl = nutri.Exch_Acid_KCl;
            soilTestRow.Acid_Sat = nutri.Acid_Sat;
            soilTestRow.Ca_Colon_Mg = nutri.Ca_Colon_Mg;
            soilTestRow.Ca_Plus_Mg_Over_K = nutri.Ca_Plus_Mg_Over_K;
            soilTestRow.Mg_Colon_K = nutri.Mg_Colon_K;
            soilTestRow.S_Value = nutri.S_Value;
            soilTestRow.Na_Colon_K = nutri.Na_Colon_K;
            soilTestRow.Density = nutri.Density;
            // The ppm, subsoil pound and consolidated amounts from here to Cl_Consolidated are
            // limited to whole numbers.
            soilTestRow.S_ppm = DoubleString_Helper.LimitDecimals(nutri.S_ppm, 0);
            soilTestRow.Cl_ppm = DoubleString_Helper.LimitDecimals(nutri.Cl_ppm, 0);
            soilTestRow.S_SubSoil_lb = DoubleString_Helper.LimitDecimals(nutri.S_SubSoil_lb, 0);
            soilTestRow.N_Total_Consolidated_lb = DoubleString_Helper.LimitDecimals(nutri.N_Total_Consolidated_lb, 0);
            soilTestRow.NO3_Consolidated = DoubleString_Helper.LimitDecimals(nutri.NO3_Consolidated, 0);


            // Each consolidated unit is copied unchanged beside its rounded value, so the row
            // keeps the unit that the number is expressed in.
            soilTestRow.NO3_ConsolidatedUnit = nutri.NO3_ConsolidatedUnit;
            soilTestRow.NO3Subsoil_Consolidated = DoubleString_Helper.LimitDecimals(nutri.NO3Subsoil_Consolidated, 0);
            soilTestRow.NO3Subsoil_ConsolidatedUnit = nutri.NO3Subsoil_ConsolidatedUnit;
            soilTestRow.S_Consolidated = DoubleString_Helper.LimitDecimals(nutri.S_Consolidated, 0);
            soilTestRow.S_ConsolidatedUnit = nutri.S_ConsolidatedUnit;
            soilTestRow.SSubsoil_Consolidated = DoubleString_Helper.LimitDecimals(nutri.SSubsoil_Consolidated, 0);
            soilTestRow.SSubsoil_ConsolidatedUnit = nutri.SSubsoil_ConsolidatedUnit;
            soilTestRow.Cl_Consolidated = DoubleString_Helper.LimitDecimals(nutri.Cl_Consolidated, 0);
            soilTestRow.Cl_ConsolidatedUnit = nutri.Cl_ConsolidatedUnit;


            // The remaining columns, down to the end of the method, are copied from the summary as
            // is, with no parsing or rounding.
            soilTestRow.Sand_Percent = nutri.Sand_Percent;
            soilTestRow.Silt_Percent = nutri.Silt_Percent;
            soilTestRow.Gravel_Percent = nutri.Gravel_Percent;
            soilTestRow.P_Percent_Rate = nutri.P_Percent_Rate;
            soilTestRow.Al_Percent = nutri.Al_Percent;
            soilTestRow.Al_Percent_Rate = nutri.Al_Percent_Rate;
            soilTestRow.Gfi = nutri.Gfi;
            soilTestRow.P_Kelowna = nutri.P_Kelowna;
            soilTestRow.P_Mehlich_3 = nutri.P_Mehlich_3;
            soilTestRow.P_Mehlich_2 = nutri.P_Mehlich_2;
            soilTestRow.ReportDate = nutri.ReportDate;
            soilTestRow.Co = nutri.Co;
            soilTestRow.Cr = nutri.Cr;
            soilTestRow.Ni = nutri.Ni;
            soilTestRow.Pb = nutri.Pb;
            soilTestRow.WETK = nutri.WETK;
            soilTestRow.P_Bray_2 = nutri.P_Bray_2;
            soilTestRow.Silicon_Supplementary = nutri.Silicon_Supplementary;
            soilTestRow.Clay_MIR = nutri.Clay_MIR;
            soilTestRow.OM_MIR = nutri.OM_MIR;

            soilTestRow.N_Category = nutri.N_Category;
            soilTestRow.N_Volatilization = nutri.N_Volatilization;
            soilTestRow.Reserve_K = nutri.Reserve_K;
            soilTestRow.Yield_Target = nutri.Yield_Target;
            soilTestRow.Crop = nutri.Crop;
            soilTestRow.Recommended_N = nutri.Recommended_N;
            soilTestRow.Recommended_P = nutri.Recommended_P;
            soilTestRow.Recommended_K = nutri.Recommended_K;
            soilTestRow.Recommended_Lime = nutri.Recommended_Lime;
            soilTestRow.Recommended_Lime_Type = nutri.Recommended_Lime_Type;
            soilTestRow.Recommended_Zn = nutri.Recommended_Zn;
            soilTestRow.Recommended_S = nutri.Recommended_S;
            soilTestRow.Sampling_Date = nutri.Sampling_Date;
            soilTestRow.PH_CaCl2 = nutri.PH_CaCl2;
            soilTestRow.Organic_Carbon = nutri.Organic_Carbon;
            soilTestRow.WalkleyBlackOrganicMatter_Percent = nutri.WalkleyBlackOrganicMatter_Percent;
            soilTestRow.Texture2 = nutri.Texture2;
            soilTestRow.NH4 = nutri.NH4;
            soilTestRow.P_Colwell = nutri.P_Colwell;
            soilTestRow.PBI_PCol = nutri.PBI_PCol;
            soilTestRow.Ca_cmol = nutri.Ca_cmol;
            soilTestRow.Mg_cmol = nutri.Mg_cmol;
            soilTestRow.K_cmol = nutri.K_cmol;
            soilTestRow.Na_cmol = nutri.Na_cmol;
            soilTestRow.GTRI = nutri.GTRI;
            soilTestRow.ECR = nutri.ECR;

            soilTestRow.Exchangeable_Acidity = nutri.Exchangeable_Acidity;
            soilTestRow.Exchangeable_Al = nutri.Exchangeable_Al;
            soilTestRow.Exchangeable_H = nutri.Exchangeable_H;
            soilTestRow.ECE = nutri.ECE;
            soilTestRow.TDS = nutri.TDS;
            soilTestRow.Texture = nutri.Texture;

            soilTestRow.Mn_Index = nutri.Mn_Index;
            soilTestRow.Zn_Index = nutri.Zn_Index;
            soilTestRow.TKN = nutri.TKN;
            soilTestRow.SAR = nutri.SAR;
            soilTestRow.Mg_Sat = nutri.Mg_Sat;
            soilTestRow.Na_Sat = nutri.Na_Sat;
            soilTestRow.Excess_Lime_Rating = nutri.Excess_Lime_Rating;
            soilTestRow.PH_Woodruff_Buffer = nutri.PH_Woodruff_Buffer;
            soilTestRow.EC_Sat_Paste = nutri.EC_Sat_Paste;
            soilTestRow.KCL_Nitrate = nutri.KCL_Nitrate;
            soilTestRow.KCL_Ammoniacal = nutri.KCL_Ammoniacal;
            soilTestRow.Mg_H3A = nutri.Mg_H3A;
            soilTestRow.SoilMoisture_Percent = nutri.SoilMoisture_Percent;
            soilTestRow.Total_P_ppm = nutri.Total_P_ppm;
            soilTestRow.Total_Zn_ppm = nutri.Total_Zn_ppm;
            soilTestRow.Total_C_Percent = nutri.Total_C_Percent;
            soilTestRow.PermanentWiltingPoint_Percent = nutri.PermanentWiltingPoint_Percent;
            soilTestRow.Total_N_Percent = nutri.Total_N_Percent;
            soilTestRow.H3A_Nitrate_ppm = nutri.H3A_Nitrate_ppm;
            soilTestRow.POX_C_ppm = nutri.POX_C_ppm;
            soilTestRow.P_M3 = nutri.P_M3;
            soilTestRow.S_M3 = nutri.S_M3;
            soilTestRow.Al_M3 = nutri.Al_M3;
            soilTestRow.B_M3 = nutri.B_M3;
            soilTestRow.Ca_M3 = nutri.Ca_M3;
            soilTestRow.Ca_MEQ = nutri.Ca_MEQ;
            soilTestRow.Cl_SubSoil = nutri.Cl_SubSoil;
            soilTestRow.Cu_M3 = nutri.Cu_M3;
            soilTestRow.ExcessLime_SubSoil = nutri.ExcessLime_SubSoil;
            soilTestRow.Fe_M3 = nutri.Fe_M3;
            soilTestRow.Field_Capacity = nutri.Field_Capacity;
            soilTestRow.H_MEQ = nutri.H_MEQ;
            soilTestRow.H2O_Ammoniacal_SubSoil = nutri.H2O_Ammoniacal_SubSoil;
            soilTestRow.H2O_Ammoniacal_d3 = nutri.H2O_Ammoniacal_d3;
            soilTestRow.IcP_P_M3 = nutri.IcP_P_M3;
            soilTestRow.K_M3 = nutri.K_M3;
            soilTestRow.K_MEQ = nutri.K_MEQ;
            soilTestRow.Mg_M3 = nutri.Mg_M3;
            soilTestRow.Mg_MEQ = nutri.Mg_MEQ;
            soilTestRow.Mn_M3 = nutri.Mn_M3;
            soilTestRow.N_Mineralizable = nutri.N_Mineralizable;
            soilTestRow.Na_H3A = nutri.Na_H3A;
            soilTestRow.Na_M3 = nutri.Na_M3;
            soilTestRow.Na_MEQ = nutri.Na_MEQ;
            soilTestRow.NO3_0_24in = nutri.NO3_0_24in;
            soilTestRow.NO3_24in_below = nutri.NO3_24in_below;
            soilTestRow.NO3_d3 = nutri.NO3_d3;
            soilTestRow.NO3_d4 = nutri.NO3_d4;
            soilTestRow.S_H3A = nutri.S_H3A;
            soilTestRow.Zn_M3 = nutri.Zn_M3;
            soilTestRow.PH_Buffer_Sikora_2 = nutri.PH_Buffer_Sikora_2;
            soilTestRow.pH_KCL = nutri.pH_KCL;
            soilTestRow.T_Value = nutri.T_Value;
            soilTestRow.Al_Sat_Percent = nutri.Al_Sat_Percent;
            soilTestRow.Al_cmol = nutri.Al_cmol;
            soilTestRow.S_KCL_ppm = nutri.S_KCL_ppm;
            soilTestRow.S_MCP_ppm = nutri.S_MCP_ppm;
            soilTestRow.Carbonate_Percent = nutri.Carbonate_Percent;
            soilTestRow.P_Environmental_Risk_Index = nutri.P_Environmental_Risk_Index;
            soilTestRow.Grass_Tetany_Risk_Index = nutri.Grass_Tetany_Risk_Index;
            soilTestRow.SoilColour = nutri.SoilColour;
            soilTestRow.K_Colwell = nutri.K_Colwell;
            soilTestRow.Ca_MEQ_SatPaste = nutri.Ca_MEQ_SatPaste;
            soilTestRow.K_MEQ_SatPaste = nutri.K_MEQ_SatPaste;
            soilTestRow.Mg_MEQ_SatPaste = nutri.Mg_MEQ_SatPaste;
            soilTestRow.Na_MEQ_SatPaste = nutri.Na_MEQ_SatPaste;
            soilTestRow.Total_Iron = nutri.Total_Iron;
            soilTestRow.Total_Aluminum = nutri.Total_Aluminum;
            soilTestRow.Total_Sodium = nutri.Total_Sodium;
        }
    }
}
