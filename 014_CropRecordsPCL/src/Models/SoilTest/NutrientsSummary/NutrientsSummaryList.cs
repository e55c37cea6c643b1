/*
 * Merges a series of soil test results into one summary, keeping for most readings the first
 * usable value received and ignoring later ones. Callers pass samples one at a time through
 * UpdateNutrientSummary, or through UpdateNutrientSummary_SubSoilCompatibility when each sample is
 * flagged as topsoil or not. Both fill SampleDepth first, then the consolidated values, then the
 * individual readings. The consolidated step picks a pound or ppm reading for nitrate, sulfur and
 * chloride, asks PConsolidator for a phosphorus value, and recomputes total nitrogen pounds from
 * the nitrate pairs and the sample depth. All state lives in public string fields, where an empty
 * or whitespace string means not yet set.
 */
using System;
using CropRecordsPCL.Helper;
using CropRecordsPCL.NutrientPPM;

namespace CropRecordsPCL.Models.SoilTest.NutrientsSummary
{
    /// <summary>
    /// Every update only fills blanks, so the order in which samples are passed decides the result:
    /// the earliest sample with a usable value for a reading wins. The one exception is
    /// N_Total_Consolidated_lb, which is rewritten on each call.
    /// </summary>
    public class NutrientsSummaryList
    {
        /// <summary>
        /// Folds one sample in with no topsoil/subsoil split: every reading, including the
        /// subsoil-named ones the sample itself carries, goes through the first-wins rules.
        /// </summary>
        public void UpdateNutrientSummary(ISoilTestProperties soiltest)
        {
            // SampleDepth comes from the first sample whose depth is not blank; a blank depth on
            // this sample leaves the field open for a later one.
            if (string.IsNullOrWhiteSpace(SampleDepth))
            {
                SampleDepth = soiltest.SampleDepth;
            }

            // This must run after SampleDepth is filled, because UpdateConsolidatedNutrientTotals
            // reads SampleDepth to get the depths for the nitrogen total.
            UpdateConsolidatedNutrients(soiltest);

            UpdateNutrients(soiltest);

        }

        /// <summary>
        /// Tracks the most recent top soil report date for SubSoil_Compatibility nutrient updates.
        /// </summary>
        /// <param name="soiltest"></param>
        /// <param name="isTopSoilSample"></param>
        private void TrackMostRecentTopSoilReportDate_SubSoilCompatibility(
            ISoilTestProperties soiltest,
            bool isTopSoilSample)
        {
            // Non-topsoil samples never move the tracked date.
            if (!isTopSoilSample) return;
            // Only the first topsoil sample passed in sets the date; later topsoil samples leave
            // it unchanged whatever their report date, so it holds the most recent date only if
            // callers pass newer samples first.
            if (MostRecentTopSoilReportDate_SubSoilCompatibility != DateTime.MinValue) return;
            // If this sample's ReportDate is itself DateTime.MinValue, the field stays at its
            // unset value and a later topsoil sample can still set it.
            MostRecentTopSoilReportDate_SubSoilCompatibility = soiltest.ReportDate;
        }

        /// <summary>
        /// Folds in one sample whose topsoil flag the caller supplies. A topsoil sample is handled
        /// like UpdateNutrientSummary, except that its consolidated step fills only the topsoil
        /// nitrate and sulfur pairs. Any other sample reaches only a small set of subsoil fields,
        /// and only when its report day matches the tracked topsoil date.
        /// </summary>
        public void UpdateNutrientSummary_SubSoilCompatibility(
            ISoilTestProperties soiltest, 
            bool isTopSoilSample)
        {
            // Same first-wins rule as in UpdateNutrientSummary, so a non-topsoil sample passed
            // first would supply the depth used by the nitrogen total.
            if (string.IsNullOrWhiteSpace(SampleDepth))
            {
                SampleDepth = soiltest.SampleDepth;
            }

            //Track most recent topsoil report date
            TrackMostRecentTopSoilReportDate_SubSoilCompatibility(soiltest, isTopSoilSample);

            // Runs after the date is tracked because it compares a non-topsoil sample's report day
            // with that date.
            UpdateConsolidatedNutrients_SubSoilCompatibility(soiltest, isTopSoilSample);

            //For top sample nutrient provides original behavior
            if (isTopSoilSample)
            {
                // The full reading list also fills Cl_SubSoil, ExcessLime_SubSoil and
                // H2O_Ammoniacal_SubSoil from the topsoil sample's own subsoil readings.
                UpdateNutrients(soiltest);
                // Without this return a topsoil sample would also be applied to the subsoil fields
                // below.
                return;
            }

            //For additional soil samples we only update a subset of nutrients for compatibility with 3.070.
            if(soiltest.ReportDate.Date == MostRecentTopSoilReportDate_SubSoilCompatibility.Date)
            {
                // The comparison is by calendar day only, so a report time later on the same day
                // still matches. Until a topsoil sample has been seen the tracked date is
                // DateTime.MinValue, so a sample is applied here only if its own report date also
                // falls on that day. The sample's NO3_0_6 value goes to NO3_6_24 and its plain
                // readings go to the subsoil fields, each with the first-wins check.
                NO3_6_24 = SetNutrientIfNotAlreadySet(NO3_6_24, soiltest.NO3_0_6);
                NO3Subsoil = SetNutrientIfNotAlreadySet(NO3Subsoil, soiltest.NO3);
                SalinitySubSoil = SetNutrientIfNotAlreadySet(SalinitySubSoil, soiltest.Salinity);
                S_SubSoil_lb = SetNutrientIfNotAlreadySet(S_SubSoil_lb, soiltest.S);
                S_SubSoil_ppm = SetNutrientIfNotAlreadySet(S_SubSoil_ppm, soiltest.S_ppm);
                PH_SubSoil = SetNutrientIfNotAlreadySet(PH_SubSoil, soiltest.pH);
                // Cl_SubSoil, ExcessLime_SubSoil and H2O_Ammoniacal_SubSoil can also be filled by
                // UpdateNutrients from a topsoil sample's own subsoil readings; whichever source
                // reaches the blank field first keeps it.
                Cl_SubSoil = SetNutrientIfNotAlreadySet(Cl_SubSoil, soiltest.Cl);
                ExcessLime_SubSoil = SetNutrientIfNotAlreadySet(ExcessLime_SubSoil, soiltest.ExcessLime);
                H2O_Ammoniacal_SubSoil = SetNutrientIfNotAlreadySet(H2O_Ammoniacal_SubSoil, soiltest.H2O_Ammoniacal);
            }
        }

