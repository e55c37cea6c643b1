/*
 * Extension methods over ISoilTestProperties that derive pH-corrected calcium, CEC and base
 * saturation from the _M3 fields, copy records to and from SoilTestDto, and merge, clear or
 * inspect a fixed set of reportable lab values. Every reportable-value operation rests on two
 * lists: ForEachReportableProperty reads the fields by name, and SetReportablePropertiesFromLookUp
 * writes them back through a per-field merge delegate, so the two lists have to name the same
 * fields. ConsolidateFieldAreaDepths filters tests by report date and reportable content, keeps
 * the latest import per field, area and depth, records the values an earlier import could fill in,
 * and adds per-area N history. The pH-corrected values must be set in order, because CEC reads the
 * stored corrected calcium and base saturation reads both.
 */
using System.Diagnostics.CodeAnalysis;
using CropRecordsPCL.Helper;
using CropRecordsPCL.NutrientPPM;
using CropRecordsPCL.TelveVex;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using SwatConstants = CropRecordsPCL.SwatConstants;

namespace CropRecordsPCL.Models.SoilTest.SoilTest;

/// <summary>
/// The class holds no fields. Methods that write change only the ISoilTestProperties target passed
/// to them; the rest build and return new values, collections or DTOs.
/// </summary>
public static class SoilTestPropertiesExtensions
{
    /// <summary>
    /// Returns Ca_M3 reduced for high pH and capped at upperLimit, or null when Ca_M3 does not
    /// parse as a double, with parsing following the current culture. Below pH 7 only the cap
    /// applies: Ca 8000 at pH 6.5 gives 7000, and Ca 3000 at pH 6.5 stays 3000.
    /// </summary>
    public static double? GetCaCO3pHCorrected(this ISoilTestProperties test, double pHValue, int upperLimit = 7000)
    {
        if (!double.TryParse(test.Ca_M3, out var ca))
        {
            return null;
        }
        var correctedCa = ca;

        // From pH 7 upward, an amount that grows exponentially with pH is subtracted. Worked at Ca
        // 3000: at pH 7.33 the exponent is 0, so 202.43 is removed and 2797.57 remains. At pH 8
        // the exponent is 3.58 × 0.67 ≈ 2.40, so about 2228 is removed and about 772 would remain.
        if (pHValue >= 7)
        {
            var captElimination = 202.43 * Math.Exp(3.58 * (pHValue - 7.33));
            correctedCa = ca - captElimination;

            // This is a lower bound on the reduction: the result is raised to Ca / 1.55 − 1070
            // when it falls below that. For Ca 3000 the bound is about 865.48, so the pH 8 case
            // above ends at 865.48 instead of about 772, while the pH 7.33 case keeps 2797.57.
            var minCorrectedCa = ca / 1.55 - 1070;
            correctedCa = Math.Max(correctedCa, minCorrectedCa);
            // For any Ca below 1658.5 the bound Ca / 1.55 − 1070 is negative. This second clamp
            // keeps the corrected value at zero or above in that range, for example Ca 500 at pH
            // 8.5 ends at 0.
            correctedCa = Math.Max(correctedCa, 0);
        }

        // The cap is applied on both branches and after the floors, so the returned value is at
        // most upperLimit, which is 7000 unless the caller passes another limit.
        return Math.Min(correctedCa, upperLimit);
    }

    /// <summary>
    /// Sums the charge equivalents of seven cations and divides by 10, or returns null if any of
    /// the seven strings fails to parse. Calcium is read from Calcium_pH_Corrected_ppm, not Ca_M3,
    /// so the result depends on what the calcium step last stored there. An empty stored calcium
    /// makes the whole result null.
    /// </summary>
    public static double? GetCECpHCorrected(this ISoilTestProperties test)
    {
        // Every input must parse. A single empty or non-numeric field, such as a missing Fe_M3,
        // returns null instead of being treated as zero.
        if (
            !double.TryParse(test.Calcium_pH_Corrected_ppm, out var ca) ||
            !double.TryParse(test.Mg_M3, out var mg) ||
            !double.TryParse(test.K_M3, out var k) ||
            !double.TryParse(test.Na_M3, out var sodium) ||
            !double.TryParse(test.Al_M3, out var al) ||
            !double.TryParse(test.Fe_M3, out var fe) ||
            !double.TryParse(test.Mn_M3, out var mn)
        )
        {
            return null;
        }

        // These are atomic weights in g/mol. Dividing a ppm (mg/kg) value by one gives millimoles
        // per kilogram.
        const double caAtomicWeight = 40.078;
        const double mgAtomicWeight = 24.305;
        const double kAtomicWeight = 39.098;
        const double naAtomicWeight = 22.99;
        const double alAtomicWeight = 26.982;
        const double feAtomicWeight = 55.845;
        const double mnAtomicWeight = 54.938;

        // Valence is the charge per ion. Multiplying millimoles by it gives milliequivalents per
        // kilogram.
        const int caValence = 2;
        const int mgValence = 2;
        const int kValence = 1;
        const int naValence = 1;
        const int alValence = 3;
        const int feValence = 2;
        const int mnValence = 2;

        // Worked example: calcium 2000 ppm / 40.078 × 2 ≈ 99.80 meq/kg. Magnesium 300 ppm gives
        // about 24.69, potassium 200 ppm about 5.12 and sodium 50 ppm about 2.17.
        var meqCa = ca / caAtomicWeight * caValence;
        var meqMg = mg / mgAtomicWeight * mgValence;
        var meqK = k / kAtomicWeight * kValence;
        var meqNa = sodium / naAtomicWeight * naValence;
        var meqAl = al / alAtomicWeight * alValence;
        var meqFe = fe / feAtomicWeight * feValence;
        var meqMn = mn / mnAtomicWeight * mnValence;

        // Dividing meq/kg by 10 expresses the sum per 100 g. With the four cations above and zero
        // Al, Fe and Mn, the sum of 131.78 meq/kg returns about 13.18.
        return (meqCa + meqMg + meqK + meqNa + meqAl + meqFe + meqMn) / 10;
    }

    /// <summary>
    /// Returns the percentage of the stored pH-corrected CEC made up by calcium, magnesium,
    /// potassium and sodium. Aluminium, iron and manganese are not in the numerator, although the
    /// CEC from GetCECpHCorrected includes them. Returns null when any of the five strings fails to
    /// parse or the CEC is zero.
    /// </summary>
    public static double? GetBaseSaturationpHCorrected(this ISoilTestProperties test)
    {
        // double.Epsilon is the smallest positive double, so this test rejects only a CEC that
        // parses to exactly zero or negative zero. That keeps the division below from producing
        // infinity or NaN.
        if (
            !double.TryParse(test.Calcium_pH_Corrected_ppm, out var ca) ||
            !double.TryParse(test.CEC_pH_Corrected, out var cec) ||
            !double.TryParse(test.Mg_M3, out var mg) ||
            !double.TryParse(test.K_M3, out var k) ||
            !double.TryParse(test.Na_M3, out var sodium) ||
            Math.Abs(cec) < double.Epsilon
        )
        {
            return null;
        }

        // These are the same weights and valences as in the CEC calculation, limited to the four
        // base cations.
        const double caAtomicWeight = 40.078;
        const double mgAtomicWeight = 24.305;
        const double kAtomicWeight = 39.098;
        const double naAtomicWeight = 22.99;

        const int caValence = 2;
        const int mgValence = 2;
        const int kValence = 1;
        const int naValence = 1;

        var meqCa = ca / caAtomicWeight * caValence;
        var meqMg = mg / mgAtomicWeight * mgValence;
        var meqK = k / kAtomicWeight * kValence;
        var meqNa = sodium / naAtomicWeight * naValence;
        // Worked example: the four cations above give 13.178 meq/100 g, and with a stored CEC of
        // 15.00 that is 13.178 / 15 × 100 ≈ 87.85 %. With Al, Fe and Mn at zero, the stored CEC is
        // the same sum rounded to "13.18", so the result is about 99.98 % rather than exactly 100.
        return ((meqCa + meqMg + meqK + meqNa) / 10) / cec * 100;
    }

    /// <summary>
    /// Writes the three pH-corrected fields in dependency order. Calcium comes first, then CEC,
    /// which parses the calcium just written, then base saturation, which parses both. Reordering
    /// these calls would compute from stale or empty stored strings. Each field is overwritten,
    /// with an empty string where no value can be computed, so an unparseable Ca_M3 leaves all
    /// three fields empty.
    /// </summary>
    public static void SetPhCorrectedNutrients(this ISoilTestProperties test, double pHValue, int upperLimit = 7000)
    {
        test.SetCaCO3pHCorrected(pHValue, upperLimit);
        test.SetCECpHCorrected();
        test.SetBaseSaturationpHCorrected();
    }

    /// <summary>
    /// Stores the corrected calcium as a two-decimal string; for example 2797.571 becomes
    /// "2797.57", and null becomes string.Empty. Formatting uses the current culture, the same
    /// culture that double.TryParse later reads it back with.
    /// </summary>
    private static void SetCaCO3pHCorrected(this ISoilTestProperties test, double pHValue, int upperLimit = 7000)
    {
        test.Calcium_pH_Corrected_ppm = test.GetCaCO3pHCorrected(pHValue, upperLimit)
            ?.ToString("F2") ?? string.Empty;
    }

    /// <summary>
    /// Uses the same pattern for CEC. The stored value is rounded to two decimals, and base
    /// saturation later divides by this rounded figure, not the unrounded one.
    /// </summary>
    private static void SetCECpHCorrected(this ISoilTestProperties test)
    {
        test.CEC_pH_Corrected = test.GetCECpHCorrected()
            ?.ToString("F2") ?? string.Empty;
    }

    /// <summary>
    /// Uses the same pattern for base saturation, stored as a two-decimal percentage string or as
    /// an empty string when it cannot be computed.
    /// </summary>
    private static void SetBaseSaturationpHCorrected(this ISoilTestProperties test)
    {
        test.BaseSaturation_pH_Corrected = test.GetBaseSaturationpHCorrected()
            ?.ToString("F2") ?? string.Empty;
    }

