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
    /// Applies one synced version-10 field hydrology revision to the local database, either saving
    /// it straight away or queuing it for a batch update. The row is keyed by FieldID, so each
    /// revision replaces the whole row for its field.
    /// </summary>
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_FieldHydrology_V10_Factory
    {
        private readonly ILogger<Obj_FieldHydrology_V10_Factory> logger;

        public Obj_FieldHydrology_V10_Factory(ILogger<Obj_FieldHydrology_V10_Factory> logger)
        {
            this.logger = logger;
        }

        /// <summary>
        /// Saves the row and its revision record right away. Never throws: any failure, including
        /// bad JSON, comes back as Success false with the exception text, and is also logged.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();

            try
            {
                // Deserialize the object
                Obj_FieldHydrology_V10 obj = JsonConvert.DeserializeObject<Obj_FieldHydrology_V10>(revision.ObjectData);

                // Set up the table
                FieldHydrology_Desktop sql = new FieldHydrology_Desktop(revision.DBInfo, obj.FieldID);

                // Since this is all based on FieldID and not an InternalID, we do not need to store that in Database.
                // Instead we steal the ID from the revision itself to specify where to store.  (This is also so it can work
                // between Android and Desktop.)

                // Since the V10 edits ALL the fields, we can entirely overwrite the entry, and know we are safe.

                sql.FieldID = obj.FieldID;

                // On a delete only FieldID and the Deleted flag are set, so the other columns keep
                // whatever the table object holds for that field. A delete revision still needs a
                // payload that carries FieldID, because obj.FieldID is read before this check.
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
                }
                // Deleted is set on every path so that a later revision for the same field can
                // undelete it.
                sql.Deleted = revision.Deleted;
                // The revision record is built from the populated row, so every field must be
                // assigned before this call. Save then writes the row and its revision record
                // together.
                Revision saveRev = revision.ToDatabaseRevision(obj.FieldID, sql);
                sql.Save(saveRev);

                result.Success = true;
            }
            catch (Exception ex)
            {
                // ex.ToString() keeps the stack trace in the message that goes back to the caller.
                result.Success = false;
                result.ErrorMessage = "Obj_FieldHydrology_V10_Factory.ProcessRevision Failed: " + ex.ToString();
                logger.LogError(ex.ToString());
            }



            return result;

        }

        /// <summary>
        /// Batch variant: nothing is written here. The row and its revision record are appended to
        /// FastUpdates for a later bulk write. Unlike the direct path, failures here are not
        /// logged, only returned.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                // Deserialize the object
                Obj_FieldHydrology_V10 obj = JsonConvert.DeserializeObject<Obj_FieldHydrology_V10>(revision.ObjectData);

                // Set up the table
                FieldHydrology_FastUpdate sql = new FieldHydrology_FastUpdate();


                // Since this is all based on FieldID and not an InternalID, we do not need to store that in Database.
                // Instead we steal the ID from the revision itself to specify where to store.  (This is also so it can work
                // between Android and Desktop.)

                // Since the V10 edits ALL the fields, we can entirely overwrite the entry, and know we are safe.

                sql.FieldID = obj.FieldID;

                // A delete leaves the other columns at the defaults of a fresh
                // FieldHydrology_FastUpdate, not at the stored values, because this row object is
                // new and not loaded.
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
                }
                sql.Deleted = revision.Deleted;
                Revision_FastUpdate revisionFast = revision.ToDatabaseRevisionFast(obj.FieldID, sql.TableName);
                // The row is queued before its revision record, and both are added only after
                // every assignment has succeeded, so a failure never leaves half a pair in the
                // list.
                FastUpdates.Add(sql);
                FastUpdates.Add(revisionFast);


                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_FieldHydrology_V10_Factory.ProcessRevision Failed: " + ex.ToString();
            }



            return result;

        }
    }
}
