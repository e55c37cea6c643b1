/*
 * Advances a daily water balance for a layered soil profile split into four stacked zones: a
 * shallow evaporable zone, the current root zone, a potential root zone down to the depth roots
 * reach by the hundredth day, and the subsoil below it to 200 cm. CalculateInitialTimestepValues
 * builds the first record by summing per-centimetre field capacity, wilting point and depletion.
 * CalculateCurrentProfileWaterBalanceFromPrevious then derives each new day from the previous
 * record. That daily step runs a fixed chain: runoff and effective rain, growth stage and crop
 * coefficients, crop height, hourly reference ET summed to a day, water stress, root depth,
 * evaporation and transpiration, and finally depletions passed downward as percolation from zone
 * to zone. Most helpers read values set earlier on the same current record, so the order of calls
 * in the daily method matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CropRecordsPCL.WaterModel.SoilWaterPropertiesModels;
using ValueOf;
using CropRecordsPCL.Helper;
using System.Runtime.InteropServices;
using Microsoft.Extensions.DependencyInjection;
using CropRecordsPCL.WaterModel.ProbeVMC;

namespace CropRecordsPCL.WaterModel
{
    /// <summary>
    /// Holds no per-run state besides the service provider; every day's figures live on the
    /// Evapotranspiration records passed in and out.
    /// </summary>
    [SRDISingletonAsInterfaces]
    public class SoilProfileWaterBalanceCalculator : ISoilProfileWaterBalanceCalculator
    {
        /// <summary>
        /// Used to resolve new Evapotranspiration records in CalculateInitialTimestepValues and
        /// CalculateRootzoneRegressionMoisture.
        /// </summary>
        private IServiceProvider bsm;

        public SoilProfileWaterBalanceCalculator(IServiceProvider serviceProvider)
        {
            bsm = serviceProvider;
        }

        /// <summary>
        /// Fills currentColumnET from previousColumnET for one day. runoffFromPreviousZone__mm is
        /// run-on from an upslope zone: it is added to precipitation when runoff is computed and
        /// subtracted again when effective rain is computed. The caller supplies a previous record
        /// whose zone capacities are set, either from CalculateInitialTimestepValues or from an
        /// earlier call, and a non-null current Weather, which is read at once for the date.
        /// </summary>
        public void CalculateCurrentProfileWaterBalanceFromPrevious(Evapotranspiration currentColumnET,
                                                                    Evapotranspiration previousColumnET,
                                                                    List<SoilWaterProperties> soilWaterProperties, 
                                                                    EvapotranspirationArgs evapotranspirationArgs,
                                                                    double runoffFromPreviousZone__mm)
        {
            // Value in centimetres, converted to millimetres below to give the full profile depth
            // of 2000 mm, matching the 200 one-centimetre buckets summed in
            // CalculateInitialTimestepValues.
            int soilDepthStart = 200;
            // The first entry is treated as the surface layer; its texture and curve number drive
            // runoff and the readily evaporable water used in Kr.
            SoilWaterProperties topSoil = soilWaterProperties[0];
            // Day of year and year select the hourly weather rows that CalculateReferenceET sums
            // into a daily value.
            int dayOfYear = currentColumnET.Weather.IntervalDateTime.DayOfYear;
            int year = currentColumnET.Weather.IntervalDateTime.Year;

            // This counts calendar days between the two dates, so a season that crosses the new
            // year keeps counting upward.
            currentColumnET.DaysSinceSeeding = (currentColumnET.Weather.IntervalDateTime.Date - evapotranspirationArgs.SeedDate.Date).Days;
            // Capacities of the evaporable zone and the subsoil are set once at initialisation and
            // carried forward unchanged; only the root zone and potential root zone capacities
            // change, through root growth.
            currentColumnET.TAW_evaporable_zone__mm = previousColumnET.TAW_evaporable_zone__mm;
            currentColumnET.TAW_subsoil__mm = previousColumnET.TAW_subsoil__mm;
            currentColumnET.WPe__mm = previousColumnET.WPe__mm;
            currentColumnET.FCe__mm = previousColumnET.FCe__mm;
            currentColumnET.WPs__mm = previousColumnET.WPs__mm;
            currentColumnET.FCs__mm = previousColumnET.FCs__mm;
            // Runoff must be computed before effective rain, which subtracts it, and it reads the
            // previous day's evaporable-zone depletion to pick a curve number.
            currentColumnET.Runoff__mm = CalculateRunoff(currentColumnET, previousColumnET, topSoil, runoffFromPreviousZone__mm);
            currentColumnET.Runoff_Cumulative__mm = currentColumnET.Runoff__mm + previousColumnET.Runoff_Cumulative__mm;
            // Example: 10 mm rain, 2 mm run-on and 3 mm computed runoff give 10 - (3 - 2) = 9 mm
            // of effective rain.
            currentColumnET.EffectiveRain__mm = CalculateEffectiveRain(currentColumnET, runoffFromPreviousZone__mm);
            currentColumnET.EffectiveRain_Cumulative__mm = currentColumnET.EffectiveRain__mm + previousColumnET.EffectiveRain_Cumulative__mm;
            // The stage has to be set first: Calculate_KCB__none switches on its name, and crop
            // height and the adjusted Kcb build on that result in turn.
            currentColumnET.CurrentCropGrowthStage = CalculateCropGrowthStage(currentColumnET, evapotranspirationArgs);
            currentColumnET.KCB__none = Calculate_KCB__none(currentColumnET, evapotranspirationArgs);
            currentColumnET.CropHeight__m = CalculateCropHeightFromKBC(currentColumnET, previousColumnET, evapotranspirationArgs);
            currentColumnET.KCB = CalculateKcb(currentColumnET, evapotranspirationArgs);
            // Kcmax reads today's adjusted KCB and crop height, FC reads the same two, and FEW
            // reads FC, so these four lines keep this order.
            currentColumnET.KC_max = CalculateKcmax(currentColumnET);
            currentColumnET.FC = CalculateFC(currentColumnET, evapotranspirationArgs);
            // Throws for any irrigation method other than one named "Rainfed".
            currentColumnET.FW = CalculateFW(currentColumnET, evapotranspirationArgs);
            currentColumnET.FEW = CalculateFew(currentColumnET);
            // Besides returning the daily sum, this stores the last hourly F_cd on the current
            // record so the next day's calculation can start from it.
            currentColumnET.ET_ref = CalculateReferenceET(currentColumnET, previousColumnET, evapotranspirationArgs, dayOfYear, year);
            // KS uses today's KCB and ET_ref with yesterday's root-zone depletion, and
            // CalculateZr__m reads KS to slow root growth under stress, so KS comes first.
            currentColumnET.KS = CalculateKS(currentColumnET, previousColumnET, evapotranspirationArgs);
            currentColumnET.Zr__m = CalculateZr__m(currentColumnET, previousColumnET, evapotranspirationArgs, topSoil);
            currentColumnET.Zpr__m = previousColumnET.Zpr__m;
            // Kr divides by FEW, and Ke reads KR, KC_max, KCB and FEW, so these follow every
            // coefficient above.
            currentColumnET.KR = CalculateKr(currentColumnET, previousColumnET, topSoil);
            currentColumnET.KE = CalculateKe(currentColumnET, previousColumnET);
            currentColumnET.E__mm = CalculateE__mm_per_hour(currentColumnET);
            currentColumnET.ETc_adj__mm = CalculateEtcAdj__mm_per_hr(currentColumnET);
            // Transpiration is the stressed basal part of crop ET; it may be replaced further down
            // when the root zone is fully depleted.
            currentColumnET.T__mm = currentColumnET.KS.Value * currentColumnET.KCB.Value * currentColumnET.ET_ref.Value;
            // The evaporable-zone depletion needs E, FEW and T from the lines above.
            currentColumnET.De__mm = CalculateDe__mm(currentColumnET, previousColumnET);
            // A negative depletion means more water arrived than the zone can hold. Pe is set to
            // effective rain plus that negative value and depletion resets to zero; for example 12
            // mm rain and De of -4 give Pe 8 and De 0.
            if (currentColumnET.De__mm < 0)
            {
                currentColumnET.Pe__mm = currentColumnET.EffectiveRain__mm + currentColumnET.De__mm;
                currentColumnET.De__mm = 0.0;
            }
            // Depletion cannot exceed the zone's total capacity, so it is capped and E is
            // recomputed as the water left to evaporate. Example: TAW 20, previous De 18, rain 1
            // gives E = 20 - 18 + 1 = 3 mm, and nothing percolates.
            if (currentColumnET.TAW_evaporable_zone__mm < currentColumnET.De__mm)
            {
                currentColumnET.De__mm = currentColumnET.TAW_evaporable_zone__mm;
                currentColumnET.E__mm = currentColumnET.TAW_evaporable_zone__mm - previousColumnET.De__mm + currentColumnET.EffectiveRain__mm;
                currentColumnET.Pe__mm = 0;
            }
            currentColumnET.E_Cumulative__mm = previousColumnET.E_Cumulative__mm + currentColumnET.E__mm;

            // True when today's root depth is shallower than yesterday's. CalculateZr__m clamps
            // growth to at least the previous depth, so this happens when it falls back to the
            // first-day depth, as on and after the harvest day.
            bool IncreaseInRootZoneDepth_Zr = currentColumnET.Zr__m.Value < previousColumnET.Zr__m.Value;

            if (IncreaseInRootZoneDepth_Zr)
            {
                // Re-divides the previous day's water between the shallower root zone and the
                // enlarged potential root zone, using the previous day's available-water fractions
                // as uniform water contents.
                Evapotranspiration totalsColumnET = CalculateRootzoneRegressionMoisture(evapotranspirationArgs, previousColumnET, soilWaterProperties); ;

                currentColumnET.TAW_rootzone__mm = totalsColumnET.TAW_rootzone__mm;
                // Today's rain and adjusted crop ET are then applied to the regressed root-zone
                // depletion.
                currentColumnET.Dr__mm = totalsColumnET.Dr__mm - currentColumnET.EffectiveRain__mm + currentColumnET.ETc_adj__mm.Value;
                currentColumnET.WPr__mm = totalsColumnET.WPr__mm;
                currentColumnET.FCr__mm = totalsColumnET.FCr__mm;

                currentColumnET.TAW_potential_rootzone__mm = totalsColumnET.TAW_potential_rootzone__mm;
                // Depletion that leaves the root zone, previous Dr less the regressed Dr, is moved
                // into the potential root zone so the two zones together keep their combined
                // deficit, less any root-zone percolation.
                currentColumnET.Dpr__mm = previousColumnET.Dpr__mm + previousColumnET.Dr__mm - totalsColumnET.Dr__mm - currentColumnET.Pr__mm;
                currentColumnET.WPpr__mm = totalsColumnET.WPpr__mm;
                currentColumnET.FCpr__mm = totalsColumnET.FCpr__mm;
            }
            else
            {
                // Covers both unchanged and deeper roots: it moves capacity and depletion from the
                // potential root zone into the root zone and then applies rain and crop ET.
                CalculateChangeDueToRootGrowth(currentColumnET, previousColumnET, soilWaterProperties, evapotranspirationArgs);
            }
            // A negative root-zone depletion becomes percolation Pr into the potential root zone,
            // and the zone is left at field capacity.
            if (currentColumnET.Dr__mm < 0)
            {
                currentColumnET.Pr__mm = -currentColumnET.Dr__mm;
                currentColumnET.Dr__mm = 0.0;
            }
            // When demand would empty the root zone past its capacity, depletion is capped and
            // transpiration is reduced to what was there. With the shallower-root branch the
            // previous depletion used is today's capped value, so T becomes rain minus E;
            // otherwise, for TAW 50, previous Dr 45, rain 2 and E 1, T = 50 - 45 + 2 - 1 = 6 mm.
            if (currentColumnET.TAW_rootzone__mm < currentColumnET.Dr__mm)
            {
                currentColumnET.Dr__mm = currentColumnET.TAW_rootzone__mm;

                double Drprevious__mm = IncreaseInRootZoneDepth_Zr ? currentColumnET.Dr__mm : previousColumnET.Dr__mm;

                currentColumnET.T__mm = currentColumnET.TAW_rootzone__mm - Drprevious__mm + currentColumnET.EffectiveRain__mm - currentColumnET.E__mm;
                currentColumnET.Pr__mm = 0;
            }
            // The running total uses ETc_adj as computed above, not the transpiration reduced by
            // the cap.
            currentColumnET.ETc_adj_Cumulative__mm = AdjustedCropEvapotranspiration_EtcAdj.From(currentColumnET.ETc_adj__mm.Value + previousColumnET.ETc_adj_Cumulative__mm.Value);


            // In the shallower-root branch Pr was already taken off Dpr when it was built; here
            // root-zone percolation refills the potential root zone.
            if (!IncreaseInRootZoneDepth_Zr)
            {
                currentColumnET.Dpr__mm = currentColumnET.Dpr__mm - currentColumnET.Pr__mm;
            }
            // Surplus in the potential root zone drains onward to the subsoil as Ppr.
            if (currentColumnET.Dpr__mm < 0)
            {
                currentColumnET.Ppr__mm = -currentColumnET.Dpr__mm;
                currentColumnET.Dpr__mm = 0.0;
            }
            // As with the other zones, depletion is capped at total capacity, and a capped zone
            // passes no water down.
            if (currentColumnET.TAW_potential_rootzone__mm < currentColumnET.Dpr__mm)
            {
                currentColumnET.Dpr__mm = currentColumnET.TAW_potential_rootzone__mm;
                currentColumnET.Ppr__mm = 0.0;
            }

            // The subsoil loses no water to crop ET here; it only gains from Ppr, and any surplus
            // leaves the profile as deep percolation Ps.
            currentColumnET.Ds__mm = previousColumnET.Ds__mm - currentColumnET.Ppr__mm;
            if(currentColumnET.Ds__mm < 0)
            {
                currentColumnET.Ps__mm = -currentColumnET.Ds__mm;
                currentColumnET.Ds__mm = 0;
            }
            currentColumnET.Ps_Cumulative__mm = currentColumnET.Ps__mm + previousColumnET.Ps_Cumulative__mm;

            // Zone depths are converted to millimetres so each "percent" value is available water
            // per millimetre of soil, a fraction rather than a value times 100. Example: 30 mm
            // available in a 300 mm root zone gives 0.1.
            double DepthSubjectToDryingByEvaporation__mm = UnitConversion.ConvertUnits(evapotranspirationArgs.DepthSubjectToDryingByEvaporation__m, "m", "mm");
            double z__mm = UnitConversion.ConvertUnits(currentColumnET.Zr__m.Value, "m", "mm");
            double RootZoneDepthOnHundredthDay__mm = UnitConversion.ConvertUnits(evapotranspirationArgs.RootZoneDepthOnHundredthDay, "m", "mm");
            double SoilLayerDepth__mm = UnitConversion.ConvertUnits(soilDepthStart, "cm", "mm");
            currentColumnET.AW_evaporable_zone__mm = currentColumnET.TAW_evaporable_zone__mm - currentColumnET.De__mm;
            currentColumnET.AW_evaporable_zone__percent = currentColumnET.AW_evaporable_zone__mm / DepthSubjectToDryingByEvaporation__mm;

            currentColumnET.AW_rootzone__mm = currentColumnET.TAW_rootzone__mm - currentColumnET.Dr__mm;
            currentColumnET.AW_rootzone__percent = currentColumnET.AW_rootzone__mm / z__mm;

            currentColumnET.AW_potential_rootzone__mm = currentColumnET.TAW_potential_rootzone__mm - currentColumnET.Dpr__mm;
            // The potential root zone is the band between today's root depth and the hundredth-day
            // depth. When roots reach that depth the divisor is zero and double division yields
            // infinity or NaN.
            currentColumnET.AW_potential_rootzone__percent = currentColumnET.AW_potential_rootzone__mm / (RootZoneDepthOnHundredthDay__mm - z__mm);

            currentColumnET.AW_subsoil__mm = currentColumnET.TAW_subsoil__mm - currentColumnET.Ds__mm;
            // Subsoil thickness is the 2000 mm profile minus the hundredth-day root depth.
            currentColumnET.AW_subsoil__percent = currentColumnET.AW_subsoil__mm / (SoilLayerDepth__mm - RootZoneDepthOnHundredthDay__mm);


            // Adding wilting point back turns available water into total water content in
            // millimetres, including the water held below wilting point.
            currentColumnET.VWC_evaporable_zone__mm = currentColumnET.AW_evaporable_zone__mm + currentColumnET.WPe__mm;
            currentColumnET.VWC_rootzone__mm = currentColumnET.AW_rootzone__mm + currentColumnET.WPr__mm;
            currentColumnET.VWC_potential_rootzone__mm = currentColumnET.AW_potential_rootzone__mm + currentColumnET.WPpr__mm;
            currentColumnET.VWC_subsoil__mm = currentColumnET.AW_subsoil__mm + currentColumnET.WPs__mm;
            CheckClosingBalance(currentColumnET, previousColumnET, dayOfYear);
        }
        /// <summary>
        /// Checks that the day's water budget closes: the change in available water across root
        /// zone, potential root zone and subsoil should equal effective rain minus deep percolation
        /// minus adjusted crop ET, within 0.0001 mm. The evaporable zone is not part of the sum.
        /// Example: rain 5, Ps 1 and ETc 3 expect a rise of 1 mm.
        /// </summary>
        private bool CheckClosingBalance(Evapotranspiration currentColumnET, Evapotranspiration previousColumnET, int dayOfYear)
        {
            double ETc__mm = currentColumnET.ETc_adj__mm.Value;
            double rain__mm = currentColumnET.EffectiveRain__mm - currentColumnET.Ps__mm;
            double prevSum__mm = previousColumnET.AW_rootzone__mm + previousColumnET.AW_potential_rootzone__mm + previousColumnET.AW_subsoil__mm;
            double currentSum__mm = currentColumnET.AW_rootzone__mm + currentColumnET.AW_potential_rootzone__mm + currentColumnET.AW_subsoil__mm;
            double diff = currentSum__mm - prevSum__mm;
            if (Math.Abs(rain__mm - ETc__mm - diff) > 0.0001)
            {
                return false;
            }

            return true;
        }

        #region Private Calculation Methods

        /// <summary>
        /// Curve-number runoff. A curve number is chosen from the previous day's evaporable-zone
        /// depletion, the potential retention S in millimetres follows from it, and no runoff
        /// occurs until precipitation plus run-on passes 0.2 S. A NaN curve number on the soil is
        /// replaced by 65.
        /// </summary>
        private double CalculateRunoff(Evapotranspiration currentColumnET, Evapotranspiration previousColumnET, SoilWaterProperties soilWaterProperties, double runoffFromPreviousZone__mm)
        {
            // RAt becomes zero in case the value is <= 0
            double RAz__mm = 0.0;

            double REW__mm = ReadilyEvaporableWaterInMillimeters.Calculate(soilWaterProperties.SoilTexture).Value;

            double CN = double.IsNaN(soilWaterProperties.CurveNumber) ? 65 : soilWaterProperties.CurveNumber;
            double a;
            double P__mm = currentColumnET.Weather.Precipitation_mm + runoffFromPreviousZone__mm;
            double TEW__mm = previousColumnET.TAW_evaporable_zone__mm;

            // For CN 65 these give about 44.9 and 81.3. The larger value, more runoff, is used
            // when the surface is barely depleted (De up to half of REW), the smaller when De
            // reaches 0.7 REW plus 0.3 TEW, and between them the value is a linear blend of the
            // two.
            double a_wet = CN / (2.281 - (0.01281 * CN));
            double b_dry = CN / (0.427 + (0.00573 * CN));

            if (previousColumnET.De__mm <= 0.5 * REW__mm)
            {               
                a = b_dry;
            }
            else if (previousColumnET.De__mm >= 0.7 * REW__mm + 0.3 * TEW__mm)
            {
                a = a_wet;
            }
            else
            {
                a = (previousColumnET.De__mm - 0.5 * REW__mm) * a_wet;
                a += (0.7 * REW__mm + 0.3 * TEW__mm - previousColumnET.De__mm) * b_dry;
                a /= 0.2 * REW__mm + 0.3 * TEW__mm;
            }

            // Retention in millimetres; 25.4 converts inches. With a curve value of 81.3, S = 25.4
            // * (12.30 - 10) ≈ 58.4 mm, so runoff starts above 11.7 mm of water.
            double S__mm = 25.4 * (1000 / a - 10);

            // Principle: If I start accumulating from X number, then any value less than that should be dumped into X (meaning that X rainfall does not contribute to RAz, and keeps accumulating), which is what is currently happening if Pt - o.2S > 0.
            if (P__mm > 0.2 * S__mm)
            {
                // Example with S 58.4 and P 30: (30 - 11.7)² / (30 + 46.7) ≈ 4.4 mm. The Min keeps
                // runoff from exceeding the water that arrived.
                RAz__mm = Math.Pow(P__mm - 0.2 * S__mm, 2.0);
                RAz__mm /= P__mm + 0.8 * S__mm;
                RAz__mm = Math.Min(RAz__mm, P__mm);
            }

            return RAz__mm;
        }

        /// <summary>
        /// Only the runoff beyond the run-on received is lost, so run-on that simply passes through
        /// does not reduce this zone's effective rain.
        /// </summary>
        private double CalculateEffectiveRain(Evapotranspiration currentColumnET, double runoffFromPreviousZone__mm)
        {
            double runoff__mm_ = currentColumnET.Runoff__mm - runoffFromPreviousZone__mm;
            return currentColumnET.Weather.Precipitation_mm - runoff__mm_;
        }


        /// <summary>
        /// Maps the day number to a growth stage using the crop's cumulative stage lengths.
        /// Example: 20 initial, 30 development and 40 mid-season days put day 25 in development,
        /// day 55 in mid season (55 - 50 = 5 &lt; 40) and day 95 in late season. Without a crop
        /// type, fixed limits of 30, 70 and 130 days are used. The count read here is DayNum, not
        /// DaysSinceSeeding.
        /// </summary>
        private CropGrowthStage CalculateCropGrowthStage(Evapotranspiration currentColumnET, EvapotranspirationArgs evapotranspirationArgs)
        {
            int daynum = currentColumnET.DayNum;
            CropType chosenCrop = evapotranspirationArgs.CurrentCropType;

            if(chosenCrop != null)
            {
                if (daynum < chosenCrop.InitialStageDays)
                {
                    return ChooseCropGrowthStage("Initial Stage");
                }
                else if ((daynum - chosenCrop.InitialStageDays) < chosenCrop.CropDevelopmentStageDays)
                {
                    return ChooseCropGrowthStage("Crop Development Stage");
                }
                else if ((daynum - chosenCrop.InitialStageDays - chosenCrop.CropDevelopmentStageDays) < chosenCrop.MidSeasonDevelopmentStage__Days)
                {
                    return ChooseCropGrowthStage("Mid Season Stage");
                }
                else
                {
                    return ChooseCropGrowthStage("Late Season Stage");
                }
            }

            // default when none of the user specified crops is chosen
            if (daynum < 30)
            {
                return ChooseCropGrowthStage("Initial Stage");
            }
            else if (daynum < 70)
            {
                return ChooseCropGrowthStage("Crop Development Stage");
            }
            else if (daynum < 130)
            {
                return ChooseCropGrowthStage("Mid Season Stage");
            }
            else
            {
                return ChooseCropGrowthStage("Late Season Stage");
            }

        }

        /// <summary>
        /// Stage names must match both the names the loader knows and the cases in
        /// Calculate_KCB__none; an unknown name throws instead of returning null.
        /// </summary>
        private CropGrowthStage ChooseCropGrowthStage(string stage)
        {
            CropGrowthStage chosengrowthstage = CropGrowthStages_Loader.GetCropGrowthStageByName(stage);
            if (chosengrowthstage == null)
            {
                throw new Exception("Evapotranspiration: Could not determine Crop Growth Stage. Supplied with " + stage + ".");
            }
            else
            {
                return chosengrowthstage;
            }
        }

        // (1(e))
        private double CalculateE__mm_per_hour(Evapotranspiration currentColumnET)
        {
            // Soil evaporation is Ke times reference ET; ET_ref here is a sum of hourly values
            // over the day, so the result is a daily depth.
            return currentColumnET.KE.Value * currentColumnET.ET_ref.Value;
        }

        /// <summary>
        /// Gives the root depth for the current day. From harvest on it returns the first-day depth
        /// and resets the cap to it; up to day 15 after seeding it also returns the first-day
        /// depth. After that the depth follows a curve from the first-day depth toward the cap
        /// Zr_Max_adjusted__m, is slowed under water stress, and never falls below yesterday's
        /// depth or exceeds the hundredth-day depth.
        /// </summary>
        private RootZoneDepth CalculateZr__m(Evapotranspiration currentColumnET, Evapotranspiration previousColumnET, EvapotranspirationArgs evapotranspirationArgs, SoilWaterProperties topsoilWater)
        {
            int daysRequiredToReach_maximumRootDepth = 15;
            // Sets the day the curve reaches the cap: T is 0 on day 15 and 1 on day 100. Beyond
            // day 100 T passes 1, but the Min and Clamp below hold the result at the cap.
            int soil_water_stress_depletion = 100;

            // From Article : "The crop root depth is assumed to increase with time 
            // after sowing until the maximum effective depth is reached." 
            // This crop root curve with the logistic equation is taken from 1) "FAO crop water productivity model to simulate 
            // yield response to water: II. Main algorithms and software description" by Dirk Raes, Pasquale Steduto and 
            // Theodore C. Hsiao et.al, and 2) From the article "AquaCrop: A water productivity model V5.0"
            double exponent_sigma = 1.5; // sigma (unitless). Shape factor for expansion of the root zone (Ep. 28. h). For sub-optimal aeration and for stones, exponent_sigma was set to 2.5.
            double exponent_f = -1.5; // f (unitless) an exponent of 1.5 has no physical basis but has been arbitrarily set as a curve fitting parameter to account for restricted root growth under water stress.

            CropType chosenCrop = evapotranspirationArgs.CurrentCropType;
            double RootZoneDepth__m = evapotranspirationArgs.RootZoneDepthOnFirstDay;

            // Symbol : Zr__m
            if (currentColumnET.DaysSinceSeeding >= (chosenCrop.SeasonTotalLength__Days))  // Crop Harvesting Day and later
            {
                currentColumnET.Zr_Max_adjusted__m = RootZoneDepth__m;
                return RootZoneDepth.From(RootZoneDepth__m);
            }
            else
            {

                // time_t(days)
                double days_after_sowing = currentColumnET.DaysSinceSeeding;

                // The cap carries over from yesterday, so any reduction made under stress persists
                // for the rest of the season.
                currentColumnET.Zr_Max_adjusted__m = previousColumnET.Zr_Max_adjusted__m;

                if (currentColumnET.DaysSinceSeeding <= daysRequiredToReach_maximumRootDepth) // sowing day to 14 days after sowing
                {
                    return RootZoneDepth.From(RootZoneDepth__m); // Article : "The initial rooting depth (zr0) is taken 2 weeks after sowing."
                }
                else
                {
                    // days_after_sowing is a double, so this is a floating-point division even
                    // though the other operands are ints.
                    double T = ((days_after_sowing - daysRequiredToReach_maximumRootDepth) / (soil_water_stress_depletion - daysRequiredToReach_maximumRootDepth));
                    // Growth still to add today relative to yesterday. Example: first-day depth
                    // 0.2 m, cap 1.0 m, day 57.5 gives T = 0.5 and 0.5^(1/1.5) ≈ 0.63, so the
                    // target is 0.704 m; with 0.6 m yesterday the increment is 0.104 m.
                    double root_zone_growth_difference__m = RootZoneDepth__m + (currentColumnET.Zr_Max_adjusted__m - RootZoneDepth__m) * Math.Pow(T, 1 / exponent_sigma) - previousColumnET.Zr__m.Value;
                    // Check for water stress (a plant water stress response factor) Ks value
                    if (currentColumnET.KS.Value < 1)
                    {
                        // kgr : "Feddes water stress response factor" 
                        // more accurately "Consequences of restricted root growth under water stress for crop yield in a water balance model are considered, using the root growth reduction factor kgr"
                        // simple formula, which relates the root growth reduction factor "kgr" to the average root zone water content
                        double root_growth_reduction_factor_kgr__Article_Method = (Math.Exp(currentColumnET.KS.Value * exponent_f) - 1) / (Math.Exp(exponent_f) - 1);
                        // The growth withheld under stress is also taken off the cap. Example: Ks
                        // 0.5 gives a factor of about (0.472 - 1) / (0.223 - 1) ≈ 0.68, so 32% of
                        // the increment is lost and the cap drops by that much.
                        currentColumnET.Zr_Max_adjusted__m = currentColumnET.Zr_Max_adjusted__m - (root_zone_growth_difference__m - (root_zone_growth_difference__m * root_growth_reduction_factor_kgr__Article_Method));
                        root_zone_growth_difference__m = root_zone_growth_difference__m * root_growth_reduction_factor_kgr__Article_Method;
                    }

                    // The cap is never allowed below yesterday's depth, so the Min below cannot
                    // shrink the roots.
                    if (currentColumnET.Zr_Max_adjusted__m < previousColumnET.Zr__m.Value)
                    {
                        currentColumnET.Zr_Max_adjusted__m = previousColumnET.Zr__m.Value;
                    }

                    double z = Math.Min(previousColumnET.Zr__m.Value + root_zone_growth_difference__m, currentColumnET.Zr_Max_adjusted__m);
                    // The clamp bounds the depth between yesterday's value and the hundredth-day
                    // depth.
                    z = double.Clamp(z, previousColumnET.Zr__m.Value, evapotranspirationArgs.RootZoneDepthOnHundredthDay);
                    return RootZoneDepth.From(z);
                }

            }
        }

        /// <summary>
        /// Returns NaN without weather, throws for any irrigation method except one named
        /// "Rainfed", and otherwise reports the whole surface as wetted.
        /// </summary>
        private WettedFractionOfSoilSurface_fw CalculateFW(Evapotranspiration currentColumnET, EvapotranspirationArgs evapotranspirationArgs)
        {
            if(currentColumnET.Weather == null)
            {
                return WettedFractionOfSoilSurface_fw.From(double.NaN);
            }

            if (evapotranspirationArgs.CurrentIrrigationMethod.IrrigationMethodName != "Rainfed")
            {
                // Irrigation modelling configuration is not yet configured.
                throw new Exception("Irrigation modelling not yet configured");
            }

            return WettedFractionOfSoilSurface_fw.From(1);
        }

        // ET_e__new - (1(a))
        private FractionOfSoilExposed_few CalculateFew(Evapotranspiration currentColumnET)
        {
            // Exposed fraction is the part not covered by the crop, limited to 0.75. Because
            // CalculateFC caps cover at 0.99, few is at least 0.01, which keeps the divisions by
            // FEW in Kr and De finite.
            double few = 1 - currentColumnET.FC;

            few = Math.Clamp(few, 0d, 0.75d);

            return FractionOfSoilExposed_few.From(few);
        }

        // Kcb - (10(a))
        private BasalCropCoefficient_Kcb CalculateKcb(Evapotranspiration currentColumnET, EvapotranspirationArgs evapotranspirationArgs)
        {
            // On and after harvest day Kcb returns to its initial value before any weather is
            // read. Otherwise the stage-based value is corrected for wind, humidity and crop
            // height. Example: 3 m/s wind, 35% minimum humidity and a 1.2 m crop add (0.04 + 0.04)
            // * 0.4^0.3 ≈ 0.061.
            if (currentColumnET.DaysSinceSeeding >= (evapotranspirationArgs.CurrentCropType.SeasonTotalLength__Days))// Crop Harvesting Day and later
            {
                return BasalCropCoefficient_Kcb.From(evapotranspirationArgs.CurrentCropType.ValueKcbIni);
            }

            double Kcb__none = currentColumnET.KCB__none;

            double h_m = currentColumnET.CropHeight__m;
            DailyWeather todaysWeather = currentColumnET.Weather;

            if(todaysWeather == null)
            {
                return BasalCropCoefficient_Kcb.From(double.NaN);
            }

            // clamping to these values because the formula is designed for these valid max-min values
            double WindSpd_mPerSec = Math.Clamp(UnitConversion.ConvertUnits(todaysWeather.WindSpeed_km_per_h, "km/h", "m/s"), 1.0, 6.0);
            double RH_Min_percentage = Math.Clamp(todaysWeather.MinHumidity_percentage, 20.0, 80.0);

            return BasalCropCoefficient_Kcb.From(Kcb__none + (0.04 * (WindSpd_mPerSec - 2) - 0.004 * (RH_Min_percentage - 45)) * (Math.Pow(h_m / 3, 0.3)));
        }

        // Kr - (dual crop coefficient Kr factor - 1(d))
        private EvaporationConstant_Kr CalculateKr(Evapotranspiration currentColumnET, Evapotranspiration previousColumnET, SoilWaterProperties topsoilWater)
        {
            // Kr is 1 while yesterday's surface depletion is below readily evaporable water.
            // Beyond that it falls with the share of evaporable water left, divided by FEW and
            // held to 0..1. Example: TEW 20, REW 8, De 14 and few 0.75 give 6 / 12 / 0.75 ≈ 0.67.
            double REW__mm = ReadilyEvaporableWaterInMillimeters.Calculate(topsoilWater.SoilTexture).Value;

            // if (De_ii =< REW) { Kr = 1 }
            if (previousColumnET.De__mm < REW__mm)
            {
                return EvaporationConstant_Kr.From(1.0);
            }

            // else { Kr = (TEW - De_ii-1)/(TEW - REW); / few;}
            double Kr = (previousColumnET.TAW_evaporable_zone__mm - previousColumnET.De__mm) / (previousColumnET.TAW_evaporable_zone__mm - REW__mm) / currentColumnET.FEW.Value;
            return EvaporationConstant_Kr.From(Math.Clamp(Kr, 0.0, 1.0));
        }

        /// <summary>
        /// Upper limit for crop plus soil evaporation: the larger of Kcb + 0.05 and a
        /// climate-adjusted 1.2, held to 1.05..1.3. Returns NaN without weather. Example: Kcb 0.9
        /// and a climate term of 0.061 give max(0.95, 1.261) = 1.261.
        /// </summary>
        private CropCoefficientMax_Kcmax CalculateKcmax(Evapotranspiration currentColumnET)
        {
            DailyWeather todaysWeather = currentColumnET.Weather;

            if(todaysWeather == null)
            {
                return CropCoefficientMax_Kcmax.From(double.NaN);
            }

            // convert the wind speed from km/h to m/s prior to accepting in the formula 
            double WindSpeed__m_per_s = Math.Clamp(UnitConversion.ConvertUnits(todaysWeather.WindSpeed_km_per_h, "km/h", "m/s"), 1.0, 6.0);
            double MinHumidity__percentage = Math.Clamp(todaysWeather.MinHumidity_percentage, 20.0, 80.0);
            // clamping to these values because the formula is designed for these valid max-min values

            // (8(i))
            double Kcmax_from_Kcb = currentColumnET.KCB.Value + 0.05;
            double Kcmax_from_RH_windspeed = 1.2 + (0.04 * (WindSpeed__m_per_s - 2) - 0.004 * (MinHumidity__percentage - 45)) * Math.Pow(currentColumnET.CropHeight__m / 3, 0.3);

            return CropCoefficientMax_Kcmax.From(Math.Clamp(Math.Max(Kcmax_from_Kcb, Kcmax_from_RH_windspeed), 1.05, 1.3));
        }

        // Fc -(fractional ground coverage  -  1(b))
        private double CalculateFC(Evapotranspiration currentColumnET, EvapotranspirationArgs evapotranspirationArgs)
        {
            // Ground cover from how far Kcb has risen from its initial toward its mid-season
            // value, raised to 1 + 0.5h and held to 0..0.99. The 0.01 floor keeps the base
            // positive for the power. Example: Kcb 0.6, ini 0.15, mid 1.1, h 0.4 give (0.45 /
            // 0.95)^1.2 ≈ 0.41.
            return Math.Clamp(Math.Pow(Math.Max(currentColumnET.KCB.Value - evapotranspirationArgs.CurrentCropType.ValueKcbIni, 0.01) / (evapotranspirationArgs.CurrentCropType.ValueKcbMid - evapotranspirationArgs.CurrentCropType.ValueKcbIni), 1 + 0.5 * currentColumnET.CropHeight__m), 0.0, 0.99);
        }

        // (10(b))
        private double CalculateCropHeightFromKBC(Evapotranspiration currentColumnET, Evapotranspiration previousColumnET, EvapotranspirationArgs evapotranspirationArgs)
        {
            // On and after harvest day the height becomes 0.045 m. Otherwise it is the largest of
            // 0.001 m, the height interpolated from Kcb between the initial and late-season
            // heights, and yesterday's height. Example: heights 0.1 and 1.0 m with Kcb 0.6 between
            // 0.15 and 1.1 give 0.1 + 0.9 * 0.474 ≈ 0.53 m.
            if (currentColumnET.DaysSinceSeeding >= (evapotranspirationArgs.CurrentCropType.SeasonTotalLength__Days))
            {
                return 0.045;
            }

            double h_ini_m = evapotranspirationArgs.CurrentCropType.HeightInitialStage;
            double h_end_m = evapotranspirationArgs.CurrentCropType.HeightLateSeasonStage;
            double Kcb_ini = evapotranspirationArgs.CurrentCropType.ValueKcbIni;
            double Kcb_mid = evapotranspirationArgs.CurrentCropType.ValueKcbMid;
            double Kcb__none = currentColumnET.KCB__none;
            // The list is created with three entries so that the span from CollectionsMarshal
            // writes straight into its backing array; after the ascending sort, element 2 is the
            // largest candidate.
            var possibleValues = new List<double>(3) { double.MinValue, double.MinValue, double.MinValue };
            var span = CollectionsMarshal.AsSpan(possibleValues);
            int index = 0;
            // Add a very small quantity (0.001) as the minimum height
            // Without this formula assumes height of plant as 0.0 but there IS a centimeter of growth during the CropDevelopmentStageDays
            span[index++] = (0.001); 
            span[index++] = (h_ini_m + (h_end_m - h_ini_m) * (Kcb__none - Kcb_ini) / (Kcb_mid - Kcb_ini)); // Article Formula
            span[index++] = (previousColumnET.CropHeight__m); // max(Cum (TempCrop_Height) - via Article : "Equation 26 although crop height (h) cannot decrease over time, therfore the new h is compared with previous h value"
            possibleValues.Sort();

            return possibleValues[2];
        }

        private SoilEvaporationCoefficient_Ke CalculateKe(Evapotranspiration currentColumnET, Evapotranspiration previousColumnET)
        {
            // Ke is zero when yesterday's surface depletion has reached total evaporable water.
            // Otherwise it is the smaller of the energy left above Kcb and the exposed-surface
            // limit. Example: Kr 1, Kcmax 1.2, Kcb 0.3, few 0.6 give min(0.9, 0.72) = 0.72.
            double Kr = currentColumnET.KR.Value;
            double Kc_max = currentColumnET.KC_max.Value;
            double Kcb = currentColumnET.KCB.Value;
            double few = currentColumnET.FEW.Value;

            // if (TEW =< De_ii-1) { Ke = 0.0 }
            if (previousColumnET.TAW_evaporable_zone__mm <= previousColumnET.De__mm)
            {
                return SoilEvaporationCoefficient_Ke.From(0.0);
            }

            //else { Ke = min((Kr * (Kc_max - Kcb)), (few * Kc_max)) }
            double Ke = Math.Min((Kr * (Kc_max - Kcb)), (few * Kc_max));
            return SoilEvaporationCoefficient_Ke.From(Ke);
        }

        // (ET_ref - 2(a))
        private ReferenceEvapotranspirationETref CalculateReferenceET(Evapotranspiration currentColumnET, Evapotranspiration previousColumnET, EvapotranspirationArgs evapotranspirationArgs, int dayOfYear, int year)
        {
            // Sums hourly reference ET for the day's weather rows. F_cd returned by each hour is
            // fed into the next hour's calculation, starting from the previous day's final value
            // and ending on the current record for tomorrow. Null rows add nothing and leave the
            // carried value unchanged; an empty day gives 0.
            double ET_r__sum__mm_per_hr = 0;

            // Latitude and longitude are wrapped as a CoordinateSharp position for the hourly
            // calculation.
            CoordinateSharp.Coordinate coordinate = new CoordinateSharp.Coordinate(evapotranspirationArgs.Latitude, evapotranspirationArgs.Longitude);

            List<HourlyWeather> hourlyweatherList = evapotranspirationArgs.HourlyWeather.GetWeatherDetailsForDayOfYear(dayOfYear, year);
            double G__MJ_per_m_2_per_hour = previousColumnET.F_cd;

            foreach (HourlyWeather hourlyWeather in hourlyweatherList)
            {
                if (hourlyWeather == null)
                {
                    ET_r__sum__mm_per_hr += 0.0;
                    continue;
                }

                (ReferenceEvapotranspirationETref ET_r__mm_per_hour, double F_cd__MJ_per_m_2_per_hour) =
                    ReferenceEvapotranspirationETref.Calculate(hourlyWeather,
                                                               coordinate,
                                                               G__MJ_per_m_2_per_hour,
                                                               evapotranspirationArgs.Elevation__m);
                ET_r__sum__mm_per_hr += ET_r__mm_per_hour.Value;
                G__MJ_per_m_2_per_hour = F_cd__MJ_per_m_2_per_hour;
            }

            currentColumnET.F_cd = G__MJ_per_m_2_per_hour;
            return ReferenceEvapotranspirationETref.From(ET_r__sum__mm_per_hr);
        }

        // Ks - : Stress Factor at that time - 3(a)
        private StressFactorFromWater_Ks CalculateKS(Evapotranspiration currentColumnET, Evapotranspiration previousColumnET, EvapotranspirationArgs evapotranspirationArgs)
        {
            // The depletion fraction p starts from the crop's table value, rises when
            // transpiration demand is below 5 mm and falls above it, and is held to 0.1..0.8. Ks
            // then drops from 1 along an exponential curve as yesterday's Dr/TAW passes p.
            // Example: p 0.5 and Dr/TAW 0.75 give p_rz 0.5 and Ks = 1 - 1.117 / 3.482 ≈ 0.68.
            // Below p the formula exceeds 1 and is clamped to 1.
            double AvgDailyTranspirationFromCrop = currentColumnET.KCB.Value * currentColumnET.ET_ref.Value;

            // - 4(a)
            double depletionFactor_p = double.Clamp(evapotranspirationArgs.CurrentCropType.DepletionFactor + (0.04 * (5 - AvgDailyTranspirationFromCrop)), 0.1, 0.8);

            // Ds should be available in the previous time_step
            // p_rz_ii-2 = (Dr_ii-1) / (TAW_rz_ii-1)
            double p_rz = (previousColumnET.Dr__mm / previousColumnET.TAW_rootzone__mm - depletionFactor_p) / (1 - depletionFactor_p);
            double exponent_sigma = 1.5;
            double Ks = 1 - ((Math.Exp(exponent_sigma * p_rz) - 1) / (Math.Exp(exponent_sigma) - 1));

            return StressFactorFromWater_Ks.From(double.Clamp(Ks, 0d, 1d));
        }


        // ETc_act - root zone adjusted ETc (Pr in article) 4(b)
        private AdjustedCropEvapotranspiration_EtcAdj CalculateEtcAdj__mm_per_hr(Evapotranspiration currentColumnET)
        {
            // Adjusted crop ET is stressed transpiration plus soil evaporation, both scaled by the
            // daily reference ET; it is the demand taken from the root zone.
            return AdjustedCropEvapotranspiration_EtcAdj.From((currentColumnET.KS.Value * currentColumnET.KCB.Value + currentColumnET.KE.Value) * currentColumnET.ET_ref.Value);
        }

        //De_ii = De_ii-1 ? Pe_ii+E_ii/few_ii +  ??,ii?⅁i  + T_ii 5th, 9th
        double CalculateDe__mm(Evapotranspiration currentColumnET, Evapotranspiration previousSnapshot)
        {
            // G is the rain beyond yesterday's depletion. Adding it back makes the rain term stop
            // at zero instead of going negative: with yesterday's De 5 and rain 8, 5 - 8 + 3 = 0,
            // leaving De = E / few + T. Evaporation is divided by FEW because it comes only from
            // the exposed part of the surface.
            double G = Math.Max(currentColumnET.EffectiveRain__mm - previousSnapshot.De__mm, 0);
            double De = previousSnapshot.De__mm - currentColumnET.EffectiveRain__mm + currentColumnET.E__mm / currentColumnET.FEW.Value + G + currentColumnET.T__mm;
            return De;
        }

        /// <summary>
        /// Basal crop coefficient from the stage name: the initial value, a linear rise from
        /// initial to mid over the development stage, the mid value, and in late season the mid
        /// value less the end value times the fraction of late season elapsed. From harvest day on
        /// it returns the initial value. Example: ini 0.15, mid 1.1, 20 initial and 30 development
        /// days give 0.15 + 0.95 * 15 / 30 = 0.625 on day 35.
        /// </summary>
        double Calculate_KCB__none(Evapotranspiration currentColumnET, EvapotranspirationArgs evapotranspirationArgs)
        {
            CropType chosen_crop = evapotranspirationArgs.CurrentCropType;

            if (currentColumnET.DaysSinceSeeding >= (evapotranspirationArgs.CurrentCropType.SeasonTotalLength__Days))// Crop Harvesting Day and later
            {
                return chosen_crop.ValueKcbIni;
            }

            // The stage comes from CalculateCropGrowthStage, while the interpolation below counts
            // DaysSinceSeeding.
            string current_crop_growth_stage = currentColumnET.CurrentCropGrowthStage.stage;
            int planting_day_ = currentColumnET.DaysSinceSeeding;
            double init_devp_days_lgp = chosen_crop.InitialStageDays;
            double crop_devp_days_lgp = chosen_crop.CropDevelopmentStageDays;
            double mid_devp_days_lgp = chosen_crop.MidSeasonDevelopmentStage__Days;
            double late_devp_days_lgp = chosen_crop.LateSeasonDevelopmentStage__Days;

            if (planting_day_ >= (chosen_crop.SeasonTotalLength__Days))
            {
                return chosen_crop.ValueKcbEnd;
            }

            switch (current_crop_growth_stage)
            {
                case "Initial Stage":
                    {
                        return chosen_crop.ValueKcbIni;
                    }

                case "Crop Development Stage":
                    {
                        return chosen_crop.ValueKcbIni + (((chosen_crop.ValueKcbMid - chosen_crop.ValueKcbIni) * ((planting_day_ - init_devp_days_lgp) / crop_devp_days_lgp)));
                    }

                case "Mid Season Stage":
                    {
                        return chosen_crop.ValueKcbMid;
                    }

                case "Late Season Stage":
                    {
                        return chosen_crop.ValueKcbMid - (chosen_crop.ValueKcbEnd * ((planting_day_ - (init_devp_days_lgp + mid_devp_days_lgp + crop_devp_days_lgp)) / late_devp_days_lgp));
                    }

                default: throw new Exception("Evapotranspiration: Could not determine kcb__unitless.");
            }
        }

        /// <summary>
        /// Handles unchanged or deeper roots. When roots deepen, each slice of newly reached soil
        /// moves its wilting point, field capacity and a share of depletion from the potential root
        /// zone to the root zone, so the two zones' totals are conserved. Depletion for a slice
        /// assumes it was as dry as the potential root zone was on average yesterday.
        /// </summary>
        private void CalculateChangeDueToRootGrowth(Evapotranspiration currentColumnET, Evapotranspiration previousColumnET, List<SoilWaterProperties> soilPropertiesList, EvapotranspirationArgs evapotranspirationArgs)
        {
            double prevZr__cm = UnitConversion.ConvertUnits(previousColumnET.Zr__m.Value, "m", "cm");
            double z__cm = UnitConversion.ConvertUnits(currentColumnET.Zr__m.Value, "m", "cm");
            double root_growth_Dr__cm = 0;
            double root_growth_Wp__cm = 0;
            double root_growth_Fc__cm = 0;
            // Yesterday's available water over capacity in the potential root zone, so one minus
            // this is the depleted share applied to each new slice.
            currentColumnET.AW_potential_rootzone_saturation__percent = previousColumnET.AW_potential_rootzone__mm / previousColumnET.TAW_potential_rootzone__mm;
            if (z__cm > prevZr__cm)
            {
                // Breakpoints at whole centimetres between the old and new depth. For example 30.4
                // to 32.2 gives slices of 0.6, 1 and 0.2 cm.
                List<double> roots = GetRange(prevZr__cm, z__cm);

                for (int i = 0; i < roots.Count - 1; i++)
                {
                    // The layer is looked up at the truncated lower end of each slice.
                    int soilwaterIndex = currentColumnET.GetLayerIndexForDepth((int)roots[i + 1]);
                    SoilWaterProperties soilProps = soilPropertiesList[soilwaterIndex];
                    // Characteristics are water fractions, so fraction times slice thickness in
                    // centimetres times 10 gives millimetres of water.
                    root_growth_Wp__cm += soilProps.SoilWaterCharacteristics.WiltingPoint * (roots[i + 1] - roots[i]) * 10;
                    root_growth_Fc__cm += soilProps.SoilWaterCharacteristics.FieldCapacity * (roots[i + 1] - roots[i]) * 10;
                    root_growth_Dr__cm += (1 - currentColumnET.AW_potential_rootzone_saturation__percent) * (soilProps.SoilWaterCharacteristics.FieldCapacity - soilProps.SoilWaterCharacteristics.WiltingPoint) * (roots[i + 1] - roots[i]) * 10;
                }
            }

            // Today's rain and adjusted crop ET are applied together with the depletion brought in
            // by the new soil.
            currentColumnET.Dr__mm = previousColumnET.Dr__mm - currentColumnET.EffectiveRain__mm + currentColumnET.ETc_adj__mm.Value + root_growth_Dr__cm;
            currentColumnET.WPr__mm = previousColumnET.WPr__mm + root_growth_Wp__cm;
            currentColumnET.FCr__mm = previousColumnET.FCr__mm + root_growth_Fc__cm;
            currentColumnET.TAW_rootzone__mm = currentColumnET.FCr__mm - currentColumnET.WPr__mm;

            // The potential root zone gives up exactly what the root zone gained, so its capacity
            // shrinks as roots reach down.
            currentColumnET.Dpr__mm = previousColumnET.Dpr__mm - root_growth_Dr__cm;
            currentColumnET.WPpr__mm = previousColumnET.WPpr__mm - root_growth_Wp__cm;
            currentColumnET.FCpr__mm = previousColumnET.FCpr__mm - root_growth_Fc__cm;
            currentColumnET.TAW_potential_rootzone__mm = currentColumnET.FCpr__mm - currentColumnET.WPpr__mm;
        }

        #endregion

        #region Helper Functions


        /// <summary>
        /// Builds the first-day record by walking 200 one-centimetre buckets and adding each
        /// bucket's field capacity, wilting point and initial depletion to every zone the depth
        /// falls in. The evaporable zone overlaps the top of the root zone, while the root zone,
        /// potential root zone and subsoil do not overlap. Per-centimetre fractions summed over
        /// centimetres give centimetres of water, which are converted to millimetres.
        /// </summary>
        public Evapotranspiration CalculateInitialTimestepValues(EvapotranspirationArgs evapotranspirationArgs,
                                                                 Evapotranspiration firstDayOfEvapotranpirationData,
                                                                 List<SoilWaterProperties> soilWaterPropertiesList, SFactorCollection sFactorCollection, int zone = 0)
        {
            // The profile depth in millimetres used to size the subsoil: 200 buckets of 1 cm.
            int SoilDepthStart__mm = 2000;
            // Auxillary for ETo
            double eto_TAWEvaporableLayer_aux = 0;
            double eto_TAWSubsoilLayer_aux = 0;
            double eto_WPeEvaporableLayer_aux = 0;
            double eto_FCeEvaporableLayer_aux = 0;
            double eto_DeEvaporableLayer_aux = 0;
            // Auxillary for ETrz
            double etrz_TAWRootzoneLayer_aux = 0;
            double etrz_WPrRootzoneLayer_aux = 0;
            double etrz_FCrRootzoneLayer_aux = 0;
            double etrz_DrRootzoneLayer_aux = 0;
            // Auxillary for ETrp
            double etrp_TAWPotentialRootzoneLayer_aux = 0;
            double etrp_WPprPotentialRootzoneLayer_aux = 0;
            double etrp_FCprPotentialRootzoneLayer_aux = 0;
            double etrp_DPrPotentialRootzoneLayer_aux = 0;
            // Auxillary for ETs
            double ets_TAWRemainingProfile_aux = 0;
            double ets_WPsRemainingProfile_aux = 0;
            double ets_FCsRemainingProfile_aux = 0;
            double ets_DsRemainingProfile_aux = 0;
            // Zone depths are rounded to whole centimetres so they can be compared with the
            // integer bucket depth. The hundredth-day depth in millimetres is left unrounded.
            double eto_DepthSubjectToDryingByEvaporation_WC__cm = Math.Round(UnitConversion.ConvertUnits(evapotranspirationArgs.DepthSubjectToDryingByEvaporation__m, "m", "cm"));
            double etrz_RootZoneDepthOnFirstDay_WC__cm = Math.Round(UnitConversion.ConvertUnits(evapotranspirationArgs.RootZoneDepthOnFirstDay, "m", "cm"));
            double etrp_RootZoneDepthOnHundredthDay_WC__cm = Math.Round(UnitConversion.ConvertUnits(evapotranspirationArgs.RootZoneDepthOnHundredthDay, "m", "cm"));

            double eto_DepthSubjectToDryingByEvaporation_WC__mm = Math.Round(UnitConversion.ConvertUnits(evapotranspirationArgs.DepthSubjectToDryingByEvaporation__m, "m", "mm"));
            double etrz_RootZoneDepthOnFirstDay_WC__mm = Math.Round(UnitConversion.ConvertUnits(evapotranspirationArgs.RootZoneDepthOnFirstDay, "m", "mm"));
            double etrp_RootZoneDepthOnHundredthDay_WC__mm = UnitConversion.ConvertUnits(evapotranspirationArgs.RootZoneDepthOnHundredthDay, "m", "mm");
            for (int depth = 1; depth <= 200; depth++)
            {
                int bucketIndex = firstDayOfEvapotranpirationData.GetLayerIndexForDepth(depth);
                SoilWaterProperties soilWaterProperties = soilWaterPropertiesList[bucketIndex];
                double FC = soilWaterProperties.SoilWaterCharacteristics.FieldCapacity;
                double WP = soilWaterProperties.SoilWaterCharacteristics.WiltingPoint;
                double SMinit = soilWaterProperties.InitialSoilMoisture;
                // S-factors are indexed by zone and by a one-based layer number, hence bucketIndex
                // + 1. Without a collection, depletion comes from initial moisture.
                double? SFactor = sFactorCollection != null ? sFactorCollection[zone, bucketIndex + 1] : null;

                // if depth < Ze
                if (depth <= eto_DepthSubjectToDryingByEvaporation_WC__cm)
                {
                    eto_WPeEvaporableLayer_aux += WP;
                    eto_FCeEvaporableLayer_aux += FC;
                    // The evaporable zone counts water down to half the wilting point, and WPe
                    // below is halved to match, so evaporable TAW is FC minus WPe.
                    eto_TAWEvaporableLayer_aux += (FC - 0.5 * WP);
                    eto_DeEvaporableLayer_aux += GetDeplectionForBucket(FC, WP, SMinit, SFactor);
                }
                // if depth <= Zr_Initial
                if (depth <= etrz_RootZoneDepthOnFirstDay_WC__cm)
                {
                    etrz_WPrRootzoneLayer_aux += WP;
                    etrz_FCrRootzoneLayer_aux += FC;
                    etrz_TAWRootzoneLayer_aux += (FC - WP);
                    etrz_DrRootzoneLayer_aux += GetDeplectionForBucket(FC, WP, SMinit, SFactor);
                }
                // if Zr_Initial < depth <= rootzone depth at 100th day
                if (depth > etrz_RootZoneDepthOnFirstDay_WC__cm && depth <= etrp_RootZoneDepthOnHundredthDay_WC__cm)
                {
                    etrp_WPprPotentialRootzoneLayer_aux += WP;
                    etrp_FCprPotentialRootzoneLayer_aux += FC;
                    etrp_TAWPotentialRootzoneLayer_aux += (FC - WP);
                    etrp_DPrPotentialRootzoneLayer_aux += GetDeplectionForBucket(FC, WP, SMinit, SFactor);
                }
                if (depth > etrp_RootZoneDepthOnHundredthDay_WC__cm)
                {
                    ets_WPsRemainingProfile_aux += WP;
                    ets_FCsRemainingProfile_aux += FC;
                    ets_TAWRemainingProfile_aux += (FC - WP);
                    ets_DsRemainingProfile_aux += GetDeplectionForBucket(FC, WP, SMinit, SFactor);
                }
            }

            // Each zone's summed depletion is floored at zero, since moisture above field capacity
            // gives negative bucket depletions.
            Evapotranspiration initialET = bsm.GetRequiredService<Evapotranspiration>();
            initialET.TAW_evaporable_zone__mm = UnitConversion.ConvertUnits(eto_TAWEvaporableLayer_aux, "cm", "mm");
            initialET.De__mm = Math.Max(UnitConversion.ConvertUnits(eto_DeEvaporableLayer_aux, "cm", "mm"), 0);
            initialET.WPe__mm = UnitConversion.ConvertUnits(eto_WPeEvaporableLayer_aux * 0.5, "cm", "mm");
            initialET.FCe__mm = UnitConversion.ConvertUnits(eto_FCeEvaporableLayer_aux, "cm", "mm");
            initialET.AW_evaporable_zone__mm = initialET.TAW_evaporable_zone__mm - initialET.De__mm;
            initialET.AW_evaporable_zone__percent = initialET.AW_evaporable_zone__mm / eto_DepthSubjectToDryingByEvaporation_WC__mm;

            initialET.TAW_rootzone__mm = UnitConversion.ConvertUnits(etrz_TAWRootzoneLayer_aux, "cm", "mm");
            initialET.Dr__mm = Math.Max(UnitConversion.ConvertUnits(etrz_DrRootzoneLayer_aux, "cm", "mm"), 0);
            initialET.WPr__mm = UnitConversion.ConvertUnits(etrz_WPrRootzoneLayer_aux, "cm", "mm");
            initialET.FCr__mm = UnitConversion.ConvertUnits(etrz_FCrRootzoneLayer_aux, "cm", "mm");
            initialET.AW_rootzone__mm = initialET.TAW_rootzone__mm - initialET.Dr__mm;
            initialET.AW_rootzone__percent = initialET.AW_rootzone__mm / etrz_RootZoneDepthOnFirstDay_WC__mm;

            initialET.TAW_potential_rootzone__mm = UnitConversion.ConvertUnits(etrp_TAWPotentialRootzoneLayer_aux, "cm", "mm");
            initialET.Dpr__mm = Math.Max(UnitConversion.ConvertUnits(etrp_DPrPotentialRootzoneLayer_aux, "cm", "mm"), 0);
            initialET.WPpr__mm = UnitConversion.ConvertUnits(etrp_WPprPotentialRootzoneLayer_aux, "cm", "mm");
            initialET.FCpr__mm = UnitConversion.ConvertUnits(etrp_FCprPotentialRootzoneLayer_aux, "cm", "mm");

            initialET.AW_potential_rootzone__mm = initialET.TAW_potential_rootzone__mm - initialET.Dpr__mm;
            initialET.AW_potential_rootzone__percent = initialET.AW_potential_rootzone__mm / (etrp_RootZoneDepthOnHundredthDay_WC__mm - etrz_RootZoneDepthOnFirstDay_WC__mm);

            initialET.TAW_subsoil__mm = UnitConversion.ConvertUnits(ets_TAWRemainingProfile_aux, "cm", "mm");
            initialET.Ds__mm = Math.Max(UnitConversion.ConvertUnits(ets_DsRemainingProfile_aux, "cm", "mm"), 0);
            initialET.WPs__mm = UnitConversion.ConvertUnits(ets_WPsRemainingProfile_aux, "cm", "mm");
            initialET.FCs__mm = UnitConversion.ConvertUnits(ets_FCsRemainingProfile_aux, "cm", "mm");
            initialET.AW_subsoil__mm = initialET.TAW_subsoil__mm - initialET.Ds__mm;
            initialET.AW_subsoil__percent = initialET.AW_subsoil__mm / (SoilDepthStart__mm - etrp_RootZoneDepthOnHundredthDay_WC__mm);

            // The root-depth cap starts at the hundredth-day depth; CalculateZr__m lowers it under
            // water stress and resets it at harvest.
            initialET.Zr_Max_adjusted__m = evapotranspirationArgs.RootZoneDepthOnHundredthDay;
            initialET.Zr__m = RootZoneDepth.From(evapotranspirationArgs.RootZoneDepthOnFirstDay);
            initialET.Zpr__m = RootZoneDepth.From(evapotranspirationArgs.RootZoneDepthOnHundredthDay);
                        
            return initialET;
        }

        /// <summary>
        /// Rebuilds root-zone and potential root-zone totals for the first-day root depth after the
        /// roots fall back. Yesterday's available-water fractions stand in as uniform water
        /// contents: buckets above yesterday's root depth use the root-zone fraction and buckets
        /// below use the potential fraction. Only buckets down to the hundredth-day depth are
        /// walked, so the subsoil is untouched.
        /// </summary>
        public Evapotranspiration CalculateRootzoneRegressionMoisture(EvapotranspirationArgs evapotranspirationArgs, Evapotranspiration prevET,
            List<SoilWaterProperties> soilWaterPropertiesList)
        {
            double etrz_TAWRootzoneLayer_aux = 0;
            double etrz_WPrRootzoneLayer_aux = 0;
            double etrz_FCrRootzoneLayer_aux = 0;
            double etrz_DrRootzoneLayer_aux = 0;
            // Auxillary for ETrp
            double etrp_TAWPotentialRootzoneLayer_aux = 0;
            double etrp_WPprPotentialRootzoneLayer_aux = 0;
            double etrp_FCprPotentialRootzoneLayer_aux = 0;
            double etrp_DPrPotentialRootzoneLayer_aux = 0;

            double temp_zr__cm = UnitConversion.ConvertUnits(prevET.Zr__m.Value, "m", "cm");
            double etrz_RootZoneDepthOnFirstDay_WC__cm = Math.Round(UnitConversion.ConvertUnits(evapotranspirationArgs.RootZoneDepthOnFirstDay, "m", "cm"));
            double etrp_RootZoneDepthOnHundredthDay_WC__cm = Math.Round(UnitConversion.ConvertUnits(evapotranspirationArgs.RootZoneDepthOnHundredthDay, "m", "cm"));
            int zr__cm = (int)temp_zr__cm;
            // Fractional part of yesterday's root depth in centimetres. Example: 45.3 cm gives
            // bucket 45 and 0.3.
            double increment = temp_zr__cm - zr__cm;
            for (int depth = 1; depth <= etrp_RootZoneDepthOnHundredthDay_WC__cm; depth++)
            {
                int bucketIndex = prevET.GetLayerIndexForDepth(depth);
                SoilWaterProperties soilWaterProperties = soilWaterPropertiesList[bucketIndex];
                double FC = soilWaterProperties.SoilWaterCharacteristics.FieldCapacity;
                double WP = soilWaterProperties.SoilWaterCharacteristics.WiltingPoint;

                // The bucket holding yesterday's root tip blends both fractions by the part of it
                // that lay in each zone, and is always added to the potential root zone.
                if (depth == zr__cm)
                {
                    etrp_WPprPotentialRootzoneLayer_aux += WP;
                    etrp_FCprPotentialRootzoneLayer_aux += FC;
                    etrp_TAWPotentialRootzoneLayer_aux += (FC - WP);
                    // Moisture is the available-water fraction plus wilting point, so depletion
                    // reduces to FC - WP - fraction.
                    etrp_DPrPotentialRootzoneLayer_aux += GetDeplectionForBucket(FC, WP, prevET.AW_rootzone__percent + WP) * increment;
                    etrp_DPrPotentialRootzoneLayer_aux += GetDeplectionForBucket(FC, WP, prevET.AW_potential_rootzone__percent + WP) * (1 - increment);
                    continue;
                }
                var rzPercent = depth <= temp_zr__cm ? prevET.AW_rootzone__percent : prevET.AW_potential_rootzone__percent;
                // if depth <= Zr_Initial
                if (depth <= etrz_RootZoneDepthOnFirstDay_WC__cm)
                {
                    etrz_WPrRootzoneLayer_aux += WP;
                    etrz_FCrRootzoneLayer_aux += FC;
                    etrz_TAWRootzoneLayer_aux += (FC - WP);
                    etrz_DrRootzoneLayer_aux += GetDeplectionForBucket(FC, WP, rzPercent + WP);
                }
                // if Zr_Initial < depth <= rootzone depth at 100th day
                if (depth > etrz_RootZoneDepthOnFirstDay_WC__cm)
                {
                    etrp_WPprPotentialRootzoneLayer_aux += WP;
                    etrp_FCprPotentialRootzoneLayer_aux += FC;
                    etrp_TAWPotentialRootzoneLayer_aux += (FC - WP);
                    etrp_DPrPotentialRootzoneLayer_aux += GetDeplectionForBucket(FC, WP, rzPercent + WP);
                }
            }

            Evapotranspiration etTotals = bsm.GetRequiredService<Evapotranspiration>();
            etTotals.TAW_rootzone__mm = UnitConversion.ConvertUnits(etrz_TAWRootzoneLayer_aux, "cm", "mm");
            etTotals.Dr__mm = Math.Max(UnitConversion.ConvertUnits(etrz_DrRootzoneLayer_aux, "cm", "mm"), 0);
            etTotals.WPr__mm = UnitConversion.ConvertUnits(etrz_WPrRootzoneLayer_aux, "cm", "mm");
            etTotals.FCr__mm = UnitConversion.ConvertUnits(etrz_FCrRootzoneLayer_aux, "cm", "mm");

            etTotals.TAW_potential_rootzone__mm = UnitConversion.ConvertUnits(etrp_TAWPotentialRootzoneLayer_aux, "cm", "mm");
            etTotals.Dpr__mm = Math.Max(UnitConversion.ConvertUnits(etrp_DPrPotentialRootzoneLayer_aux, "cm", "mm"), 0);
            etTotals.WPpr__mm = UnitConversion.ConvertUnits(etrp_WPprPotentialRootzoneLayer_aux, "cm", "mm");
            etTotals.FCpr__mm = UnitConversion.ConvertUnits(etrp_FCprPotentialRootzoneLayer_aux, "cm", "mm");

            return etTotals;
        }

        /// <summary>
        /// Without a usable s-factor, depletion is field capacity minus moisture and can be
        /// negative for wet soil. With one, the s-factor is capped at 1 and depletion is the
        /// unfilled share of available water. Example: s-factor 0.6, FC 0.3, WP 0.1 give 0.4 * 0.2
        /// = 0.08.
        /// </summary>
        private double GetDeplectionForBucket(double fieldCapacity, double wiltingPoint, double soilMoisture, double? sFactor = null)
        {
            if (!sFactor.HasValue || double.IsNaN(sFactor.Value))
            {
                return (fieldCapacity - soilMoisture);
            }

            double sf = sFactor.Value > 1 ? 1 : sFactor.Value;
            return (1 - sf) * (fieldCapacity - wiltingPoint);
        }

        /// <summary>
        /// Returns sorted breakpoints: start if it is fractional, each whole number from
        /// ceil(start) to floor(end), then end if it is fractional. Examples: 30.4..32.2 gives
        /// [30.4, 31, 32, 32.2]; 30.2..30.7 gives [30.2, 30.7]. The Contains checks keep duplicates
        /// out.
        /// </summary>
        private List<double> GetRange(double start, double end)
        {
            List<double> ranges = new List<double>();
            int roundedStart = (int)Math.Ceiling(start);
            int roundedEnd = (int)Math.Floor(end);
            if (start < roundedStart && start >= roundedStart - 1 && !ranges.Contains(start))
            {
                ranges.Add(start);
            }

            for (int i = roundedStart; i <= roundedEnd; i++)
            {
                if (!ranges.Contains(i))
                {
                    ranges.Add(i);
                }
            }

            if (end > roundedEnd && !ranges.Contains(end))
            {
                ranges.Add(end);
            }

            return ranges;
        }
        #endregion
    }
}
