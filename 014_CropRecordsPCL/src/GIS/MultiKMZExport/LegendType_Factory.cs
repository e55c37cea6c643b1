/*
 * Chooses and builds the legend object for an exported grid. CreateLegendType is the only public
 * method: it calls GetLegendType, then zeroes the legend's five break values when both its lowest
 * and highest breaks are still at a floating-point extreme. GetLegendType walks one ordered
 * if/else chain, and the first matching test wins. The order is an exact ForceColorLegend name,
 * then NDVI in the file name, then a ten-color count, then file-name substrings and prefixes, then
 * AlternateFileName and a few more substrings, ending in a generic rainbow legend. Many branches
 * write args.LegendTitle before constructing the legend, so the caller's args object is changed as
 * a side effect.
 */
using CropRecordsPCL.GIS.MultiKMZExport;
using System.IO;

namespace CropRecordsPCL.GIS.MultiKMZExport
{
    /// <summary>
    /// Holds only static members and keeps no state between calls, so every result is decided by
    /// the args passed in.
    /// </summary>
    public class LegendType_Factory
    {
        /// <summary>
        /// Always returns a newly constructed legend, because every branch of GetLegendType builds
        /// one. The zeroing step runs afterwards because it reads the break values that the chosen
        /// constructor has already filled in.
        /// </summary>
        public static LegendType CreateLegendType(CreateLegendTypeArgs args)
        {
            LegendType lt = GetLegendType(args);
            HandleSpecialCaseWhereThereAreZeroPixelsInDepressions(lt);
            return lt;
        }

        /// <summary>
        /// Acts only when both MinValue and UpperValue equal one of double.MinValue,
        /// double.MaxValue, float.MinValue or float.MaxValue, and then sets all five break values
        /// to 0. Example: MinValue = double.MaxValue with UpperValue = float.MinValue gives 0 for
        /// all five. MinValue = 3 with UpperValue = double.MaxValue leaves everything unchanged.
        /// </summary>
        private static void HandleSpecialCaseWhereThereAreZeroPixelsInDepressions(LegendType lt)
        {
            // float.MinValue and float.MaxValue widen exactly to double, so extremes that came
            // from float values are caught as well as double ones.
            if (lt.MinValue != double.MinValue && lt.MinValue != double.MaxValue && lt.MinValue != float.MinValue && lt.MinValue != float.MaxValue) return;
            if (lt.UpperValue != double.MinValue && lt.UpperValue != double.MaxValue && lt.UpperValue != float.MinValue && lt.UpperValue != float.MaxValue) return;

            //Set all values to zero
            lt.MinValue = 0;
            // The three inner breaks are never tested; they are zeroed whatever the constructor
            // put in them, so the legend shows five zeros.
            lt.MidValue = 0;
            lt.UpperValue = 0;
            lt.MinMidValue = 0;
            lt.MidUpperValue = 0;
        }