    /// <summary>
    /// Builds a new SoilTestDto by assigning every listed property of source, SoilTestID included.
    /// Reassigning a property on source afterwards does not change the DTO. A property added to
    /// ISoilTestProperties must be added here by hand, or it keeps whatever default the DTO gives
    /// it.
    /// </summary>
    public static SoilTestDto ToDto(this ISoilTestProperties source)
    {
        return new SoilTestDto
        {
            SoilTestID = source.SoilTestID,
            SoilTestFieldAreaID = source.SoilTestFieldAreaID,
            SoilTestSampleNameID = source.SoilTestSampleNameID,
            FieldID = source.FieldID,
            SoilTestImportID = source.SoilTestImportID,
            GPSLocationID = source.GPSLocationID,
            ImportedByFarmContactID = source.ImportedByFarmContactID,
            VariableRatePrescriptionID = source.VariableRatePrescriptionID,
            SampleID = source.SampleID,
            SoilTestSampleNameRaw = source.SoilTestSampleNameRaw,
            ReportNumber = source.ReportNumber,
            ReportDate = source.ReportDate,
            TestPackage = source.TestPackage,
            PercentOfField = source.PercentOfField,
            ImportPath = source.ImportPath,
            ImportType = source.ImportType,
            ImportFileName = source.ImportFileName,
            ImportIdentifier = source.ImportIdentifier,
            ImportDate = source.ImportDate,
            ImportDescription = source.ImportDescription,
            UseForNYear = source.UseForNYear,
            pH = source.pH,
            Mn = source.Mn,
            NO3 = source.NO3,
            Cu = source.Cu,
            K = source.K,
            Cl = source.Cl,
            P = source.P,
            Salinity = source.Salinity,
            B = source.B,
            Zn = source.Zn,
            Texture = source.Texture,
            S = source.S,
            OMPercent = source.OMPercent,
            BrayP1_ppm = source.BrayP1_ppm,
            Magnesium_ppm = source.Magnesium_ppm,
            Calcium_ppm = source.Calcium_ppm,
            Iron_ppm = source.Iron_ppm,
            Aluminum_ppm = source.Aluminum_ppm,
            Na_ppm = source.Na_ppm,
            P_SaturationPercent = source.P_SaturationPercent,
            Mg_Percent = source.Mg_Percent,
            Ca_Percent = source.Ca_Percent,
            H_Percent = source.H_Percent,
            Na_Percent = source.Na_Percent,
            K_Percent = source.K_Percent,
            SampleDepth = source.SampleDepth,
            LabNumber = source.LabNumber,
            pH_Buffer = source.pH_Buffer,
            CEC = source.CEC,
            KperMg = source.KperMg,
            NO3SubSoil = source.NO3SubSoil,
            SalinitySubSoil = source.SalinitySubSoil,
            Bicarb = source.Bicarb,
            P_Olsen = source.P_Olsen,
            P_MK = source.P_MK,
            S_SubSoil_ppm = source.S_SubSoil_ppm,
            NO3_0_6 = source.NO3_0_6,
            NO3_6_24 = source.NO3_6_24,
            Total_N = source.Total_N,
            VAST = source.VAST,
            SLAN = source.SLAN,
            ExcessLime = source.ExcessLime,
            PH_SubSoil = source.PH_SubSoil,
            Solvita = source.Solvita,
            H2O_Nitrate = source.H2O_Nitrate,
            H2O_Ammoniacal = source.H2O_Ammoniacal,
            CN_Ratio = source.CN_Ratio,
            Organic_N_WEON = source.Organic_N_WEON,
            Inorganic_N = source.Inorganic_N,
            MacWEON = source.MacWEON,
            WEOC = source.WEOC,
            Total_Est_N_Release = source.Total_Est_N_Release,
            Total_P_H3A = source.Total_P_H3A,
            Inorganic_P_H3A = source.Inorganic_P_H3A,
            Organic_P_H3A = source.Organic_P_H3A,
            Available_P2O5 = source.Available_P2O5,
            K_H3A = source.K_H3A,
            Ca_H3A = source.Ca_H3A,
            Ca_Sat = source.Ca_Sat,
            Fe_H3A = source.Fe_H3A,
            Al_H3A = source.Al_H3A,
            Fe_and_Al_Factor = source.Fe_and_Al_Factor,
            CropStage = source.CropStage,
            ZoneID = source.ZoneID,
            LayerID = source.LayerID,
            Acid_Sat = source.Acid_Sat,
            Ca_Colon_Mg = source.Ca_Colon_Mg,
            Ca_Plus_Mg_Over_K = source.Ca_Plus_Mg_Over_K,
            Cl_ppm = source.Cl_ppm,
            Clay_Percent = source.Clay_Percent,
            Density = source.Density,
            Exch_Acid_KCl = source.Exch_Acid_KCl,
            Mg_Colon_K = source.Mg_Colon_K,
            Mo_ppm = source.Mo_ppm,
            Na_Colon_K = source.Na_Colon_K,
            S_ppm = source.S_ppm,
            S_SubSoil_lb = source.S_SubSoil_lb,
            S_Value = source.S_Value,
            Test_Units = source.Test_Units,
            Sand_Percent = source.Sand_Percent,
            Silt_Percent = source.Silt_Percent,
            Gravel_Percent = source.Gravel_Percent,
            P_Percent_Rate = source.P_Percent_Rate,
            Al_Percent = source.Al_Percent,
            Al_Percent_Rate = source.Al_Percent_Rate,
            Gfi = source.Gfi,
            P_Kelowna = source.P_Kelowna,
            P_Mehlich_3 = source.P_Mehlich_3,
            P_Mehlich_2 = source.P_Mehlich_2,
            Co = source.Co,
            Cr = source.Cr,
            Ni = source.Ni,
            Pb = source.Pb,
            BrayP2_ppm = source.BrayP2_ppm,
            WETK = source.WETK,
            Silicon_Supplementary = source.Silicon_Supplementary,
            Clay_MIR = source.Clay_MIR,
            OM_MIR = source.OM_MIR,
            N_Category = source.N_Category,
            N_Volatilization = source.N_Volatilization,
            Reserve_K = source.Reserve_K,
            Yield_Target = source.Yield_Target,
            Crop = source.Crop,
            Recommended_N = source.Recommended_N,
            Recommended_P = source.Recommended_P,
            Recommended_K = source.Recommended_K,
            Recommended_Lime = source.Recommended_Lime,
            Recommended_Lime_Type = source.Recommended_Lime_Type,
            Recommended_Zn = source.Recommended_Zn,
            Recommended_S = source.Recommended_S,
            Sampling_Date = source.Sampling_Date,
            PH_CaCl2 = source.PH_CaCl2,
            Organic_Carbon = source.Organic_Carbon,
            WalkleyBlackOrganicMatter_Percent = source.WalkleyBlackOrganicMatter_Percent,
            Texture2 = source.Texture2,
            NH4 = source.NH4,
            P_Colwell = source.P_Colwell,
            PBI_PCol = source.PBI_PCol,
            Ca_cmol = source.Ca_cmol,
            Mg_cmol = source.Mg_cmol,
            K_cmol = source.K_cmol,
            Na_cmol = source.Na_cmol,
            GTRI = source.GTRI,
            ECR = source.ECR,
            Exchangeable_Acidity = source.Exchangeable_Acidity,
            Exchangeable_Al = source.Exchangeable_Al,
            Exchangeable_H = source.Exchangeable_H,
            ECE = source.ECE,
            TDS = source.TDS,
            Mn_Index = source.Mn_Index,
            Zn_Index = source.Zn_Index,
            TKN = source.TKN,
            SAR = source.SAR,
            Mg_Sat = source.Mg_Sat,
            Na_Sat = source.Na_Sat,
            Excess_Lime_Rating = source.Excess_Lime_Rating,
            PH_Woodruff_Buffer = source.PH_Woodruff_Buffer,
            EC_Sat_Paste = source.EC_Sat_Paste,
            KCL_Nitrate = source.KCL_Nitrate,
            KCL_Ammoniacal = source.KCL_Ammoniacal,
            Mg_H3A = source.Mg_H3A,
            SoilMoisture_Percent = source.SoilMoisture_Percent,
            Total_P_ppm = source.Total_P_ppm,
            Total_Zn_ppm = source.Total_Zn_ppm,
            Total_C_Percent = source.Total_C_Percent,
            POX_C_ppm = source.POX_C_ppm,
            PermanentWiltingPoint_Percent = source.PermanentWiltingPoint_Percent,
            Total_N_Percent = source.Total_N_Percent,
            H3A_Nitrate_ppm = source.H3A_Nitrate_ppm,
            P_M3 = source.P_M3,
            S_M3 = source.S_M3,
            Al_M3 = source.Al_M3,
            B_M3 = source.B_M3,
            Ca_M3 = source.Ca_M3,
            Ca_MEQ = source.Ca_MEQ,
            Cl_SubSoil = source.Cl_SubSoil,
            Cu_M3 = source.Cu_M3,
            ExcessLime_SubSoil = source.ExcessLime_SubSoil,
            Fe_M3 = source.Fe_M3,
            Field_Capacity = source.Field_Capacity,
            H_MEQ = source.H_MEQ,
            H2O_Ammoniacal_SubSoil = source.H2O_Ammoniacal_SubSoil,
            H2O_Ammoniacal_d3 = source.H2O_Ammoniacal_d3,
            IcP_P_M3 = source.IcP_P_M3,
            K_M3 = source.K_M3,
            K_MEQ = source.K_MEQ,
            Mg_M3 = source.Mg_M3,
            Mg_MEQ = source.Mg_MEQ,
            Mn_M3 = source.Mn_M3,
            N_Mineralizable = source.N_Mineralizable,
            Na_H3A = source.Na_H3A,
            Na_M3 = source.Na_M3,
            Na_MEQ = source.Na_MEQ,
            NO3_0_24in = source.NO3_0_24in,
            NO3_24in_below = source.NO3_24in_below,
            NO3_d3 = source.NO3_d3,
            NO3_d4 = source.NO3_d4,
            S_H3A = source.S_H3A,
            Zn_M3 = source.Zn_M3,
            PH_Buffer_Sikora_2 = source.PH_Buffer_Sikora_2,
            pH_KCL = source.pH_KCL,
            pH_1To5Water = source.pH_1To5Water,
            T_Value = source.T_Value,
            Al_Sat_Percent = source.Al_Sat_Percent,
            Al_cmol = source.Al_cmol,
            S_KCL_ppm = source.S_KCL_ppm,
            S_MCP_ppm = source.S_MCP_ppm,
            Carbonate_Percent = source.Carbonate_Percent,
            P_Environmental_Risk_Index = source.P_Environmental_Risk_Index,
            Grass_Tetany_Risk_Index = source.Grass_Tetany_Risk_Index,
            SoilColour = source.SoilColour,
            K_Colwell = source.K_Colwell,
            Ca_MEQ_SatPaste = source.Ca_MEQ_SatPaste,
            K_MEQ_SatPaste = source.K_MEQ_SatPaste,
            Mg_MEQ_SatPaste = source.Mg_MEQ_SatPaste,
            Na_MEQ_SatPaste = source.Na_MEQ_SatPaste,
            Total_Iron = source.Total_Iron,
            Total_Aluminum = source.Total_Aluminum,
            Total_Sodium = source.Total_Sodium,
            Calcium_pH_Corrected_ppm = source.Calcium_pH_Corrected_ppm,
            CEC_pH_Corrected = source.CEC_pH_Corrected,
            BaseSaturation = source.BaseSaturation,
            BaseSaturation_pH_Corrected = source.BaseSaturation_pH_Corrected,
            P_BSES = source.P_BSES,
            Si_BSES = source.Si_BSES
        };
    }

