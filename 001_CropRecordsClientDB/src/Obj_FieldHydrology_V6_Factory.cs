/*
 * Applies a V6 field-hydrology revision, which adds DefinedMaxFieldCapacity__mm_per_m and the two
 * MaxAllowableDivergence percentages to the V5 values. Each overload deserializes
 * revision.ObjectData into Obj_FieldHydrology_V6 and copies its values only when the revision is
 * not a deletion. The first builds a FieldHydrology_Desktop record, derives a database revision
 * from it and saves the pair. The second builds a FieldHydrology_FastUpdate record and queues it,
 * then its revision row, in the caller's FastUpdates list. Exceptions from parsing, copying or
 * saving become a ProcessRevisionResult with Success false and the exception text.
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
    internal class Obj_FieldHydrology_V6_Factory
    {

        /// <summary>
        /// Used only when the saving overload fails. The queuing overload returns its errors
        /// without logging.
        /// </summary>
        private ILogger<Obj_FieldHydrology_V6_Factory> _logger;
        public Obj_FieldHydrology_V6_Factory(ILogger<Obj_FieldHydrology_V6_Factory> logger)
        {
            _logger = logger;
        }
        /// <summary>
        /// Success is true only when every step, including Save, finishes without throwing.
        /// clientDeviceUser is not read by this method.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                // A payload with a missing V6 property still parses, and that property keeps
                // whatever Obj_FieldHydrology_V6 starts with. A null result makes the read of
                // obj.FieldID below throw.
                Obj_FieldHydrology_V6 obj = JsonConvert.DeserializeObject<Obj_FieldHydrology_V6>(revision.ObjectData);

                // The record is tied to the revision's DBInfo and the payload's FieldID.
                // Properties not copied below stay as this constructor sets them.
                var recordObj = new FieldHydrology_Desktop(revision.DBInfo, obj.FieldID);
                recordObj.FieldID = obj.FieldID;
                // Eleven values are copied for a live revision. For example, a deleted revision
                // whose payload has DefinedMaxFieldCapacity__mm_per_m 150 saves a record without
                // that value, because only FieldID and Deleted are set.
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
             ; }
                // Kept outside the if so both cases carry it, and ahead of ToDatabaseRevision,
                // which takes the finished record.
                recordObj.Deleted = revision.Deleted;
                var newRevision = revision.ToDatabaseRevision(obj.FieldID, recordObj);
                // The record and its derived revision are saved together. An exception here is
                // caught and logged, and the result reports failure.
                recordObj.Save(newRevision);
                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_FieldHydrology_V6_Factory.ProcessRevision Failed: " + ex.ToString();
                _logger.LogError(ex.ToString());
            }
            return result;
        }
        /// <summary>
        /// FastUpdates is only appended to. On success it grows by two, the data row and then its
        /// revision row, with earlier entries left in place.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                Obj_FieldHydrology_V6 obj = JsonConvert.DeserializeObject<Obj_FieldHydrology_V6>(revision.ObjectData);


                var record = new FieldHydrology_FastUpdate();
                record.FieldID = obj.FieldID;


                // Same eleven assignments as the saving overload. Both blocks must change together
                // when V6 gains a property.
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
             ; }


                record.Deleted = revision.Deleted;


                // The revision row is built from the FieldID and the record's TableName, not from
                // the copied values.
                var revisionFastUpdate = revision.ToDatabaseRevisionFast(obj.FieldID, record.TableName);


                FastUpdates.Add(record);
                FastUpdates.Add(revisionFastUpdate);


                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                // The catch leaves FastUpdates as it was when the failure happens before the first
                // Add, which is where every payload-dependent step runs.
                result.ErrorMessage = "Obj_FieldHydrology_V6_Factory.ProcessRevision Failed: " + ex.ToString();
            }


            return result;
        }
    }
}