        /// <summary>
        /// Offers each reading of the sample to its matching field, one at a time, so a reading the
        /// sample lacks leaves only that field blank for a later sample to fill. Numeric readings
        /// use SetNutrientIfNotAlreadySet. Crop, Recommended_Lime_Type, Recommended_Zn,
        /// Recommended_S, Sampling_Date, Texture2, Texture and Excess_Lime_Rating use the string
        /// version and take the sample's value without a numeric check.
        /// </summary>
        private void UpdateNutrients(ISoilTestProperties soiltest)
        {
            // The consolidated NO3 pair was already filled from these same two readings,
            // preferring NO3, before this method runs.
            NO3_0_6 = SetNutrientIfNotAlreadySet(NO3_0_6, soiltest.NO3_0_6);

            NO3 = SetNutrientIfNotAlreadySet(NO3, soiltest.NO3);

            Total_N = SetNutrientIfNotAlreadySet(Total_N, soiltest.Total_N);

            Cl = SetNutrientIfNotAlreadySet(Cl, soiltest.Cl);

            Cl_ppm = SetNutrientIfNotAlreadySet(Cl_ppm, soiltest.Cl_ppm);

            S = SetNutrientIfNotAlreadySet(S, soiltest.S);

            S_ppm = SetNutrientIfNotAlreadySet(S_ppm, soiltest.S_ppm);

            B = SetNutrientIfNotAlreadySet(B, soiltest.B);

            // Fe, Al and Na take the sample's Iron_ppm, Aluminum_ppm and Na_ppm readings, so they
            // hold ppm values under shorter names.
            Fe = SetNutrientIfNotAlreadySet(Fe, soiltest.Iron_ppm);

            Al = SetNutrientIfNotAlreadySet(Al, soiltest.Aluminum_ppm);

            Na = SetNutrientIfNotAlreadySet(Na, soiltest.Na_ppm);

            Cu = SetNutrientIfNotAlreadySet(Cu, soiltest.Cu);

            K = SetNutrientIfNotAlreadySet(K, soiltest.K);

            K_Percent = SetNutrientIfNotAlreadySet(K_Percent, soiltest.K_Percent);

            OMPercent = SetNutrientIfNotAlreadySet(OMPercent, soiltest.OMPercent);

            P = SetNutrientIfNotAlreadySet(P, soiltest.P);

            P_Olsen = SetNutrientIfNotAlreadySet(P_Olsen, soiltest.P_Olsen);

            // P_Bray takes BrayP1_ppm here, and P_Bray_2 further down takes BrayP2_ppm.
            P_Bray = SetNutrientIfNotAlreadySet(P_Bray, soiltest.BrayP1_ppm);

            P_Sat = SetNutrientIfNotAlreadySet(P_Sat, soiltest.P_SaturationPercent);

            pH = SetNutrientIfNotAlreadySet(pH, soiltest.pH);

            pH_1To5Water = SetNutrientIfNotAlreadySet(pH_1To5Water, soiltest.pH_1To5Water);

            Salinity = SetNutrientIfNotAlreadySet(Salinity, soiltest.Salinity);

            Zn = SetNutrientIfNotAlreadySet(Zn, soiltest.Zn);

            Magnesium_ppm = SetNutrientIfNotAlreadySet(Magnesium_ppm, soiltest.Magnesium_ppm);

            Mg_Percent = SetNutrientIfNotAlreadySet(Mg_Percent, soiltest.Mg_Percent);

            Mn = SetNutrientIfNotAlreadySet(Mn, soiltest.Mn);

            Calcium_ppm = SetNutrientIfNotAlreadySet(Calcium_ppm, soiltest.Calcium_ppm);

            CEC = SetNutrientIfNotAlreadySet(CEC, soiltest.CEC);

            Ca_Percent = SetNutrientIfNotAlreadySet(Ca_Percent, soiltest.Ca_Percent);

            Na_Percent = SetNutrientIfNotAlreadySet(Na_Percent, soiltest.Na_Percent);

            H_Percent = SetNutrientIfNotAlreadySet(H_Percent, soiltest.H_Percent);

            VAST = SetNutrientIfNotAlreadySet(VAST, soiltest.VAST);

            SLAN = SetNutrientIfNotAlreadySet(SLAN, soiltest.SLAN);

            ExcessLime = SetNutrientIfNotAlreadySet(ExcessLime, soiltest.ExcessLime);

            PH_Buffer = SetNutrientIfNotAlreadySet(PH_Buffer, soiltest.pH_Buffer);

            Solvita = SetNutrientIfNotAlreadySet(Solvita, soiltest.Solvita);

            H2O_Nitrate = SetNutrientIfNotAlreadySet(H2O_Nitrate, soiltest.H2O_Nitrate);

            H2O_Ammoniacal = SetNutrientIfNotAlreadySet(H2O_Ammoniacal, soiltest.H2O_Ammoniacal);

            CN_Ratio = SetNutrientIfNotAlreadySet(CN_Ratio, soiltest.CN_Ratio);

            Organic_N_WEON = SetNutrientIfNotAlreadySet(Organic_N_WEON, soiltest.Organic_N_WEON);

            Inorganic_N = SetNutrientIfNotAlreadySet(Inorganic_N, soiltest.Inorganic_N);

            MacWEON = SetNutrientIfNotAlreadySet(MacWEON, soiltest.MacWEON);

            WEOC = SetNutrientIfNotAlreadySet(WEOC, soiltest.WEOC);

            Total_Est_N_Release = SetNutrientIfNotAlreadySet(Total_Est_N_Release, soiltest.Total_Est_N_Release);

            Total_P_H3A = SetNutrientIfNotAlreadySet(Total_P_H3A, soiltest.Total_P_H3A);

            Inorganic_P_H3A = SetNutrientIfNotAlreadySet(Inorganic_P_H3A, soiltest.Inorganic_P_H3A);

            Organic_P_H3A = SetNutrientIfNotAlreadySet(Organic_P_H3A, soiltest.Organic_P_H3A);

            Available_P2O5 = SetNutrientIfNotAlreadySet(Available_P2O5, soiltest.Available_P2O5);

            K_H3A = SetNutrientIfNotAlreadySet(K_H3A, soiltest.K_H3A);

            Ca_H3A = SetNutrientIfNotAlreadySet(Ca_H3A, soiltest.Ca_H3A);

            Ca_Sat = SetNutrientIfNotAlreadySet(Ca_Sat, soiltest.Ca_Sat);

            Fe_H3A = SetNutrientIfNotAlreadySet(Fe_H3A, soiltest.Fe_H3A);

            Al_H3A = SetNutrientIfNotAlreadySet(Al_H3A, soiltest.Al_H3A);

            Fe_and_Al_Factor = SetNutrientIfNotAlreadySet(Fe_and_Al_Factor, soiltest.Fe_and_Al_Factor);

            // CropStage, ZoneID, LayerID, SampleID and TestPackage go through the numeric check,
            // so a value that IsPositiveDecimal rejects is not stored.
            CropStage = SetNutrientIfNotAlreadySet(CropStage, soiltest.CropStage);

            ZoneID = SetNutrientIfNotAlreadySet(ZoneID, soiltest.ZoneID);

            LayerID = SetNutrientIfNotAlreadySet(LayerID, soiltest.LayerID);

            SampleID = SetNutrientIfNotAlreadySet(SampleID, soiltest.SampleID);

            TestPackage = SetNutrientIfNotAlreadySet(TestPackage, soiltest.TestPackage);

            Mo_ppm = SetNutrientIfNotAlreadySet(Mo_ppm, soiltest.Mo_ppm);

            KperMg = SetNutrientIfNotAlreadySet(KperMg, soiltest.KperMg);

            Clay_Percent = SetNutrientIfNotAlreadySet(Clay_Percent, soiltest.Clay_Percent);


            Exch_Acid_KCl = SetNutrientIfNotAlreadySet(Exch_Acid_KCl, soiltest.Exch_Acid_KCl);

            Acid_Sat = SetNutrientIfNotAlreadySet(Acid_Sat, soiltest.Acid_Sat);

            Ca_Colon_Mg = SetNutrientIfNotAlreadySet(Ca_Colon_Mg, soiltest.Ca_Colon_Mg);

            Ca_Plus_Mg_Over_K = SetNutrientIfNotAlreadySet(Ca_Plus_Mg_Over_K, soiltest.Ca_Plus_Mg_Over_K);

            Mg_Colon_K = SetNutrientIfNotAlreadySet(Mg_Colon_K, soiltest.Mg_Colon_K);

            S_Value = SetNutrientIfNotAlreadySet(S_Value, soiltest.S_Value);

            Na_Colon_K = SetNutrientIfNotAlreadySet(Na_Colon_K, soiltest.Na_Colon_K);

            Density = SetNutrientIfNotAlreadySet(Density, soiltest.Density);


            Sand_Percent = SetNutrientIfNotAlreadySet(Sand_Percent, soiltest.Sand_Percent);

            Silt_Percent = SetNutrientIfNotAlreadySet(Silt_Percent, soiltest.Silt_Percent);

            Gravel_Percent = SetNutrientIfNotAlreadySet(Gravel_Percent, soiltest.Gravel_Percent);

            P_Percent_Rate = SetNutrientIfNotAlreadySet(P_Percent_Rate, soiltest.P_Percent_Rate);

            Al_Percent = SetNutrientIfNotAlreadySet(Al_Percent, soiltest.Al_Percent);

            Al_Percent_Rate = SetNutrientIfNotAlreadySet(Al_Percent_Rate, soiltest.Al_Percent_Rate);

            Gfi = SetNutrientIfNotAlreadySet(Gfi, soiltest.Gfi);

            P_Kelowna = SetNutrientIfNotAlreadySet(P_Kelowna, soiltest.P_Kelowna);

            P_Mehlich_3 = SetNutrientIfNotAlreadySet(P_Mehlich_3, soiltest.P_Mehlich_3);

            P_Mehlich_2 = SetNutrientIfNotAlreadySet(P_Mehlich_2, soiltest.P_Mehlich_2);

            Co = SetNutrientIfNotAlreadySet(Co, soiltest.Co);

            Cr = SetNutrientIfNotAlreadySet(Cr, soiltest.Cr);

            Ni = SetNutrientIfNotAlreadySet(Ni, soiltest.Ni);

            Pb = SetNutrientIfNotAlreadySet(Pb, soiltest.Pb);

            WETK = SetNutrientIfNotAlreadySet(WETK, soiltest.WETK);

            P_Bray_2 = SetNutrientIfNotAlreadySet(P_Bray_2, soiltest.BrayP2_ppm);

            Silicon_Supplementary = SetNutrientIfNotAlreadySet(Silicon_Supplementary, soiltest.Silicon_Supplementary);

            Clay_MIR = SetNutrientIfNotAlreadySet(Clay_MIR, soiltest.Clay_MIR);

            OM_MIR = SetNutrientIfNotAlreadySet(OM_MIR, soiltest.OM_MIR);

            N_Category = SetNutrientIfNotAlreadySet(N_Category, soiltest.N_Category);

            N_Volatilization = SetNutrientIfNotAlreadySet(N_Volatilization, soiltest.N_Volatilization);

            Reserve_K = SetNutrientIfNotAlreadySet(Reserve_K, soiltest.Reserve_K);

            Yield_Target = SetNutrientIfNotAlreadySet(Yield_Target, soiltest.Yield_Target);

            // Crop uses the string version, so any value the sample holds is accepted while the
            // field is blank.
            Crop = SetStringNutrientIfNotAlreadySet(Crop, soiltest.Crop);

            Recommended_N = SetNutrientIfNotAlreadySet(Recommended_N, soiltest.Recommended_N);

            Recommended_P = SetNutrientIfNotAlreadySet(Recommended_P, soiltest.Recommended_P);

            Recommended_K = SetNutrientIfNotAlreadySet(Recommended_K, soiltest.Recommended_K);

            Recommended_Lime = SetNutrientIfNotAlreadySet(Recommended_Lime, soiltest.Recommended_Lime);

            Recommended_Lime_Type = SetStringNutrientIfNotAlreadySet(Recommended_Lime_Type, soiltest.Recommended_Lime_Type);

            Recommended_Zn = SetStringNutrientIfNotAlreadySet(Recommended_Zn, soiltest.Recommended_Zn);

            Recommended_S = SetStringNutrientIfNotAlreadySet(Recommended_S, soiltest.Recommended_S);

            Sampling_Date = SetStringNutrientIfNotAlreadySet(Sampling_Date, soiltest.Sampling_Date);

            PH_CaCl2 = SetNutrientIfNotAlreadySet(PH_CaCl2, soiltest.PH_CaCl2);

            Organic_Carbon = SetNutrientIfNotAlreadySet(Organic_Carbon, soiltest.Organic_Carbon);

            WalkleyBlackOrganicMatter_Percent =
                SetNutrientIfNotAlreadySet(WalkleyBlackOrganicMatter_Percent, soiltest.WalkleyBlackOrganicMatter_Percent);

            Texture2 = SetStringNutrientIfNotAlreadySet(Texture2, soiltest.Texture2);

            NH4 = SetNutrientIfNotAlreadySet(NH4, soiltest.NH4);

            P_Colwell = SetNutrientIfNotAlreadySet(P_Colwell, soiltest.P_Colwell);

            PBI_PCol = SetNutrientIfNotAlreadySet(PBI_PCol, soiltest.PBI_PCol);

            Ca_cmol = SetNutrientIfNotAlreadySet(Ca_cmol, soiltest.Ca_cmol);

            Mg_cmol = SetNutrientIfNotAlreadySet(Mg_cmol, soiltest.Mg_cmol);

            K_cmol = SetNutrientIfNotAlreadySet(K_cmol, soiltest.K_cmol);

            Na_cmol = SetNutrientIfNotAlreadySet(Na_cmol, soiltest.Na_cmol);

            GTRI = SetNutrientIfNotAlreadySet(GTRI, soiltest.GTRI);

            ECR = SetNutrientIfNotAlreadySet(ECR, soiltest.ECR);

            Exchangeable_Acidity = SetNutrientIfNotAlreadySet(Exchangeable_Acidity, soiltest.Exchangeable_Acidity);

            Exchangeable_Al = SetNutrientIfNotAlreadySet(Exchangeable_Al, soiltest.Exchangeable_Al);

            Exchangeable_H = SetNutrientIfNotAlreadySet(Exchangeable_H, soiltest.Exchangeable_H);

            ECE = SetNutrientIfNotAlreadySet(ECE, soiltest.ECE);

            TDS = SetNutrientIfNotAlreadySet(TDS, soiltest.TDS);

            Mn_Index = SetNutrientIfNotAlreadySet(Mn_Index, soiltest.Mn_Index);

            Zn_Index = SetNutrientIfNotAlreadySet(Zn_Index, soiltest.Zn_Index);

            TKN = SetNutrientIfNotAlreadySet(TKN, soiltest.TKN);

            SAR = SetNutrientIfNotAlreadySet(SAR, soiltest.SAR);

            Texture = SetStringNutrientIfNotAlreadySet(Texture, soiltest.Texture);

            // ReportDate uses DateTime.MinValue as its unset marker and skips samples whose
            // ImportType is "VRMR". The summary's date therefore comes from the first sample of
            // any other import type, whether or not that sample carried usable readings.
            if (ReportDate == DateTime.MinValue && soiltest.ImportType != "VRMR")
                ReportDate = soiltest.ReportDate;

            Mg_Sat = SetNutrientIfNotAlreadySet(Mg_Sat, soiltest.Mg_Sat);

            Na_Sat = SetNutrientIfNotAlreadySet(Na_Sat, soiltest.Na_Sat);

            Excess_Lime_Rating = SetStringNutrientIfNotAlreadySet(Excess_Lime_Rating, soiltest.Excess_Lime_Rating);

            PH_Woodruff_Buffer = SetNutrientIfNotAlreadySet(PH_Woodruff_Buffer, soiltest.PH_Woodruff_Buffer);

            EC_Sat_Paste = SetNutrientIfNotAlreadySet(EC_Sat_Paste, soiltest.EC_Sat_Paste);

            KCL_Nitrate = SetNutrientIfNotAlreadySet(KCL_Nitrate, soiltest.KCL_Nitrate);

            KCL_Ammoniacal = SetNutrientIfNotAlreadySet(KCL_Ammoniacal, soiltest.KCL_Ammoniacal);

            Mg_H3A = SetNutrientIfNotAlreadySet(Mg_H3A, soiltest.Mg_H3A);

            SoilMoisture_Percent = SetNutrientIfNotAlreadySet(SoilMoisture_Percent, soiltest.SoilMoisture_Percent);

            Total_P_ppm = SetNutrientIfNotAlreadySet(Total_P_ppm, soiltest.Total_P_ppm);

            Total_Zn_ppm = SetNutrientIfNotAlreadySet(Total_Zn_ppm, soiltest.Total_Zn_ppm);

            Total_C_Percent = SetNutrientIfNotAlreadySet(Total_C_Percent, soiltest.Total_C_Percent);

            PermanentWiltingPoint_Percent =
                SetNutrientIfNotAlreadySet(PermanentWiltingPoint_Percent, soiltest.PermanentWiltingPoint_Percent);

            Total_N_Percent = SetNutrientIfNotAlreadySet(Total_N_Percent, soiltest.Total_N_Percent);

            H3A_Nitrate_ppm = SetNutrientIfNotAlreadySet(H3A_Nitrate_ppm, soiltest.H3A_Nitrate_ppm);

            POX_C_ppm = SetNutrientIfNotAlreadySet(POX_C_ppm, soiltest.POX_C_ppm);

            P_M3 = SetNutrientIfNotAlreadySet(P_M3, soiltest.P_M3);

            S_M3 = SetNutrientIfNotAlreadySet(S_M3, soiltest.S_M3);

            Al_M3 = SetNutrientIfNotAlreadySet(Al_M3, soiltest.Al_M3);

            B_M3 = SetNutrientIfNotAlreadySet(B_M3, soiltest.B_M3);

            Ca_M3 = SetNutrientIfNotAlreadySet(Ca_M3, soiltest.Ca_M3);

            Ca_MEQ = SetNutrientIfNotAlreadySet(Ca_MEQ, soiltest.Ca_MEQ);

            Cl_SubSoil = SetNutrientIfNotAlreadySet(Cl_SubSoil, soiltest.Cl_SubSoil);

            Cu_M3 = SetNutrientIfNotAlreadySet(Cu_M3, soiltest.Cu_M3);

            ExcessLime_SubSoil = SetNutrientIfNotAlreadySet(ExcessLime_SubSoil, soiltest.ExcessLime_SubSoil);

            Fe_M3 = SetNutrientIfNotAlreadySet(Fe_M3, soiltest.Fe_M3);

            Field_Capacity = SetNutrientIfNotAlreadySet(Field_Capacity, soiltest.Field_Capacity);

            H_MEQ = SetNutrientIfNotAlreadySet(H_MEQ, soiltest.H_MEQ);

            H2O_Ammoniacal_SubSoil = SetNutrientIfNotAlreadySet(H2O_Ammoniacal_SubSoil, soiltest.H2O_Ammoniacal_SubSoil);

            H2O_Ammoniacal_d3 = SetNutrientIfNotAlreadySet(H2O_Ammoniacal_d3, soiltest.H2O_Ammoniacal_d3);

            IcP_P_M3 = SetNutrientIfNotAlreadySet(IcP_P_M3, soiltest.IcP_P_M3);

            K_M3 = SetNutrientIfNotAlreadySet(K_M3, soiltest.K_M3);

            K_MEQ = SetNutrientIfNotAlreadySet(K_MEQ, soiltest.K_MEQ);

            Mg_M3 = SetNutrientIfNotAlreadySet(Mg_M3, soiltest.Mg_M3);

            Mg_MEQ = SetNutrientIfNotAlreadySet(Mg_MEQ, soiltest.Mg_MEQ);

            Mn_M3 = SetNutrientIfNotAlreadySet(Mn_M3, soiltest.Mn_M3);

            N_Mineralizable = SetNutrientIfNotAlreadySet(N_Mineralizable, soiltest.N_Mineralizable);

            Na_H3A = SetNutrientIfNotAlreadySet(Na_H3A, soiltest.Na_H3A);

            Na_M3 = SetNutrientIfNotAlreadySet(Na_M3, soiltest.Na_M3);

            Na_MEQ = SetNutrientIfNotAlreadySet(Na_MEQ, soiltest.Na_MEQ);

            NO3_0_24in = SetNutrientIfNotAlreadySet(NO3_0_24in, soiltest.NO3_0_24in);

            NO3_24in_below = SetNutrientIfNotAlreadySet(NO3_24in_below, soiltest.NO3_24in_below);

            NO3_d3 = SetNutrientIfNotAlreadySet(NO3_d3, soiltest.NO3_d3);

            NO3_d4 = SetNutrientIfNotAlreadySet(NO3_d4, soiltest.NO3_d4);

            S_H3A = SetNutrientIfNotAlreadySet(S_H3A, soiltest.S_H3A);

            Zn_M3 = SetNutrientIfNotAlreadySet(Zn_M3, soiltest.Zn_M3);

            PH_Buffer_Sikora_2 = SetNutrientIfNotAlreadySet(PH_Buffer_Sikora_2, soiltest.PH_Buffer_Sikora_2);

            Al_Sat_Percent = SetNutrientIfNotAlreadySet(Al_Sat_Percent, soiltest.Al_Sat_Percent);

            Al_cmol = SetNutrientIfNotAlreadySet(Al_cmol, soiltest.Al_cmol);

            S_KCL_ppm = SetNutrientIfNotAlreadySet(S_KCL_ppm, soiltest.S_KCL_ppm);

            S_MCP_ppm = SetNutrientIfNotAlreadySet(S_MCP_ppm, soiltest.S_MCP_ppm);

            Carbonate_Percent = SetNutrientIfNotAlreadySet(Carbonate_Percent, soiltest.Carbonate_Percent);

            P_Environmental_Risk_Index =
                SetNutrientIfNotAlreadySet(P_Environmental_Risk_Index, soiltest.P_Environmental_Risk_Index);

            Grass_Tetany_Risk_Index =
                SetNutrientIfNotAlreadySet(Grass_Tetany_Risk_Index, soiltest.Grass_Tetany_Risk_Index);

            // SoilColour goes through the numeric check like the measured readings.
            SoilColour = SetNutrientIfNotAlreadySet(SoilColour, soiltest.SoilColour);

            K_Colwell = SetNutrientIfNotAlreadySet(K_Colwell, soiltest.K_Colwell);

            Ca_MEQ_SatPaste = SetNutrientIfNotAlreadySet(Ca_MEQ_SatPaste, soiltest.Ca_MEQ_SatPaste);

            K_MEQ_SatPaste = SetNutrientIfNotAlreadySet(K_MEQ_SatPaste, soiltest.K_MEQ_SatPaste);

            Mg_MEQ_SatPaste = SetNutrientIfNotAlreadySet(Mg_MEQ_SatPaste, soiltest.Mg_MEQ_SatPaste);

            Na_MEQ_SatPaste = SetNutrientIfNotAlreadySet(Na_MEQ_SatPaste, soiltest.Na_MEQ_SatPaste);

            Total_Iron = SetNutrientIfNotAlreadySet(Total_Iron, soiltest.Total_Iron);

            Total_Aluminum = SetNutrientIfNotAlreadySet(Total_Aluminum, soiltest.Total_Aluminum);

            Total_Sodium = SetNutrientIfNotAlreadySet(Total_Sodium, soiltest.Total_Sodium);

            Calcium_pH_Corrected_ppm =
                SetNutrientIfNotAlreadySet(Calcium_pH_Corrected_ppm, soiltest.Calcium_pH_Corrected_ppm);

            CEC_pH_Corrected = SetNutrientIfNotAlreadySet(CEC_pH_Corrected, soiltest.CEC_pH_Corrected);

            BaseSaturation = SetNutrientIfNotAlreadySet(BaseSaturation, soiltest.BaseSaturation);

            BaseSaturation_pH_Corrected =
                SetNutrientIfNotAlreadySet(BaseSaturation_pH_Corrected, soiltest.BaseSaturation_pH_Corrected);

            P_BSES = SetNutrientIfNotAlreadySet(P_BSES, soiltest.P_BSES);

            Si_BSES = SetNutrientIfNotAlreadySet(Si_BSES, soiltest.Si_BSES);

        }