    /// <summary>
    /// Overwrites target with source's values property by property, including empty ones, so this
    /// is a full replace rather than a merge like FlattenReportableProperties. Unlike
    /// SetReportableProperties, it also copies identifiers, import details, depth and lab number.
    /// SoilTestID is left alone unless includeId is true, so a record can take another's contents
    /// and keep its own identity.
    /// </summary>
    public static void FromDto(this ISoilTestProperties target, ISoilTestProperties source, bool includeId = false)
    {
        target.SoilTestFieldAreaID = source.SoilTestFieldAreaID;
        target.SoilTestSampleNameID = source.SoilTestSampleNameID;
        target.FieldID = source.FieldID;
        target.SoilTestImportID = source.SoilTestImportID;
        target.GPSLocationID = source.GPSLocationID;
        target.ImportedByFarmContactID = source.ImportedByFarmContactID;
        target.VariableRatePrescriptionID = source.VariableRatePrescriptionID;
        target.SampleID = source.SampleID;
        target.SoilTestSampleNameRaw = source.SoilTestSampleNameRaw;
        target.ReportNumber = source.ReportNumber;
        target.ReportDate = source.ReportDate;
        target.TestPackage = source.TestPackage;
        target.PercentOfField = source.PercentOfField;
        target.ImportPath = source.ImportPath;
        target.ImportType = source.ImportType;
        target.ImportFileName = source.ImportFileName;
        target.ImportIdentifier = source.ImportIdentifier;
        target.ImportDate = source.ImportDate;
        target.ImportDescription = source.ImportDescription;
        target.UseForNYear = source.UseForNYear;
        target.pH = source.pH;
        target.Mn = source.Mn;
        target.NO3 = source.NO3;
        target.Cu = source.Cu;
        target.K = source.K;
        target.Cl = source.Cl;
        target.P = source.P;
        target.Salinity = source.Salinity;
        target.B = source.B;
        target.Zn = source.Zn;
        target.Texture = source.Texture;
        target.S = source.S;
        target.OMPercent = source.OMPercent;
        target.BrayP1_ppm = source.BrayP1_ppm;
        target.Magnesium_ppm = source.Magnesium_ppm;
        target.Calcium_ppm = source.Calcium_ppm;
        target.Iron_ppm = source.Iron_ppm;
        target.Aluminum_ppm = source.Aluminum_ppm;
        target.Na_ppm = source.Na_ppm;
        target.P_SaturationPercent = source.P_SaturationPercent;
        target.Mg_Percent = source.Mg_Percent;
        target.Ca_Percent = source.Ca_Percent;
        target.H_Percent = source.H_Percent;
        target.Na_Percent = source.Na_Percent;
        target.K_Percent = source.K_Percent;
        target.SampleDepth = source.SampleDepth;
        target.LabNumber = source.LabNumber;
        target.pH_Buffer = source.pH_Buffer;
        target.CEC = source.CEC;
        target.KperMg = source.KperMg;
        target.NO3SubSoil = source.NO3SubSoil;
        target.SalinitySubSoil = source.SalinitySubSoil;
        target.Bicarb = source.Bicarb;
        target.P_Olsen = source.P_Olsen;
        target.P_MK = source.P_MK;
        target.S_SubSoil_ppm = source.S_SubSoil_ppm;
        target.NO3_0_6 = source.NO3_0_6;
        target.NO3_6_24 = source.NO3_6_24;
        target.Total_N = source.Total_N;
        target.VAST = source.VAST;
        target.SLAN = source.SLAN;
        target.ExcessLime = source.ExcessLime;
        target.PH_SubSoil = source.PH_SubSoil;
        target.Solvita = source.Solvita;
        target.H2O_Nitrate = source.H2O_Nitrate;
        target.H2O_Ammoniacal = source.H2O_Ammoniacal;
        target.CN_Ratio = source.CN_Ratio;
        target.Organic_N_WEON = source.Organic_N_WEON;
        target.Inorganic_N = source.Inorganic_N;
        target.MacWEON = source.MacWEON;
        target.WEOC = source.WEOC;
        target.Total_Est_N_Release = source.Total_Est_N_Release;
        target.Total_P_H3A = source.Total_P_H3A;
        target.Inorganic_P_H3A = source.Inorganic_P_H3A;
        target.Organic_P_H3A = source.Organic_P_H3A;
        target.Available_P2O5 = source.Available_P2O5;
        target.K_H3A = source.K_H3A;
        target.Ca_H3A = source.Ca_H3A;
        target.Ca_Sat = source.Ca_Sat;
        target.Fe_H3A = source.Fe_H3A;
        target.Al_H3A = source.Al_H3A;
        target.Fe_and_Al_Factor = source.Fe_and_Al_Factor;
        target.CropStage = source.CropStage;
        target.ZoneID = source.ZoneID;
        target.LayerID = source.LayerID;
        target.Acid_Sat = source.Acid_Sat;
        target.Ca_Colon_Mg = source.Ca_Colon_Mg;
        target.Ca_Plus_Mg_Over_K = source.Ca_Plus_Mg_Over_K;
        target.Cl_ppm = source.Cl_ppm;
        target.Clay_Percent = source.Clay_Percent;
        target.Density = source.Density;
        target.Exch_Acid_KCl = source.Exch_Acid_KCl;
        target.Mg_Colon_K = source.Mg_Colon_K;
        target.Mo_ppm = source.Mo_ppm;
        target.Na_Colon_K = source.Na_Colon_K;
        target.S_ppm = source.S_ppm;
        target.S_SubSoil_lb = source.S_SubSoil_lb;
        target.S_Value = source.S_Value;
        target.Test_Units = source.Test_Units;
        target.Sand_Percent = source.Sand_Percent;
        target.Silt_Percent = source.Silt_Percent;
        target.Gravel_Percent = source.Gravel_Percent;
        target.P_Percent_Rate = source.P_Percent_Rate;
        target.Al_Percent = source.Al_Percent;
        target.Al_Percent_Rate = source.Al_Percent_Rate;
        target.Gfi = source.Gfi;
        target.P_Kelowna = source.P_Kelowna;
        target.P_Mehlich_3 = source.P_Mehlich_3;
        target.P_Mehlich_2 = source.P_Mehlich_2;
        target.Co = source.Co;
        target.Cr = source.Cr;
        target.Ni = source.Ni;
        target.Pb = source.Pb;
        target.BrayP2_ppm = source.BrayP2_ppm;
        target.WETK = source.WETK;
        target.Silicon_Supplementary = source.Silicon_Supplementary;
        target.Clay_MIR = source.Clay_MIR;
        target.OM_MIR = source.OM_MIR;
        target.N_Category = source.N_Category;
        target.N_Volatilization = source.N_Volatilization;
        target.Reserve_K = source.Reserve_K;
        target.Yield_Target = source.Yield_Target;
        target.Crop = source.Crop;
        target.Recommended_N = source.Recommended_N;
        target.Recommended_P = source.Recommended_P;
        target.Recommended_K = source.Recommended_K;
        target.Recommended_Lime = source.Recommended_Lime;
        target.Recommended_Lime_Type = source.Recommended_Lime_Type;
        target.Recommended_Zn = source.Recommended_Zn;
        target.Recommended_S = source.Recommended_S;
        target.Sampling_Date = source.Sampling_Date;
        target.PH_CaCl2 = source.PH_CaCl2;
        target.Organic_Carbon = source.Organic_Carbon;
        target.WalkleyBlackOrganicMatter_Percent = source.WalkleyBlackOrganicMatter_Percent;
        target.Texture2 = source.Texture2;
        target.NH4 = source.NH4;
        target.P_Colwell = source.P_Colwell;
        target.PBI_PCol = source.PBI_PCol;
        target.Ca_cmol = source.Ca_cmol;
        target.Mg_cmol = source.Mg_cmol;
        target.K_cmol = source.K_cmol;
        target.Na_cmol = source.Na_cmol;
        target.GTRI = source.GTRI;
        target.ECR = source.ECR;
        target.Exchangeable_Acidity = source.Exchangeable_Acidity;
        target.Exchangeable_Al = source.Exchangeable_Al;
        target.Exchangeable_H = source.Exchangeable_H;
        target.ECE = source.ECE;
        target.TDS = source.TDS;
        target.Mn_Index = source.Mn_Index;
        target.Zn_Index = source.Zn_Index;
        target.TKN = source.TKN;
        target.SAR = source.SAR;
        target.Mg_Sat = source.Mg_Sat;
        target.Na_Sat = source.Na_Sat;
        target.Excess_Lime_Rating = source.Excess_Lime_Rating;
        target.PH_Woodruff_Buffer = source.PH_Woodruff_Buffer;
        target.EC_Sat_Paste = source.EC_Sat_Paste;
        target.KCL_Nitrate = source.KCL_Nitrate;
        target.KCL_Ammoniacal = source.KCL_Ammoniacal;
        target.Mg_H3A = source.Mg_H3A;
        target.SoilMoisture_Percent = source.SoilMoisture_Percent;
        target.Total_P_ppm = source.Total_P_ppm;
        target.Total_Zn_ppm = source.Total_Zn_ppm;
        target.Total_C_Percent = source.Total_C_Percent;
        target.POX_C_ppm = source.POX_C_ppm;
        target.PermanentWiltingPoint_Percent = source.PermanentWiltingPoint_Percent;
        target.Total_N_Percent = source.Total_N_Percent;
        target.H3A_Nitrate_ppm = source.H3A_Nitrate_ppm;
        target.P_M3 = source.P_M3;
        target.S_M3 = source.S_M3;
        target.Al_M3 = source.Al_M3;
        target.B_M3 = source.B_M3;
        target.Ca_M3 = source.Ca_M3;
        target.Ca_MEQ = source.Ca_MEQ;
        target.Cl_SubSoil = source.Cl_SubSoil;
        target.Cu_M3 = source.Cu_M3;
        target.ExcessLime_SubSoil = source.ExcessLime_SubSoil;
        target.Fe_M3 = source.Fe_M3;
        target.Field_Capacity = source.Field_Capacity;
        target.H_MEQ = source.H_MEQ;
        target.H2O_Ammoniacal_SubSoil = source.H2O_Ammoniacal_SubSoil;
        target.H2O_Ammoniacal_d3 = source.H2O_Ammoniacal_d3;
        target.IcP_P_M3 = source.IcP_P_M3;
        target.K_M3 = source.K_M3;
        target.K_MEQ = source.K_MEQ;
        target.Mg_M3 = source.Mg_M3;
        target.Mg_MEQ = source.Mg_MEQ;
        target.Mn_M3 = source.Mn_M3;
        target.N_Mineralizable = source.N_Mineralizable;
        target.Na_H3A = source.Na_H3A;
        target.Na_M3 = source.Na_M3;
        target.Na_MEQ = source.Na_MEQ;
        target.NO3_0_24in = source.NO3_0_24in;
        target.NO3_24in_below = source.NO3_24in_below;
        target.NO3_d3 = source.NO3_d3;
        target.NO3_d4 = source.NO3_d4;
        target.S_H3A = source.S_H3A;
        target.Zn_M3 = source.Zn_M3;
        target.PH_Buffer_Sikora_2 = source.PH_Buffer_Sikora_2;
        target.pH_KCL = source.pH_KCL;
        target.pH_1To5Water = source.pH_1To5Water;
        target.T_Value = source.T_Value;
        target.Al_Sat_Percent = source.Al_Sat_Percent;
        target.Al_cmol = source.Al_cmol;
        target.S_KCL_ppm = source.S_KCL_ppm;
        target.S_MCP_ppm = source.S_MCP_ppm;
        target.Carbonate_Percent = source.Carbonate_Percent;
        target.P_Environmental_Risk_Index = source.P_Environmental_Risk_Index;
        target.Grass_Tetany_Risk_Index = source.Grass_Tetany_Risk_Index;
        target.SoilColour = source.SoilColour;
        target.K_Colwell = source.K_Colwell;
        target.Ca_MEQ_SatPaste = source.Ca_MEQ_SatPaste;
        target.K_MEQ_SatPaste = source.K_MEQ_SatPaste;
        target.Mg_MEQ_SatPaste = source.Mg_MEQ_SatPaste;
        target.Na_MEQ_SatPaste = source.Na_MEQ_SatPaste;
        target.Total_Iron = source.Total_Iron;
        target.Total_Aluminum = source.Total_Aluminum;
        target.Total_Sodium = source.Total_Sodium;
        target.Calcium_pH_Corrected_ppm = source.Calcium_pH_Corrected_ppm;
        target.CEC_pH_Corrected = source.CEC_pH_Corrected;
        target.BaseSaturation = source.BaseSaturation;
        target.BaseSaturation_pH_Corrected = source.BaseSaturation_pH_Corrected;
        target.P_BSES = source.P_BSES;
        target.Si_BSES = source.Si_BSES;

        // The ID is copied last and only on request. With the default false, target keeps its
        // SoilTestID.
        if (includeId)
        {
            target.SoilTestID = source.SoilTestID;
        }
    }

    /// <summary>
    /// Returns the batch prefix of a lab number, but only for tests whose ImportType is exactly
    /// "TelveVex"; the comparison is case-sensitive. A lab number with three dash-separated parts
    /// yields its first two, so "A-B-C" gives "A-B". Any other number of parts gives an empty
    /// string.
    /// </summary>
    public static string GetTelveVexBatch(this ISoilTestProperties source)
    {
        if (source.ImportType != "TelveVex")
        {
            return string.Empty;
        }

        // LabNumber must be non-null once the import-type check passes. The string overload of
        // Split keeps empty parts, so "A--C" still has three parts and yields "A-".
        var labNumberSplit = source.LabNumber.Split("-");
        if (labNumberSplit.Length == 3)
        {
            return $"{labNumberSplit[0]}-{labNumberSplit[1]}";
        }

        return string.Empty;
    }

    /// <summary>
    /// Passes only SampleDepth to TelveVexUtil. Unlike GetTelveVexBatch, this method does not check
    /// ImportType itself.
    /// </summary>
    public static double GetTelveVexDepthMagnitudeInInches(this ISoilTestProperties source)
    {
        return TelveVexUtil.GetTelveVexDepthMagnitudeInInches(source.SampleDepth);
    }

    /// <summary>
    /// Forwards both TestPackage and ImportType to TelveVexUtil, which computes the group.
    /// </summary>
    public static string GetTelveVexPackageGroup(this ISoilTestProperties source)
    {
        return TelveVexUtil.GetTelveVexPackageGroup(source.TestPackage, source.ImportType);
    }

    /// <summary>
    /// This is the per-field merge rule used by SetReportablePropertiesFromLookUp. It receives the
    /// property name, the target's current value and the incoming value, and the value it returns
    /// is stored on the target.
    /// </summary>
    public delegate string ApplyReportablePropertyDelegate(
        string propName,
        string currentValue,
        string incomingValue);

    /// <summary>
    /// Shortcut that runs ConsolidateFieldAreaDepths with backfill on and depth unit "in", and
    /// returns only the surviving test rows. The backfill list and N history computed along the way
    /// are discarded.
    /// </summary>
    public static IEnumerable<ISoilTestProperties> CurrentFieldAreaDepths(
        this IEnumerable<ISoilTestProperties> sources,
        DateTime? cutoffDate = null)
    {
        var result = sources
            .ConsolidateFieldAreaDepths(cutoffDate);
        return result.SoilTests;
    }

    /// <summary>
    /// Reduces a set of tests to the latest import per field, area and normalized depth. Tests
    /// first pass FilterForFieldAreasWithReportableData with the cutoff and a minimum of two
    /// reportable values, then are walked in ascending ImportDate, each replacing the earlier entry
    /// at its key. With backfill on, each replacement is compared with the entry it replaces, and
    /// the gaps that entry could fill go into BackfilledNutrients. The SoilTests rows are the
    /// unmodified DTOs of the latest imports.
    /// </summary>
    public static SoilTestConsolidatedDTO ConsolidateFieldAreaDepths(
        this IEnumerable<ISoilTestProperties> soilTests,
        DateTime? cutoffDate = null,
        bool backfill = true,
        string defaultDepthUnit = "in")
    {
        // Maps the field-area-depth key to a DTO snapshot. When a later test reads the previous
        // entry, it sees that test's values as they were when indexed.
        var depthIndex = new Dictionary<string, SoilTestDto>();
        // Collects backfill candidates across the whole walk. An entry stays until a newer test at
        // the same area, depth and property has its own valid value.
        var tracker = new BackfilledNutrientLookup();
        // Sorting oldest import first makes the last write for each key the newest import. LINQ
        // OrderBy is stable, so tests with equal ImportDate keep their filtered order, and the
        // later one of them wins.
        var sortedTests = soilTests.FilterForFieldAreasWithReportableData(cutoffDate, 2)
            .OrderBy(s => s.ImportDate)
            .ToList();

        foreach (var soilTest in sortedTests)
        {
            // Depths written differently but normalized to the same string share one key.
            // defaultDepthUnit is passed to the normalizing helper for depths that need a unit.
            var parsedDepth = soilTest.GetParsedSampleDepth(defaultDepthUnit);
            // The key joins FieldID, SoilTestFieldAreaID and the normalized depth, so the same
            // depth in two areas stays separate.
            var key = soilTest.GetFieldAreaDepthGroupKey(parsedDepth);
            // Only a second or later test at a key triggers backfill. With backfill false, the
            // older entry is simply replaced and nothing is tracked.
            if (depthIndex.TryGetValue(key, out var existing) && backfill)
            {
                // soilTest is the newer test and existing is the entry it replaces. Worked trace:
                // an older import has P "10" and the newer one has P empty. P is recorded with
                // value "10" and the older ImportDate, while the row kept for the key is the newer
                // test with P still empty.
                BackfillAndTrack(tracker, soilTest, existing, parsedDepth);
            }

            // Indexer assignment adds or replaces, so each key ends up holding the DTO of the last
            // test sorted into it.
            depthIndex[key] = soilTest.ToDto();
        }

        // N history is computed from every filtered test, not only the survivors, but only for
        // field areas that still have a row. The cutoff applies to both inputs because sortedTests
        // was filtered with it.
        var nHistory = ComputeNHistory(
            sortedTests,
            depthIndex.Values.Select(x => x.SoilTestFieldAreaID).Distinct());
        // DefaultDepthUnit returns the unit the depth keys were normalized with, next to the rows,
        // the backfill candidates and the N history.
        return new SoilTestConsolidatedDTO
        {
            SoilTests = depthIndex.Values.ToArray(),
            BackfilledNutrients = tracker.ToArray(),
            NHistory = nHistory,
            DefaultDepthUnit = defaultDepthUnit
        };
    }

    /// <summary>
    /// Compares the newer target with the older fillFrom over the reportable properties and updates
    /// the tracker; target itself is not written. If target has a valid value for a property, any
    /// tracked entry for that area, depth and property is removed. If target lacks a value that
    /// fillFrom has, that value is recorded with fillFrom's ImportDate as its source.
    /// </summary>
    private static void BackfillAndTrack(
        BackfilledNutrientLookup tracker,
        ISoilTestProperties target,
        ISoilTestProperties fillFrom,
        string normalizedDepth)
    {
        // Builds fillFrom's name-to-value map once, so each property lookup below is a dictionary
        // hit instead of another walk over fillFrom.
        var fillLookUp = fillFrom.GetReportablePropertyValueLookUp();
        // The lambda's true and false results only go into the dictionary that
        // ForEachReportableProperty returns, which is dropped here. Returning false ends work on
        // the current property only; every reportable property is still visited.
        target.ForEachReportableProperty((propName, propValue) =>
        {
            // A real value in the newer test supersedes anything carried from earlier, so the
            // tracked entry for this property is removed. Null, empty, "0" and "0.0" (after
            // trimming) count as missing; see IsValidNutrientValue.
            if (IsValidNutrientValue(propValue))
            {
                tracker.Remove(target.SoilTestFieldAreaID, normalizedDepth, propName);
                return false;
            }

            if (!fillLookUp.TryGetValue(propName, out var fillValue))
            {
                return false;
            }

            // If the older test has nothing usable either, no entry is created, and any entry
            // already tracked from an even older import stays. Example: of imports one, two and
            // three, only one has Zn. After two, Zn from one is tracked; at three the compare
            // against two stops here, so the entry from one is kept.
            if (!IsValidNutrientValue(fillValue))
            {
                return false;
            }

            // An entry already tracked from a source imported after fillFrom is kept, so that case
            // does not add an older value over it. When the dates are equal, or fillFrom is newer,
            // control falls through and a new entry is added.
            if (tracker.TryGetValue(
                    target.SoilTestFieldAreaID, normalizedDepth, propName,
                    out var existing) &&
                existing.SourceImportDate > fillFrom.ImportDate)
            {
                return false;
            }

            // Records the fill candidate. The value is taken from fillFrom as stored, untrimmed,
            // and keyed by the target's field area, the normalized depth and the property name.
            tracker.Add(new BackfilledNutrient
            {
                FieldAreaId = target.SoilTestFieldAreaID,
                Depth = normalizedDepth,
                Nutrient = propName,
                Value = fillValue,
                SourceImportDate = fillFrom.ImportDate
            });
            return true;
        });
    }

