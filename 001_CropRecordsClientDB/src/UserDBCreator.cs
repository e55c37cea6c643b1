/*
 * Builds the schema of a new user database in two phases and then seeds it. First, a long series
 * of static CreateTable calls collect their statements into one shared list without touching the
 * database. Then one connection runs that list inside a single transaction, in the order it was
 * built, and commits. InitializeData seeds SyncOrder_DB only when that whole try block finished.
 * An exception while collecting or running statements becomes a false result with no seeding,
 * while an exception from seeding reaches the caller.
 */
using CropRecordsClientDB.Models;
using CropRecordsClientDB.Models.Login;
using CropRecordsClientDB.Models.Messaging;
using CropRecordsClientDB.Models.VariableRate;
using CropRecordsClientDB.YieldPotentialProgram.FarmSummaryImages;
using CropRecordsCore;
using System;
using System.Collections.Generic;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Holds no state of its own; Create takes everything it needs from the DBInfo passed in.
    /// </summary>
    public class UserDBCreator
    {
        /// <summary>
        /// Returns true when the schema is committed; returns false, without seeding, when schema
        /// creation fails.
        /// </summary>
        public static bool Create(DBInfo dbinfo)
        {
            // Both exits return this flag; it stays false until the schema transaction has
            // committed.
            bool success = false;
            try
            {
                // Statements only collect in memory here. Nothing reaches the database until every
                // CreateTable call below has returned, so a call that throws leaves no partial
                // schema behind.
                List<string> ChangesToMake = new List<string> { };
                
                // Every call receives the same List instance, because List is a reference type and
                // no copy is made. Each addition is therefore seen by the execution loop below,
                // which runs the list front to back, so the order of these calls is the order in
                // which their statements run.
                Revision_DB.CreateTable(ChangesToMake);
                UserData_DB.CreateTable(ChangesToMake);
                Farm_DB.CreateTable(ChangesToMake);
                Field_DB.CreateTable(ChangesToMake);
                FarmFieldSetting_DB.CreateTable(ChangesToMake);
                CropPlanting_DB.CreateTable(ChangesToMake);
                Crop_DB.CreateTable(ChangesToMake);
                CropVariety_DB.CreateTable(ChangesToMake);
                CropDevelopmentStage_DB.CreateTable(ChangesToMake);
                CropDisease_DB.CreateTable(ChangesToMake);
                CropDiseaseSeverity_DB.CreateTable(ChangesToMake);
                CropInsect_DB.CreateTable(ChangesToMake);
                CropInsectSeverity_DB.CreateTable(ChangesToMake);
                WeedType_DB.CreateTable(ChangesToMake);
                Weed_DB.CreateTable(ChangesToMake);
                WeedStage_DB.CreateTable(ChangesToMake);
                WeedSeverity_DB.CreateTable(ChangesToMake);
                WeedDistribution_DB.CreateTable(ChangesToMake);
                FieldWorkType_DB.CreateTable(ChangesToMake);
                HarvestOperationType_DB.CreateTable(ChangesToMake);
                CropGroup_DB.CreateTable(ChangesToMake);
                OverallRating_DB.CreateTable(ChangesToMake);
                PlantGroup_DB.CreateTable(ChangesToMake);
                // The calls are grouped roughly by subject, but the code gives grouping no
                // meaning; only a call's position in the list counts.
                Contact_DB.CreateTable(ChangesToMake);
                Company_DB.CreateTable(ChangesToMake);
                CompanyFarmPermission_DB.CreateTable(ChangesToMake);
                CompanyContactRole_DB.CreateTable(ChangesToMake);
                CropHealth_DB.CreateTable(ChangesToMake);
                CropHealthObservationDetail_DB.CreateTable(ChangesToMake);
                CropStage_DB.CreateTable(ChangesToMake);
                DiseaseObservationDetail_DB.CreateTable(ChangesToMake);
                FarmContact_DB.CreateTable(ChangesToMake);
                FarmContactRole_DB.CreateTable(ChangesToMake);
                FarmContactNotification_DB.CreateTable(ChangesToMake);
                FarmSubscriber_DB.CreateTable(ChangesToMake);
                FarmMap_DB.CreateTable(ChangesToMake);
                FarmSoilSamplingDefault_DB.CreateTable(ChangesToMake);
                NoteCategory_DB.CreateTable(ChangesToMake);
                UserNote_DB.CreateTable(ChangesToMake);
                FieldMap_DB.CreateTable(ChangesToMake);
                FieldOwner_DB.CreateTable(ChangesToMake);
                // No call checks the existing database first, and UserDB invokes Create only when
                // no file exists at the path. A table added here therefore reaches only newly
                // created databases; an existing file never passes through this list.
                FertilityPlan_DB.CreateTable(ChangesToMake);
                FertilityPlanCropPlanting_DB.CreateTable(ChangesToMake);
                FertilityPlanCropPlantingBlend_DB.CreateTable(ChangesToMake);
                FertilityPlanBlend_DB.CreateTable(ChangesToMake);
                FertilityPlanFieldWorkOrder_DB.CreateTable(ChangesToMake);
                FertilityPlantReportPDF_DB.CreateTable(ChangesToMake);
                Blend_DB.CreateTable(ChangesToMake);
                Fertilizer_DB.CreateTable(ChangesToMake);
                BlendFertilizer_DB.CreateTable(ChangesToMake);
                AdjacentCropType_DB.CreateTable(ChangesToMake);
                ProductPrice_DB.CreateTable(ChangesToMake);
                CropPlantingVariety_DB.CreateTable(ChangesToMake);
                CropPlantingYield_DB.CreateTable(ChangesToMake);
                Note_DB.CreateTable(ChangesToMake);
                NoteFile_DB.CreateTable(ChangesToMake);
                FieldScoutingReportField_DB.CreateTable(ChangesToMake);
                FieldScoutingReport_DB.CreateTable(ChangesToMake);
                Herbicide_DB.CreateTable(ChangesToMake);
                HerbicideGroup_DB.CreateTable(ChangesToMake);
                HerbicideRate_DB.CreateTable(ChangesToMake);
                HerbicideRateUnit_DB.CreateTable(ChangesToMake);
                Additive_DB.CreateTable(ChangesToMake);
                AdditiveRate_DB.CreateTable(ChangesToMake);
                ProductType_DB.CreateTable(ChangesToMake);
                SeedRateUnit_DB.CreateTable(ChangesToMake);
                WeedObservation_DB.CreateTable(ChangesToMake);
                WeedObservationDetail_DB.CreateTable(ChangesToMake);
                WeedObservationCropStage_DB.CreateTable(ChangesToMake);
                InsectObservationDetail_DB.CreateTable(ChangesToMake);
                // Any statement in the list that fails, whichever class added it, rolls back the
                // whole batch. Create then returns false, and the database holds none of these
                // tables.
                SprayReport_DB.CreateTable(ChangesToMake);
                SoilSample_DB.CreateTable(ChangesToMake);
                FieldSoilSamplingHistory_DB.CreateTable(ChangesToMake);
                SoilTest_DB.CreateTable(ChangesToMake);
                SoilTestSampleName_DB.CreateTable(ChangesToMake);
                SoilTestFieldArea_DB.CreateTable(ChangesToMake);
                Surfactant_DB.CreateTable(ChangesToMake);
                SoilTestReportFormat_DB.CreateTable(ChangesToMake);
                CompanyDefaultSoilTestFormat_DB.CreateTable(ChangesToMake);
                TissueTestFieldArea_DB.CreateTable(ChangesToMake);
                TissueTest_DB.CreateTable(ChangesToMake);
                TissueTestSampleName_DB.CreateTable(ChangesToMake);
                TissueTestReport_DB.CreateTable(ChangesToMake);
                TissueTestReportTissueTest_DB.CreateTable(ChangesToMake);
                TissueTestReportPDF_DB.CreateTable(ChangesToMake);
                FieldWorkOrderProduct_DB.CreateTable(ChangesToMake);
                FieldOperationProduct_DB.CreateTable(ChangesToMake);
                SprayReportWorkOrder_DB.CreateTable(ChangesToMake);
                FileReference_DB.CreateTable(ChangesToMake);
                FileInstance_DB.CreateTable(ChangesToMake);
                SprayReportPDF_DB.CreateTable(ChangesToMake);
                GPSLocation_DB.CreateTable(ChangesToMake);
                FieldWorkOrder_DB.CreateTable(ChangesToMake);
                FieldOperation_DB.CreateTable(ChangesToMake);
                FieldWorkOrderSeedRate_DB.CreateTable(ChangesToMake);
                FieldOperationSeedRate_DB.CreateTable(ChangesToMake);
                FieldWorkOrderFieldWork_DB.CreateTable(ChangesToMake);
                FieldOperationFieldWork_DB.CreateTable(ChangesToMake);
                FieldWorkOrderHarvest_DB.CreateTable(ChangesToMake);
                FieldOperationHarvest_DB.CreateTable(ChangesToMake);
                Equipment_DB.CreateTable(ChangesToMake);
                CompanyEquipment_DB.CreateTable(ChangesToMake);
                FarmEquipment_DB.CreateTable(ChangesToMake);
                EquipmentType_DB.CreateTable(ChangesToMake);
                EquipmentMachineController_DB.CreateTable(ChangesToMake);
                // The number of statements is not fixed by the number of calls, since each class
                // decides what it adds; all of them are held in memory until execution starts.
                VariableRatePrescription_DB.CreateTable(ChangesToMake);
                FieldWorkOrderBlend_DB.CreateTable(ChangesToMake);
                FieldWorkOrderFertilizer_DB.CreateTable(ChangesToMake);
                FieldOperationBlend_DB.CreateTable(ChangesToMake);
                FieldOperationFertilizer_DB.CreateTable(ChangesToMake);
                AdjacentCropReport_DB.CreateTable(ChangesToMake);
                AdjacentCropReportPDF_DB.CreateTable(ChangesToMake);
                AdjacentCropReportFile_DB.CreateTable(ChangesToMake);
                FieldHistoryReport_DB.CreateTable(ChangesToMake);
                FieldHistoryReportPDF_DB.CreateTable(ChangesToMake);
                FieldHistoryReportFile_DB.CreateTable(ChangesToMake);
                FieldHistoryReportField_DB.CreateTable(ChangesToMake);
                CropReport_DB.CreateTable(ChangesToMake);
                CropReportField_DB.CreateTable(ChangesToMake);
                CropReportPDF_DB.CreateTable(ChangesToMake);
                CropReportFile_DB.CreateTable(ChangesToMake);
                GeneralFarmReport_DB.CreateTable(ChangesToMake);
                GeneralFarmReportPDF_DB.CreateTable(ChangesToMake);
                GeneralFarmReportFile_DB.CreateTable(ChangesToMake);
                VariableRateMapReport_DB.CreateTable(ChangesToMake);
                VariableRateMapReportPrescription_DB.CreateTable(ChangesToMake);
                VariableRateMapReportPrescriptionGroup_DB.CreateTable(ChangesToMake);
                VariableRateMapReportPDF_DB.CreateTable(ChangesToMake);
                VariableRateMapReportFile_DB.CreateTable(ChangesToMake);
                CompanyAddress_DB.CreateTable(ChangesToMake);
                Address_DB.CreateTable(ChangesToMake);
                PriceListPermission_DB.CreateTable(ChangesToMake);
                PriceList_DB.CreateTable(ChangesToMake);
                MachineControllerType_DB.CreateTable(ChangesToMake);
                VariableRateLayerDefault_DB.CreateTable(ChangesToMake);
                VariableRateYieldDefault_DB.CreateTable(ChangesToMake);
                EquipmentVariableRatePrescription_DB.CreateTable(ChangesToMake);
                FieldWorkOrderFarmEquipment_DB.CreateTable(ChangesToMake);
                VariableRateSummaryReport_DB.CreateTable(ChangesToMake);
                VariableRateSummaryReportField_DB.CreateTable(ChangesToMake);
                SoilTestReport_DB.CreateTable(ChangesToMake);
                SoilTestReportField_DB.CreateTable(ChangesToMake);
                SoilTestReportPDF_DB.CreateTable(ChangesToMake);
                FertilizerRateUnit_DB.CreateTable(ChangesToMake);
                WeedObservationRequest_DB.CreateTable(ChangesToMake);
                FieldWorkOrderPriority_DB.CreateTable(ChangesToMake);
                CompanyCropHealth_DB.CreateTable(ChangesToMake);
                FieldVRDefault_DB.CreateTable(ChangesToMake);
                ZoneConfig_DB.CreateTable(ChangesToMake);
                CropZoneConfig_DB.CreateTable(ChangesToMake);
                CropVarietyZoneConfig_DB.CreateTable(ChangesToMake);
                WeedZoneConfig_DB.CreateTable(ChangesToMake);
                HerbicideZoneConfig_DB.CreateTable(ChangesToMake);
                FarmZoneConfig_DB.CreateTable(ChangesToMake);
                EquipmentManufacturer_DB.CreateTable(ChangesToMake);
                PartCategory_DB.CreateTable(ChangesToMake);
                EquipmentMaintenance_DB.CreateTable(ChangesToMake);
                EquipmentFuel_DB.CreateTable(ChangesToMake);
                InsecticideGroup_DB.CreateTable(ChangesToMake);
                // An exception thrown by one of these calls itself, before any connection exists,
                // lands in the same catch. Create then returns false without ever opening the
                // database.
                AirDrillTemplate_DB.CreateTable(ChangesToMake);
                AirDrillType_DB.CreateTable(ChangesToMake);
                AirDrillOpenerType_DB.CreateTable(ChangesToMake);
                AirDrillOpenerWidth_DB.CreateTable(ChangesToMake);
                AirDrillPackerType_DB.CreateTable(ChangesToMake);
                AirDrillFertPlacement_DB.CreateTable(ChangesToMake);
                AirCartTemplate_DB.CreateTable(ChangesToMake);
                AirCartTemplateMachineController_DB.CreateTable(ChangesToMake);
                AirCartTemplateTankConfiguration_DB.CreateTable(ChangesToMake);
                FertilizingUnitTemplate_DB.CreateTable(ChangesToMake);
                FertilizingUnitTemplateMachineController_DB.CreateTable(ChangesToMake);
                FertilizingUnitTemplateFertilizerMeter_DB.CreateTable(ChangesToMake);
                FertilizerMeter_DB.CreateTable(ChangesToMake);
                FertilizerMeterType_DB.CreateTable(ChangesToMake);
                FertilizerApplicatorType_DB.CreateTable(ChangesToMake);
                AirDrill_DB.CreateTable(ChangesToMake);
                AirDrillConfig_DB.CreateTable(ChangesToMake);
                AirCarts_DB.CreateTable(ChangesToMake);
                AirCartMachineControllers_DB.CreateTable(ChangesToMake);
                AirCartTankConfigurations_DB.CreateTable(ChangesToMake);
                FertilizingUnit_DB.CreateTable(ChangesToMake);
                FertilizingUnitConfig_DB.CreateTable(ChangesToMake);
                FarmSeedRateCalc_DB.CreateTable(ChangesToMake);
                PlantStandObservation_DB.CreateTable(ChangesToMake);
                PlantStandReport_DB.CreateTable(ChangesToMake);
                PlantStandReportObservation_DB.CreateTable(ChangesToMake);
                SwatMapReports_DB.CreateTable(ChangesToMake);
                SwatMapReportFields_DB.CreateTable(ChangesToMake);
                SwatMaps_DB.CreateTable(ChangesToMake);
                Map3DReport_DB.CreateTable(ChangesToMake);
                Map3DReportField_DB.CreateTable(ChangesToMake);
                Map3D_DB.CreateTable(ChangesToMake);
                BayMapReports_DB.CreateTable(ChangesToMake);
                BayMapReportFields_DB.CreateTable(ChangesToMake);
                BayMaps_DB.CreateTable(ChangesToMake);
                FarmSeedingRates_DB.CreateTable(ChangesToMake);
                FarmFertilizerRateLimits_DB.CreateTable(ChangesToMake);
                VRZoneObservation_DB.CreateTable(ChangesToMake);
                VRZoneReport_DB.CreateTable(ChangesToMake);
                VRZoneReportObservation_DB.CreateTable(ChangesToMake);
                CompanyFertilizerLimit_DB.CreateTable(ChangesToMake);
                CompanyVRCropType_DB.CreateTable(ChangesToMake);
                SoilSurveyPolygonCache_DB.CreateTable(ChangesToMake);
                LandFormMod_DB.CreateTable(ChangesToMake);
                VRCalc_DB.CreateTable(ChangesToMake);
                VRCalcBatch_DB.CreateTable(ChangesToMake);
                VariableRatePrescriptionExport_DB.CreateTable(ChangesToMake);
                ProductMix_DB.CreateTable(ChangesToMake);
                ProductMixProduct_DB.CreateTable(ChangesToMake);
                Inoculant_DB.CreateTable(ChangesToMake);
                Conversation_DB.CreateTable(ChangesToMake);
                ConversationPost_DB.CreateTable(ChangesToMake);
                ConversationTag_DB.CreateTable(ChangesToMake);
                ConversationUser_DB.CreateTable(ChangesToMake);
                ConversationShare_DB.CreateTable(ChangesToMake);
                MessagingSettings_DB.CreateTable(ChangesToMake);
                CompanyCropSetting_DB.CreateTable(ChangesToMake);
                FieldWorkOrderSoilTest_DB.CreateTable(ChangesToMake);
                FieldSoilSamplePointsHistory_DB.CreateTable(ChangesToMake);
                CompanyFarmResponsibility_DB.CreateTable(ChangesToMake);
                CompanySoilSamplePackage_DB.CreateTable(ChangesToMake);
                CompanyFarmSoilSamplingNote_DB.CreateTable(ChangesToMake);
                CompanyGrowerGroup_DB.CreateTable(ChangesToMake);
                CompanyGrowerGroupGrower_DB.CreateTable(ChangesToMake);
                CompanyFarmRxandReportsNote_DB.CreateTable(ChangesToMake);
                CompanyFarmSwatMapsNote_DB.CreateTable(ChangesToMake);
                CompanyFarmRxOperation_DB.CreateTable(ChangesToMake);
                CompanyFarmResponsibilityNote_DB.CreateTable(ChangesToMake);
                CompanyVRLegend_DB.CreateTable(ChangesToMake);
                CompanySalesRegion_DB.CreateTable(ChangesToMake);
                CompanySalesRegionContact_DB.CreateTable(ChangesToMake);
                CompanyFarmMappingNote_DB.CreateTable(ChangesToMake);
                TaggedPoint_DB.CreateTable(ChangesToMake);
                StorageLocation_DB.CreateTable(ChangesToMake);
                FarmStorageLocation_DB.CreateTable(ChangesToMake);
                CompanyStorageLocation_DB.CreateTable(ChangesToMake);
                FieldRegion_DB.CreateTable(ChangesToMake);
                MultipleKMZExportSettings_DB.CreateTable(ChangesToMake);
                CropRecordsPrice_DB.CreateTable(ChangesToMake);
                PriceListDiscount_DB.CreateTable(ChangesToMake);
                CompanyFarmSetting_DB.CreateTable(ChangesToMake);
                CompanyFarmRxOperationFieldDetail_DB.CreateTable(ChangesToMake);
                CompanyInvoice_DB.CreateTable(ChangesToMake);
                SeasonalCharge_DB.CreateTable(ChangesToMake);
                FieldSoilProperties_DB.CreateTable(ChangesToMake);
                FieldLandLocation_DB.CreateTable(ChangesToMake);
                FieldHydrology_DB.CreateTable(ChangesToMake);
                CropPlantingHydrology_DB.CreateTable(ChangesToMake);
                FieldOperationMappingData_DB.CreateTable(ChangesToMake);
                FieldWorkOrderRole_DB.CreateTable(ChangesToMake);
                CompanyMapSetting_DB.CreateTable(ChangesToMake);
                FieldOperationSwatMapsData_DB.CreateTable(ChangesToMake);
                CompanyDefaultMapBuilder_DB.CreateTable(ChangesToMake);
                FieldOperationGroundTruthData_DB.CreateTable(ChangesToMake);
                CropPlantingSummaryImage_DB.CreateTable(ChangesToMake);
                FarmSummaryImage_DB.CreateTable(ChangesToMake);
                CropPlantingZoneYield_DB.CreateTable(ChangesToMake);
                UserSettings_Desktop_DB.CreateTable(ChangesToMake);
                // SyncOrder_DB is the one class also seeded, by InitializeData after the commit.
                // Its statements here are part of the batch that must succeed before seeding
                // starts.
                SyncOrder_DB.CreateTable(ChangesToMake);
                RowSpacing_DB.CreateTable(ChangesToMake);
                UserEulaStatusDB.CreateTable(ChangesToMake);
                YPPReport_DB.CreateTable(ChangesToMake);
                PrescriptionOperationType_DB.CreateTable(ChangesToMake);
                CompanyPermissions_DB.CreateTable(ChangesToMake);
                // This is the last contribution: the list is now complete, and this method has not
                // yet opened the database.
                YppIncomeExpenseRates_DB.CreateTable(ChangesToMake);
                // Opens a fresh connection from dbinfo's connection string; the using block
                // disposes it on both success and failure.
                using (SQLiteConnection conn = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    conn.Open();
                    // All statements share this transaction. If any ExecuteNonQuery throws, the
                    // transaction is disposed without Commit, which rolls back every statement
                    // already run, and control jumps to the catch.
                    using (SQLiteTransaction tran = conn.BeginTransaction())
                    {
                        foreach (string query in ChangesToMake)
                        {
                            // Each command is disposed before the next statement runs.
                            using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                            {
                                cmd.ExecuteNonQuery();
                            }
                        }

                        // Reached only after every statement in the list has succeeded.
                        tran.Commit();
                        // Set right after Commit, so true means the schema is stored.
                        success = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // A failed schema build returns false here and skips seeding.
                ex.ToString();
                // success is false here when collecting or running statements failed. It would be
                // true only if disposing the transaction or connection threw after Commit, and
                // seeding is skipped in that case as well.
                return success;
            }

            // Runs outside the try, after the connection is disposed, so seeding follows the
            // committed schema. Any exception it throws reaches the caller instead of becoming a
            // false result.
            InitializeData(dbinfo);
            // Reached only when the try block finished, so this always returns true.
            return success;
        }

        /// <summary>
        /// Seeds data after schema creation; SyncOrder_DB is the only class seeded here.
        /// </summary>
        private static void InitializeData(DBInfo dbinfo)
        {
            // Gets the same DBInfo that Create used for the schema.
            SyncOrder_DB.InitializeData(dbinfo);
        }

    }
}