        /// <summary>
        /// Unlike the other fields, this is rewritten on every update from the two consolidated
        /// nitrate pairs, and is empty when their pound total is zero.
        /// </summary>
        public string N_Total_Consolidated_lb = "";

        /// <summary>
        /// Each consolidated pair holds a value and its unit. An empty unit means the value came
        /// from the pound argument and "ppm" means it came from the ppm argument. Once the value is
        /// non-blank, neither half changes.
        /// </summary>
        public string NO3_Consolidated = "";
        public string NO3_ConsolidatedUnit = "";

        /// <summary>
        /// Written only by the subsoil-compatibility path, from a non-topsoil sample on the tracked
        /// topsoil report day; its pounds form the subsoil part of N_Total_Consolidated_lb.
        /// </summary>
        public string NO3Subsoil_Consolidated = "";
        public string NO3Subsoil_ConsolidatedUnit = "";

        public string S_Consolidated = "";
        public string S_ConsolidatedUnit = "";

        /// <summary>
        /// Filled the same way as the subsoil nitrate pair, but not read by the nitrogen total.
        /// </summary>
        public string SSubsoil_Consolidated = "";
        public string SSubsoil_ConsolidatedUnit = "";

        public string Cl_Consolidated = "";
        public string Cl_ConsolidatedUnit = "";

