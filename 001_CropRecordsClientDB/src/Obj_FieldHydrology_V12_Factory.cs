/*
 * Turns one synced revision carrying an Obj_FieldHydrology_V12 JSON payload into a stored
 * field-hydrology row, identified by the FieldID inside the payload. Both ProcessRevision
 * overloads follow the same steps: deserialize, copy every setting including SchedulerSettings
 * into a row unless the revision is a deletion, set Deleted, and derive a revision record. The
 * two-argument overload persists immediately through FieldHydrology_Desktop.Save. The overload
 * taking a list defers the write by appending a FieldHydrology_FastUpdate row and a
 * Revision_FastUpdate entry. Failures are caught and returned in ProcessRevisionResult.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Its only field is the logger, so calls share nothing and each revision is handled
    /// independently.
    /// </summary>
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_FieldHydrology_V12_Factory
    {
        /// <summary>
        /// Used by the immediate-write overload when recording a caught exception.
        /// </summary>
        private readonly ILogger<Obj_FieldHydrology_V12_Factory> logger;

        public Obj_FieldHydrology_V12_Factory(ILogger<Obj_FieldHydrology_V12_Factory> logger)
        {
            this.logger = logger;
        }

        /// <summary>
        /// Performs the full write for one revision. The result's Success is set true only after
        /// Save returns; a throw at any step, including bad JSON, is caught, logged and described
        /// in ErrorMessage.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();

            // If ObjectData deserializes to null, the first read of obj.FieldID throws and the
            // catch below reports failure.
            try
            {
                // Deserialize the object
                Obj_FieldHydrology_V12 obj = JsonConvert.DeserializeObject<Obj_FieldHydrology_V12>(revision.ObjectData);

                // Set up the table
                FieldHydrology_Desktop sql = new FieldHydrology_Desktop(revision.DBInfo, obj.FieldID);

                // Since this is all based on FieldID and not an InternalID, we do not need to store that in Database.
                // Instead we steal the ID from the revision itself to specify where to store.  (This is also so it can work
                // between Android and Desktop.)

                // Since the V12 edits ALL the fields, we can entirely overwrite the entry, and know we are safe.

                sql.FieldID = obj.FieldID;

                // A deletion skips every payload setting, so the row built from a deleted revision
                // gets only its FieldID and Deleted flag.
                if (!revision.Deleted)
                {
                    sql.Ze = obj.Ze;
                    sql.IrrigationMethod = obj.IrrigationMethod;
                    sql.BulkDensity = obj.BulkDensity;
                    sql.Lat = obj.Lat;
                    sql.Lon = obj.Lon;
                    sql.PrimaryWeatherDataSource = obj.PrimaryWeatherDataSource;
                    sql.CalculateTexturesUsingSaxton = obj.CalculateTexturesUsingSaxton;
                    sql.AutoGenerateWaterMapsCompanyID = obj.AutoGenerateWaterMapsCompanyID;
                    sql.DefinedMaxFieldCapacity__mm_per_m = obj.DefinedMaxFieldCapacity__mm_per_m;
                    sql.MaxAllowableDivergenceGreaterThanProbeReading__percent = obj.MaxAllowableDivergenceGreaterThanProbeReading__percent;
                    sql.MaxAllowableDivergenceLessThanProbeReading__percent = obj.MaxAllowableDivergenceLessThanProbeReading__percent;
                    sql.CapillaryRiseMethod = obj.CapillaryRiseMethod;
                    sql.WaterTableDepth = obj.WaterTableDepth;
                    sql.MinGradientForInducingFlow = obj.MinGradientForInducingFlow;
                    sql.SaturatedFlowCondition = obj.SaturatedFlowCondition;
                    sql.PartialDerivativeFlow = obj.PartialDerivativeFlow;
                    sql.UseExcessCellOverflow = obj.UseExcessCellOverflow;
                    sql.ModelCapillaryRise = obj.ModelCapillaryRise;
                    sql.ModelOverlandFlow = obj.ModelOverlandFlow;
                    sql.IncorporateTemporalDepressions = obj.IncorporateTemporalDepressions;
                    sql.TemporalDepressionEvaporationFactor = obj.TemporalDepressionEvaporationFactor;
                    sql.TemporalDepressionInfiltrationFactor = obj.TemporalDepressionInfiltrationFactor;
                    sql.ReintroduceStreamLines = obj.ReintroduceStreamLines;
                    sql.ReintroduceStreamLinesPixelBuffer = obj.ReintroduceStreamLinesPixelBuffer;

                    sql.TrackSoilMoisture = obj.TrackSoilMoisture;
                    sql.PublishTrackedSoilMoisture = obj.PublishTrackedSoilMoisture;
                    sql.PublishStandardGrid = obj.PublishStandardGrid;

                    // SchedulerSettings is assigned as a single property taken straight from the
                    // payload, with no field-by-field copying or checking.
                    sql.SchedulerSettings = obj.SchedulerSettings;
                }
                // Set for live and deleted revisions alike, and before ToDatabaseRevision so the
                // row handed over already holds its final flag.
                sql.Deleted = revision.Deleted;
                // The revision record is keyed by the payload's FieldID and built from the fully
                // populated row.
                Revision saveRev = revision.ToDatabaseRevision(obj.FieldID, sql);
                // Persisting happens only here; any throw earlier means Save is never reached.
                sql.Save(saveRev);

                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                // The prefix names this class and method, and ex.ToString() appends the type,
                // message and stack trace.
                result.ErrorMessage = "Obj_FieldHydrology_V12_Factory.ProcessRevision Failed: " + ex.ToString();
                logger.LogError(ex.ToString());
            }



            // Callers distinguish outcomes solely by Success; this method does not rethrow.
            return result;

        }

        /// <summary>
        /// Deferred variant: nothing is written here. On success it adds exactly two entries to
        /// FastUpdates, the hydrology row followed by its revision entry; on failure none are added
        /// unless Add itself throws.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                // Deserialize the object
                Obj_FieldHydrology_V12 obj = JsonConvert.DeserializeObject<Obj_FieldHydrology_V12>(revision.ObjectData);

                // Set up the table
                FieldHydrology_FastUpdate sql = new FieldHydrology_FastUpdate();

                // Since this is all based on FieldID and not an InternalID, we do not need to store that in Database.
                // Instead we steal the ID from the revision itself to specify where to store.  (This is also so it can work
                // between Android and Desktop.)

                // Since the V12 edits ALL the fields, we can entirely overwrite the entry, and know we are safe.

                sql.FieldID = obj.FieldID;

                // Deletion again leaves every setting column unassigned on the new FastUpdate row.
                if (!revision.Deleted)
                {
                    sql.Ze = obj.Ze;
                    sql.IrrigationMethod = obj.IrrigationMethod;
                    sql.BulkDensity = obj.BulkDensity;
                    sql.Lat = obj.Lat;
                    sql.Lon = obj.Lon;
                    sql.PrimaryWeatherDataSource = obj.PrimaryWeatherDataSource;
                    sql.CalculateTexturesUsingSaxton = obj.CalculateTexturesUsingSaxton;
                    sql.AutoGenerateWaterMapsCompanyID = obj.AutoGenerateWaterMapsCompanyID;
                    sql.DefinedMaxFieldCapacity__mm_per_m = obj.DefinedMaxFieldCapacity__mm_per_m;
                    sql.MaxAllowableDivergenceGreaterThanProbeReading__percent = obj.MaxAllowableDivergenceGreaterThanProbeReading__percent;
                    sql.MaxAllowableDivergenceLessThanProbeReading__percent = obj.MaxAllowableDivergenceLessThanProbeReading__percent;
                    sql.CapillaryRiseMethod = obj.CapillaryRiseMethod;
                    sql.WaterTableDepth = obj.WaterTableDepth;
                    sql.MinGradientForInducingFlow = obj.MinGradientForInducingFlow;
                    sql.SaturatedFlowCondition = obj.SaturatedFlowCondition;
                    sql.PartialDerivativeFlow = obj.PartialDerivativeFlow;
                    sql.UseExcessCellOverflow = obj.UseExcessCellOverflow;
                    sql.ModelCapillaryRise = obj.ModelCapillaryRise;
                    sql.ModelOverlandFlow = obj.ModelOverlandFlow;
                    sql.IncorporateTemporalDepressions = obj.IncorporateTemporalDepressions;
                    sql.TemporalDepressionEvaporationFactor = obj.TemporalDepressionEvaporationFactor;
                    sql.TemporalDepressionInfiltrationFactor = obj.TemporalDepressionInfiltrationFactor;
                    sql.ReintroduceStreamLines = obj.ReintroduceStreamLines;
                    sql.ReintroduceStreamLinesPixelBuffer = obj.ReintroduceStreamLinesPixelBuffer;

                    sql.TrackSoilMoisture = obj.TrackSoilMoisture;
                    sql.PublishTrackedSoilMoisture = obj.PublishTrackedSoilMoisture;
                    sql.PublishStandardGrid = obj.PublishStandardGrid;
                    sql.SchedulerSettings = obj.SchedulerSettings;
                }
                sql.Deleted = revision.Deleted;

                // Receives only the row's TableName plus FieldID; it is built before either Add so
                // a throw here leaves the list untouched.
                Revision_FastUpdate revisionFast = revision.ToDatabaseRevisionFast(obj.FieldID, sql.TableName);
                // The row is queued ahead of its revision entry, keeping the pair adjacent in the
                // list.
                FastUpdates.Add(sql);
                FastUpdates.Add(revisionFast);
                result.Success = true;




            }
            catch (Exception ex)
            {
                // Unlike the immediate path, failures here are not logged, only returned.
                result.Success = false;
                result.ErrorMessage = "Obj_FieldHydrology_V12_Factory.ProcessRevision Failed: " + ex.ToString();
            }



            return result;

        }
    }
}
