/*
 * Applies one version-9 field hydrology sync revision on the client. It follows the same flow as
 * the V8 factory and additionally copies TemporalDepressionEvaporationFactor and
 * TemporalDepressionInfiltrationFactor. The first ProcessRevision deserializes the JSON, fills a
 * FieldHydrology_Desktop for the payload's field unless the revision is a deletion, and saves it
 * with a database revision built from the sync revision. The second overload puts the same values
 * on a FieldHydrology_FastUpdate and appends it and a fast revision to the caller's list instead
 * of writing. Neither overload throws; success or failure comes back in ProcessRevisionResult.
 */
using CropRecordsClientDB.Sync;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [SRDISingleton]
    internal class Obj_FieldHydrology_V9_Factory
    {
        /// <summary>
        /// Logger injected through the constructor; only the saving overload writes to it.
        /// </summary>
        private ILogger<Obj_FieldHydrology_V9_Factory> _logger;
        public Obj_FieldHydrology_V9_Factory(ILogger<Obj_FieldHydrology_V9_Factory> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Immediate variant: the revision is applied and saved before it returns. Exceptions
        /// anywhere in parsing, building or saving become Success false with the exception text.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            var result = new ProcessRevisionResult();
            try
            {
                // Deserializes into the V9 payload type; a null result from JSON null makes the
                // FieldID access below throw, and the catch reports it.
                var sync_obj_Data = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_FieldHydrology_V9>(revision.ObjectData);

                // Constructed from the revision's DBInfo and the payload's FieldID, then
                // overwritten property by property from the payload.
                var ob = new FieldHydrology_Desktop(revision.DBInfo, sync_obj_Data.FieldID);
                ob.FieldID = sync_obj_Data.FieldID;
                // When the revision is a deletion, none of the settings below are copied and only
                // Deleted changes.
                if (revision.Deleted == false)
                {
                    ob.Ze = sync_obj_Data.Ze;
                    ob.IrrigationMethod = sync_obj_Data.IrrigationMethod;
                    ob.BulkDensity = sync_obj_Data.BulkDensity;
                    ob.Lat = sync_obj_Data.Lat;
                    ob.Lon = sync_obj_Data.Lon;
                    ob.PrimaryWeatherDataSource = sync_obj_Data.PrimaryWeatherDataSource;
                    ob.CalculateTexturesUsingSaxton = sync_obj_Data.CalculateTexturesUsingSaxton;
                    ob.AutoGenerateWaterMapsCompanyID = sync_obj_Data.AutoGenerateWaterMapsCompanyID;
                    ob.DefinedMaxFieldCapacity__mm_per_m = sync_obj_Data.DefinedMaxFieldCapacity__mm_per_m;
                    ob.MaxAllowableDivergenceGreaterThanProbeReading__percent = sync_obj_Data.MaxAllowableDivergenceGreaterThanProbeReading__percent;
                    ob.MaxAllowableDivergenceLessThanProbeReading__percent = sync_obj_Data.MaxAllowableDivergenceLessThanProbeReading__percent;
                    ob.CapillaryRiseMethod = sync_obj_Data.CapillaryRiseMethod;
                    ob.WaterTableDepth = sync_obj_Data.WaterTableDepth;
                    ob.MinGradientForInducingFlow = sync_obj_Data.MinGradientForInducingFlow;
                    ob.SaturatedFlowCondition = sync_obj_Data.SaturatedFlowCondition;
                    ob.PartialDerivativeFlow = sync_obj_Data.PartialDerivativeFlow;
                    ob.UseExcessCellOverflow = sync_obj_Data.UseExcessCellOverflow;
                    ob.ModelCapillaryRise = sync_obj_Data.ModelCapillaryRise;
                    ob.ModelOverlandFlow = sync_obj_Data.ModelOverlandFlow;
                    ob.IncorporateTemporalDepressions = sync_obj_Data.IncorporateTemporalDepressions;
                    // These two factors are the settings this payload adds over the V8 set; the
                    // older factories never assign them.
                    ob.TemporalDepressionEvaporationFactor = sync_obj_Data.TemporalDepressionEvaporationFactor;
                    ob.TemporalDepressionInfiltrationFactor = sync_obj_Data.TemporalDepressionInfiltrationFactor;
                }
                // Taken from the revision on both paths, so a revision that is not a deletion sets
                // Deleted to false on the object.
                ob.Deleted = revision.Deleted;

                // The database revision is derived from the filled object, and Save stores the
                // object together with it.
                var rev = revision.ToDatabaseRevision(sync_obj_Data.FieldID, ob);
                ob.Save(rev);

                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = $"Obj_FieldHydrology_V9_Factory.ProcessRevision Failed: {ex}";
                // Logs the exception; the same text, prefixed with the method name, goes into
                // ErrorMessage.
                _logger.LogError($"{ex}");
            }

            return result;
        }

        /// <summary>
        /// Deferred variant that only queues work: on success FastUpdates grows by exactly two
        /// entries, the data row and then its revision. A failure while parsing or building the
        /// revision adds nothing, because both Adds come after those steps.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            var result = new ProcessRevisionResult();
            try
            {
                var sync_obj_Data = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_FieldHydrology_V9>(revision.ObjectData);

                // Starts from a new FastUpdate instance, so on a deletion all settings stay at
                // that type's defaults.
                var ob = new FieldHydrology_FastUpdate();
                ob.FieldID = sync_obj_Data.FieldID;
                if (revision.Deleted == false)
                {
                    ob.Ze = sync_obj_Data.Ze;
                    ob.IrrigationMethod = sync_obj_Data.IrrigationMethod;
                    ob.BulkDensity = sync_obj_Data.BulkDensity;
                    ob.Lat = sync_obj_Data.Lat;
                    ob.Lon = sync_obj_Data.Lon;
                    ob.PrimaryWeatherDataSource = sync_obj_Data.PrimaryWeatherDataSource;
                    ob.CalculateTexturesUsingSaxton = sync_obj_Data.CalculateTexturesUsingSaxton;
                    ob.AutoGenerateWaterMapsCompanyID = sync_obj_Data.AutoGenerateWaterMapsCompanyID;
                    ob.DefinedMaxFieldCapacity__mm_per_m = sync_obj_Data.DefinedMaxFieldCapacity__mm_per_m;
                    ob.MaxAllowableDivergenceGreaterThanProbeReading__percent = sync_obj_Data.MaxAllowableDivergenceGreaterThanProbeReading__percent;
                    ob.MaxAllowableDivergenceLessThanProbeReading__percent = sync_obj_Data.MaxAllowableDivergenceLessThanProbeReading__percent;
                    ob.CapillaryRiseMethod = sync_obj_Data.CapillaryRiseMethod;
                    ob.WaterTableDepth = sync_obj_Data.WaterTableDepth;
                    ob.MinGradientForInducingFlow = sync_obj_Data.MinGradientForInducingFlow;
                    ob.SaturatedFlowCondition = sync_obj_Data.SaturatedFlowCondition;
                    ob.PartialDerivativeFlow = sync_obj_Data.PartialDerivativeFlow;
                    ob.UseExcessCellOverflow = sync_obj_Data.UseExcessCellOverflow;
                    ob.ModelCapillaryRise = sync_obj_Data.ModelCapillaryRise;
                    ob.ModelOverlandFlow = sync_obj_Data.ModelOverlandFlow;
                    ob.IncorporateTemporalDepressions = sync_obj_Data.IncorporateTemporalDepressions;
                    // Copied only in this factory's two overloads; the FastUpdate objects built by
                    // the V7 and V8 factories leave them at defaults.
                    ob.TemporalDepressionEvaporationFactor = sync_obj_Data.TemporalDepressionEvaporationFactor;
                    ob.TemporalDepressionInfiltrationFactor = sync_obj_Data.TemporalDepressionInfiltrationFactor;
                }
                ob.Deleted = revision.Deleted;

                // The fast revision gets the field ID and the table name of the data row it
                // accompanies.
                var rev = revision.ToDatabaseRevisionFast(sync_obj_Data.FieldID, ob.TableName);


                // Object first, revision second; a caller that reads the list in pairs relies on
                // this order.
                FastUpdates.Add(ob);
                FastUpdates.Add(rev);


                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                // No logging on this path; the caller sees the failure only through ErrorMessage.
                result.ErrorMessage = $"Obj_FieldHydrology_V9_Factory.ProcessRevision Failed: {ex}";
            }

            return result;
        }
    }
}