        public string Texture = "";

        public string OMPercent = "";

        public string pH = "";

        public string P = "";

        public string P_Olsen = "";

        public string P_Bray = "";

        /// <summary>
        /// P_ConsolidatedSource is written in the same tuple assignment, so the two always come
        /// from one PConsolidator result.
        /// </summary>
        public string P_Consolidated = "";

        public string P_ConsolidatedSource = "";

        public string P_Sat = "";

        public string K = "";

        public string K_Percent = "";

        public string S = "";

        public string Cl = "";

        public string Zn = "";

        public string Cu = "";

        public string B = "";

        public string Fe = "";

        public string Al = "";

        public string Na = "";
        public string Salinity = "";

        /// <summary>
        /// Along with NO3Subsoil, NO3_6_24, PH_SubSoil, S_SubSoil_lb and S_SubSoil_ppm, this is
        /// filled only in the compatibility path from a non-topsoil sample's plain readings, here
        /// its Salinity.
        /// </summary>
        public string SalinitySubSoil = "";
        public string NO3 = "";

        public string NO3Subsoil = "";

        public string Magnesium_ppm = "";

        public string Mg_Percent = "";

        public string Mn = "";

        public string Calcium_ppm = "";

        public string CEC = "";

        public string Ca_Percent = "";

        public string Na_Percent = "";