    /// <summary>
    /// Treats null, empty, "0" and "0.0" (ignoring surrounding whitespace) as missing. Anything
    /// else counts as a value, including "0.00", "n/a" and whitespace alone, because whitespace
    /// trims to "", which is neither "0" nor "0.0".
    /// </summary>
    private static bool IsValidNutrientValue(string value)
    {
        return !string.IsNullOrEmpty(value) && value.Trim() is not ("0" or "0.0");
    }

    /// <summary>
    /// Computes N (lbs/ac) for the three most recent N-credit years per field area.
    /// </summary>
    /// <param name="allFieldTests">All soil tests for the field, consolidated output of ConsolidateFieldAreaDepths with cutoff dates.
    /// Ensures that all tests are considered regardless of which field areas they're related to.
    /// </param>
    /// <param name="fieldAreaIds">
    /// Field area IDs to compute N-history for (typically the surviving rows after
    /// backfill).
    /// </param>
    public static NHistoryForArea[] ComputeNHistory(
        IEnumerable<ISoilTestProperties> allFieldTests,
        IEnumerable<Guid> fieldAreaIds)
    {
        // Groups tests per field area, keeping only those with a non-empty UseForNYear and an
        // ImportType other than exactly "VRMR". A field area can appear in fieldAreaIds without
        // appearing here; the loop skips it.
        var nYearIndex = allFieldTests
            .Where(IsNYearEligible)
            .GroupBy(t => t.SoilTestFieldAreaID)
            .ToDictionary(g => g.Key, g => g.ToList());

        var result = new List<NHistoryForArea>();

        // Output order follows fieldAreaIds. An area with no eligible tests, or with no numeric
        // year, gets no entry at all rather than an empty one.
        foreach (var fieldAreaId in fieldAreaIds)
        {
            if (!nYearIndex.TryGetValue(fieldAreaId, out var areaTests))
            {
                continue;
            }

            // Picks up to three distinct numeric years, newest first. Example: UseForNYear values
            // "3", "7", "7", "x", "5" and "1" give 7, 5, 3. int.TryParse drops "x", Distinct drops
            // the second 7, and Take drops 1.
            var recentYears = areaTests
                .Select(t => int.TryParse(t.UseForNYear, out var y) ? (int?)y : null)
                .Where(y => y.HasValue)
                .Select(y => y!.Value)
                .Distinct()
                .OrderByDescending(y => y)
                .Take(3)
                .ToList();

            // Reached when every UseForNYear in the area fails int.TryParse; such areas are left
            // out of the result.
            if (recentYears.Count == 0)
            {
                continue;
            }

            // Each year's N comes from ComputeNForYear over the same area tests, so a year with no
            // usable surface NO3 test still appears, with NValue 0.
            var years = recentYears
                .Select(y => new NHistoryYear { Year = y, NValue = ComputeNForYear(areaTests, y) })
                .ToArray();

            result.Add(new NHistoryForArea { FieldAreaId = fieldAreaId, Years = years });
        }

        return result.ToArray();
    }

    /// <summary>
    /// Returns the pounds of N for one N year, using the latest-reported topsoil test in that year
    /// with a positive NO3 or NO3_0_6. Returns 0 when there is no such test or when the
    /// calculator's result does not parse.
    /// </summary>
    private static double ComputeNForYear(List<ISoilTestProperties> areaTests, int nYear)
    {
        // Tests are matched by exact string against the year's default int formatting. A stored
        // "07" or " 7" counts as year 7 when years are picked above, but does not equal "7" here,
        // so it is not picked for that year.
        var nYearStr = nYear.ToString();
        // Among matching tests the latest ReportDate wins. Tests with equal dates keep their
        // areaTests order because OrderByDescending is stable, so the first of them is taken.
        var test = areaTests
            .Where(t => t.UseForNYear == nYearStr && IsSurfaceTestWithNO3(t))
            .OrderByDescending(t => t.ReportDate)
            .FirstOrDefault();

        // No test for that year had a topsoil depth and a positive NO3 or NO3_0_6, so the year
        // reports zero pounds.
        if (test == null)
        {
            return 0;
        }

        // Converts the stored depth into a min and max in inches with SoilTestHelper; both are
        // passed to the pounds calculation together with the NO3 strings.
        var (min, max) = SoilTestHelper.GetSampleDepthInInches(test.SampleDepth, 8, 24);
        // Each NO3 string is passed on only if ConvertNumbers treats it as a positive decimal,
        // otherwise an empty string takes its place. At least one of the two is positive here,
        // because IsSurfaceTestWithNO3 required it when the test was chosen.
        var no3Primary = ConvertNumbers.IsPositiveDecimal(test.NO3) ? test.NO3 : string.Empty;
        var no3Secondary = ConvertNumbers.IsPositiveDecimal(test.NO3_0_6) ? test.NO3_0_6 : string.Empty;

        // The calculator returns a string. Anything double.TryParse rejects is reported as 0
        // pounds instead of raising an error.
        if (!double.TryParse(
                NutrientWeightPerAcreCalculator.GetNutrientInPounds(no3Primary, no3Secondary, min, max),
                out var lbs))
        {
            return 0;
        }

        return lbs;
    }

    /// <summary>
    /// Excludes tests without an N year and tests whose ImportType is exactly "VRMR"; the
    /// comparison is case-sensitive.
    /// </summary>
    private static bool IsNYearEligible(ISoilTestProperties t) =>
        !string.IsNullOrEmpty(t.UseForNYear) && t.ImportType != "VRMR";

    /// <summary>
    /// A test qualifies only if SoilTestHelper treats its depth as topsoil and at least one of NO3
    /// or NO3_0_6 is a positive decimal.
    /// </summary>
    private static bool IsSurfaceTestWithNO3(ISoilTestProperties t) =>
        SoilTestHelper.IsTopSoilSampleDepth(t.SampleDepth) &&
        (ConvertNumbers.IsPositiveDecimal(t.NO3) || ConvertNumbers.IsPositiveDecimal(t.NO3_0_6));

    /// <summary>
    /// Returns the union of property names that are non-empty in at least one test. The per-test
    /// overload adds each test's names to the one shared set.
    /// </summary>
    public static HashSet<string> GetPopulatedReportableProperties(this IEnumerable<ISoilTestProperties> sources)
    {
        var properties = new HashSet<string>();
        foreach (var test in sources)
        {
            test.GetPopulatedReportableProperties(properties);
        }

        return properties;
    }

    /// <summary>
    /// Adds to properties the name of every reportable field whose value is not null or empty, and
    /// returns that same set; a new set is made when properties is null. Unlike HasReportableData,
    /// a whitespace-only value counts as populated here.
    /// </summary>
    public static HashSet<string> GetPopulatedReportableProperties(
        this ISoilTestProperties source,
        HashSet<string> properties = null)
    {
        properties ??= new();
        source.ForEachReportableProperty((prop, value) =>
        {
            // Interpolating a null string yields "", so null and empty values are both skipped.
            if (!string.IsNullOrEmpty($"{value}"))
            {
                properties.Add(prop);
            }

            // The return value is ignored by ForEachReportableProperty's callers here; every
            // property is visited either way.
            return true;
        });

        return properties;
    }

    /// <summary>
    /// Returns true when at least minimum reportable fields hold non-whitespace text. Example with
    /// the default 2: a test holding only pH "6.5" counts 1 and returns false, and adding P "12"
    /// makes it true.
    /// </summary>
    public static bool HasReportableData(this ISoilTestProperties source, int minimum = 2)
    {
        // The minimum is clamped to the size of
        // SwatConstants.SoilTests.ReportablePropertyLabelMap, so a larger request asks for all of
        // them. A minimum of 0 or below is met by any test.
        minimum = Math.Min(minimum, SwatConstants.SoilTests.ReportablePropertyLabelMap.Count);
        var count = 0;
        // The lambda both updates count and returns it; the returned values only fill the
        // discarded dictionary. Whitespace-only values are not counted.
        source.ForEachReportableProperty((_, value) => count = string.IsNullOrWhiteSpace(value) ? count : count + 1);

        return count >= minimum;
    }

    /// <summary>
    /// Keeps every test of each field area in which at least one test has reportable data, so a
    /// test without data survives when another test in its area has some. Tests are first limited
    /// by report date and by GroupOnFieldAreas, which drops tests missing the field, area or depth.
    /// </summary>
    public static IEnumerable<ISoilTestProperties> FilterForFieldAreasWithReportableData(
        this IEnumerable<ISoilTestProperties> sources,
        DateTime? cutoffDate = null,
        int minimum = 2)
    {
        // The cutoff compares calendar dates only, so any report on the cutoff day passes whatever
        // its time; with no cutoff every test passes. ToList materializes the groups once, since
        // they are walked twice below.
        var groups = sources.Where(s => !cutoffDate.HasValue || s.ReportDate.Date <= cutoffDate.Value.Date)
            .GroupOnFieldAreas().ToList();
        // Every group starts as not reportable, and one qualifying test switches it to true.
        var reportable = groups.ToDictionary(x => x.Key, _ => false);
        foreach (var fieldGroup in groups)
        {
            foreach (var s in fieldGroup)
            {
                // The short-circuit || stops HasReportableData from being called for a group once
                // the group is already true.
                reportable[fieldGroup.Key] = reportable[fieldGroup.Key] || s.HasReportableData(minimum);
            }
        }

        // The result is lazy but built over the materialized groups, so grouping is not redone on
        // enumeration. Groups come out in the order their keys first appeared, as GroupBy yields
        // them.
        return groups.Where(x => reportable[x.Key]).SelectMany(x => x);
    }

    /// <summary>
    /// Drops tests with an empty FieldID, an empty SoilTestFieldAreaID, or a null or empty
    /// SampleDepth before grouping, so such tests never reach consolidation or the reportable-data
    /// check.
    /// </summary>
    private static IEnumerable<IGrouping<string, ISoilTestProperties>> GroupOnFieldAreas(
        this IEnumerable<ISoilTestProperties> sources)
    {
        return sources.Where(s =>
                s.FieldID != Guid.Empty && s.SoilTestFieldAreaID != Guid.Empty &&
                !string.IsNullOrEmpty(s.SampleDepth))
            .GroupBy(s => s.GetFieldAreaGroupKey());
    }

    /// <summary>
    /// Builds the group key from both GUIDs in their default string format. Two tests share a key
    /// only when their field and their area both match.
    /// </summary>
    private static string GetFieldAreaGroupKey(this ISoilTestProperties s)
    {
        return $"Field: {s.FieldID} Area: {s.SoilTestFieldAreaID}";
    }

    /// <summary>
    /// Extends the area key with the depth, so tests at different depths in one area stay separate
    /// while equal normalized depths merge.
    /// </summary>
    private static string GetFieldAreaDepthGroupKey(this ISoilTestProperties s, string depth)
    {
        return s.GetFieldAreaGroupKey() + " Depth: " + depth;
    }

    /// <summary>
    /// Normalizes the depth text with SoilTestHelper and the given unit before it becomes part of a
    /// key.
    /// </summary>
    private static string GetParsedSampleDepth(this ISoilTestProperties s, string depthUnit) =>
        SoilTestHelper.NormalizeSampleDepth(s.SampleDepth, depthUnit);

    /// <summary>
    /// Returns a name-to-value map of every reportable field, with null values stored as "".
    /// Dictionary.Add throws on a repeated name, so the names in ForEachReportableProperty must
    /// stay unique.
    /// </summary>
    public static Dictionary<string, string> GetReportablePropertyValueLookUp(this ISoilTestProperties source)
    {
        var dict = new Dictionary<string, string>();
        source.ForEachReportableProperty((prop, value) =>
        {
            dict.Add(prop, $"{value}");
            return true;
        });

        return dict;
    }
    
    /// <summary>
    /// Writes every reportable field of target from source through apply. Without apply, the source
    /// value is copied as is, empty values included. Fields outside the reportable set, such as
    /// IDs, import details, SampleDepth, LabNumber, Test_Units, Yield_Target and Crop, are not
    /// touched.
    /// </summary>
    public static void SetReportableProperties(
        this ISoilTestProperties target,
        ISoilTestProperties source,
        ApplyReportablePropertyDelegate apply = null)
    {
        // The lookup is a snapshot of source taken before any write, so the merge still reads the
        // original values when target and source are the same object.
        var incomingLookUp = source.GetReportablePropertyValueLookUp();
        target.SetReportablePropertiesFromLookUp(incomingLookUp, apply ?? ApplyPropertyAsIs);
    }
    
    /// <summary>
    /// Sets every reportable field of target to string.Empty. The new SoilTestDto only supplies the
    /// keys the lookup must contain; the delegate ignores its values.
    /// </summary>
    public static void ClearReportableProperties(this ISoilTestProperties target)
    {
        target.SetReportableProperties(new SoilTestDto(), (_, _, _) => string.Empty);
    }

    /// <summary>
    /// Default merge rule: the incoming value replaces the current one even when it is empty, and a
    /// null source value arrives here as "".
    /// </summary>
    private static string ApplyPropertyAsIs(string propName, string currentValue, string sourceValue)
    {
        return sourceValue;
    }

