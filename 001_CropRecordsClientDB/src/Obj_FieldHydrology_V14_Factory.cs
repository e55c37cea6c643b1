/*
 * Applies one synced field-hydrology revision whose payload has the V14 JSON shape, in one of two
 * ways. The first ProcessRevision deserializes revision.ObjectData, fills a FieldHydrology_Desktop
 * record, derives a database revision from it and saves the pair right away. The second fills a
 * FieldHydrology_FastUpdate record instead and appends it, then its revision row, to a list the
 * caller owns. In both, a deleted revision gets only FieldID and the Deleted flag, and any
 * exception becomes a failed ProcessRevisionResult instead of propagating. Only the first overload
 * logs failures.
 */
using CropRecordsCore;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
namespace CropRecordsClientDB
{
    [SRDISingleton]
    internal class Obj_FieldHydrology_V14_Factory
    {

        /// <summary>
        /// Injected through the constructor and used only in the saving overload's catch block.
        /// </summary>
        private ILogger<Obj_FieldHydrology_V14_Factory> _logger;
        public Obj_FieldHydrology_V14_Factory(ILogger<Obj_FieldHydrology_V14_Factory> logger)
        {
            _logger = logger;
        }
        /// <summary>
        /// Success is set to true only after Save returns. Deserialization, the copying and Save
        /// all sit in one try, so a bad payload or a save error comes back as Success false with
        /// the exception text.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                // If the JSON yields null, the read of obj.FieldID on the next line throws, and
                // the catch reports the failure.
                Obj_FieldHydrology_V14 obj = JsonConvert.DeserializeObject<Obj_FieldHydrology_V14>(revision.ObjectData);