        public string H_Percent = "";

        public string NO3_0_6 = "";

        /// <summary>
        /// Holds a non-topsoil sample's NO3_0_6 reading, not a reading named for a 6 to 24 range.
        /// </summary>
        public string NO3_6_24 = "";

        public string Total_N = "";

        public string VAST = "";

        public string SLAN = "";

        public string ExcessLime = "";

        public string PH_SubSoil = "";

        public string PH_Buffer = "";

        public string pH_1To5Water = "";

        public string Solvita = "";

        public string H2O_Nitrate = "";

        public string H2O_Ammoniacal = "";

        public string CN_Ratio = "";

        public string Organic_N_WEON = "";

        public string Inorganic_N = "";

        public string MacWEON = "";

        public string WEOC = "";

        public string Total_Est_N_Release = "";

        public string Total_P_H3A = "";

        public string Inorganic_P_H3A = "";

        public string Organic_P_H3A = "";

        public string Available_P2O5 = "";

        public string K_H3A = "";

        public string Ca_H3A = "";

        public string Ca_Sat = "";

        public string Fe_H3A = "";

        public string Al_H3A = "";

        public string Fe_and_Al_Factor = "";

        public string CropStage = "";

        public string ZoneID = "";

        public string LayerID = "";

        public string SampleID = "";