    /// <summary>
    /// Merges with source winning when it has text: a non-empty incoming value overwrites, and an
    /// empty one leaves target's value. Example: target pH "6.1" with source "" stays "6.1", and
    /// with source "6.4" it becomes "6.4".
    /// </summary>
    public static void FlattenReportableProperties(
        this ISoilTestProperties target,
        ISoilTestProperties source)
    {
        // Local merge rule for Flatten. A whitespace-only incoming value is not empty, so it
        // replaces the current value.
        string Apply(string name, string current, string incoming)
        {
            if (!string.IsNullOrEmpty(incoming))
            {
                return incoming;
            }

            return current;
        }

        target.SetReportableProperties(source, Apply);
    }

    /// <summary>
    /// Merges with target winning when it has text: only empty fields on target take source's
    /// value. Example: target pH "6.1" with source "6.4" stays "6.1", and target "" with source
    /// "6.4" becomes "6.4".
    /// </summary>
    public static void ConsolidateReportableProperties(
        this ISoilTestProperties target,
        ISoilTestProperties source)
    {
        // Local merge rule for Consolidate. A whitespace-only current value is not empty, so it is
        // kept over the incoming one.
        string Apply(string name, string current, string incoming)
        {
            if (!string.IsNullOrEmpty(current))
            {
                return current;
            }

            return incoming;
        }

        target.SetReportableProperties(source, Apply);
    }

