/*
 * Applies a V2 field-hydrology revision, which adds Lat and Lon to the V1 values. One overload
 * saves a FieldHydrology_Desktop record with its revision at once; the other appends a
 * FieldHydrology_FastUpdate record and a revision row to the caller's FastUpdates list. Both
 * deserialize revision.ObjectData, copy values only when the revision is not deleted, and report
 * exceptions through ProcessRevisionResult instead of throwing.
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
    internal class Obj_FieldHydrology_V2_Factory
    {

        /// <summary>
        /// Only the immediate-save overload writes to this logger.
        /// </summary>
        private ILogger<Obj_FieldHydrology_V2_Factory> _logger;
        public Obj_FieldHydrology_V2_Factory(ILogger<Obj_FieldHydrology_V2_Factory> logger)
        {
            _logger = logger;
        }
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                // A payload without Lat or Lon still deserializes. Those properties keep whatever
                // Obj_FieldHydrology_V2 starts with, and that value is then copied.
                Obj_FieldHydrology_V2 obj = JsonConvert.DeserializeObject<Obj_FieldHydrology_V2>(revision.ObjectData);

                var recordObj = new FieldHydrology_Desktop(revision.DBInfo, obj.FieldID);
                recordObj.FieldID = obj.FieldID;
                // Five values are copied for a live revision. A deleted revision saves a record
                // with only FieldID and Deleted assigned.
                if (!revision.Deleted)
                {
                    recordObj.Ze = obj.Ze;
                    recordObj.IrrigationMethod = obj.IrrigationMethod;
                    recordObj.BulkDensity = obj.BulkDensity;
                    recordObj.Lat = obj.Lat;
                    recordObj.Lon = obj.Lon;
             ; }
                recordObj.Deleted = revision.Deleted;
                var newRevision = revision.ToDatabaseRevision(obj.FieldID, recordObj);
                recordObj.Save(newRevision);
                // Reached only after Save returns, so true means the record and its revision both
                // went through Save without an exception.
                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_FieldHydrology_V2_Factory.ProcessRevision Failed: " + ex.ToString();
                _logger.LogError(ex.ToString());
            }
            return result;
        }
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                // Same deserialization as the saving overload. A null result fails at the read of
                // obj.FieldID below.
                Obj_FieldHydrology_V2 obj = JsonConvert.DeserializeObject<Obj_FieldHydrology_V2>(revision.ObjectData);


                var record = new FieldHydrology_FastUpdate();
                record.FieldID = obj.FieldID;


                if (!revision.Deleted)
                {
                    record.Ze = obj.Ze;
                    record.IrrigationMethod = obj.IrrigationMethod;
                    record.BulkDensity = obj.BulkDensity;
                    record.Lat = obj.Lat;
                    record.Lon = obj.Lon;
             ; }


                record.Deleted = revision.Deleted;


                var revisionFastUpdate = revision.ToDatabaseRevisionFast(obj.FieldID, record.TableName);


                // Each successful call adds an adjacent pair: the record, then its revision row.
                FastUpdates.Add(record);
                FastUpdates.Add(revisionFastUpdate);


                result.Success = true;
            }
            catch (Exception ex)
            {
                // No logging here; the caller sees the error only through the result.
                result.Success = false;
                result.ErrorMessage = "Obj_FieldHydrology_V2_Factory.ProcessRevision Failed: " + ex.ToString();
            }


            return result;
        }
    }
}