        public string TestPackage = "";

        public string S_SubSoil_ppm = "";

        public string Mo_ppm = "";

        /// <summary>
        /// DateTime.MinValue marks the date as unset; UpdateNutrients fills it only while it still
        /// holds that value.
        /// </summary>
        public DateTime ReportDate = DateTime.MinValue;

        /// <summary>
        /// Read by UpdateConsolidatedNutrientTotals to find the top and subsoil depths for the
        /// nitrogen total.
        /// </summary>
        public string SampleDepth = "";

        public string KperMg = "";

        public string Clay_Percent = "";

        public string Exch_Acid_KCl = "";

        public string Acid_Sat = "";

        public string Ca_Colon_Mg = "";

        public string Ca_Plus_Mg_Over_K = "";

        public string Mg_Colon_K = "";

        public string S_Value = "";

        public string Na_Colon_K = "";

        public string Density = "";

        public string S_ppm = "";

        public string Cl_ppm = "";

        public string S_SubSoil_lb = "";

        public string Sand_Percent = "";

        public string Silt_Percent = "";

        public string Gravel_Percent = "";

        public string P_Percent_Rate = "";

        public string Al_Percent = "";

        public string Al_Percent_Rate = "";

        public string Gfi = "";

        public string P_Kelowna = "";

        public string P_Mehlich_3 = "";

        public string P_Mehlich_2 = "";

        public string Co = "";

        public string Cr = "";

        public string Ni = "";

        public string Pb = "";

        public string WETK = "";

        public string P_Bray_2 = "";

        public string Silicon_Supplementary = "";

        public string Clay_MIR = "";

        public string OM_MIR = "";

        public string N_Category = "";

        public string N_Volatilization = "";

        public string Reserve_K = "";

        public string Yield_Target = "";

        public string Crop = "";