    /// <summary>
    /// Assigns each reportable property through apply, reading the incoming value by name from the
    /// lookup. The indexer throws KeyNotFoundException for a name missing from the lookup, so every
    /// property written here must also be visited by ForEachReportableProperty. A property visited
    /// there but not listed here is not written.
    /// </summary>
    private static void SetReportablePropertiesFromLookUp(
        this ISoilTestProperties target,
        Dictionary<string, string> source,
        ApplyReportablePropertyDelegate apply)
    {
        target.pH = apply(nameof(target.pH), target.pH, source[nameof(target.pH)]);
        target.Mn = apply(nameof(target.Mn), target.Mn, source[nameof(target.Mn)]);
        target.NO3 = apply(nameof(target.NO3), target.NO3, source[nameof(target.NO3)]);
        target.Cu = apply(nameof(target.Cu), target.Cu, source[nameof(target.Cu)]);
        target.K = apply(nameof(target.K), target.K, source[nameof(target.K)]);
        target.Cl = apply(nameof(target.Cl), target.Cl, source[nameof(target.Cl)]);
        target.P = apply(nameof(target.P), target.P, source[nameof(target.P)]);
        target.Salinity = apply(nameof(target.Salinity), target.Salinity, source[nameof(target.Salinity)]);
        target.B = apply(nameof(target.B), target.B, source[nameof(target.B)]);
        target.Zn = apply(nameof(target.Zn), target.Zn, source[nameof(target.Zn)]);
        target.Texture = apply(nameof(target.Texture), target.Texture, source[nameof(target.Texture)]);
        target.S = apply(nameof(target.S), target.S, source[nameof(target.S)]);
        target.OMPercent = apply(nameof(target.OMPercent), target.OMPercent, source[nameof(target.OMPercent)]);
        target.BrayP1_ppm = apply(nameof(target.BrayP1_ppm), target.BrayP1_ppm, source[nameof(target.BrayP1_ppm)]);
        target.Magnesium_ppm =
            apply(nameof(target.Magnesium_ppm), target.Magnesium_ppm, source[nameof(target.Magnesium_ppm)]);
        target.Calcium_ppm = apply(nameof(target.Calcium_ppm), target.Calcium_ppm, source[nameof(target.Calcium_ppm)]);
        target.Iron_ppm = apply(nameof(target.Iron_ppm), target.Iron_ppm, source[nameof(target.Iron_ppm)]);
        target.Aluminum_ppm =
            apply(nameof(target.Aluminum_ppm), target.Aluminum_ppm, source[nameof(target.Aluminum_ppm)]);
        target.Na_ppm = apply(nameof(target.Na_ppm), target.Na_ppm, source[nameof(target.Na_ppm)]);
        target.P_SaturationPercent = apply(nameof(target.P_SaturationPercent), target.P_SaturationPercent,
            source[nameof(target.P_SaturationPercent)]);
        target.Mg_Percent = apply(nameof(target.Mg_Percent), target.Mg_Percent, source[nameof(target.Mg_Percent)]);
        target.Ca_Percent = apply(nameof(target.Ca_Percent), target.Ca_Percent, source[nameof(target.Ca_Percent)]);
        target.H_Percent = apply(nameof(target.H_Percent), target.H_Percent, source[nameof(target.H_Percent)]);
        target.Na_Percent = apply(nameof(target.Na_Percent), target.Na_Percent, source[nameof(target.Na_Percent)]);
        target.K_Percent = apply(nameof(target.K_Percent), target.K_Percent, source[nameof(target.K_Percent)]);
        target.pH_Buffer = apply(nameof(target.pH_Buffer), target.pH_Buffer, source[nameof(target.pH_Buffer)]);
        target.CEC = apply(nameof(target.CEC), target.CEC, source[nameof(target.CEC)]);
        target.KperMg = apply(nameof(target.KperMg), target.KperMg, source[nameof(target.KperMg)]);
        target.NO3SubSoil = apply(nameof(target.NO3SubSoil), target.NO3SubSoil, source[nameof(target.NO3SubSoil)]);
        target.SalinitySubSoil =
            apply(nameof(target.SalinitySubSoil), target.SalinitySubSoil, source[nameof(target.SalinitySubSoil)]);
        target.Bicarb = apply(nameof(target.Bicarb), target.Bicarb, source[nameof(target.Bicarb)]);
        target.P_Olsen = apply(nameof(target.P_Olsen), target.P_Olsen, source[nameof(target.P_Olsen)]);
        target.P_MK = apply(nameof(target.P_MK), target.P_MK, source[nameof(target.P_MK)]);
        target.S_SubSoil_ppm =
            apply(nameof(target.S_SubSoil_ppm), target.S_SubSoil_ppm, source[nameof(target.S_SubSoil_ppm)]);
        target.NO3_0_6 = apply(nameof(target.NO3_0_6), target.NO3_0_6, source[nameof(target.NO3_0_6)]);
        target.NO3_6_24 = apply(nameof(target.NO3_6_24), target.NO3_6_24, source[nameof(target.NO3_6_24)]);
        target.Total_N = apply(nameof(target.Total_N), target.Total_N, source[nameof(target.Total_N)]);
        target.VAST = apply(nameof(target.VAST), target.VAST, source[nameof(target.VAST)]);
        target.SLAN = apply(nameof(target.SLAN), target.SLAN, source[nameof(target.SLAN)]);
        target.ExcessLime = apply(nameof(target.ExcessLime), target.ExcessLime, source[nameof(target.ExcessLime)]);
        target.PH_SubSoil = apply(nameof(target.PH_SubSoil), target.PH_SubSoil, source[nameof(target.PH_SubSoil)]);
        target.Solvita = apply(nameof(target.Solvita), target.Solvita, source[nameof(target.Solvita)]);
        target.H2O_Nitrate =
            apply(nameof(target.H2O_Nitrate), target.H2O_Nitrate, source[nameof(target.H2O_Nitrate)]);
        target.H2O_Ammoniacal = apply(nameof(target.H2O_Ammoniacal), target.H2O_Ammoniacal,
            source[nameof(target.H2O_Ammoniacal)]);
        target.CN_Ratio = apply(nameof(target.CN_Ratio), target.CN_Ratio, source[nameof(target.CN_Ratio)]);
        target.Organic_N_WEON =
            apply(nameof(target.Organic_N_WEON), target.Organic_N_WEON, source[nameof(target.Organic_N_WEON)]);
        target.Inorganic_N = apply(nameof(target.Inorganic_N), target.Inorganic_N, source[nameof(target.Inorganic_N)]);
        target.MacWEON = apply(nameof(target.MacWEON), target.MacWEON, source[nameof(target.MacWEON)]);
        target.WEOC = apply(nameof(target.WEOC), target.WEOC, source[nameof(target.WEOC)]);
        target.Total_Est_N_Release =
            apply(nameof(target.Total_Est_N_Release), target.Total_Est_N_Release,
                source[nameof(target.Total_Est_N_Release)]);
        target.Total_P_H3A = apply(nameof(target.Total_P_H3A), target.Total_P_H3A, source[nameof(target.Total_P_H3A)]);
        target.Inorganic_P_H3A = apply(nameof(target.Inorganic_P_H3A), target.Inorganic_P_H3A,
            source[nameof(target.Inorganic_P_H3A)]);
        target.Organic_P_H3A =
            apply(nameof(target.Organic_P_H3A), target.Organic_P_H3A, source[nameof(target.Organic_P_H3A)]);
        target.Available_P2O5 = apply(nameof(target.Available_P2O5), target.Available_P2O5,
            source[nameof(target.Available_P2O5)]);
        target.K_H3A = apply(nameof(target.K_H3A), target.K_H3A, source[nameof(target.K_H3A)]);
        target.Ca_H3A = apply(nameof(target.Ca_H3A), target.Ca_H3A, source[nameof(target.Ca_H3A)]);
        target.Ca_Sat = apply(nameof(target.Ca_Sat), target.Ca_Sat, source[nameof(target.Ca_Sat)]);
        target.Fe_H3A = apply(nameof(target.Fe_H3A), target.Fe_H3A, source[nameof(target.Fe_H3A)]);
        target.Al_H3A = apply(nameof(target.Al_H3A), target.Al_H3A, source[nameof(target.Al_H3A)]);
        target.Fe_and_Al_Factor =
            apply(nameof(target.Fe_and_Al_Factor), target.Fe_and_Al_Factor, source[nameof(target.Fe_and_Al_Factor)]);
        target.CropStage = apply(nameof(target.CropStage), target.CropStage, source[nameof(target.CropStage)]);
        target.Acid_Sat = apply(nameof(target.Acid_Sat), target.Acid_Sat, source[nameof(target.Acid_Sat)]);
        target.Ca_Colon_Mg = apply(nameof(target.Ca_Colon_Mg), target.Ca_Colon_Mg, source[nameof(target.Ca_Colon_Mg)]);
        target.Ca_Plus_Mg_Over_K = apply(nameof(target.Ca_Plus_Mg_Over_K), target.Ca_Plus_Mg_Over_K,
            source[nameof(target.Ca_Plus_Mg_Over_K)]);
        target.Cl_ppm = apply(nameof(target.Cl_ppm), target.Cl_ppm, source[nameof(target.Cl_ppm)]);
        target.Clay_Percent = apply(nameof(target.Clay_Percent), target.Clay_Percent, source[nameof(target.Clay_Percent)]);
        target.Density = apply(nameof(target.Density), target.Density, source[nameof(target.Density)]);
        target.Exch_Acid_KCl =
            apply(nameof(target.Exch_Acid_KCl), target.Exch_Acid_KCl, source[nameof(target.Exch_Acid_KCl)]);
        target.Mg_Colon_K = apply(nameof(target.Mg_Colon_K), target.Mg_Colon_K, source[nameof(target.Mg_Colon_K)]);
        target.Mo_ppm = apply(nameof(target.Mo_ppm), target.Mo_ppm, source[nameof(target.Mo_ppm)]);
        target.Na_Colon_K = apply(nameof(target.Na_Colon_K), target.Na_Colon_K, source[nameof(target.Na_Colon_K)]);
        target.S_ppm = apply(nameof(target.S_ppm), target.S_ppm, source[nameof(target.S_ppm)]);
        target.S_SubSoil_lb = apply(nameof(target.S_SubSoil_lb), target.S_SubSoil_lb, source[nameof(target.S_SubSoil_lb)]);
        target.S_Value = apply(nameof(target.S_Value), target.S_Value, source[nameof(target.S_Value)]);
        target.Sand_Percent = apply(nameof(target.Sand_Percent), target.Sand_Percent, source[nameof(target.Sand_Percent)]);
        target.Silt_Percent = apply(nameof(target.Silt_Percent), target.Silt_Percent, source[nameof(target.Silt_Percent)]);
        target.Gravel_Percent =
            apply(nameof(target.Gravel_Percent), target.Gravel_Percent, source[nameof(target.Gravel_Percent)]);
        target.P_Percent_Rate =
            apply(nameof(target.P_Percent_Rate), target.P_Percent_Rate, source[nameof(target.P_Percent_Rate)]);
        target.Al_Percent = apply(nameof(target.Al_Percent), target.Al_Percent, source[nameof(target.Al_Percent)]);
        target.Al_Percent_Rate =
            apply(nameof(target.Al_Percent_Rate), target.Al_Percent_Rate, source[nameof(target.Al_Percent_Rate)]);
        target.Gfi = apply(nameof(target.Gfi), target.Gfi, source[nameof(target.Gfi)]);
        target.P_Kelowna = apply(nameof(target.P_Kelowna), target.P_Kelowna, source[nameof(target.P_Kelowna)]);
        target.P_Mehlich_3 =
            apply(nameof(target.P_Mehlich_3), target.P_Mehlich_3, source[nameof(target.P_Mehlich_3)]);
        target.P_Mehlich_2 =
            apply(nameof(target.P_Mehlich_2), target.P_Mehlich_2, source[nameof(target.P_Mehlich_2)]);
        target.Co = apply(nameof(target.Co), target.Co, source[nameof(target.Co)]);
        target.Cr = apply(nameof(target.Cr), target.Cr, source[nameof(target.Cr)]);
        target.Ni = apply(nameof(target.Ni), target.Ni, source[nameof(target.Ni)]);
        target.Pb = apply(nameof(target.Pb), target.Pb, source[nameof(target.Pb)]);
        target.BrayP2_ppm = apply(nameof(target.BrayP2_ppm), target.BrayP2_ppm, source[nameof(target.BrayP2_ppm)]);
        target.WETK = apply(nameof(target.WETK), target.WETK, source[nameof(target.WETK)]);
        target.Silicon_Supplementary = apply(nameof(target.Silicon_Supplementary), target.Silicon_Supplementary,
            source[nameof(target.Silicon_Supplementary)]);
        target.Clay_MIR = apply(nameof(target.Clay_MIR), target.Clay_MIR, source[nameof(target.Clay_MIR)]);
        target.OM_MIR = apply(nameof(target.OM_MIR), target.OM_MIR, source[nameof(target.OM_MIR)]);
        target.N_Category = apply(nameof(target.N_Category), target.N_Category, source[nameof(target.N_Category)]);
        target.N_Volatilization =
            apply(nameof(target.N_Volatilization), target.N_Volatilization, source[nameof(target.N_Volatilization)]);
        target.Reserve_K = apply(nameof(target.Reserve_K), target.Reserve_K, source[nameof(target.Reserve_K)]);
        target.Recommended_N =
            apply(nameof(target.Recommended_N), target.Recommended_N, source[nameof(target.Recommended_N)]);
        target.Recommended_P =
            apply(nameof(target.Recommended_P), target.Recommended_P, source[nameof(target.Recommended_P)]);
        target.Recommended_K =
            apply(nameof(target.Recommended_K), target.Recommended_K, source[nameof(target.Recommended_K)]);
        target.Recommended_Lime = apply(nameof(target.Recommended_Lime), target.Recommended_Lime,
            source[nameof(target.Recommended_Lime)]);
        target.Recommended_Lime_Type = apply(nameof(target.Recommended_Lime_Type), target.Recommended_Lime_Type,
            source[nameof(target.Recommended_Lime_Type)]);
        target.Recommended_Zn =
            apply(nameof(target.Recommended_Zn), target.Recommended_Zn, source[nameof(target.Recommended_Zn)]);
        target.Recommended_S =
            apply(nameof(target.Recommended_S), target.Recommended_S, source[nameof(target.Recommended_S)]);
        target.PH_CaCl2 = apply(nameof(target.PH_CaCl2), target.PH_CaCl2, source[nameof(target.PH_CaCl2)]);
        target.Organic_Carbon =
            apply(nameof(target.Organic_Carbon), target.Organic_Carbon, source[nameof(target.Organic_Carbon)]);
        target.WalkleyBlackOrganicMatter_Percent = apply(nameof(target.WalkleyBlackOrganicMatter_Percent),
            target.WalkleyBlackOrganicMatter_Percent,
            source[nameof(target.WalkleyBlackOrganicMatter_Percent)]);
        target.Texture2 = apply(nameof(target.Texture2), target.Texture2, source[nameof(target.Texture2)]);
        target.NH4 = apply(nameof(target.NH4), target.NH4, source[nameof(target.NH4)]);
        target.P_Colwell = apply(nameof(target.P_Colwell), target.P_Colwell, source[nameof(target.P_Colwell)]);
        target.PBI_PCol = apply(nameof(target.PBI_PCol), target.PBI_PCol, source[nameof(target.PBI_PCol)]);
        target.Ca_cmol = apply(nameof(target.Ca_cmol), target.Ca_cmol, source[nameof(target.Ca_cmol)]);
        target.Mg_cmol = apply(nameof(target.Mg_cmol), target.Mg_cmol, source[nameof(target.Mg_cmol)]);
        target.K_cmol = apply(nameof(target.K_cmol), target.K_cmol, source[nameof(target.K_cmol)]);
        target.Na_cmol = apply(nameof(target.Na_cmol), target.Na_cmol, source[nameof(target.Na_cmol)]);
        target.GTRI = apply(nameof(target.GTRI), target.GTRI, source[nameof(target.GTRI)]);
        target.ECR = apply(nameof(target.ECR), target.ECR, source[nameof(target.ECR)]);
        target.Exchangeable_Acidity = apply(nameof(target.Exchangeable_Acidity), target.Exchangeable_Acidity,
            source[nameof(target.Exchangeable_Acidity)]);
        target.Exchangeable_Al =
            apply(nameof(target.Exchangeable_Al), target.Exchangeable_Al, source[nameof(target.Exchangeable_Al)]);
        target.Exchangeable_H =
            apply(nameof(target.Exchangeable_H), target.Exchangeable_H, source[nameof(target.Exchangeable_H)]);
        target.ECE = apply(nameof(target.ECE), target.ECE, source[nameof(target.ECE)]);
        target.TDS = apply(nameof(target.TDS), target.TDS, source[nameof(target.TDS)]);
        target.Mn_Index = apply(nameof(target.Mn_Index), target.Mn_Index, source[nameof(target.Mn_Index)]);
        target.Zn_Index = apply(nameof(target.Zn_Index), target.Zn_Index, source[nameof(target.Zn_Index)]);
        target.TKN = apply(nameof(target.TKN), target.TKN, source[nameof(target.TKN)]);
        target.SAR = apply(nameof(target.SAR), target.SAR, source[nameof(target.SAR)]);
        target.Mg_Sat = apply(nameof(target.Mg_Sat), target.Mg_Sat, source[nameof(target.Mg_Sat)]);
        target.Na_Sat = apply(nameof(target.Na_Sat), target.Na_Sat, source[nameof(target.Na_Sat)]);
        target.Excess_Lime_Rating = apply(nameof(target.Excess_Lime_Rating), target.Excess_Lime_Rating,
            source[nameof(target.Excess_Lime_Rating)]);
        target.PH_Woodruff_Buffer = apply(nameof(target.PH_Woodruff_Buffer), target.PH_Woodruff_Buffer,
            source[nameof(target.PH_Woodruff_Buffer)]);
        target.EC_Sat_Paste =
            apply(nameof(target.EC_Sat_Paste), target.EC_Sat_Paste, source[nameof(target.EC_Sat_Paste)]);
        target.KCL_Nitrate = apply(nameof(target.KCL_Nitrate), target.KCL_Nitrate, source[nameof(target.KCL_Nitrate)]);
        target.KCL_Ammoniacal =
            apply(nameof(target.KCL_Ammoniacal), target.KCL_Ammoniacal, source[nameof(target.KCL_Ammoniacal)]);
        target.Mg_H3A = apply(nameof(target.Mg_H3A), target.Mg_H3A, source[nameof(target.Mg_H3A)]);
        target.SoilMoisture_Percent = apply(nameof(target.SoilMoisture_Percent), target.SoilMoisture_Percent,
            source[nameof(target.SoilMoisture_Percent)]);
        target.Total_P_ppm = apply(nameof(target.Total_P_ppm), target.Total_P_ppm, source[nameof(target.Total_P_ppm)]);
        target.Total_Zn_ppm =
            apply(nameof(target.Total_Zn_ppm), target.Total_Zn_ppm, source[nameof(target.Total_Zn_ppm)]);
        target.Total_C_Percent =
            apply(nameof(target.Total_C_Percent), target.Total_C_Percent, source[nameof(target.Total_C_Percent)]);
        target.POX_C_ppm = apply(nameof(target.POX_C_ppm), target.POX_C_ppm, source[nameof(target.POX_C_ppm)]);
        target.PermanentWiltingPoint_Percent = apply(nameof(target.PermanentWiltingPoint_Percent),
            target.PermanentWiltingPoint_Percent,
            source[nameof(target.PermanentWiltingPoint_Percent)]);
        target.Total_N_Percent =
            apply(nameof(target.Total_N_Percent), target.Total_N_Percent, source[nameof(target.Total_N_Percent)]);
        target.H3A_Nitrate_ppm =
            apply(nameof(target.H3A_Nitrate_ppm), target.H3A_Nitrate_ppm, source[nameof(target.H3A_Nitrate_ppm)]);
        target.P_M3 = apply(nameof(target.P_M3), target.P_M3, source[nameof(target.P_M3)]);
        target.S_M3 = apply(nameof(target.S_M3), target.S_M3, source[nameof(target.S_M3)]);
        target.Al_M3 = apply(nameof(target.Al_M3), target.Al_M3, source[nameof(target.Al_M3)]);
        target.B_M3 = apply(nameof(target.B_M3), target.B_M3, source[nameof(target.B_M3)]);
        target.Ca_M3 = apply(nameof(target.Ca_M3), target.Ca_M3, source[nameof(target.Ca_M3)]);
        target.Ca_MEQ = apply(nameof(target.Ca_MEQ), target.Ca_MEQ, source[nameof(target.Ca_MEQ)]);
        target.Cl_SubSoil = apply(nameof(target.Cl_SubSoil), target.Cl_SubSoil, source[nameof(target.Cl_SubSoil)]);
        target.Cu_M3 = apply(nameof(target.Cu_M3), target.Cu_M3, source[nameof(target.Cu_M3)]);
        target.ExcessLime_SubSoil =
            apply(nameof(target.ExcessLime_SubSoil), target.ExcessLime_SubSoil, source[nameof(target.ExcessLime_SubSoil)]);
        target.Fe_M3 = apply(nameof(target.Fe_M3), target.Fe_M3, source[nameof(target.Fe_M3)]);
        target.H_MEQ = apply(nameof(target.H_MEQ), target.H_MEQ, source[nameof(target.H_MEQ)]);
        target.H2O_Ammoniacal_SubSoil = apply(nameof(target.H2O_Ammoniacal_SubSoil), target.H2O_Ammoniacal_SubSoil,
            source[nameof(target.H2O_Ammoniacal_SubSoil)]);
        target.H2O_Ammoniacal_d3 =
            apply(nameof(target.H2O_Ammoniacal_d3), target.H2O_Ammoniacal_d3, source[nameof(target.H2O_Ammoniacal_d3)]);
        target.IcP_P_M3 = apply(nameof(target.IcP_P_M3), target.IcP_P_M3, source[nameof(target.IcP_P_M3)]);
        target.K_M3 = apply(nameof(target.K_M3), target.K_M3, source[nameof(target.K_M3)]);
        target.K_MEQ = apply(nameof(target.K_MEQ), target.K_MEQ, source[nameof(target.K_MEQ)]);
        target.Mg_M3 = apply(nameof(target.Mg_M3), target.Mg_M3, source[nameof(target.Mg_M3)]);
        target.Mg_MEQ = apply(nameof(target.Mg_MEQ), target.Mg_MEQ, source[nameof(target.Mg_MEQ)]);
        target.Mn_M3 = apply(nameof(target.Mn_M3), target.Mn_M3, source[nameof(target.Mn_M3)]);
        target.N_Mineralizable =
            apply(nameof(target.N_Mineralizable), target.N_Mineralizable, source[nameof(target.N_Mineralizable)]);
        target.Na_H3A = apply(nameof(target.Na_H3A), target.Na_H3A, source[nameof(target.Na_H3A)]);
        target.Na_M3 = apply(nameof(target.Na_M3), target.Na_M3, source[nameof(target.Na_M3)]);
        target.Na_MEQ = apply(nameof(target.Na_MEQ), target.Na_MEQ, source[nameof(target.Na_MEQ)]);
        target.NO3_0_24in = apply(nameof(target.NO3_0_24in), target.NO3_0_24in, source[nameof(target.NO3_0_24in)]);
        target.NO3_24in_below =
            apply(nameof(target.NO3_24in_below), target.NO3_24in_below, source[nameof(target.NO3_24in_below)]);
        target.NO3_d3 = apply(nameof(target.NO3_d3), target.NO3_d3, source[nameof(target.NO3_d3)]);
        target.NO3_d4 = apply(nameof(target.NO3_d4), target.NO3_d4, source[nameof(target.NO3_d4)]);
        target.S_H3A = apply(nameof(target.S_H3A), target.S_H3A, source[nameof(target.S_H3A)]);
        target.Zn_M3 = apply(nameof(target.Zn_M3), target.Zn_M3, source[nameof(target.Zn_M3)]);
        target.PH_Buffer_Sikora_2 = apply(nameof(target.PH_Buffer_Sikora_2), target.PH_Buffer_Sikora_2,
            source[nameof(target.PH_Buffer_Sikora_2)]);
        target.pH_KCL = apply(nameof(target.pH_KCL), target.pH_KCL, source[nameof(target.pH_KCL)]);
        target.pH_1To5Water =
            apply(nameof(target.pH_1To5Water), target.pH_1To5Water, source[nameof(target.pH_1To5Water)]);
        target.T_Value = apply(nameof(target.T_Value), target.T_Value, source[nameof(target.T_Value)]);
        target.Al_Sat_Percent =
            apply(nameof(target.Al_Sat_Percent), target.Al_Sat_Percent, source[nameof(target.Al_Sat_Percent)]);
        target.Al_cmol = apply(nameof(target.Al_cmol), target.Al_cmol, source[nameof(target.Al_cmol)]);
        target.S_KCL_ppm = apply(nameof(target.S_KCL_ppm), target.S_KCL_ppm, source[nameof(target.S_KCL_ppm)]);
        target.S_MCP_ppm = apply(nameof(target.S_MCP_ppm), target.S_MCP_ppm, source[nameof(target.S_MCP_ppm)]);
        target.Carbonate_Percent =
            apply(nameof(target.Carbonate_Percent), target.Carbonate_Percent, source[nameof(target.Carbonate_Percent)]);
        target.P_Environmental_Risk_Index = apply(nameof(target.P_Environmental_Risk_Index),
            target.P_Environmental_Risk_Index,
            source[nameof(target.P_Environmental_Risk_Index)]);
        target.Grass_Tetany_Risk_Index = apply(nameof(target.Grass_Tetany_Risk_Index), target.Grass_Tetany_Risk_Index,
            source[nameof(target.Grass_Tetany_Risk_Index)]);
        target.SoilColour = apply(nameof(target.SoilColour), target.SoilColour, source[nameof(target.SoilColour)]);
        target.K_Colwell = apply(nameof(target.K_Colwell), target.K_Colwell, source[nameof(target.K_Colwell)]);
        target.Ca_MEQ_SatPaste =
            apply(nameof(target.Ca_MEQ_SatPaste), target.Ca_MEQ_SatPaste, source[nameof(target.Ca_MEQ_SatPaste)]);
        target.K_MEQ_SatPaste =
            apply(nameof(target.K_MEQ_SatPaste), target.K_MEQ_SatPaste, source[nameof(target.K_MEQ_SatPaste)]);
        target.Mg_MEQ_SatPaste =
            apply(nameof(target.Mg_MEQ_SatPaste), target.Mg_MEQ_SatPaste, source[nameof(target.Mg_MEQ_SatPaste)]);
        target.Na_MEQ_SatPaste =
            apply(nameof(target.Na_MEQ_SatPaste), target.Na_MEQ_SatPaste, source[nameof(target.Na_MEQ_SatPaste)]);
        target.Total_Iron = apply(nameof(target.Total_Iron), target.Total_Iron, source[nameof(target.Total_Iron)]);
        target.Total_Aluminum =
            apply(nameof(target.Total_Aluminum), target.Total_Aluminum, source[nameof(target.Total_Aluminum)]);
        target.Total_Sodium =
            apply(nameof(target.Total_Sodium), target.Total_Sodium, source[nameof(target.Total_Sodium)]);
        // The pH-corrected fields and base saturation go through the same merge rule as the lab
        // values, so Consolidate keeps an existing corrected value instead of taking the incoming
        // one.
        target.Calcium_pH_Corrected_ppm = apply(nameof(target.Calcium_pH_Corrected_ppm),
            target.Calcium_pH_Corrected_ppm,
            source[nameof(target.Calcium_pH_Corrected_ppm)]);
        target.CEC_pH_Corrected =
            apply(nameof(target.CEC_pH_Corrected), target.CEC_pH_Corrected, source[nameof(target.CEC_pH_Corrected)]);
        target.BaseSaturation =
            apply(nameof(target.BaseSaturation), target.BaseSaturation, source[nameof(target.BaseSaturation)]);
        target.BaseSaturation_pH_Corrected = apply(nameof(target.BaseSaturation_pH_Corrected),
            target.BaseSaturation_pH_Corrected,
            source[nameof(target.BaseSaturation_pH_Corrected)]);
        target.P_BSES = apply(nameof(target.P_BSES), target.P_BSES, source[nameof(target.P_BSES)]);
        target.Si_BSES = apply(nameof(target.Si_BSES), target.Si_BSES, source[nameof(target.Si_BSES)]);
    }

