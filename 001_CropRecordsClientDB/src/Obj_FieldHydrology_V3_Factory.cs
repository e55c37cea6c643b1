/*
 * Applies a V3 field-hydrology revision, which adds PrimaryWeatherDataSource to the V2 values. The
 * first ProcessRevision deserializes the payload, fills a FieldHydrology_Desktop record, builds a
 * database revision from it and saves both. The second fills a FieldHydrology_FastUpdate record
 * and queues it with a revision row in the caller's FastUpdates list, leaving persistence to the
 * caller. Either way, failures come back in ProcessRevisionResult and do not throw.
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
    internal class Obj_FieldHydrology_V3_Factory
    {

        private ILogger<Obj_FieldHydrology_V3_Factory> _logger;
        public Obj_FieldHydrology_V3_Factory(ILogger<Obj_FieldHydrology_V3_Factory> logger)
        {
            _logger = logger;
        }
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                // Everything downstream reads from obj, so a payload that fails to parse stops the
                // method here and the catch reports it.
                Obj_FieldHydrology_V3 obj = JsonConvert.DeserializeObject<Obj_FieldHydrology_V3>(revision.ObjectData);

                var recordObj = new FieldHydrology_Desktop(revision.DBInfo, obj.FieldID);
                recordObj.FieldID = obj.FieldID;
                // Six values are copied only when the revision is live. A deleted revision for
                // FieldID 7 saves a record carrying FieldID 7 and Deleted true, and nothing else
                // from the payload.
                if (!revision.Deleted)
                {
                    recordObj.Ze = obj.Ze;
                    recordObj.IrrigationMethod = obj.IrrigationMethod;
                    recordObj.BulkDensity = obj.BulkDensity;
                    recordObj.Lat = obj.Lat;
                    recordObj.Lon = obj.Lon;
                    recordObj.PrimaryWeatherDataSource = obj.PrimaryWeatherDataSource;
             ; }
                recordObj.Deleted = revision.Deleted;
                // The record is complete at this point, because ToDatabaseRevision receives it
                // along with the FieldID.
                var newRevision = revision.ToDatabaseRevision(obj.FieldID, recordObj);
                recordObj.Save(newRevision);
                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_FieldHydrology_V3_Factory.ProcessRevision Failed: " + ex.ToString();
                // The same exception text goes into ErrorMessage and the log.
                _logger.LogError(ex.ToString());
            }
            return result;
        }
        /// <summary>
        /// FastUpdates is appended to, never cleared, so entries from earlier calls stay ahead of
        /// this call's pair.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                Obj_FieldHydrology_V3 obj = JsonConvert.DeserializeObject<Obj_FieldHydrology_V3>(revision.ObjectData);


                var record = new FieldHydrology_FastUpdate();
                record.FieldID = obj.FieldID;


                // Keep this block in step with the saving overload's copy block so both paths
                // store the same V3 values.
                if (!revision.Deleted)
                {
                    record.Ze = obj.Ze;
                    record.IrrigationMethod = obj.IrrigationMethod;
                    record.BulkDensity = obj.BulkDensity;
                    record.Lat = obj.Lat;
                    record.Lon = obj.Lon;
                    record.PrimaryWeatherDataSource = obj.PrimaryWeatherDataSource;
             ; }


                record.Deleted = revision.Deleted;


                // Takes the record's TableName and the FieldID, not the record, so the values
                // copied above do not feed into it.
                var revisionFastUpdate = revision.ToDatabaseRevisionFast(obj.FieldID, record.TableName);


                FastUpdates.Add(record);
                FastUpdates.Add(revisionFastUpdate);


                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_FieldHydrology_V3_Factory.ProcessRevision Failed: " + ex.ToString();
            }


            return result;
        }
    }
}