        public string Recommended_N = "";

        public string Recommended_P = "";

        public string Recommended_K = "";

        public string Recommended_Lime = "";

        public string Recommended_Lime_Type = "";

        public string Recommended_Zn = "";

        public string Recommended_S = "";

        public string Sampling_Date = "";


        public string PH_CaCl2 = "";

        public string Organic_Carbon = "";

        public string WalkleyBlackOrganicMatter_Percent = "";

        public string Texture2 = "";

        public string NH4 = "";

        public string P_Colwell = "";

        public string PBI_PCol = "";

        public string Ca_cmol = "";

        public string Mg_cmol = "";

        public string K_cmol = "";

        public string Na_cmol = "";

        public string GTRI = "";

        public string ECR = "";

        public string Exchangeable_Acidity = "";

        public string Exchangeable_Al = "";

        public string Exchangeable_H = "";

        public string ECE = "";

        public string TDS = "";

        public string Mn_Index = "";

        public string Zn_Index = "";

        public string TKN = "";

        public string SAR = "";

        public string Mg_Sat = "";

        public string Na_Sat = "";

        public string Excess_Lime_Rating = "";

        public string PH_Woodruff_Buffer = "";

        public string EC_Sat_Paste = "";

        public string KCL_Nitrate = "";

        public string KCL_Ammoniacal = "";

        public string Mg_H3A = "";

        public string SoilMoisture_Percent = "";

        public string Total_P_ppm = "";

        public string Total_Zn_ppm = "";

        public string Total_C_Percent = "";

        public string PermanentWiltingPoint_Percent = "";

        public string Total_N_Percent = "";

        public string H3A_Nitrate_ppm = "";

        public string POX_C_ppm = "";

        public string P_M3 = "";

        public string S_M3 = "";

        /// <summary>
        /// Fields from here on start as String.Empty, the same value as the "" used above, so the
        /// blank checks treat both alike.
        /// </summary>
        public string Al_M3 = String.Empty;

        public string B_M3 = String.Empty;

        public string Ca_M3 = String.Empty;

        public string Ca_MEQ = String.Empty;

        public string Cl_SubSoil = String.Empty;

        public string Cu_M3 = String.Empty;

        public string ExcessLime_SubSoil = String.Empty;

        public string Fe_M3 = String.Empty;

        public string Field_Capacity = String.Empty;

        public string H_MEQ = String.Empty;

        public string H2O_Ammoniacal_SubSoil = String.Empty;

        public string H2O_Ammoniacal_d3 = String.Empty;

        public string IcP_P_M3 = String.Empty;

        public string K_M3 = String.Empty;

        public string K_MEQ = String.Empty;

        public string Mg_M3 = String.Empty;

        public string Mg_MEQ = String.Empty;

        public string Mn_M3 = String.Empty;

        public string N_Mineralizable = String.Empty;

        public string Na_H3A = String.Empty;

        public string Na_M3 = String.Empty;

        public string Na_MEQ = String.Empty;

        public string NO3_0_24in = String.Empty;

        public string NO3_24in_below = String.Empty;

        public string NO3_d3 = String.Empty;

        public string NO3_d4 = String.Empty;

        public string S_H3A = String.Empty;

        public string Zn_M3 = String.Empty;

        public string PH_Buffer_Sikora_2 = String.Empty;

        public string pH_KCL = String.Empty;

        public string T_Value = String.Empty;

        public string Al_Sat_Percent = String.Empty;

        public string Al_cmol = String.Empty;

        public string S_KCL_ppm = String.Empty;

        public string S_MCP_ppm = String.Empty;

        public string Carbonate_Percent = String.Empty;

        public string P_Environmental_Risk_Index = String.Empty;

        public string Grass_Tetany_Risk_Index = String.Empty;

        public string SoilColour = String.Empty;
        public string K_Colwell = String.Empty;

        public string Ca_MEQ_SatPaste = String.Empty;

        public string K_MEQ_SatPaste = String.Empty;

        public string Mg_MEQ_SatPaste = String.Empty;

        public string Na_MEQ_SatPaste = String.Empty;

        public string Total_Iron = String.Empty;

        public string Total_Aluminum = String.Empty;

        public string Total_Sodium = String.Empty;

        public string Calcium_pH_Corrected_ppm = String.Empty;

        public string CEC_pH_Corrected = String.Empty;

        public string BaseSaturation = String.Empty;

        public string BaseSaturation_pH_Corrected = String.Empty;

        public string P_BSES = String.Empty;

        public string Si_BSES = String.Empty;

        /// <summary>
        /// Used only for SubSoil compatibility.
        /// Tracks the most recent top soil report date for SubSoil_Compatibility nutrient updates.
        /// </summary>
        private DateTime MostRecentTopSoilReportDate_SubSoilCompatibility = DateTime.MinValue;

        /// <summary>
        /// The nitrate, sulfur and chloride pairs come first and the total comes last, because the
        /// total reads NO3_Consolidated.
        /// </summary>
        private void UpdateConsolidatedNutrients(ISoilTestProperties soiltest)
        {
            // In each call the first argument is the pound reading and the second the ppm reading;
            // for nitrate that pairs NO3 with NO3_0_6.
            UpdateConsolidatedNutrient(soiltest.NO3, soiltest.NO3_0_6, ref NO3_Consolidated, ref NO3_ConsolidatedUnit);

            UpdateConsolidatedNutrient(soiltest.S, soiltest.S_ppm, ref S_Consolidated, ref S_ConsolidatedUnit);

            UpdateConsolidatedNutrient(soiltest.Cl, soiltest.Cl_ppm, ref Cl_Consolidated, ref Cl_ConsolidatedUnit);

            // While GetConsolidatedP keeps returning a blank value, each later sample gets another
            // try; once a value is stored it is kept.
            if (string.IsNullOrWhiteSpace(P_Consolidated))
            {
                (P_Consolidated, P_ConsolidatedSource) = PConsolidator.GetConsolidatedP(soiltest);
            }

            // Runs on every call even when nothing new was consolidated, so the total follows the
            // current depth and nitrate pairs.
            UpdateConsolidatedNutrientTotals();
        }