                // Built from the revision's DBInfo and the payload's FieldID. Properties not
                // assigned below keep whatever this constructor leaves in them.
                var recordObj = new FieldHydrology_Desktop(revision.DBInfo, obj.FieldID);
                recordObj.FieldID = obj.FieldID;
                // Payload values are copied only for a live revision. For example, a deleted
                // revision whose payload has FieldID 42 yields a record with FieldID 42 and
                // Deleted true, and none of its hydrology settings are applied.
                if (!revision.Deleted)
                {
                    recordObj.Ze = obj.Ze;
                    recordObj.IrrigationMethod = obj.IrrigationMethod;
                    recordObj.BulkDensity = obj.BulkDensity;
                    recordObj.Lat = obj.Lat;
                    recordObj.Lon = obj.Lon;
                    recordObj.PrimaryWeatherDataSource = obj.PrimaryWeatherDataSource;
                    recordObj.CalculateTexturesUsingSaxton = obj.CalculateTexturesUsingSaxton;
                    recordObj.AutoGenerateWaterMapsCompanyID = obj.AutoGenerateWaterMapsCompanyID;
                    recordObj.DefinedMaxFieldCapacity__mm_per_m = obj.DefinedMaxFieldCapacity__mm_per_m;
                    recordObj.MaxAllowableDivergenceGreaterThanProbeReading__percent = obj.MaxAllowableDivergenceGreaterThanProbeReading__percent;
                    recordObj.MaxAllowableDivergenceLessThanProbeReading__percent = obj.MaxAllowableDivergenceLessThanProbeReading__percent;
                    recordObj.CapillaryRiseMethod = obj.CapillaryRiseMethod;
                    recordObj.WaterTableDepth = obj.WaterTableDepth;
                    recordObj.MinGradientForInducingFlow = obj.MinGradientForInducingFlow;
                    recordObj.SaturatedFlowCondition = obj.SaturatedFlowCondition;
                    recordObj.PartialDerivativeFlow = obj.PartialDerivativeFlow;
                    recordObj.UseExcessCellOverflow = obj.UseExcessCellOverflow;
                    recordObj.ModelCapillaryRise = obj.ModelCapillaryRise;
                    recordObj.ModelOverlandFlow = obj.ModelOverlandFlow;
                    recordObj.IncorporateTemporalDepressions = obj.IncorporateTemporalDepressions;
                    recordObj.TemporalDepressionEvaporationFactor = obj.TemporalDepressionEvaporationFactor;
                    recordObj.TemporalDepressionInfiltrationFactor = obj.TemporalDepressionInfiltrationFactor;
                    recordObj.ReintroduceStreamLines = obj.ReintroduceStreamLines;
                    recordObj.ReintroduceStreamLinesPixelBuffer = obj.ReintroduceStreamLinesPixelBuffer;
                    recordObj.TrackSoilMoisture = obj.TrackSoilMoisture;
                    recordObj.PublishTrackedSoilMoisture = obj.PublishTrackedSoilMoisture;
                    recordObj.PublishStandardGrid = obj.PublishStandardGrid;
                    recordObj.SchedulerSettings = obj.SchedulerSettings;
                    recordObj.PesslStationID = obj.PesslStationID;
                    recordObj.PesslStationKey = obj.PesslStationKey;
                    recordObj.StreamLinesDemoteZonesMode = obj.StreamLinesDemoteZonesMode;
                    recordObj.StreamlinesNumberZonesToDemote = obj.StreamlinesNumberZonesToDemote;
                    recordObj.FlowAccumulationMainMinimumPixelCount = obj.FlowAccumulationMainMinimumPixelCount;
             ; }
                // Set outside the if so that updates and deletions both carry the flag. It has to
                // come before the next line, because the record itself is passed to
                // ToDatabaseRevision.
                recordObj.Deleted = revision.Deleted;
                var newRevision = revision.ToDatabaseRevision(obj.FieldID, recordObj);
                recordObj.Save(newRevision);
                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_FieldHydrology_V14_Factory.ProcessRevision Failed: " + ex.ToString();
                _logger.LogError(ex.ToString());
            }
            return result;
        }
        /// <summary>
        /// Batching variant with no Save call. On success, FastUpdates gains exactly two entries,
        /// the data row first and its revision row second. Every step that can fail on the payload
        /// runs before the first Add, so a bad payload leaves the list as it was.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                Obj_FieldHydrology_V14 obj = JsonConvert.DeserializeObject<Obj_FieldHydrology_V14>(revision.ObjectData);


                // Unlike the saving overload, this record gets no DBInfo. It is only populated and
                // queued.
                var record = new FieldHydrology_FastUpdate();
                record.FieldID = obj.FieldID;


                // This is the same field list as the saving overload. A new payload property has
                // to be added to both blocks, or the two paths will store different values.
                if (!revision.Deleted)
                {
                    record.Ze = obj.Ze;
                    record.IrrigationMethod = obj.IrrigationMethod;
                    record.BulkDensity = obj.BulkDensity;
                    record.Lat = obj.Lat;
                    record.Lon = obj.Lon;
                    record.PrimaryWeatherDataSource = obj.PrimaryWeatherDataSource;
                    record.CalculateTexturesUsingSaxton = obj.CalculateTexturesUsingSaxton;
                    record.AutoGenerateWaterMapsCompanyID = obj.AutoGenerateWaterMapsCompanyID;
                    record.DefinedMaxFieldCapacity__mm_per_m = obj.DefinedMaxFieldCapacity__mm_per_m;
                    record.MaxAllowableDivergenceGreaterThanProbeReading__percent = obj.MaxAllowableDivergenceGreaterThanProbeReading__percent;
                    record.MaxAllowableDivergenceLessThanProbeReading__percent = obj.MaxAllowableDivergenceLessThanProbeReading__percent;
                    record.CapillaryRiseMethod = obj.CapillaryRiseMethod;
                    record.WaterTableDepth = obj.WaterTableDepth;
                    record.MinGradientForInducingFlow = obj.MinGradientForInducingFlow;
                    record.SaturatedFlowCondition = obj.SaturatedFlowCondition;
                    record.PartialDerivativeFlow = obj.PartialDerivativeFlow;
                    record.UseExcessCellOverflow = obj.UseExcessCellOverflow;
                    record.ModelCapillaryRise = obj.ModelCapillaryRise;
                    record.ModelOverlandFlow = obj.ModelOverlandFlow;
                    record.IncorporateTemporalDepressions = obj.IncorporateTemporalDepressions;
                    record.TemporalDepressionEvaporationFactor = obj.TemporalDepressionEvaporationFactor;
                    record.TemporalDepressionInfiltrationFactor = obj.TemporalDepressionInfiltrationFactor;
                    record.ReintroduceStreamLines = obj.ReintroduceStreamLines;
                    record.ReintroduceStreamLinesPixelBuffer = obj.ReintroduceStreamLinesPixelBuffer;
                    record.TrackSoilMoisture = obj.TrackSoilMoisture;
                    record.PublishTrackedSoilMoisture = obj.PublishTrackedSoilMoisture;
                    record.PublishStandardGrid = obj.PublishStandardGrid;
                    record.SchedulerSettings = obj.SchedulerSettings;
                    record.PesslStationID = obj.PesslStationID;
                    record.PesslStationKey = obj.PesslStationKey;
                    record.StreamLinesDemoteZonesMode = obj.StreamLinesDemoteZonesMode;
                    record.StreamlinesNumberZonesToDemote = obj.StreamlinesNumberZonesToDemote;
                    record.FlowAccumulationMainMinimumPixelCount = obj.FlowAccumulationMainMinimumPixelCount;
             ; }


                record.Deleted = revision.Deleted;


                // The revision row receives the FieldID and the record's TableName, not the record
                // itself.
                var revisionFastUpdate = revision.ToDatabaseRevisionFast(obj.FieldID, record.TableName);


                FastUpdates.Add(record);
                FastUpdates.Add(revisionFastUpdate);


                result.Success = true;
            }
            catch (Exception ex)
            {
                // ex.ToString() puts the full exception text, stack trace included, into the
                // message. No log entry is written on this path.
                result.Success = false;
                result.ErrorMessage = "Obj_FieldHydrology_V14_Factory.ProcessRevision Failed: " + ex.ToString();
            }


            return result;
        }
    }
}
