/*
 * Applies incoming fertility-plan crop-planting revisions on this client. The registered factory,
 * matched by the received object name, hands every revision to the version 1 factory's batching
 * overload. That overload parses the JSON payload, checks that the crop planting can be loaded,
 * and queues a fast-update row plus a revision record in the caller's list instead of writing
 * them. The other overload loads the row and saves it at once. Both report failure through
 * ProcessRevisionResult instead of throwing.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Scrutor;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("fertilityplancropplanting")]
    [CropRecordsPCL.SRDISingleton]
    class Obj_FertilityPlanCropPlanting_Factory : IObj_Factory
    {
        /// <summary>
        /// The version 1 handler supplied through the constructor; it is the only handler this
        /// factory forwards to.
        /// </summary>
        Obj_FertilityPlanCropPlanting_V1_Factory v1Factory;


        public Obj_FertilityPlanCropPlanting_Factory(Obj_FertilityPlanCropPlanting_V1_Factory obj_FertilityPlanCropPlanting_V1_Factory)
        {
            this.v1Factory = obj_FertilityPlanCropPlanting_V1_Factory;
        }

        /// <summary>
        /// Always uses the batching overload, so nothing is written here; the changes end up in
        /// FastUpdates for the caller to apply.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return v1Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

    [CropRecordsPCL.SRDISingleton]
    class Obj_FertilityPlanCropPlanting_V1_Factory
    {
        ILogger<Obj_FertilityPlanCropPlanting_V1_Factory> logger;


        public Obj_FertilityPlanCropPlanting_V1_Factory(ILogger<Obj_FertilityPlanCropPlanting_V1_Factory> logger)
        {
            this.logger = logger;
        }

        /// <summary>
        /// Direct path: loads the existing row by the payload's ID, copies the fields onto it, and
        /// saves it with its database revision in one Save call. Failures are logged and returned
        /// rather than thrown.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult returnValue = new ProcessRevisionResult();

            try
            {
                CropRecordsPCL.Sync.Obj_FertilityPlanCropPlanting_V1 obj = Newtonsoft.Json.JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_FertilityPlanCropPlanting_V1>(revision.ObjectData);

                // make sure cropplanting is valid.
                new CropPlanting(revision.DBInfo, obj.CropPlantingID);

                var fertilityplancropplanting = new FertilityPlanCropPlanting(revision.DBInfo, obj.FertilityPlanCropPlantingID);

                fertilityplancropplanting.FertilityPlanCropPlantingID = obj.FertilityPlanCropPlantingID;

                //  Only write other values if this is not a delete
                if (revision.Deleted == false)
                {
                    fertilityplancropplanting.CropPlantingID = obj.CropPlantingID;
                    fertilityplancropplanting.FertilityPlanID = obj.FertilityPlanID;
                    fertilityplancropplanting.SortOrder = obj.SortOrder;
                }
                // On a delete the loaded row keeps its stored planting, plan and sort order, and
                // only the Deleted flag changes.
                fertilityplancropplanting.Deleted = revision.Deleted;
                var databaserevision = revision.ToDatabaseRevision(obj.FertilityPlanCropPlantingID, fertilityplancropplanting);
                fertilityplancropplanting.Save(databaserevision);

                returnValue.Success = true;
            }
            catch (Exception ex)
            {
                returnValue.Success = false;
                returnValue.ErrorMessage = "Obj_FertilityPlanCropPlanting_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                logger.LogError(ex.ToString());
            }

            return returnValue;
        }

        /// <summary>
        /// Batching path: builds a FertilityPlanCropPlanting_FastUpdate without reading the
        /// existing row, so on a delete only the ID and the Deleted flag are set. Unlike the direct
        /// path, a failure here is returned in the result without being logged.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult returnValue = new ProcessRevisionResult();



            try
            {
                CropRecordsPCL.Sync.Obj_FertilityPlanCropPlanting_V1 obj = Newtonsoft.Json.JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_FertilityPlanCropPlanting_V1>(revision.ObjectData);

                // make sure cropplanting is valid.
                new CropPlanting(revision.DBInfo, obj.CropPlantingID);



                var fertilityplancropplanting = new FertilityPlanCropPlanting_FastUpdate();

                fertilityplancropplanting.FertilityPlanCropPlantingID = obj.FertilityPlanCropPlantingID;

                //  Only write other values if this is not a delete
                if (revision.Deleted == false)
                {
                    fertilityplancropplanting.CropPlantingID = obj.CropPlantingID;
                    fertilityplancropplanting.FertilityPlanID = obj.FertilityPlanID;
                    fertilityplancropplanting.SortOrder = obj.SortOrder;
                }
                fertilityplancropplanting.Deleted = revision.Deleted;
                // The revision record is built from the row ID and table name alone, not from the
                // row object.
                var databaserevision = revision.ToDatabaseRevisionFast(obj.FertilityPlanCropPlantingID, fertilityplancropplanting.TableName);



                // The row and its revision record are appended in that order, and only after every
                // earlier step has succeeded, so a failed revision leaves FastUpdates unchanged.
                FastUpdates.Add(fertilityplancropplanting);
                FastUpdates.Add(databaserevision);
                returnValue.Success = true;

            }
            catch (Exception ex)
            {
                returnValue.Success = false;
                returnValue.ErrorMessage = "Obj_FertilityPlanCropPlanting_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return returnValue;
        }
    }
    
}
