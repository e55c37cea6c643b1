/*
 * Applies incoming sync revisions for fertility plan field work orders.
 * Obj_FertilityPlanFieldWorkOrder_Factory is registered under the received object name and
 * forwards each revision to the V1 factory's batching overload. That overload deserializes the
 * revision's JSON into a FertilityPlanFieldWorkOrder_FastUpdate, builds a matching revision entry,
 * and appends both to the caller's list. The V1 factory's other overload instead loads the row and
 * saves it at once through FertilityPlanFieldWorkOrder. Both overloads report failure through
 * ProcessRevisionResult rather than by throwing.
 */
namespace SoldaNex
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using CropRecordsPCL.Models;

    using CropRecordsPCL.Sync;
    using Microsoft.Extensions.Logging;
    using Newtonsoft.Json;
using CropRecordsClientDB;

    [Attribute_SyncObjectName_Received("fertilityplanfieldworkorder")]
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_FertilityPlanFieldWorkOrder_Factory : IObj_Factory
    {
        private Obj_FertilityPlanFieldWorkOrder_V1_Factory adv;

        public Obj_FertilityPlanFieldWorkOrder_Factory(Obj_FertilityPlanFieldWorkOrder_V1_Factory obj_FertilityPlanFieldWorkOrder_V1_Factory)
        {
            adv = obj_FertilityPlanFieldWorkOrder_V1_Factory;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            return adv.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }

    }

    [CropRecordsPCL.SRDISingleton]
    internal class Obj_FertilityPlanFieldWorkOrder_V1_Factory
    {
        private ILogger<Obj_FertilityPlanFieldWorkOrder_V1_Factory> logger;

        public Obj_FertilityPlanFieldWorkOrder_V1_Factory(ILogger<Obj_FertilityPlanFieldWorkOrder_V1_Factory> logger)
        {
            this.logger = logger;
        }

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult Result = new ProcessRevisionResult();

            try
            {
                Obj_FertilityPlanFieldWorkOrder_V1 obj = JsonConvert.DeserializeObject<Obj_FertilityPlanFieldWorkOrder_V1>(revision.ObjectData);

                FertilityPlanFieldWorkOrder fertilityplanfieldworkorder = new FertilityPlanFieldWorkOrder(revision.DBInfo, obj.FertilityPlanFieldWorkOrderID);
                // Load resets the ID to Guid.Empty when the row does not exist yet, so it is
                // assigned again; otherwise Save would generate a new GUID instead of keeping the
                // sender's.
                fertilityplanfieldworkorder.FertilityPlanFieldWorkOrderID = obj.FertilityPlanFieldWorkOrderID; // Fix to blank out record.

                // A deleted revision takes none of the link fields from the payload, so they keep
                // whatever Load found, or the cleared defaults for a missing row.
                if (revision.Deleted == false)
                {
                    fertilityplanfieldworkorder.FieldWorkOrderID = obj.FieldWorkOrderID;
                    fertilityplanfieldworkorder.FertilityPlanID = obj.FertilityPlanID;
                    fertilityplanfieldworkorder.SortOrder = obj.SortOrder;
                }

                fertilityplanfieldworkorder.Deleted = revision.Deleted;

                // The database revision is built from the incoming one and passed to
                // Save(Revision), which writes the row without calling NewRevision.
                Revision newrevision = revision.ToDatabaseRevision(obj.FertilityPlanFieldWorkOrderID, fertilityplanfieldworkorder);
                fertilityplanfieldworkorder.Save(newrevision);

                Result.Success = true;

            }
            catch (Exception ex)
            {
                Result.Success = false;
                Result.ErrorMessage = "Obj_FertilityPlanFieldWorkOrder_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                logger.LogError(ex.ToString());
            }
            return Result;
        }




        /// <summary>
        /// Nothing is written to the database here; the row and its revision are only appended to
        /// FastUpdates.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult Result = new ProcessRevisionResult();

            try
            {
                Obj_FertilityPlanFieldWorkOrder_V1 obj = JsonConvert.DeserializeObject<Obj_FertilityPlanFieldWorkOrder_V1>(revision.ObjectData);

                // A new entry starts with empty links and SortOrder set to the current ticks, so
                // for a deleted revision those defaults are written alongside deleted=1.
                FertilityPlanFieldWorkOrder_FastUpdate fertilityplanfieldworkorder = new FertilityPlanFieldWorkOrder_FastUpdate();
                fertilityplanfieldworkorder.FertilityPlanFieldWorkOrderID = obj.FertilityPlanFieldWorkOrderID; // Fix to blank out record.

                if (revision.Deleted == false)
                {
                    fertilityplanfieldworkorder.FieldWorkOrderID = obj.FieldWorkOrderID;
                    fertilityplanfieldworkorder.FertilityPlanID = obj.FertilityPlanID;
                    fertilityplanfieldworkorder.SortOrder = obj.SortOrder;
                }

                fertilityplanfieldworkorder.Deleted = revision.Deleted;

                // The revision entry is keyed by the same row ID and by the entry's table name,
                // fertilityplanfieldworkorders.
                Revision_FastUpdate newrevision = revision.ToDatabaseRevisionFast(obj.FertilityPlanFieldWorkOrderID, fertilityplanfieldworkorder.TableName);
                // The row goes in before its revision, and both are added only after
                // deserialization and revision creation succeed, so a failed revision adds
                // neither.
                FastUpdates.Add(fertilityplanfieldworkorder);
                FastUpdates.Add(newrevision);

                Result.Success = true;

            }
            catch (Exception ex)
            {
                Result.Success = false;
                Result.ErrorMessage = "Obj_FertilityPlanFieldWorkOrder_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return Result;
        }
    }
}
