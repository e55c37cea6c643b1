/*
 * Applies one version-7 field hydrology sync revision on the client in either of two ways. The
 * first ProcessRevision parses the revision's JSON and builds a FieldHydrology_Desktop for the
 * field. It copies the payload's settings onto that object unless the revision is a deletion, then
 * saves it with a database revision made from the sync revision. The second overload fills a
 * FieldHydrology_FastUpdate the same way and appends it, with a fast revision entry, to a list
 * supplied by the caller, so the write happens wherever that list is processed. Both overloads
 * report the outcome through ProcessRevisionResult instead of throwing.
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
    internal class Obj_FieldHydrology_V7_Factory
    {
        /// <summary>
        /// Injected logger; only the first overload writes failures to it.
        /// </summary>
        private ILogger<Obj_FieldHydrology_V7_Factory> _logger;
        public Obj_FieldHydrology_V7_Factory(ILogger<Obj_FieldHydrology_V7_Factory> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Any exception from parsing, building or saving is caught and returned as Success false,
        /// with the exception text in ErrorMessage.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            var result = new ProcessRevisionResult();
            try
            {
                // If ObjectData is the JSON literal null, Newtonsoft returns null and the FieldID
                // read below throws, which also ends in the catch.
                var sync_obj_Data = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_FieldHydrology_V7>(revision.ObjectData);

                // The object is created for the payload's FieldID with the revision's DBInfo, then
                // its properties are overwritten from the payload.
                var ob = new FieldHydrology_Desktop(revision.DBInfo, sync_obj_Data.FieldID);
                ob.FieldID = sync_obj_Data.FieldID;
                // A deletion copies no settings, so the object keeps whatever the constructor gave
                // it and only the Deleted flag changes.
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
                }
                // Assigned in both cases, so a revision that is not a deletion sets Deleted back
                // to false on the object.
                ob.Deleted = revision.Deleted;

                // The database revision is built from the filled object and then passed to Save
                // with it.
                var rev = revision.ToDatabaseRevision(sync_obj_Data.FieldID, ob);
                ob.Save(rev);

                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = $"Obj_FieldHydrology_V7_Factory.ProcessRevision Failed: {ex}";
                _logger.LogError($"{ex}");
            }

            return result;
        }

        /// <summary>
        /// Batch variant that writes nothing here. On success it appends exactly two entries to
        /// FastUpdates, data row first and revision second. On failure it appends none, because
        /// both entries are built before the first Add.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            var result = new ProcessRevisionResult();
            try
            {
                var sync_obj_Data = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_FieldHydrology_V7>(revision.ObjectData);

                // A new FastUpdate object is used rather than one built from the database, so for
                // a deletion every setting keeps that type's default.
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
                }
                ob.Deleted = revision.Deleted;

                // The fast revision receives only the field ID and the data row's table name.
                var rev = revision.ToDatabaseRevisionFast(sync_obj_Data.FieldID, ob.TableName);


                // Appended in this order: object first, then its revision.
                FastUpdates.Add(ob);
                FastUpdates.Add(rev);


                result.Success = true;
            }
            catch (Exception ex)
            {
                // Unlike the first overload, this path reports the failure only through the result
                // and does not log it.
                result.Success = false;
                result.ErrorMessage = $"Obj_FieldHydrology_V7_Factory.ProcessRevision Failed: {ex}";
            }

            return result;
        }
    }
}