    /// <summary>
    /// Chains properties together for produce a callback over all the Nutrient Key Value pairs.
    /// </summary>
    public static Dictionary<string, object> ForEachReportableProperty(
        this ISoilTestProperties source,
        ForEachReportablePropertyDelegate func)
    {
        // The dictionary initializer calls func once per property, in the order written, and
        // stores each result under the property name. func receives the raw value, null included,
        // while GetReportablePropertyValueLookUp turns nulls into "". A repeated name would make
        // the initializer throw, because collection initializers call Add.
        return new Dictionary<string, object>
        {
            { nameof(source.pH), func(nameof(source.pH), source.pH) },
            { nameof(source.Mn), func(nameof(source.Mn), source.Mn) },
            { nameof(source.NO3), func(nameof(source.NO3), source.NO3) },
            { nameof(source.Cu), func(nameof(source.Cu), source.Cu) },
            { nameof(source.K), func(nameof(source.K), source.K) },
            { nameof(source.Cl), func(nameof(source.Cl), source.Cl) },
            { nameof(source.P), func(nameof(source.P), source.P) },
            { nameof(source.Salinity), func(nameof(source.Salinity), source.Salinity) },
            { nameof(source.B), func(nameof(source.B), source.B) },
            { nameof(source.Zn), func(nameof(source.Zn), source.Zn) },
            { nameof(source.Texture), func(nameof(source.Texture), source.Texture) },
            { nameof(source.S), func(nameof(source.S), source.S) },
            { nameof(source.OMPercent), func(nameof(source.OMPercent), source.OMPercent) },
            { nameof(source.BrayP1_ppm), func(nameof(source.BrayP1_ppm), source.BrayP1_ppm) },
            { nameof(source.Magnesium_ppm), func(nameof(source.Magnesium_ppm), source.Magnesium_ppm) },
            { nameof(source.Calcium_ppm), func(nameof(source.Calcium_ppm), source.Calcium_ppm) },
            { nameof(source.Iron_ppm), func(nameof(source.Iron_ppm), source.Iron_ppm) },
            { nameof(source.Aluminum_ppm), func(nameof(source.Aluminum_ppm), source.Aluminum_ppm) },
            { nameof(source.Na_ppm), func(nameof(source.Na_ppm), source.Na_ppm) },
            {
                nameof(source.P_SaturationPercent),
                func(nameof(source.P_SaturationPercent), source.P_SaturationPercent)
            },
            { nameof(source.Mg_Percent), func(nameof(source.Mg_Percent), source.Mg_Percent) },
            { nameof(source.Ca_Percent), func(nameof(source.Ca_Percent), source.Ca_Percent) },
            { nameof(source.H_Percent), func(nameof(source.H_Percent), source.H_Percent) },
            { nameof(source.Na_Percent), func(nameof(source.Na_Percent), source.Na_Percent) },
            { nameof(source.K_Percent), func(nameof(source.K_Percent), source.K_Percent) },
            { nameof(source.pH_Buffer), func(nameof(source.pH_Buffer), source.pH_Buffer) },
            { nameof(source.CEC), func(nameof(source.CEC), source.CEC) },
            { nameof(source.KperMg), func(nameof(source.KperMg), source.KperMg) },
            { nameof(source.NO3SubSoil), func(nameof(source.NO3SubSoil), source.NO3SubSoil) },
            { nameof(source.SalinitySubSoil), func(nameof(source.SalinitySubSoil), source.SalinitySubSoil) },
            { nameof(source.Bicarb), func(nameof(source.Bicarb), source.Bicarb) },
            { nameof(source.P_Olsen), func(nameof(source.P_Olsen), source.P_Olsen) },
            { nameof(source.P_MK), func(nameof(source.P_MK), source.P_MK) },
            { nameof(source.S_SubSoil_ppm), func(nameof(source.S_SubSoil_ppm), source.S_SubSoil_ppm) },
            { nameof(source.NO3_0_6), func(nameof(source.NO3_0_6), source.NO3_0_6) },
            { nameof(source.NO3_6_24), func(nameof(source.NO3_6_24), source.NO3_6_24) },
            { nameof(source.Total_N), func(nameof(source.Total_N), source.Total_N) },
            { nameof(source.VAST), func(nameof(source.VAST), source.VAST) },
            { nameof(source.SLAN), func(nameof(source.SLAN), source.SLAN) },
            { nameof(source.ExcessLime), func(nameof(source.ExcessLime), source.ExcessLime) },
            { nameof(source.PH_SubSoil), func(nameof(source.PH_SubSoil), source.PH_SubSoil) },
            { nameof(source.Solvita), func(nameof(source.Solvita), source.Solvita) },
            { nameof(source.H2O_Nitrate), func(nameof(source.H2O_Nitrate), source.H2O_Nitrate) },
            { nameof(source.H2O_Ammoniacal), func(nameof(source.H2O_Ammoniacal), source.H2O_Ammoniacal) },
            { nameof(source.CN_Ratio), func(nameof(source.CN_Ratio), source.CN_Ratio) },
            { nameof(source.Organic_N_WEON), func(nameof(source.Organic_N_WEON), source.Organic_N_WEON) },
            { nameof(source.Inorganic_N), func(nameof(source.Inorganic_N), source.Inorganic_N) },
            { nameof(source.MacWEON), func(nameof(source.MacWEON), source.MacWEON) },
            { nameof(source.WEOC), func(nameof(source.WEOC), source.WEOC) },
            {
                nameof(source.Total_Est_N_Release),
                func(nameof(source.Total_Est_N_Release), source.Total_Est_N_Release)
            },
            { nameof(source.Total_P_H3A), func(nameof(source.Total_P_H3A), source.Total_P_H3A) },
            { nameof(source.Inorganic_P_H3A), func(nameof(source.Inorganic_P_H3A), source.Inorganic_P_H3A) },
            { nameof(source.Organic_P_H3A), func(nameof(source.Organic_P_H3A), source.Organic_P_H3A) },
            { nameof(source.Available_P2O5), func(nameof(source.Available_P2O5), source.Available_P2O5) },
            { nameof(source.K_H3A), func(nameof(source.K_H3A), source.K_H3A) },
            { nameof(source.Ca_H3A), func(nameof(source.Ca_H3A), source.Ca_H3A) },
            { nameof(source.Ca_Sat), func(nameof(source.Ca_Sat), source.Ca_Sat) },
            { nameof(source.Fe_H3A), func(nameof(source.Fe_H3A), source.Fe_H3A) },
            { nameof(source.Al_H3A), func(nameof(source.Al_H3A), source.Al_H3A) },
            { nameof(source.Fe_and_Al_Factor), func(nameof(source.Fe_and_Al_Factor), source.Fe_and_Al_Factor) },
            { nameof(source.CropStage), func(nameof(source.CropStage), source.CropStage) },
            { nameof(source.Acid_Sat), func(nameof(source.Acid_Sat), source.Acid_Sat) },
            { nameof(source.Ca_Colon_Mg), func(nameof(source.Ca_Colon_Mg), source.Ca_Colon_Mg) },
            {
                nameof(source.Ca_Plus_Mg_Over_K),
                func(nameof(source.Ca_Plus_Mg_Over_K), source.Ca_Plus_Mg_Over_K)
            },
            { nameof(source.Cl_ppm), func(nameof(source.Cl_ppm), source.Cl_ppm) },
            { nameof(source.Clay_Percent), func(nameof(source.Clay_Percent), source.Clay_Percent) },
            { nameof(source.Density), func(nameof(source.Density), source.Density) },
            { nameof(source.Exch_Acid_KCl), func(nameof(source.Exch_Acid_KCl), source.Exch_Acid_KCl) },
            { nameof(source.Mg_Colon_K), func(nameof(source.Mg_Colon_K), source.Mg_Colon_K) },
            { nameof(source.Mo_ppm), func(nameof(source.Mo_ppm), source.Mo_ppm) },
            { nameof(source.Na_Colon_K), func(nameof(source.Na_Colon_K), source.Na_Colon_K) },
            { nameof(source.S_ppm), func(nameof(source.S_ppm), source.S_ppm) },
            { nameof(source.S_SubSoil_lb), func(nameof(source.S_SubSoil_lb), source.S_SubSoil_lb) },
            { nameof(source.S_Value), func(nameof(source.S_Value), source.S_Value) },
            { nameof(source.Sand_Percent), func(nameof(source.Sand_Percent), source.Sand_Percent) },
            { nameof(source.Silt_Percent), func(nameof(source.Silt_Percent), source.Silt_Percent) },
            { nameof(source.Gravel_Percent), func(nameof(source.Gravel_Percent), source.Gravel_Percent) },
            { nameof(source.P_Percent_Rate), func(nameof(source.P_Percent_Rate), source.P_Percent_Rate) },
            { nameof(source.Al_Percent), func(nameof(source.Al_Percent), source.Al_Percent) },
            { nameof(source.Al_Percent_Rate), func(nameof(source.Al_Percent_Rate), source.Al_Percent_Rate) },
            { nameof(source.Gfi), func(nameof(source.Gfi), source.Gfi) },
            { nameof(source.P_Kelowna), func(nameof(source.P_Kelowna), source.P_Kelowna) },
            { nameof(source.P_Mehlich_3), func(nameof(source.P_Mehlich_3), source.P_Mehlich_3) },
            { nameof(source.P_Mehlich_2), func(nameof(source.P_Mehlich_2), source.P_Mehlich_2) },
            { nameof(source.Co), func(nameof(source.Co), source.Co) },
            { nameof(source.Cr), func(nameof(source.Cr), source.Cr) },
            { nameof(source.Ni), func(nameof(source.Ni), source.Ni) },
            { nameof(source.Pb), func(nameof(source.Pb), source.Pb) },
            { nameof(source.BrayP2_ppm), func(nameof(source.BrayP2_ppm), source.BrayP2_ppm) },
            { nameof(source.WETK), func(nameof(source.WETK), source.WETK) },
            {
                nameof(source.Silicon_Supplementary),
                func(nameof(source.Silicon_Supplementary), source.Silicon_Supplementary)
            },
            { nameof(source.Clay_MIR), func(nameof(source.Clay_MIR), source.Clay_MIR) },
            { nameof(source.OM_MIR), func(nameof(source.OM_MIR), source.OM_MIR) },
            { nameof(source.N_Category), func(nameof(source.N_Category), source.N_Category) },
            { nameof(source.N_Volatilization), func(nameof(source.N_Volatilization), source.N_Volatilization) },
            { nameof(source.Reserve_K), func(nameof(source.Reserve_K), source.Reserve_K) },
            { nameof(source.Recommended_N), func(nameof(source.Recommended_N), source.Recommended_N) },
            { nameof(source.Recommended_P), func(nameof(source.Recommended_P), source.Recommended_P) },
            { nameof(source.Recommended_K), func(nameof(source.Recommended_K), source.Recommended_K) },
            { nameof(source.Recommended_Lime), func(nameof(source.Recommended_Lime), source.Recommended_Lime) },
            {
                nameof(source.Recommended_Lime_Type),
                func(nameof(source.Recommended_Lime_Type), source.Recommended_Lime_Type)
            },
            { nameof(source.Recommended_Zn), func(nameof(source.Recommended_Zn), source.Recommended_Zn) },
            { nameof(source.Recommended_S), func(nameof(source.Recommended_S), source.Recommended_S) },
            { nameof(source.PH_CaCl2), func(nameof(source.PH_CaCl2), source.PH_CaCl2) },
            { nameof(source.Organic_Carbon), func(nameof(source.Organic_Carbon), source.Organic_Carbon) },
            {
                nameof(source.WalkleyBlackOrganicMatter_Percent),
                func(nameof(source.WalkleyBlackOrganicMatter_Percent), source.WalkleyBlackOrganicMatter_Percent)
            },
            { nameof(source.Texture2), func(nameof(source.Texture2), source.Texture2) },
            { nameof(source.NH4), func(nameof(source.NH4), source.NH4) },
            { nameof(source.P_Colwell), func(nameof(source.P_Colwell), source.P_Colwell) },
            { nameof(source.PBI_PCol), func(nameof(source.PBI_PCol), source.PBI_PCol) },
            { nameof(source.Ca_cmol), func(nameof(source.Ca_cmol), source.Ca_cmol) },
            { nameof(source.Mg_cmol), func(nameof(source.Mg_cmol), source.Mg_cmol) },
            { nameof(source.K_cmol), func(nameof(source.K_cmol), source.K_cmol) },
            { nameof(source.Na_cmol), func(nameof(source.Na_cmol), source.Na_cmol) },
            { nameof(source.GTRI), func(nameof(source.GTRI), source.GTRI) },
            { nameof(source.ECR), func(nameof(source.ECR), source.ECR) },
            {
                nameof(source.Exchangeable_Acidity),
                func(nameof(source.Exchangeable_Acidity), source.Exchangeable_Acidity)
            },
            { nameof(source.Exchangeable_Al), func(nameof(source.Exchangeable_Al), source.Exchangeable_Al) },
            { nameof(source.Exchangeable_H), func(nameof(source.Exchangeable_H), source.Exchangeable_H) },
            { nameof(source.ECE), func(nameof(source.ECE), source.ECE) },
            { nameof(source.TDS), func(nameof(source.TDS), source.TDS) },
            { nameof(source.Mn_Index), func(nameof(source.Mn_Index), source.Mn_Index) },
            { nameof(source.Zn_Index), func(nameof(source.Zn_Index), source.Zn_Index) },
            { nameof(source.TKN), func(nameof(source.TKN), source.TKN) },
            { nameof(source.SAR), func(nameof(source.SAR), source.SAR) },
            { nameof(source.Mg_Sat), func(nameof(source.Mg_Sat), source.Mg_Sat) },
            { nameof(source.Na_Sat), func(nameof(source.Na_Sat), source.Na_Sat) },
            { nameof(source.Excess_Lime_Rating), func(nameof(source.Excess_Lime_Rating), source.Excess_Lime_Rating) },
            { nameof(source.PH_Woodruff_Buffer), func(nameof(source.PH_Woodruff_Buffer), source.PH_Woodruff_Buffer) },
            { nameof(source.EC_Sat_Paste), func(nameof(source.EC_Sat_Paste), source.EC_Sat_Paste) },
            { nameof(source.KCL_Nitrate), func(nameof(source.KCL_Nitrate), source.KCL_Nitrate) },
            { nameof(source.KCL_Ammoniacal), func(nameof(source.KCL_Ammoniacal), source.KCL_Ammoniacal) },
            { nameof(source.Mg_H3A), func(nameof(source.Mg_H3A), source.Mg_H3A) },
            {
                nameof(source.SoilMoisture_Percent),
                func(nameof(source.SoilMoisture_Percent), source.SoilMoisture_Percent)
            },
            { nameof(source.Total_P_ppm), func(nameof(source.Total_P_ppm), source.Total_P_ppm) },
            { nameof(source.Total_Zn_ppm), func(nameof(source.Total_Zn_ppm), source.Total_Zn_ppm) },
            { nameof(source.Total_C_Percent), func(nameof(source.Total_C_Percent), source.Total_C_Percent) },
            { nameof(source.POX_C_ppm), func(nameof(source.POX_C_ppm), source.POX_C_ppm) },
            {
                nameof(source.PermanentWiltingPoint_Percent),
                func(nameof(source.PermanentWiltingPoint_Percent), source.PermanentWiltingPoint_Percent)
            },
            { nameof(source.Total_N_Percent), func(nameof(source.Total_N_Percent), source.Total_N_Percent) },
            { nameof(source.H3A_Nitrate_ppm), func(nameof(source.H3A_Nitrate_ppm), source.H3A_Nitrate_ppm) },
            { nameof(source.P_M3), func(nameof(source.P_M3), source.P_M3) },
            { nameof(source.S_M3), func(nameof(source.S_M3), source.S_M3) },
            { nameof(source.Al_M3), func(nameof(source.Al_M3), source.Al_M3) },
            { nameof(source.B_M3), func(nameof(source.B_M3), source.B_M3) },
            { nameof(source.Ca_M3), func(nameof(source.Ca_M3), source.Ca_M3) },
            { nameof(source.Ca_MEQ), func(nameof(source.Ca_MEQ), source.Ca_MEQ) },
            { nameof(source.Cl_SubSoil), func(nameof(source.Cl_SubSoil), source.Cl_SubSoil) },
            { nameof(source.Cu_M3), func(nameof(source.Cu_M3), source.Cu_M3) },
            {
                nameof(source.ExcessLime_SubSoil),
                func(nameof(source.ExcessLime_SubSoil), source.ExcessLime_SubSoil)
            },
            { nameof(source.Fe_M3), func(nameof(source.Fe_M3), source.Fe_M3) },
            { nameof(source.H_MEQ), func(nameof(source.H_MEQ), source.H_MEQ) },
            {
                nameof(source.H2O_Ammoniacal_SubSoil),
                func(nameof(source.H2O_Ammoniacal_SubSoil), source.H2O_Ammoniacal_SubSoil)
            },
            {
                nameof(source.H2O_Ammoniacal_d3),
                func(nameof(source.H2O_Ammoniacal_d3), source.H2O_Ammoniacal_d3)
            },
            { nameof(source.IcP_P_M3), func(nameof(source.IcP_P_M3), source.IcP_P_M3) },
            { nameof(source.K_M3), func(nameof(source.K_M3), source.K_M3) },
            { nameof(source.K_MEQ), func(nameof(source.K_MEQ), source.K_MEQ) },
            { nameof(source.Mg_M3), func(nameof(source.Mg_M3), source.Mg_M3) },
            { nameof(source.Mg_MEQ), func(nameof(source.Mg_MEQ), source.Mg_MEQ) },
            { nameof(source.Mn_M3), func(nameof(source.Mn_M3), source.Mn_M3) },
            {
                nameof(source.N_Mineralizable), func(nameof(source.N_Mineralizable), source.N_Mineralizable)
            },
            { nameof(source.Na_H3A), func(nameof(source.Na_H3A), source.Na_H3A) },
            { nameof(source.Na_M3), func(nameof(source.Na_M3), source.Na_M3) },
            { nameof(source.Na_MEQ), func(nameof(source.Na_MEQ), source.Na_MEQ) },
            { nameof(source.NO3_0_24in), func(nameof(source.NO3_0_24in), source.NO3_0_24in) },
            { nameof(source.NO3_24in_below), func(nameof(source.NO3_24in_below), source.NO3_24in_below) },
            { nameof(source.NO3_d3), func(nameof(source.NO3_d3), source.NO3_d3) },
            { nameof(source.NO3_d4), func(nameof(source.NO3_d4), source.NO3_d4) },
            { nameof(source.S_H3A), func(nameof(source.S_H3A), source.S_H3A) },
            { nameof(source.Zn_M3), func(nameof(source.Zn_M3), source.Zn_M3) },
            {
                nameof(source.PH_Buffer_Sikora_2),
                func(nameof(source.PH_Buffer_Sikora_2), source.PH_Buffer_Sikora_2)
            },
            { nameof(source.pH_KCL), func(nameof(source.pH_KCL), source.pH_KCL) },
            { nameof(source.pH_1To5Water), func(nameof(source.pH_1To5Water), source.pH_1To5Water) },
            { nameof(source.T_Value), func(nameof(source.T_Value), source.T_Value) },
            { nameof(source.Al_Sat_Percent), func(nameof(source.Al_Sat_Percent), source.Al_Sat_Percent) },
            { nameof(source.Al_cmol), func(nameof(source.Al_cmol), source.Al_cmol) },
            { nameof(source.S_KCL_ppm), func(nameof(source.S_KCL_ppm), source.S_KCL_ppm) },
            { nameof(source.S_MCP_ppm), func(nameof(source.S_MCP_ppm), source.S_MCP_ppm) },
            {
                nameof(source.Carbonate_Percent), func(nameof(source.Carbonate_Percent), source.Carbonate_Percent)
            },
            {
                nameof(source.P_Environmental_Risk_Index),
                func(nameof(source.P_Environmental_Risk_Index), source.P_Environmental_Risk_Index)
            },
            {
                nameof(source.Grass_Tetany_Risk_Index),
                func(nameof(source.Grass_Tetany_Risk_Index), source.Grass_Tetany_Risk_Index)
            },
            { nameof(source.SoilColour), func(nameof(source.SoilColour), source.SoilColour) },
            { nameof(source.K_Colwell), func(nameof(source.K_Colwell), source.K_Colwell) },
            {
                nameof(source.Ca_MEQ_SatPaste), func(nameof(source.Ca_MEQ_SatPaste), source.Ca_MEQ_SatPaste)
            },
            {
                nameof(source.K_MEQ_SatPaste), func(nameof(source.K_MEQ_SatPaste), source.K_MEQ_SatPaste)
            },
            { nameof(source.Mg_MEQ_SatPaste), func(nameof(source.Mg_MEQ_SatPaste), source.Mg_MEQ_SatPaste) },
            {
                nameof(source.Na_MEQ_SatPaste), func(nameof(source.Na_MEQ_SatPaste), source.Na_MEQ_SatPaste)
            },
            { nameof(source.Total_Iron), func(nameof(source.Total_Iron), source.Total_Iron) },
            { nameof(source.Total_Aluminum), func(nameof(source.Total_Aluminum), source.Total_Aluminum) },
            { nameof(source.Total_Sodium), func(nameof(source.Total_Sodium), source.Total_Sodium) },
            {
                nameof(source.Calcium_pH_Corrected_ppm),
                func(nameof(source.Calcium_pH_Corrected_ppm), source.Calcium_pH_Corrected_ppm)
            },
            { nameof(source.CEC_pH_Corrected), func(nameof(source.CEC_pH_Corrected), source.CEC_pH_Corrected) },
            { nameof(source.BaseSaturation), func(nameof(source.BaseSaturation), source.BaseSaturation) },
            {
                nameof(source.BaseSaturation_pH_Corrected),
                func(nameof(source.BaseSaturation_pH_Corrected), source.BaseSaturation_pH_Corrected)
            },
            { nameof(source.P_BSES), func(nameof(source.P_BSES), source.P_BSES) },
            { nameof(source.Si_BSES), func(nameof(source.Si_BSES), source.Si_BSES) }
        };
    }