        /// <summary>
        /// ForceColorLegend comparisons are exact, case-sensitive string matches. File-name checks
        /// lower-case both sides and, apart from the hills test, search the whole FileName string.
        /// As a result, Contains tests also match text in folder names, while StartsWith tests
        /// match only when FileName itself begins with the prefix. FileName must be non-null once
        /// no forced legend matches, because ToLower is called on it. The five-annotation forced
        /// branch also reads args.LegendSettings.ColorMap. Where tests overlap, the earlier one
        /// wins because it returns.
        /// </summary>
        private static LegendType GetLegendType(CreateLegendTypeArgs args)
        {
            // Forced legend names are checked before any file-name rule, so an explicit choice
            // overrides whatever the file is called; a name not listed here falls through to the
            // file-name rules.
            if (args.ForceColorLegend == "Rainbow" || args.ForceColorLegend == "FiveMarkingsRainbow") return new LegendType_FiveMarkingsRainbow(args); //no forced range, so just return a 5-marking rainbow
            else if (args.ForceColorLegend == "Electrical Conductivity") return new LegendType_ElectricalConductivity(args);
            else if (args.ForceColorLegend == "RedYellowGreen SWAT Map") return new LegendType_SwatMap(args);
            else if (args.ForceColorLegend == "BlackToWhite5Markings") return new LegendType_FiveMarkingsBlackAndWhite(args, args.LegendTitle);
            else if (args.ForceColorLegend == "LeafAreaPercentage") return new LegendType_ElevenMarkingsRainbow(args);

            else if (args.ForceColorLegend == "ELNOREX10Zones") return new LegendType_ElnoRex10Zones(args);
            else if (args.ForceColorLegend == "ElnoRex10EqualIntervals") return new LegendType_ElnoRex10EqualIntervals(args);
            else if (args.ForceColorLegend == "BayMap3Markings") return new LegendType_BayMap3Markings(args);
            else if (args.ForceColorLegend == "BayMap3MarkingsContinuous") return new LegendType_BayMap3MarkingsContinous(args);
            else if (args.ForceColorLegend == "OMWhiteToBlack5MarkingsWhiteBorderLowMedHigh") return new LegendType_OMWhiteToBlack5markingsWhiteBorderLowMedHigh(args, true);
            else if (args.ForceColorLegend == "BayMap3MarkingsLowMedHigh") return new LegendType_BayMap(args, true);

            else if (args.ForceColorLegend == "ManuallyPaintColorSchemeFromGDWWithFiveAnnotations")
            {
                //Some CottonCAM printouts are being assigned this LegendType. It's good to have the rainbow look. But we'd like it to be our proper colors.
                if (args.LegendSettings.ColorMap == GridColorMapTypes.CustomElnoRexBrownToGreen) return new LegendType_ElnoRex10EqualIntervals(args);
                else return new LegendType_FiveMarkingsRainbowManuallyPaintColorSchemeFromGDWFiveAnnotations(args, null, true);
            }
            else if (args.ForceColorLegend == "ManuallyPaintColorSchemeFromGDWWithThreeAnnotations") return new LegendType_ManuallyPaintColorSchemeFromGDWWithThreeAnnotations(args, string.Empty, true);

            //For everything else, let's try to use the known filename from the FieldOPS folder/exported file
            else if (args.FileName.ToLower().Contains("ndvi")) return new LegendType_NDVI(args);
            else if (args.Numcolors == 10) //SWAT ZONE COUNT (not field views)
            {
                // This test sits before every file-name rule except NDVI, so any ten-color grid
                // without a forced legend becomes a SWAT map titled "SWAT Zones". For example, a
                // ten-color "yield_x.grd" never reaches the yield branch.
                args.LegendTitle = "SWAT Zones"; //used to be "Sensor Zones" (A DC1 native file has 10 unique zone colors even if sensor colorscheme is defined3600 by Thirds or 3600 by halfseconds. So override numcolor-dependent names when there are 10 colors.
                // Ten-color grids get the same legend class as the forced "RedYellowGreen SWAT
                // Map" name above.
                return new LegendType_SwatMap(args);
            }

            else if (Path.GetFileName(args.FileName).ToLower().Contains("hills"))
            {
                // Only this test uses Path.GetFileName, so a folder named "hills" in the path does
                // not trigger it, while the Contains tests below match text anywhere in the path.
                args.LegendTitle = "Hills";
                return new LegendType_Hills(args);
            }

            else if (args.FileName.ToLower().Contains("readily_available_water_afc")) return new LegendType_ReadilyAvailableWaterAfc(args); //"ReadilyAvailableWaterProfilemm" 
            else if (args.FileName.ToLower().Contains("readily_available_water_remaining")) return new LegendType_ReadilyAvailableWaterRemaining(args); //"ReadilyAvailableWaterProfilemm"
            else if (args.FileName.ToLower().Contains("total_available_water_afc")) return new LegendType_TotalAvailableWaterAfc(args); //"TotalAvailableWaterprofilemm"
            else if (args.FileName.ToLower().Contains("total_available_water_remaining")) return new LegendType_TotalAvailableWaterRemaining(args);
            else if (args.FileName.ToLower().Contains("ref_evapotranspiration")) return new LegendType_Ref_Evapotranspiration(args);
            else if (args.FileName.ToLower().Contains("plant_available_water") || args.FileName.ToLower().Contains("plantavailable_water")) return new LegendType_PlantAvailableWater(args); //PlantAvailableWatermm.grd
            else if (args.FileName.ToLower().Contains("daysuntil_wilting_point") || args.FileName.ToLower().Contains("days_until_wilting_point") || args.FileName.ToLower().Contains("days_to_wp") || args.FileName.ToLower().Contains("daysto_wp")) return new LegendType_DaysToWiltingPoint(args); //Days_until_Wilting_Pointdays.grd;  DaysToWPdays.grd
            else if (args.FileName.ToLower().Contains("volumetric_water_content-%vol")) return new LegendType_VolumetricWaterContentPercentVol(args);
            else if (args.FileName.ToLower().Contains("volumetric_water_content-mm")) return new LegendType_VolumetricWaterContentmm(args);
            else if (args.FileName.ToLower().Contains("water_holding_capacity")) return new LegendType_WaterHoldingCapacity(args);
            else if (args.FileName.ToLower().Contains("avail_water_total")) return new LegendType_AvailableWaterTotal(args);
            else if (args.FileName.ToLower().Contains("avail_water")) return new LegendType_AvailableWater(args);
            else if (args.FileName.ToLower().Contains("water_content")) return new LegendType_WaterContent(args);
            else if (args.FileName.ToLower().Contains("vmc-fc")) return new LegendType_FiveMarkingsRainbowManuallyPaintColorSchemeFromGDWFiveAnnotations(args, "Field Capacity", false); //VMC-FC_m_juxksmmmo7.grd
            else if (args.FileName.ToLower().Contains("vmc-wp")) return new LegendType_FiveMarkingsRainbowManuallyPaintColorSchemeFromGDWFiveAnnotations(args, "Wilting Point", false); //VMC-WP_m_juxksmmmo7.grd
            else if (args.FileName.ToLower().Contains("vmc-asatdate")) return new LegendType_VMCasatdate(args);
            else if (args.FileName.ToLower().Contains("yield") && !args.FileName.ToLower().StartsWith("Yield Goal_".ToLower())) return new LegendType_ManuallyPaintColorSchemeFromGDWWithThreeAnnotations(args, "Yield", false);
            else if (args.FileName.ToLower().Contains("as applied"))
            {
                // A name containing both "yield" and "as applied" takes the yield branch above,
                // unless it starts with "yield goal_".
                args.LegendTitle = "As Applied";
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().Contains("bay map")) return new LegendType_BayMap(args, false);
            else if (args.FileName.ToLower().Contains("nir"))
            {
                // Contains("nir") matches those three letters anywhere in the path, so any name
                // not caught earlier that holds them gets this NIR legend.
                args.LegendTitle = "NIR";
                // The second argument true is also passed by the forced
                // OMWhiteToBlack5MarkingsWhiteBorderLowMedHigh name at the top, so both routes
                // build this legend the same way apart from the title.
                return new LegendType_OMWhiteToBlack5markingsWhiteBorderLowMedHigh(args, true);
            }
            else if (args.FileName.ToLower().Contains("om map") || args.FileName.ToLower().Contains("organic matter"))
            {
                // Unlike the NIR branch, this one uses the single-argument constructor.
                args.LegendTitle = "Organic Matter";
                return new LegendType_OMWhiteToBlack5markingsWhiteBorderLowMedHigh(args); //don't constrain to ONLY be NIR values
            }
            else if (args.FileName.ToLower().Contains("aspect")) return new LegendType_FiveMarkingsBlackAndWhite(args, "Aspect");

            //Grids imported from research plot import (when they are explicitly requested and not GIS zoned to gethere)
            else if (args.FileName.ToLower().StartsWith("Available_Water-cm_cm-".ToLower())) return new LegendType_FiveMarkingsRainbowManuallyPaintColorSchemeFromGDWFiveAnnotations(args, "Available Water", false); //"Available_Water-cm_cm-nqu0_m_tghnsfwynputpntmxs0.grd"
            else if (args.FileName.ToLower().StartsWith("Available_Water-mm_30cm-".ToLower())) return new LegendType_FiveMarkingsRainbowManuallyPaintColorSchemeFromGDWFiveAnnotations(args, "Available Water", false); //"Available_Water-mm_30cm-nuqu0_m_tghnsfwynptvhurvr0.grd"
            else if (args.FileName.ToLower().StartsWith("Available_Water-mm_100mm-".ToLower())) return new LegendType_FiveMarkingsRainbowManuallyPaintColorSchemeFromGDWFiveAnnotations(args, "Available Water", false); //"Available_Water-mm_100mm-nwqu0_m_tghnsfwynptvhuudjr0.grd"
            else if (args.FileName.ToLower().StartsWith("Field_Capacity-%Vol-".ToLower()))
            {
                // From here on, prefix rules test the start of the whole FileName, so they match
                // only when FileName begins with the prefix rather than with a folder path. Each
                // gives a rainbow legend with a fixed title written to args.
                args.LegendTitle = "Field Capacity"; //"Field_Capacity-%Vol-opqu0_m_tghnsfwynptvhujcr0.grd"
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("Matric_Bulk_Density-g_cm3-".ToLower()))
            {
                args.LegendTitle = "Matric Bulk Density"; //Matric_Bulk_Density-g_cm3-gsqu0_m_tghnsfwynptvhuvnvr0.grd
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("InfiltrationPaper-mm_hr-".ToLower()))
            {
                // Neither infiltration prefix is a prefix of the other, so both branches are
                // needed to give these files the same title and legend.
                args.LegendTitle = "Infiltration";
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("Infiltration-mm_hr-".ToLower()))
            {
                args.LegendTitle = "Infiltration";
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("Saturation-%Vol-".ToLower()))
            {
                args.LegendTitle = "Saturation";
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("Texture_Class-nogrd.units-".ToLower()))
            {
                args.LegendTitle = "Texture Class"; //"Texture_Class-nogrd.units-gquu4_nogrd_units_tghnsfwynyiv.grd"
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("WiltingPoint-%Vol-".ToLower()))
            {
                args.LegendTitle = "Wilting Point"; //"WiltingPoint-%Vol-huqu0_m_tghnsfwynptvhukcr0.grd"
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("Available_Water_Holding_Capacity-in_ft-".ToLower()))
            {
                // Two unit variants share one title; the unit part of the prefix is not carried
                // into the title.
                args.LegendTitle = "Available Water Holding Capacity";
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("Available_Water_Holding_Capacity-mm_30cm-".ToLower()))
            {
                args.LegendTitle = "Available Water Holding Capacity"; //"Available_Water_Holding_Capacity-mm_30cm-phqu0_m_tghnsfwynptvhuyvvr0.grd"
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("0-0-60_".ToLower()))
            {
                // The fertilizer-grade titles copy the prefix text without its trailing
                // underscore.
                args.LegendTitle = "0-0-60"; //0-0-60_19-september-22_m_7vuusogyrlhsz.grd
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("NTot (0-24)_".ToLower()))
            {
                args.LegendTitle = "n Nitrogen";
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("11-52-0_".ToLower()))
            {
                args.LegendTitle = "11-52-0"; //11-52-0_19-september-22_m_7vuusogyrlhsz.grd
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("18-46-0_".ToLower()))
            {
                args.LegendTitle = "18-46-0"; //18-46-0_19-september-22_m_7vuusogyrlhsz.grd
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("46-0-0".ToLower()))
            {
                // Unlike its neighbours, this prefix has no trailing underscore, so any name
                // beginning with "46-0-0", such as "46-0-0x.grd", matches.
                args.LegendTitle = "46-0-0"; //46-0-0_19-september-22_m_7vuusogyrlhsz.grd
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("Acres_".ToLower()))
            {
                // The title is fixed text and is not derived from the name, so "Acres_" files are
                // titled "Acres Yield Goal".
                args.LegendTitle = "Acres Yield Goal"; //Acres_30-november-2023_m_vgerm3de1708.grd
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("Altitude_".ToLower()))
            {
                args.LegendTitle = "Altitude";
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("237.578_".ToLower()))
            {
                // Gives the same "Altitude" title as the Altitude_ prefix above.
                args.LegendTitle = "Altitude"; //237.578_30-november-2023_m_vgerm3de1708.grd
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("AW_".ToLower()))
            {
                args.LegendTitle = "Available Water";
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("AWHCIN_".ToLower()))
            {
                args.LegendTitle = "Available Water Holding Capacity";
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("AWHCMM_".ToLower()))
            {
                args.LegendTitle = "Available Water Holding Capacity";
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("CEC_".ToLower()))
            {
                args.LegendTitle = "CEC";
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("Curve_".ToLower()))
            {
                args.LegendTitle = "Curve Elevation";
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("Depth_".ToLower()))
            {
                args.LegendTitle = "Depth";
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("EC_Ratio_".ToLower()))
            {
                args.LegendTitle = "EC Ratio";
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("Elevation_".ToLower()))
            {
                // This prefix rule runs before the "elevation" Contains rule near the end. So
                // "Elevation_a.grd" is titled "Elevation", while "field_elevation.grd" is titled
                // "Field Elevation".
                args.LegendTitle = "Elevation";
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("FC_".ToLower()))
            {
                args.LegendTitle = "Field Capacity"; //FC_30-november-2023_m_vgerm3de1708.grd
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("InfiltrationPaper_".ToLower()))
            {
                args.LegendTitle = "Infiltration";
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("InfiltrationProgram_".ToLower()))
            {
                args.LegendTitle = "Infiltration";
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("IR_".ToLower()))
            {
                args.LegendTitle = "IR";
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("Lidar Import_".ToLower()))
            {
                args.LegendTitle = "Lidar Elevation";
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("Lidar".ToLower()))
            {
                // Covers every name starting with "lidar", including the "Lidar Import_" case just
                // above, which yields the same title. Names with "lidar" later in the string fall
                // through to the Contains rule near the end.
                args.LegendTitle = "Lidar Elevation";
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("MBD_".ToLower()))
            {
                args.LegendTitle = "Matric Bulk Density";
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("PELDANEX_IDX_".ToLower()))
            {
                args.LegendTitle = "Mod";
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("N(N1-N2)_".ToLower()))
            {
                args.LegendTitle = "Nitrogen 0-24";
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("N fert lb_".ToLower()))
            {
                args.LegendTitle = "N2 Rec lbs";
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("PO_".ToLower()))
            {
                args.LegendTitle = "Olsen Phosphorus"; //PO_30-november-2023_m_vgerm3de1708.grd
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("OM_".ToLower()) && !args.FileName.ToLower().StartsWith("OM_Ratio_".ToLower()))
            {
                // The OM_Ratio_ exclusion is needed because every OM_Ratio_ name also starts with
                // OM_; without it the OM Ratio branch below could never be reached.
                args.LegendTitle = "Organic Matter";
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("OM_Ratio_".ToLower()))
            {
                args.LegendTitle = "OM Ratio";
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("P1_".ToLower()))
            {
                args.LegendTitle = "P1"; //P1_30-november-2023_m_vgerm3de1708.grd
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("pH_".ToLower()))
            {
                args.LegendTitle = "pH";
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("K ppm_".ToLower()))
            {
                args.LegendTitle = "Potassium";
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("Red_".ToLower()))
            {
                args.LegendTitle = "Red";
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("Sample Nbr_".ToLower()))
            {
                args.LegendTitle = "Sample Number";
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("SATN_".ToLower()))
            {
                args.LegendTitle = "Saturation by Vol";
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("S fert lb_".ToLower()))
            {
                args.LegendTitle = "SFertLbRec";
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("Slope_".ToLower()))
            {
                // A name starting with Slope_ gets a rainbow legend here, while other names
                // containing "slope" reach the black-and-white slope rule further down.
                args.LegendTitle = "Slope";
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("Soil _pH_1_".ToLower()))
            {
                // Prefixes are matched literally, including the space and doubled underscore in
                // forms such as "Soil _pH_1_" and "Soil_Nitr__".
                args.LegendTitle = "Soil pH_1";
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("Soil_Nitr__".ToLower()))
            {
                args.LegendTitle = "Soil Nitrogen";
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("Soil_P1_pp_".ToLower()))
            {
                args.LegendTitle = "Soil P1_pp";
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("Salt 1_".ToLower()))
            {
                args.LegendTitle = "Soluble Salts 0-6";
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("Salt 2_".ToLower()))
            {
                args.LegendTitle = "Soluble Salts 6-24";
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("S1 lb_".ToLower()))
            {
                args.LegendTitle = "Sulfur 0-6"; //S1 lb_30-november-2023_m_vgerm3de1708.grd
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("S2 lb_".ToLower()))
            {
                args.LegendTitle = "Sulfur 6-24";
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("Temp_".ToLower()))
            {
                args.LegendTitle = "Temp"; //Temp_30-november-2023_m_vgerm3de1708.grd
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("TC_".ToLower()))
            {
                args.LegendTitle = "Texture Class"; //TC_30-november-2023_m_vgerm3de1708.grd
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("Deep_".ToLower()))
            {
                args.LegendTitle = "Veris Deep"; //Deep_30-november-2023_m_vgerm3de1708.grd
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("Norm Deep_".ToLower()))
            {
                args.LegendTitle = "Veris Norm Deep"; //Norm Deep_30-november-2023_m_vgerm3de1708.grd
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("Norm Surf_".ToLower()))
            {
                args.LegendTitle = "Veris Norm Surface"; //Norm Surf_30-november-2023_m_vgerm3de1708.grd
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("Shallow_".ToLower()))
            {
                // Shallow_ and Surface_ map to the same title.
                args.LegendTitle = "Veris Surface";
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("Surface_".ToLower()))
            {
                args.LegendTitle = "Veris Surface"; //Surface_30-november-2023_m_vgerm3de1708.grd
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("Wilting Point_".ToLower()))
            {
                args.LegendTitle = "Wilting Point by Volume";
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("Y1d1_".ToLower()))
            {
                args.LegendTitle = "Y1d1 Yield Goal";
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("Yield Goal_".ToLower()))
            {
                // Reachable only because the earlier yield rule skips names starting with "yield
                // goal_"; other names containing "yield" never get here.
                args.LegendTitle = "Yield Goal"; //Yield Goal_30-november-2023_m_vgerm3de1708.grd
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().StartsWith("Zn ppm_".ToLower()))
            {
                args.LegendTitle = "Zinc";
                return new LegendType_FiveMarkingsRainbow(args);
            }

            //Grids imported from External apps (VERIS)

            //Yield
            else if (args.FileName.ToLower().Contains("Harvesting_HarvestMoisture.grd".ToLower()))
            {
                // This full-name check must stay ahead of the shorter "_HarvestMoisture.grd"
                // check, whose text it contains. "Harvesting_HarvestMoisture.grd" gets a rainbow
                // legend, while "Combine_HarvestMoisture.grd" gets the three-annotation legend
                // below.
                args.LegendTitle = "Harvest Moisture";
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().Contains("_HarvestMoisture.grd".ToLower()))
            {
                // The title goes to the constructor and is not written to args.LegendTitle.
                return new LegendType_ManuallyPaintColorSchemeFromGDWWithThreeAnnotations(args, "Harvest Moisture", false);
            }

            //Fertilizer Applied
            else if (args.FileName.ToLower().Contains("Fertilizing_ApplicationRateVolumeActual.grd".ToLower()))
            {
                // The specific prefixes ahead of the generic "_ApplicationRateVolumeActual.grd"
                // rule get fixed titles; any other prefix gets a title built from the name.
                args.LegendTitle = "Fert Appld VRA";
                return new LegendType_FiveMarkingsRainbow(args);
            }

            //Herbicide Appleid
            else if (args.FileName.ToLower().Contains("Spraying_ApplicationRateVolumeActual.grd".ToLower()))
            {
                args.LegendTitle = "Applied Spray VRA";
                return new LegendType_FiveMarkingsRainbow(args);
            }

            else if (args.FileName.ToLower().Contains("_ApplicationRateVolumeActual.grd".ToLower()))
            {
                // Example: "Seeding_ApplicationRateVolumeActual.grd" splits into "Seeding" and a
                // part ending in ".grd", which is dropped, giving "Seeding VRA". Underscores in a
                // folder path would add those pieces to the title too.
                var lt = GetFieldViewLegendTitle(args.FileName) + " VRA";
                return new LegendType_ManuallyPaintColorSchemeFromGDWWithThreeAnnotations(args, lt, false);
            }


            //Autozones
            else if (args.FileName.ToLower().Contains("watersheds")) return new LegendType_Watershed(args);

            //Topography
            else if (args.FileName.ToLower().Contains("slope")) return new LegendType_FiveMarkingsBlackAndWhite(args, "Slope");
            else if (args.FileName.ToLower().Contains("flowaccumulation"))
            {
                // Differs from the slope rule only in the title passed; args.LegendTitle is left
                // unchanged.
                return new LegendType_FiveMarkingsBlackAndWhite(args, "Flow Accumulation");
            }
            else if (args.FileName.ToLower().Contains("topofeatures"))
            {
                args.LegendTitle = "Topo Features";
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().Contains("depressions"))
            {
                // Like the topofeatures rule above, this writes a fixed title to args and uses the
                // rainbow legend.
                args.LegendTitle = "Depressions";
                return new LegendType_FiveMarkingsRainbow(args);
            }
            else if (args.FileName.ToLower().Contains("branelor") || args.IsThisATopographyModellerConcavePlanarConvexGrid) return new LegendType_TopographyModeller(args);
            else if (args.FileName.ToLower().Contains("lidar") || args.FileName.ToLower().Contains("elevation"))
            {
                // Reached only when the name has no "branelor" and
                // IsThisATopographyModellerConcavePlanarConvexGrid is false. Names holding "lidar"
                // or "elevation" anywhere end here unless an earlier prefix or substring rule
                // matched.
                args.LegendTitle = "Field Elevation";
                return new LegendType_FiveMarkingsRainbow(args);
            }


            //CombainesAddSuspendedGrid output file...
            else if (args.AlternateFileName == "Electrical Conductivity") return new LegendType_ElectricalConductivity(args);

            //Other layers
            else if (args.FileName.ToLower().Contains("dayofyear")) return new LegendType_ManuallyPaintColorSchemeFromGDWWithThreeAnnotations(args, "Day of Year", false);
            else if (args.FileName.ToLower().Contains("vehiclespeed")) return new LegendType_ManuallyPaintColorSchemeFromGDWWithThreeAnnotations(args, "Vehicle Speed", false);
            else if (args.FileName.ToLower().Contains("seedrateactual") || args.FileName.ToLower().Contains("seedratemassactual"))
            {
                // For "Planting_SeedRateActual.grd" the title is "Planting SRA". A name with no
                // underscore, such as "SeedRateActual.grd", has its only part dropped, so the
                // title is " SRA".
                var lt = GetFieldViewLegendTitle(args.FileName) + " SRA";
                return new LegendType_ManuallyPaintColorSchemeFromGDWWithThreeAnnotations(args, lt, false);
            }
            else //Generic fall-back
            {
                // Any name matching no rule gets a rainbow legend titled "Grid", so GetLegendType
                // never returns null.
                args.LegendTitle = "Grid";
                return new LegendType_FiveMarkingsRainbow(args);
            }
        }

        /// <summary>
        /// Splits on every underscore, drops each part ending in ".grd", joins the rest with single
        /// spaces and trims. Example: "Harvesting_Yield_Km_30m_Uniformity.grd" gives "Harvesting
        /// Yield Km 30m", and "Spraying_ActiveIngredientAppliedkgha.grd" gives "Spraying". An empty
        /// name gives an empty string.
        /// </summary>
        private static string GetFieldViewLegendTitle(string fileName)
        {
            //FieldView file format: "Spraying_ActiveIngredientAppliedkgha.grd",
            var filenameparts = fileName.Split('_');
            var lt = string.Empty;
            foreach (var p in filenameparts)
            {
                // EndsWith is case-sensitive here, so a part ending in ".GRD" stays in the title.
                // Every part ending in ".grd" is dropped, not only the last one.
                if (p.EndsWith(".grd"))
                    continue;
                //eg: "Spraying_ActiveIngredientAppliedkgha.grd"  "Harvesting_Yield_Km_30m_Uniformity.grd"
                lt = lt + p + " ";
            }
            //Trim trailing spaces
            lt = lt.Trim();
            return lt;
        }
    }
}
