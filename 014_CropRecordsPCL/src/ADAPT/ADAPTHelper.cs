/*
 * Turns meter readings from a field-operation log into the fields of a FieldOperationData record,
 * and projects offset positions across the earth's surface. A caller first builds the record with
 * InitializeFieldOperationData from a position, a time stamp and machine details. It then passes
 * each reading to one of the Process methods: ProcessNumericMeterLevel0, ProcessNumericMeterLevel1
 * and ProcessEnumeratedMeterLevels01 write to the record itself, while the two Level2 methods
 * write to the entry of fod.sections chosen by id. Each Process method picks its branch by exact,
 * case-sensitive string comparison on representationCode and throws for any code it does not list;
 * the numeric ones first run the value through UnitConversion.ConvertUnits into a fixed target
 * unit. CalcDestinationPointGivenDistanceAndBearingFromStartPoint combines a heading with a local
 * X/Y offset, applies the great-circle destination formula, and uses the two angle-conversion
 * helpers at the end of the class.
 */
using CropRecordsPCL.GIS;
using CropRecordsPCL.Helper;
using System;
using System.Linq;

namespace CropRecordsPCL.ADAPT
{
    /// <summary>
    /// Every member is static and works only on its arguments, so the class holds no state and
    /// needs no setup before calls.
    /// </summary>
    public static class ADAPTHelper
    {
        /// <summary>
        /// Returns the text "1" on every call. Any caller that passes this result as fileID to
        /// InitializeFieldOperationData gets the same ID each time.
        /// </summary>
        public static string FindFileID()
        {
            return Convert.ToString(1);
        }

        /// <summary>
        /// Creates a new record and copies the arguments into its fields without validating them.
        /// Readings gathered later by the Process methods are layered onto this record, so it must
        /// be created before any of them run.
        /// </summary>
        public static FieldOperationData InitializeFieldOperationData(string operationType, CRPointD3 point, DateTime timeStamp, string adaptSource, int totalSections, double totalSectionWidthInM, string fileID, string CropName, string MachineSerialNumber, string ImplementSerialNumber, string MachineUUID, string ImplementUUID, string seedType)
        {
            FieldOperationData fod = new FieldOperationData();

            fod.adaptSource = adaptSource;
            // Only the count is stored. This method does not populate fod.sections, which the
            // Level2 methods index by id.
            fod.totalSections = totalSections;

            // The point's axes are read as Y = latitude, X = longitude and Z = altitude. A point
            // built with X and Y the other way round lands in the wrong fields, and nothing here
            // checks for that.
            fod.controllerLatitude = point.Y;
            fod.controllerLongitude = point.X;
            fod.altitude = point.Z;

            fod.fileID = fileID;
            // The time stamp is stored exactly as given; its DateTimeKind is not adjusted.
            fod.dt = timeStamp;

            fod.operationType = operationType;

            fod.CropName = CropName;
            fod.MachineSerialNumber = MachineSerialNumber;
            fod.ImplementSerialNumber = ImplementSerialNumber;
            fod.MachineUUID = MachineUUID;
            fod.ImplementUUID = ImplementUUID;
            fod.seedType = seedType;

            // This initial width is replaced if ProcessNumericMeterLevel1 later receives a
            // vrEquipmentWidth reading.
            fod.totalSectionWidthInMeters = totalSectionWidthInM;

            return fod;
        }