    /// <summary>
    /// Callback for ForEachReportableProperty. Its object result is stored per property in the
    /// returned dictionary, which the callers in this class do not read.
    /// </summary>
    public delegate object ForEachReportablePropertyDelegate(string propName, string currentValue);

    /// <summary>
    /// Narrows candidates to those whose depth equals the target's, and falls back to all
    /// candidates when the target has no depth or nothing matches. It returns null, not an empty
    /// list, for an empty input, so callers must check for null; any other input returns a
    /// non-empty list.
    /// </summary>
    public static List<ISoilTestProperties> FindBestDepthMatches(
        this ISoilTestProperties targetTest,
        IEnumerable<ISoilTestProperties> candidateTests)
    {
        var candidates = candidateTests.ToList();
        if (candidates.Count == 0)
        {
            return null;
        }

        var targetDepth = targetTest.SampleDepth;

        // If target has no depth info, return all candidates
        if (string.IsNullOrWhiteSpace(targetDepth))
        {
            return candidates;
        }

        // SoilTestHelper.AreDepthsEqual decides depth equality, and a null candidate depth is
        // compared as an empty string.
        var matchingCandidates = candidates
            .Where(candidate => SoilTestHelper.AreDepthsEqual(targetDepth, candidate.SampleDepth ?? ""))
            .ToList();

        if (matchingCandidates.Count > 0)
        {
            return matchingCandidates;
        }

        // No candidate matched the target depth, so the full list is returned rather than nothing.
        return candidates;
    }

    /// <summary>
    /// Returns the average pH from the field area's most recent earlier report day. Only tests in
    /// the same field area with a non-blank pH and a ReportDate strictly before the target's are
    /// considered. The latest calendar day among them is taken, narrowed by FindBestDepthMatches,
    /// and its parseable pH values are averaged. Returns null when no earlier test exists or none
    /// of the chosen pH strings parse.
    /// </summary>
    public static double? TryGetHistoricalPh(this ISoilTestProperties test,
        IEnumerable<ISoilTestProperties> allFieldTests)
    {
        // The < compares full DateTime values, so a test from earlier on the target's own day
        // counts as history. The target is excluded even if present, since its ReportDate is not
        // less than itself.
        var historicalTests = allFieldTests
            .Where(x => x.SoilTestFieldAreaID == test.SoilTestFieldAreaID)
            .Where(x => !string.IsNullOrWhiteSpace(x.pH))
            .Where(x => x.ReportDate < test.ReportDate)
            .OrderByDescending(x => x.ReportDate)
            .ToList();

        if (historicalTests.Count == 0)
        {
            return null;
        }

        // Tests are sorted newest first, so the first one gives the latest earlier day. Comparing
        // .Date then gathers every test from that calendar day, whatever its time.
        var mostRecentDate = historicalTests.First().ReportDate.Date;
        var testsFromMostRecentDate = historicalTests
            .Where(x => x.ReportDate.Date == mostRecentDate)
            .ToList();

        // Find matches with the same depth, or use all tests from this date
        var matchingTests = FindBestDepthMatches(test, testsFromMostRecentDate);

        if (matchingTests == null || matchingTests.Count <= 0)
        {
            return null;
        }

        // Average pH values from matching tests
        var pHValues = matchingTests
            .Select(x => double.TryParse(x.pH, out var ph) ? (double?)ph : null)
            .Where(x => x.HasValue)
            .Select(x => x!.Value)
            .ToList();

        // Reached when every matching pH fails to parse, for example "n/a". Older report days are
        // not tried instead.
        if (pHValues.Count <= 0)
        {
            return null;
        }

        // Example: matching pH strings "6.0", "6.4" and "x" average to 6.2, because the
        // unparseable one was dropped before averaging.
        return pHValues.Average();
    }
}
