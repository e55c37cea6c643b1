/*
 * Applies an incoming version-1 farm-zone-config revision, either by saving a FarmZoneConfig
 * straight away or by queuing a FarmZoneConfig_FastUpdate row and its revision for a batch write.
 * Both paths deserialize the JSON payload and set Deleted from the revision. They copy the link
 * IDs and the Obsolete flag only when the revision is not deleted. Errors are caught and turned
 * into a failed ProcessRevisionResult that carries the exception text.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_FarmZoneConfig_V1_Factory
    {
        /// <summary>
        /// This is the injected logger; only the direct-save path writes errors to it.
        /// </summary>
        Microsoft.Extensions.Logging.ILogger<Obj_FarmZoneConfig_V1_Factory> _logger;
        public Obj_FarmZoneConfig_V1_Factory(
             Microsoft.Extensions.Logging.ILogger<Obj_FarmZoneConfig_V1_Factory> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Returns Success true once Save has been called. Any exception, including bad JSON, gives
        /// Success false and an ErrorMessage.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                Obj_FarmZoneConfig_V1 obj = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_FarmZoneConfig_V1>(revision.ObjectData);

                Field parentFarm = new Field(revision.DBInfo, obj.FarmID);

                FarmZoneConfig farmzoneconfig = new FarmZoneConfig(revision.DBInfo, obj.FarmZoneConfigID);
                // Assigned from the payload after construction, so the object carries the
                // payload's key whatever the constructor left in it.
                farmzoneconfig.FarmZoneConfigID = obj.FarmZoneConfigID;
                if (!revision.Deleted)
                {
                    farmzoneconfig.FarmID = obj.FarmID;
                    farmzoneconfig.ZoneConfigID = obj.ZoneConfigID;

                    farmzoneconfig.Obsolete = obj.Obsolete;
                }
                farmzoneconfig.Deleted = revision.Deleted;

                Revision databaserev = revision.ToDatabaseRevision(obj.FarmZoneConfigID, farmzoneconfig);

                farmzoneconfig.Save(databaserev);

                result.Success = true;
            }
            catch (Exception err)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_FarmZoneConfig_V1_Factory.ProcessRevision Failed: " + err.ToString();
                _logger.LogError(err.ToString());
            }
            return result;
        }

        /// <summary>
        /// Nothing is written to the database here. The row and then its revision are appended to
        /// FastUpdates, so Success means only that they were queued. A failure is reported through
        /// the result alone.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                Obj_FarmZoneConfig_V1 obj = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_FarmZoneConfig_V1>(revision.ObjectData);

                Field parentFarm = new Field(revision.DBInfo, obj.FarmID);

                FarmZoneConfig_FastUpdate farmzoneconfig = new FarmZoneConfig_FastUpdate();
                farmzoneconfig.FarmZoneConfigID = obj.FarmZoneConfigID;
                if (!revision.Deleted)
                {
                    farmzoneconfig.FarmID = obj.FarmID;
                    farmzoneconfig.ZoneConfigID = obj.ZoneConfigID;

                    farmzoneconfig.Obsolete = obj.Obsolete;
                }
                farmzoneconfig.Deleted = revision.Deleted;

                Revision_FastUpdate databaserev = revision.ToDatabaseRevisionFast(obj.FarmZoneConfigID, farmzoneconfig.TableName);

                FastUpdates.Add(farmzoneconfig);
                FastUpdates.Add(databaserev);

                result.Success = true;
            }
            catch (Exception err)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_FarmZoneConfig_V1_Factory.ProcessRevision Failed: " + err.ToString();

            }
            return result;
        }
    }
}
