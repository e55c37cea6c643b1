/*
 * Stores a V1 field-hydrology revision, whose payload carries only Ze, IrrigationMethod and
 * BulkDensity. One ProcessRevision saves a FieldHydrology_Desktop record together with its derived
 * revision immediately. The other fills a FieldHydrology_FastUpdate record and appends it and its
 * revision row to the caller's FastUpdates list. Exceptions in either overload become a failed
 * ProcessRevisionResult.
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
    internal class Obj_FieldHydrology_V1_Factory
    {

        private ILogger<Obj_FieldHydrology_V1_Factory> _logger;
        public Obj_FieldHydrology_V1_Factory(ILogger<Obj_FieldHydrology_V1_Factory> logger)
        {
            _logger = logger;
        }
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                Obj_FieldHydrology_V1 obj = JsonConvert.DeserializeObject<Obj_FieldHydrology_V1>(revision.ObjectData);

                // With only three payload values, every other property of the record keeps what
                // this constructor gives it.
                var recordObj = new FieldHydrology_Desktop(revision.DBInfo, obj.FieldID);
                recordObj.FieldID = obj.FieldID;
                // A live V1 revision sets Ze, IrrigationMethod and BulkDensity. A deleted one sets
                // none of them, so only FieldID and Deleted are assigned.
                if (!revision.Deleted)
                {
                    recordObj.Ze = obj.Ze;
                    recordObj.IrrigationMethod = obj.IrrigationMethod;
                    recordObj.BulkDensity = obj.BulkDensity;
             ; }
                // Must come before ToDatabaseRevision, which receives the finished record.
                recordObj.Deleted = revision.Deleted;
                var newRevision = revision.ToDatabaseRevision(obj.FieldID, recordObj);
                recordObj.Save(newRevision);
                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_FieldHydrology_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                _logger.LogError(ex.ToString());
            }
            return result;
        }
        /// <summary>
        /// Queues instead of saving. On success, the record and then its revision row are appended.
        /// This overload's catch fills ErrorMessage but does not log.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                Obj_FieldHydrology_V1 obj = JsonConvert.DeserializeObject<Obj_FieldHydrology_V1>(revision.ObjectData);


                var record = new FieldHydrology_FastUpdate();
                record.FieldID = obj.FieldID;


                if (!revision.Deleted)
                {
                    record.Ze = obj.Ze;
                    record.IrrigationMethod = obj.IrrigationMethod;
                    record.BulkDensity = obj.BulkDensity;
             ; }


                record.Deleted = revision.Deleted;


                // Reads the record's TableName, so the record must already exist when this call
                // runs.
                var revisionFastUpdate = revision.ToDatabaseRevisionFast(obj.FieldID, record.TableName);


                FastUpdates.Add(record);
                FastUpdates.Add(revisionFastUpdate);


                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_FieldHydrology_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }


            return result;
        }
    }
}