        /// <summary>
        /// Handles the readings that belong to the record as a whole. The method walks an else-if
        /// chain, converts the value from valueUnitOfMeasureCode into the target unit named in the
        /// matching branch, and overwrites one field. vrFuelRatePerHour, vrDeltaT, vrDeltaTV2 and
        /// vrDeltaArea match but store nothing, so they avoid the exception without touching the
        /// record. Calling again with the same code replaces the earlier value.
        /// </summary>
        public static void ProcessNumericMeterLevel0(FieldOperationData fod, string representationCode, double valueValue, string valueUnitOfMeasureCode, int id)
        {
            if (representationCode == "vrRelativeHumidity")
            {
                // Each target-unit string in this chain is handed unchanged to ConvertUnits.
                // Changing its spelling changes what that method is asked to produce.
                fod.vrRelativeHumidity_percent = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "%");
            }
            else if (representationCode == "vrAirTemperature")
            {
                fod.vrAirTemperature_degC = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "degC");
            }
            else if (representationCode == "vrWindSpeed")
            {
                fod.vrWindSpeed_degC = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "km/h");
            }
            else if (representationCode == "vrVehicleSpeed")
            {
                // Vehicle speed targets "km/h", while wheel and radar speed further down target
                // "km1hr-1". Each goes to its own field.
                fod.vrVehicleSpeed_km_per_h = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "km/h");
            }
            else if (representationCode == "vrHeading")
            {
                fod.vrHeading_arcdeg = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "arcdeg");
            }
            else if (representationCode == "vrSoilTemperature")
            {
                fod.vrSoilTemperature_degC = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "degC");
            }
            else if (representationCode == "vrHeaderHoursActual")
            {
                // Header and separator hours are also accepted by ProcessNumericMeterLevel1, which
                // writes the same two fields. Whichever method runs last for a given point sets
                // the stored value.
                fod.vrHeaderHoursActual_hr = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "hr");
            }
            else if (representationCode == "vrSeparatorHoursActual")
            {
                fod.vrSeparatorHoursActual_hr = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "hr");
            }
            else if (representationCode == "vrHarvestMoisture")
            {
                fod.vrHarvestMoisture_percent = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "%");
            }
            else if (representationCode == "vrYieldWetVolumePerArea")
            {
                // vrYieldWetVolumePerArea, vrYieldVolumePerArea and vrYieldVolume all target
                // "bu1ac-1" but are kept in three separate fields.
                fod.vrYieldWetVolumePerArea_bu_per_ac = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "bu1ac-1");
            }
            else if (representationCode == "vrYieldWetMass")
            {
                fod.vrYieldWetMass_kg = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "kg");
            }
            else if (representationCode == "vrYieldWetMassFlow")
            {
                // The mass-flow target is written as "mg1sec-1", in the same exponent style as
                // "bu1ac-1" above, rather than with a slash.
                fod.vrYieldWetMassFlow_mg_per_sec = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "mg1sec-1");
            }
            else if (representationCode == "vrYieldVolumePerArea")
            {
                fod.vrYieldVolumePerArea_bu_per_ac = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "bu1ac-1");
            }
            else if (representationCode == "vrYieldCalibration1")
            {
                // The eleven calibration codes differ only in their suffix number. Each one maps
                // to its own field and uses the "unitless" target.
                fod.vrYieldCalibration1_unitless = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "unitless");
            }
            else if (representationCode == "vrYieldCalibration2")
            {
                fod.vrYieldCalibration2_unitless = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "unitless");
            }
            else if (representationCode == "vrYieldCalibration3")
            {
                fod.vrYieldCalibration3_unitless = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "unitless");
            }
            else if (representationCode == "vrYieldCalibration4")
            {
                fod.vrYieldCalibration4_unitless = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "unitless");
            }
            else if (representationCode == "vrYieldCalibration5")
            {
                fod.vrYieldCalibration5_unitless = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "unitless");
            }
            else if (representationCode == "vrYieldCalibration6")
            {
                fod.vrYieldCalibration6_unitless = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "unitless");
            }
            else if (representationCode == "vrYieldCalibration7")
            {
                fod.vrYieldCalibration7_unitless = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "unitless");
            }
            else if (representationCode == "vrYieldCalibration8")
            {
                fod.vrYieldCalibration8_unitless = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "unitless");
            }
            else if (representationCode == "vrYieldCalibration9")
            {
                fod.vrYieldCalibration9_unitless = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "unitless");
            }
            else if (representationCode == "vrYieldCalibration10")
            {
                fod.vrYieldCalibration10_unitless = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "unitless");
            }
            else if (representationCode == "vrYieldCalibration11")
            {
                fod.vrYieldCalibration11_unitless = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "unitless");
            }
            else if (representationCode == "vrWheelSpeed")
            {
                fod.vrWheelSpeed_km_per_hr = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "km1hr-1");
            }
            else if (representationCode == "vrRadarSpeed")
            {
                fod.vrRadarSpeed_km_per_hr = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "km1hr-1");
            }
            else if (representationCode == "vrFuelRatePerHour")
            {
            }
            else if (representationCode == "vrDistanceTraveled")
            {
                // Distance travelled is converted to metres. The vrFuelRatePerHour branch just
                // above matches but leaves the record unchanged.
                fod.vrDistanceTraveled_m = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "m");
            }
            else if (representationCode == "vrProductIndex")
            {
                // Even the product index goes through ConvertUnits, with a "count" target, so it
                // is stored as a double.
                fod.vrProductIndex_count = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "count");
            }
            else if (representationCode == "vrSeedRateMassActual")
            {
                fod.vrSeedRateMassActual_g_per_ha = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "g/ha");
            }
            else if (representationCode == "vrDeltaT")
            {
                //let's ignore delta T
            }
            else if (representationCode == "vrElevation")
            {
                // Elevation goes to its own field. The altitude taken from point.Z in
                // InitializeFieldOperationData is left untouched.
                fod.vrElevation_m = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "m");
            }
            else if (representationCode == "vrYieldVolume")
            {
                fod.vrYieldVolume_bu_per_ac = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "bu1ac-1");
            }
            else if (representationCode == "vrDeltaTV2")
            {
                //let's ignore delta TV2
            }
            else if (representationCode == "vrDeltaArea")
            {
                //let's ignore delta Area
            }
            else
            {
                // Any other code ends up here, including a null representationCode, because every
                // == test fails for null. The message gets the class and method names through
                // reflection and adds the code and unit. Fields written by earlier calls stay as
                // they were.
                throw new Exception(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.FullName + "." + System.Reflection.MethodInfo.GetCurrentMethod().Name + ": CROP RECORDS Error: SectionNumber < 0 has an unhandled representation of " + representationCode + ". The UnitOfMeasure supplied is " + valueUnitOfMeasureCode + ". Remember this might not be what you want to actually store.");
            }
        }

        /// <summary>
        /// Handles the second group of record-level readings with the same compare, convert and
        /// overwrite pattern. Unlike Level0, every listed code stores a value. vrDeltaArea is kept
        /// here, whereas Level0 drops it. Several codes, such as vrHarvestMoisture, vrYieldWetMass
        /// and vrSeedRateMassActual, are accepted by both methods and write the same fields.
        /// </summary>
        public static void ProcessNumericMeterLevel1(FieldOperationData fod, string representationCode, double valueValue, string valueUnitOfMeasureCode, int id)
        {
            if (representationCode == "vrHarvestMoisture")
            {
                fod.vrHarvestMoisture_percent = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "%");
            }
            else if (representationCode == "vrYieldWetMass")
            {
                fod.vrYieldWetMass_kg = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "kg");
            }
            else if (representationCode == "vrYieldWetMassFlow")
            {
                fod.vrYieldWetMassFlow_mg_per_sec = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "mg1sec-1");
            }
            else if (representationCode == "vrYieldWetVolumePerArea")
            {
                fod.vrYieldWetVolumePerArea_bu_per_ac = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "bu1ac-1");
            }
            else if (representationCode == "vrYieldVolumePerArea")
            {
                fod.vrYieldVolumePerArea_bu_per_ac = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "bu1ac-1");
            }
            else if (representationCode == "vrAppRateVolumeActual")
            {
                // Liquid application rates, actual and target, are both normalised to "ml/ha".
                fod.vrAppRateVolumeActual_ml_per_ha = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "ml/ha");
            }
            else if (representationCode == "vrAppRateVolumeTarget")
            {
                fod.vrAppRateVolumeTarget_ml_per_ha = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "ml/ha");
            }
            else if (representationCode == "vrAppHeightTarget")
            {
                fod.vrAppHeightTarget_cm = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "cm");
            }
            else if (representationCode == "vrAppRateMassTarget")
            {
                // Mass application rates go to "g/ha" in three separate fields: target, set point
                // and actual.
                fod.vrAppRateMassTarget_g_per_ha = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "g/ha");
            }
            else if (representationCode == "vrAppRateMassSetPoint")
            {
                fod.vrAppRateMassSetPoint_g_per_ha = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "g/ha");
            }
            else if (representationCode == "vrAppRateMassActual")
            {
                fod.vrAppRateMassActual_g_per_ha = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "g/ha");
            }
            else if (representationCode == "vrSeedRateMassTarget")
            {
                fod.vrSeedRateMassTarget_g_per_ha = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "g/ha");
            }
            else if (representationCode == "vrSeedRateMassActual")
            {
                fod.vrSeedRateMassActual_g_per_ha = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "g/ha");
            }
            else if (representationCode == "vrSeedDepthTarget")
            {
                fod.vrSeedDepthTarget_cm = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "cm");
            }
            else if (representationCode == "vrTillageDepthTarget")
            {
                fod.vrTillageDepthTarget_cm = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "cm");
            }
            else if (representationCode == "vrHeaderHoursActual")
            {
                fod.vrHeaderHoursActual_hr = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "hr");
            }
            else if (representationCode == "vrSeparatorHoursActual")
            {
                fod.vrSeparatorHoursActual_hr = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "hr");
            }
            else if (representationCode == "vrProductIndex")
            {
                fod.vrProductIndex_count = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "count");
            }
            else if (representationCode == "vrSeedRateSeedsTarget")
            {
                // Seed counts per area target "seeds/acre", while seed mass rates a few branches
                // up target "g/ha".
                fod.vrSeedRateSeedsTarget_seeds_per_acre = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "seeds/acre");
            }
            else if (representationCode == "vrSeedRateSeedsActual")
            {
                fod.vrSeedRateSeedsActual_seeds_per_acre = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "seeds/acre");
            }
            else if (representationCode == "vrSeedRateSeedsSetPoint")
            {
                fod.vrSeedRateSeedsSetPoint_seeds_per_acre = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "seeds/acre");
            }
            else if (representationCode == "vrEquipmentWidth")
            {
                // This branch overwrites the width that InitializeFieldOperationData stored,
                // converted to metres. Any later use of totalSectionWidthInMeters sees this value
                // rather than the one passed at initialization.
                fod.totalSectionWidthInMeters = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "m");
            }
            else if (representationCode == "vrEquipmentLogFrequency")
            {
                // Logging frequency targets "points1sec-1" and is stored per record, not per
                // section.
                fod.vrEquipmentLogFrequency_points_per_sec = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "points1sec-1");
            }
            else if (representationCode == "vrDeltaArea")
            {
                // The area target is spelled "m^2", a different style from the exponent notation
                // used in "bu1ac-1".
                fod.vrDeltaArea_m2 = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "m^2");
            }
            else if (representationCode == "vrDownForceApplied")
            {
                fod.vrDownForceApplied_kg = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "kg");
            }
            else if (representationCode == "vrDownForceMargin")
            {
                fod.vrDownForceMargin_kg = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "kg");
            }
            else if (representationCode == "vrGroundContact")
            {
                // The quality percentages here target "prcnt", while humidity and moisture in this
                // class target "%". Both spellings are passed as they stand.
                fod.vrGroundContact_pct = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "prcnt");
            }
            else if (representationCode == "vrRideQuality")
            {
                fod.vrRideQuality_pct = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "prcnt");
            }
            else if (representationCode == "vrPlantingSkips")
            {
                fod.vrPlantingSkips_pct = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "prcnt");
            }
            else if (representationCode == "vrPlantingDoubles")
            {
                fod.vrPlantingDoubles_pct = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "prcnt");
            }
            else if (representationCode == "vrPlantingSingulation")
            {
                fod.vrPlantingSingulation_pct = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "prcnt");
            }
            else
            {
                // The message text matches the one in ProcessNumericMeterLevel2. Only the method
                // name from reflection tells the two apart.
                throw new Exception(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.FullName + "." + System.Reflection.MethodInfo.GetCurrentMethod().Name + ": CROP RECORDS Error: SectionNumber > 0 has an unhandled representation of " + representationCode + ". The UnitOfMeasure supplied is " + valueUnitOfMeasureCode + ". Remember this might not be what you want to actually store.");
            }
        }

        /// <summary>
        /// Handles per-section readings. Each branch writes to fod.sections[id] instead of the
        /// record, so id must pick an entry that fod.sections holds. vrProductIndex is accepted and
        /// dropped. Codes such as Furrow_Moisture, Organic_Matter and CEC are matched by their
        /// exact spelling, underscores and case included.
        /// </summary>
        public static void ProcessNumericMeterLevel2(FieldOperationData fod, string representationCode, double valueValue, string valueUnitOfMeasureCode, int id)
        {
            if (representationCode == "vrDeltaArea")
            {
                // On each line the indexer fod.sections[id] is evaluated before the ConvertUnits
                // call on the right. An id the collection does not hold therefore fails at the
                // indexer, and no conversion runs.
                fod.sections[id].vrDeltaArea_m2 = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "m^2");
            }
            else if (representationCode == "vrDownForceApplied")
            {
                fod.sections[id].vrDownForceApplied_kg = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "kg");
            }
            else if (representationCode == "vrDownForceMargin")
            {
                fod.sections[id].vrDownForceMargin_kg = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "kg");
            }
            else if (representationCode == "vrPlantingSkips")
            {
                fod.sections[id].vrPlantingSkips_pct = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "prcnt");
            }
            else if (representationCode == "vrPlantingDoubles")
            {
                fod.sections[id].vrPlantingDoubles_pct = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "prcnt");
            }
            else if (representationCode == "vrPlantingSingulation")
            {
                fod.sections[id].vrPlantingSingulation_pct = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "prcnt");
            }
            else if (representationCode == "vrAppRateVolumeActual")
            {
                fod.sections[id].vrAppRateVolumeActual_ml_per_ha = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "ml/ha");
            }
            else if (representationCode == "vrAppRateMassActual")
            {
                fod.sections[id].vrAppRateMassActual_g_per_ha = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "g/ha");
            }
            else if (representationCode == "vrSeedRateSeedsTarget")
            {
                fod.sections[id].vrSeedRateSeedsTarget_seeds_per_acre = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "seeds/acre");
            }
            else if (representationCode == "vrSeedRateSeedsActual")
            {
                fod.sections[id].vrSeedRateSeedsActual_seeds_per_acre = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "seeds/acre");
            }
            else if (representationCode == "vrSeedRateMassTarget")
            {
                fod.sections[id].vrSeedRateMassTarget_g_per_ha = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "g/ha");
            }
            else if (representationCode == "vrSeedRateMassActual")
            {
                fod.sections[id].vrSeedRateMassActual_g_per_ha = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "g/ha");
            }
            else if (representationCode == "Furrow_Moisture")
            {
                // The four furrow and soil codes below have no vr prefix. Like the quality
                // percentages, each one targets "prcnt".
                fod.sections[id].FurrowMoisture_pct = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "prcnt");
            }
            else if (representationCode == "Uniform_Furrow")
            {
                fod.sections[id].UniformFurrow_pct = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "prcnt");
            }
            else if (representationCode == "Clean_Furrow")
            {
                fod.sections[id].CleanFurrow_pct = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "prcnt");
            }
            else if (representationCode == "Organic_Matter")
            {
                fod.sections[id].OrganicMatter_pct = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "prcnt");
            }
            else if (representationCode == "CEC")
            {
                // CEC is converted to the "prcnt" target like the soil percentages around it.
                fod.sections[id].CEC_pct = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "prcnt");
            }
            else if (representationCode == "vrSoilTemperature")
            {
                // Soil temperature is stored on the section. Level0 stores the same code on the
                // record, so the two values are kept apart.
                fod.sections[id].vrSoilTemperature_degC = UnitConversion.ConvertUnits(valueValue, valueUnitOfMeasureCode, "degC");
            }
            else if (representationCode == "vrProductIndex")
            {
            }
            else
            {
                // Any unlisted code throws, even one that Level0 or Level1 accepts for the record,
                // such as vrHarvestMoisture.
                throw new Exception(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.FullName + "." + System.Reflection.MethodInfo.GetCurrentMethod().Name + ": CROP RECORDS Error: SectionNumber > 0 has an unhandled representation of " + representationCode + ". The UnitOfMeasure supplied is " + valueUnitOfMeasureCode + ". Remember this might not be what you want to actually store.");
            }
        }

        /// <summary>
        /// Handles enumerated readings for the record. Depending on the code, it stores a flag
        /// derived from the text value, the text itself, or the numeric valueCode.
        /// dtUnloadingAugerState, dtWindDirection and dtSkyCondition are accepted and ignored; any
        /// other code throws.
        /// </summary>
        public static void ProcessEnumeratedMeterLevels01(FieldOperationData fod, string representationCode, string representationDescription, string valueValue, int valueCode, bool treatRecordingOnAsRecording, int id)
        {
            if (representationCode == "dtHeaderStatus")
            {
                // The code and description strings are kept next to the flag, so the record shows
                // which representation set it.
                fod.dtHeaderStatusName = representationCode;
                fod.dtHeaderStatusNameDescription = representationDescription;

                // The comparison is exact and case-sensitive. Any other text, including null or
                // "dtiHeaderStatusOff", sets the flag to false.
                if (valueValue == "dtiHeaderStatusOn")
                {
                    fod.dtHeaderIsDownAndHarvesting = true;
                }
                else
                {
                    fod.dtHeaderIsDownAndHarvesting = false;
                }
            }
            else if (representationCode == "dtRecordingStatus")
            {
                // Recording status keeps its code and description in the same way as header
                // status.
                fod.dtRecordingStatusName = representationCode;
                fod.dtRecordingStatusNameDescription = representationDescription;

                // The value is lowered, then tested for the ending "off". With
                // treatRecordingOnAsRecording true the flag becomes false for "off" and true
                // otherwise; with it false the result is inverted. For example,
                // "dtiRecordingStatusOff" gives false with the flag set, true without it. A null
                // value throws NullReferenceException at this call.
                if (valueValue.ToLowerInvariant().EndsWith("off"))
                {
                    if (treatRecordingOnAsRecording)
                    {
                        fod.dtIsRecordingStatus = false;
                    }
                    else
                    {
                        fod.dtIsRecordingStatus = true;
                    }
                }
                else
                {
                    if (treatRecordingOnAsRecording)
                    {
                        fod.dtIsRecordingStatus = true;
                    }
                    else
                    {
                        fod.dtIsRecordingStatus = false;
                    }
                }
            }
            else if (representationCode == "dtSoilMoisture")
            {
                // Soil moisture is kept as the text value, not the numeric code.
                fod.dtSoilMoisture = valueValue;
            }
            else if (representationCode == "dtApplicationMethod")
            {
                // Both application-method codes store valueCode and ignore the text value.
                fod.dtApplicationMethod = valueCode;
            }
            else if (representationCode == "dtSeedingApplicationMethod")
            {
                fod.dtSeedingApplicationMethod = valueCode;
            }
            //ignore
            else if (representationCode == "dtUnloadingAugerState")
            {
            }
            else if (representationCode == "dtWindDirection")
            {
            }
            else if (representationCode == "dtSkyCondition")
            {
            }
            else
            {
                // The message reports valueCode and the description, but not the text value.
                throw new Exception(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.FullName + "." + System.Reflection.MethodInfo.GetCurrentMethod().Name + ": CROP RECORDS Error: EnumeratedValue has an unhandled representation of " + representationCode + ". The Description supplied is " + representationDescription + ". The value is " + valueCode.ToString() + ". Remember this might not be what you want to actually store.");
            }
        }

        /// <summary>
        /// Per-section counterpart of ProcessEnumeratedMeterLevels01 that accepts only
        /// dtRecordingStatus. It writes to fod.sections[id] and keeps no code or description
        /// strings. Every other code throws here, including those that the record-level method
        /// accepts or ignores.
        /// </summary>
        public static void ProcessEnumeratedMeterLevel2(FieldOperationData fod, string representationCode, string representationDescription, string valueValue, int valueCode, bool treatRecordingOnAsRecording, int id)
        {
            if (representationCode == "dtRecordingStatus")
            {
                // The same inversion rule as the record-level method applies. A value ending in
                // "off" gives !treatRecordingOnAsRecording, and any other value gives
                // treatRecordingOnAsRecording.
                if (valueValue.ToLowerInvariant().EndsWith("off"))
                {
                    if (treatRecordingOnAsRecording)
                    {
                        // An id that fod.sections does not hold fails at this indexer.
                        fod.sections[id].dtIsRecordingStatus = false;
                    }
                    else
                    {
                        fod.sections[id].dtIsRecordingStatus = true;
                    }
                }
                else
                {
                    if (treatRecordingOnAsRecording)
                    {
                        fod.sections[id].dtIsRecordingStatus = true;
                    }
                    else
                    {
                        fod.sections[id].dtIsRecordingStatus = false;
                    }
                }
            }
            else
            {
                // Any other code, including one the record-level method quietly ignores, throws
                // with a message in the same form.
                throw new Exception(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.FullName + "." + System.Reflection.MethodInfo.GetCurrentMethod().Name + ": CROP RECORDS Error: EnumeratedValue has an unhandled representation of " + representationCode + ". The Description supplied is " + representationDescription + ". The value is " + valueCode.ToString() + ". Remember this might not be what you want to actually store.");
            }
        }

        /// <summary>
        /// Projects a point from (lat1, lon1) in degrees, given a heading in degrees clockwise from
        /// north and a local offset in metres, and returns the new latitude and longitude in
        /// degrees. The X and Y offsets are folded into a single distance and bearing, then passed
        /// through the spherical destination formula. distanceInMZ does not enter the calculation,
        /// and no altitude is returned.
        /// </summary>
        public static (double, double) CalcDestinationPointGivenDistanceAndBearingFromStartPoint(double lat1, double lon1, double distanceInMX, double distanceInMY, double distanceInMZ, double bearingInDegrees)
        {
            // The angular distance is the distance divided by this radius. For example, 100 m
            // gives δ ≈ 1.568e-5 radians.
            double R = 6378100; //this is the radius of the earth in meters   
            double lat1Rad = ConvertDegreesToRadians(lat1); //we need to convert to radians
            double lon1Rad = ConvertDegreesToRadians(lon1); //we need to convert to radians

            //perform offset by converted bearing angle back to rectangular x-y 
            double bearingOffsetRadians;
            double xyDistance;

            // The test is an exact comparison with zero. In that case the heading is used as it is
            // and X alone is the distance. A negative X gives a negative δ, which lands on the
            // same point as |X| along the opposite heading.
            if (distanceInMY == 0)
            {
                bearingOffsetRadians = ADAPTHelper.ConvertDegreesToRadians(bearingInDegrees);
                xyDistance = distanceInMX;
            }
            else
            {
                //the bearing angle (received from the caller, relative to north) must be adjusted to 
                //ccw coordinate system, based on aftachment bearing info
                double atatanLocalYEastToXNorth = Math.Atan2(distanceInMY, distanceInMX) * (180 / Math.PI);
                // Atan2(Y, X) is in the range -180..180 degrees and is added to the heading. For
                // example, X = 3 and Y = 4 give 53.13°, so a 350° heading becomes 403.13°.
                double combinedBearing = bearingInDegrees + atatanLocalYEastToXNorth;

                //wrap the bearing into 0..360 and convert it to radians
                if (combinedBearing > 360)
                {
                    // Each correction runs at most once. For headings within 0..360 the sum stays
                    // in -180..540, so one step brings it back into range. For example, 403.13
                    // becomes 43.13. A sum of exactly 360 is left as 360, which points the same
                    // way as 0.
                    combinedBearing -= 360;
                }
                if (combinedBearing < 0)
                {
                    combinedBearing += 360;
                }
                bearingOffsetRadians = ADAPTHelper.ConvertDegreesToRadians(combinedBearing);
                // The straight-line length of the offset. With X = 3 and Y = 4 this gives 5 m,
                // projected along the 43.13° bearing from the example above.
                xyDistance = Math.Sqrt((distanceInMX * distanceInMX) + (distanceInMY * distanceInMY));
            }

            //original Sinnott formula: Destination point given distance and bearing from start point
            //φ2 = asin( sin φ1 ⋅ cos δ + cos φ1 ⋅ sin δ ⋅ cos θ )
            //λ2 = λ1 + atan2( sin θ ⋅ sin δ ⋅ cos φ1, cos δ − sin φ1 ⋅ sin φ2 )
            //where	φ is latitude, λ is longitude, θ is the bearing (clockwise from north), δ is the angular distance d/R; 
            //d being the distance travelled, R the earth’s radius
            double lat2Rad = Math.Asin(Math.Sin(lat1Rad) * Math.Cos(xyDistance / R) + Math.Cos(lat1Rad) * Math.Sin((xyDistance / R)) * Math.Cos(bearingOffsetRadians));
            // The longitude step uses lat2Rad, so it must come after the latitude line. The result
            // is not wrapped back into -180..180 degrees, so a point pushed across the
            // antimeridian can return a longitude just above 180.
            double lon2Rad = lon1Rad + Math.Atan2(Math.Sin(bearingOffsetRadians) * Math.Sin(xyDistance / R) * Math.Cos(lat1Rad), Math.Cos(xyDistance / R) - Math.Sin(lat1Rad) * Math.Sin(lat2Rad));

            // Both values are converted back to degrees before returning. The tuple order matches
            // the inputs: latitude first, then longitude.
            double OffsetLat = ConvertRadiansToDegrees(lat2Rad);            //result was in radians
            double OffsetLon = ConvertRadiansToDegrees(lon2Rad);            //result was in radians

            return (OffsetLat, OffsetLon);
        }

        /// <summary>
        /// Multiplies by 180/π, about 57.2958. For example, π/2 radians gives 90 degrees.
        /// </summary>
        public static double ConvertRadiansToDegrees(double radians)
        {
            double CONST_RAD2DEG = 180.0 / Math.PI; // Radians to Degrees Conversion Factor
            return CONST_RAD2DEG * radians;
        }

        /// <summary>
        /// Multiplies by π/180, about 0.0174533. For example, 180 degrees gives π radians. The
        /// destination method above uses this on its inputs and ConvertRadiansToDegrees on its
        /// outputs.
        /// </summary>
        public static double ConvertDegreesToRadians(double angle)
        {
            double CONST_DEG2RAD = Math.PI / 180.0;  // Degrees to Radians Conversion Factor

            return CONST_DEG2RAD * angle;
        }
    }
}