        /// <summary>
        /// Converts both nitrate pairs to pounds and stores their sum as text. For example, if the
        /// top pair converts to "30" and the subsoil conversion returns text that does not parse as
        /// a double, subsoilPounds is 0 and the stored total is "30".
        /// </summary>
        private void UpdateConsolidatedNutrientTotals()
        {
            (double topSampleDepthInInches, double subSampleDepthInInches) = 
                SoilTestHelper.GetSampleDepthInInches(SampleDepth, 8, 24);

            // A failed parse leaves topsoilPounds at 0, so an unusable topsoil amount contributes nothing
            // instead of throwing. The topsoil amount is scaled over the top depth down to the
            // subsoil depth.
            double.TryParse(
                NutrientWeightPerAcreCalculator.GetNutrientInPoundsFromQuantityAndUnit(NO3_Consolidated, NO3_ConsolidatedUnit,
                    topSampleDepthInInches, subSampleDepthInInches), out double topsoilPounds);

            // The subsoil pair's range runs from the subsoil depth down to a fixed 24, and a parse
            // failure again counts as 0.
            double.TryParse(
                NutrientWeightPerAcreCalculator.GetNutrientInPoundsFromQuantityAndUnit(NO3Subsoil_Consolidated, NO3Subsoil_ConsolidatedUnit,
                    subSampleDepthInInches, 24), out double subsoilPounds);

            double totalPounds = topsoilPounds + subsoilPounds;

            // A zero total, including when both conversions fail, is stored as an empty string
            // rather than "0". This also overwrites any earlier non-zero total, so the field reads
            // as not set.
            if (totalPounds == 0)
            {
                N_Total_Consolidated_lb = string.Empty;
            }
            else
            {
                // ToString with no format uses the current culture, so the decimal separator
                // follows the thread's culture.
                N_Total_Consolidated_lb = totalPounds.ToString();
            }
               
        }

        /// <summary>
        /// Splits the nitrate and sulfur pairs by sample. A topsoil sample fills the topsoil pairs,
        /// a non-topsoil sample on the tracked report day fills the subsoil pairs, and any other
        /// sample fills neither. Chloride and phosphorus are taken from every sample regardless of
        /// flag or date.
        /// </summary>
        private void UpdateConsolidatedNutrients_SubSoilCompatibility(ISoilTestProperties soiltest, bool isTopSoilSample)
        {
            if (isTopSoilSample)
            {
                UpdateConsolidatedNutrient(soiltest.NO3, soiltest.NO3_0_6, ref NO3_Consolidated, ref NO3_ConsolidatedUnit);
                UpdateConsolidatedNutrient(soiltest.S, soiltest.S_ppm, ref S_Consolidated, ref S_ConsolidatedUnit);
            }
            else if (soiltest.ReportDate.Date == MostRecentTopSoilReportDate_SubSoilCompatibility.Date)
            {
                // The non-topsoil sample's plain NO3 and NO3_0_6 readings feed the subsoil pair,
                // with the same preference for the NO3 reading.
                UpdateConsolidatedNutrient(soiltest.NO3, soiltest.NO3_0_6, ref NO3Subsoil_Consolidated, ref NO3Subsoil_ConsolidatedUnit);
                UpdateConsolidatedNutrient(soiltest.S, soiltest.S_ppm, ref SSubsoil_Consolidated, ref SSubsoil_ConsolidatedUnit);
            }

            UpdateConsolidatedNutrient(soiltest.Cl, soiltest.Cl_ppm, ref Cl_Consolidated, ref Cl_ConsolidatedUnit);

            if (string.IsNullOrWhiteSpace(P_Consolidated))
            {
                (P_Consolidated, P_ConsolidatedSource) = PConsolidator.GetConsolidatedP(soiltest);
            }

            // As in UpdateConsolidatedNutrients, the total is recomputed last so it sees any pair
            // filled just above.
            UpdateConsolidatedNutrientTotals();
        }

        /// <summary>
        /// Fills a consolidated value and unit pair once. For example, with the pair blank, an
        /// empty lbValue and a ppmValue of "12.5" that passes IsPositiveDecimal give value "12.5"
        /// and unit "ppm". A later call with lbValue "40" then changes nothing, because the value
        /// is no longer blank.
        /// </summary>
        private void UpdateConsolidatedNutrient(string lbValue, string ppmValue,
            ref string consolidatedValue, ref string consolidatedUnit)
        {
            if (!string.IsNullOrWhiteSpace(consolidatedValue))
            {
                return;
            }
            // The pound reading is preferred and the ppm reading is checked only when the pound
            // one fails. If neither passes, the pair is left as it was, so a later sample can
            // still fill it.
            if (ConvertNumbers.IsPositiveDecimal(lbValue))
            {
                consolidatedValue = lbValue;
                consolidatedUnit = "";
            }
            else if (ConvertNumbers.IsPositiveDecimal(ppmValue))
            {
                consolidatedValue = ppmValue;
                consolidatedUnit = "ppm";
            }
        }

        

        /// <summary>
        /// Returns what a numeric field should hold after being offered a reading. That is the
        /// current value if it is non-blank, the new value only if it passes IsPositiveDecimal, and
        /// otherwise the current value unchanged. For example, current "12" and new "15" give "12"
        /// without the new value being checked.
        /// </summary>
        private static string SetNutrientIfNotAlreadySet(string currentValue, string newValue)
        {

            //Return current value if it's already set
            if (!string.IsNullOrWhiteSpace(currentValue))
            {
                return currentValue;
            }

            //If updated value isn't a decimal return the current value
            if (!ConvertNumbers.IsPositiveDecimal(newValue))
            {
                // Returning currentValue rather than "" keeps a whitespace-only or null value as
                // it was, and it still counts as unset on the next call.
                return currentValue;
            }

            return newValue;
        }

        //for string properties
        private static string SetStringNutrientIfNotAlreadySet(string currentValue, string newValue)
        {

            //Return current value if it's already set
            if (!string.IsNullOrWhiteSpace(currentValue))
            {
                return currentValue;
            }

            // No check is made on the new value. While the field is blank, whatever the sample
            // holds is returned, including an empty or null string, so a null reading can replace
            // "" with null; IsNullOrWhiteSpace still treats that as unset.
            return newValue;
        }
    }
}
