/*
 * Applies incoming "sprayreportworkorder" sync revisions, each linking a spray report to a field
 * work order at a sort position. Obj_SprayReportWorkOrder_Factory passes every revision to
 * Obj_SprayReportWorkOrder_V1_Factory, which deserializes the JSON into
 * Obj_SprayReportWorkOrder_V1. The V1 factory then either saves a SprayReportWorkOrder with its
 * revision right away, or queues a SprayReportWorkOrder_FastUpdate and a Revision_FastUpdate for a
 * batch write. Unlike the PDF factory, it copies the link fields even when the revision is
 * deleted.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("sprayreportworkorder")]
    [SRDISingleton()]
    class Obj_SprayReportWorkOrder_Factory : IObj_Factory
    {
        private Obj_SprayReportWorkOrder_V1_Factory _Obj_SprayReportWorkOrder_V1_Factory;
        public Obj_SprayReportWorkOrder_Factory(Obj_SprayReportWorkOrder_V1_Factory obj_SprayReportWorkOrder_V1_Factory)
        {
            this._Obj_SprayReportWorkOrder_V1_Factory = obj_SprayReportWorkOrder_V1_Factory;
        }
        /// <summary>
        /// This will process the revision and create it after evaluating what revisions should be added.
        /// </summary>
        /// <param name="revision"></param>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision,ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
           // Always uses the batched overload; the rows it queues are written later by the caller.
           return _Obj_SprayReportWorkOrder_V1_Factory.ProcessRevision(revision, clientDeviceUser,ref FastUpdates);
      
        }
    }

    [SRDISingleton()]
    class Obj_SprayReportWorkOrder_V1_Factory
    {

        /// <summary>
        /// Immediate path: any exception becomes Success=false with the exception text in
        /// ErrorMessage. Nothing is logged, since this class holds no logger.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult revisionresult = new ProcessRevisionResult();
            try
            {

                Obj_SprayReportWorkOrder_V1 obj = JsonConvert.DeserializeObject<Obj_SprayReportWorkOrder_V1>(revision.ObjectData);

                SprayReportWorkOrder sprayreportworkorder = new SprayReportWorkOrder(revision.DBInfo, obj.SprayReportWorkOrderID);
                // Set after construction so the row carries the incoming ID whatever the
                // constructor loaded.
                sprayreportworkorder.SprayReportWorkOrderID = obj.SprayReportWorkOrderID;
                sprayreportworkorder.SprayReportID = obj.SprayReportID;
                sprayreportworkorder.FieldWorkOrderID = obj.FieldWorkOrderID;
                sprayreportworkorder.SortOrder = obj.SortOrder;
                // Deleted comes from the revision, not from the JSON, so a deleted revision still
                // writes its link fields and only flags the row.
                sprayreportworkorder.Deleted = revision.Deleted;

                Revision databaserevision = revision.ToDatabaseRevision(obj.SprayReportWorkOrderID, sprayreportworkorder);
                sprayreportworkorder.Save(databaserevision);
                revisionresult.Success = true;
            }
            catch (Exception e)
            {
                revisionresult.Success = false;
                revisionresult.ErrorMessage = "Obj_SprayReportWorkOrder_V1_Factory.ProcessRevision Failed: " + e.ToString();

            }
            return revisionresult;
        }

        /// <summary>
        /// Batched path: the row record goes in before its revision record, and both go in only
        /// after deserialization and ToDatabaseRevisionFast succeed, so a failed call adds nothing
        /// to FastUpdates.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult revisionresult = new ProcessRevisionResult();
            try
            {

                Obj_SprayReportWorkOrder_V1 obj = JsonConvert.DeserializeObject<Obj_SprayReportWorkOrder_V1>(revision.ObjectData);
                //db insert

                SprayReportWorkOrder_FastUpdate sprayreportworkorder = new SprayReportWorkOrder_FastUpdate();
                sprayreportworkorder.SprayReportWorkOrderID = obj.SprayReportWorkOrderID;
                sprayreportworkorder.SprayReportID = obj.SprayReportID;
                sprayreportworkorder.FieldWorkOrderID = obj.FieldWorkOrderID;
                sprayreportworkorder.SortOrder = obj.SortOrder;
                sprayreportworkorder.Deleted = revision.Deleted;


                // Keyed by the link's own ID and by the table name the row record reports.
                Revision_FastUpdate databaserevision = revision.ToDatabaseRevisionFast(obj.SprayReportWorkOrderID, sprayreportworkorder.TableName);

                FastUpdates.Add(sprayreportworkorder);
                FastUpdates.Add(databaserevision);

                revisionresult.Success = true;
            }
            catch (Exception e)
            {
                revisionresult.Success = false;
                revisionresult.ErrorMessage = "Obj_SprayReportWorkOrder_V1_Factory.ProcessRevision Failed: " + e.ToString();

            }
            return revisionresult;
        }

    }
}
