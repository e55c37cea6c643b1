/*
 * Applies received crophealthobservationdetail sync revisions locally. The outer factory is
 * registered for that name and forwards every call to the version 1 factory given to its
 * constructor. The V1 factory parses the revision's JSON into Obj_CropHealthObservationDetail_V1.
 * It then either saves a CropHealthObservationDetail at once or, in the batched form, queues a
 * fast-update row and its revision record. Failures are returned in ProcessRevisionResult and not
 * thrown.
 */
using System;
using System.Data.SQLite;
using Newtonsoft.Json;
using CropRecordsClientDB;

using CropRecordsPCL.Sync;
using CropRecordsPCL.Models;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("crophealthobservationdetail")]
    [CropRecordsPCL.SRDISingleton]
    class Obj_CropHealthObservationDetail_Factory : IObj_Factory
    {
        Obj_CropHealthObservationDetail_V1_Factory obj_CropHealthObservationDetail_V1_Factory;

        public Obj_CropHealthObservationDetail_Factory(Obj_CropHealthObservationDetail_V1_Factory obj_CropHealthObservationDetail_V1_Factory)
        {
            this.obj_CropHealthObservationDetail_V1_Factory = obj_CropHealthObservationDetail_V1_Factory;
        }

        /// <summary>
        /// Uses the batched overload, so this call writes nothing and only adds to FastUpdates.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return obj_CropHealthObservationDetail_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

    [CropRecordsPCL.SRDISingleton]
    class Obj_CropHealthObservationDetail_V1_Factory
    {
        /// <summary>
        /// Builds the row object from the received ID and overwrites its fields from the revision.
        /// It then saves the object with a database revision built from it.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                Obj_CropHealthObservationDetail_V1 OBJ_OBJ = JsonConvert.DeserializeObject<Obj_CropHealthObservationDetail_V1>(revision.ObjectData);
                CropHealthObservationDetail cropHealthObservationDetail = new CropHealthObservationDetail(revision.DBInfo, OBJ_OBJ.CropHealthObservationDetailID);

                cropHealthObservationDetail.CropHealthObservationDetailID = OBJ_OBJ.CropHealthObservationDetailID;

                cropHealthObservationDetail.WeedObservationID = OBJ_OBJ.WeedObservationID;
                // SpecifyKind only tags the parsed value as UTC without shifting it, so 10:00
                // Unspecified becomes 10:00 UTC.
                cropHealthObservationDetail.DateCreated = DateTime.SpecifyKind(OBJ_OBJ.DateCreated, DateTimeKind.Utc);
                cropHealthObservationDetail.Severity = OBJ_OBJ.Severity;
                cropHealthObservationDetail.Distribution = OBJ_OBJ.Distribution;
                cropHealthObservationDetail.CropHealthName = OBJ_OBJ.CropHealthName;

                // The deleted flag comes from the revision, not from the JSON payload.
                cropHealthObservationDetail.Deleted = revision.Deleted;

                Revision databaseRevision = revision.ToDatabaseRevision(OBJ_OBJ.CropHealthObservationDetailID, cropHealthObservationDetail);
                cropHealthObservationDetail.Save(databaseRevision);
                result.Success = true;
            }
            catch (Exception e)
            {
                // Any exception from parsing or saving becomes a failed result that carries the
                // full exception text.
                result.Success = false;
                result.ErrorMessage = "Obj_CropHealthObservationDetail_V1_Factory.ProcessRevision Failed: " + e.ToString();
            }
            return result;
        }

        /// <summary>
        /// Writes nothing: builds the fast-update row and its revision record, then appends both to
        /// FastUpdates, row first.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                Obj_CropHealthObservationDetail_V1 OBJ_OBJ = JsonConvert.DeserializeObject<Obj_CropHealthObservationDetail_V1>(revision.ObjectData);
                CropHealthObservationDetail_FastUpdate cropHealthObservationDetail = new CropHealthObservationDetail_FastUpdate();

                cropHealthObservationDetail.CropHealthObservationDetailID = OBJ_OBJ.CropHealthObservationDetailID;

                cropHealthObservationDetail.WeedObservationID = OBJ_OBJ.WeedObservationID;
                cropHealthObservationDetail.DateCreated = DateTime.SpecifyKind(OBJ_OBJ.DateCreated, DateTimeKind.Utc);
                cropHealthObservationDetail.Severity = OBJ_OBJ.Severity;
                cropHealthObservationDetail.Distribution = OBJ_OBJ.Distribution;
                cropHealthObservationDetail.CropHealthName = OBJ_OBJ.CropHealthName;

                cropHealthObservationDetail.Deleted = revision.Deleted;

                // The revision record is built from the row's ID and table name, not from the row
                // object.
                Revision_FastUpdate databaseRevision = revision.ToDatabaseRevisionFast(OBJ_OBJ.CropHealthObservationDetailID, cropHealthObservationDetail.TableName);
                FastUpdates.Add(cropHealthObservationDetail);
                FastUpdates.Add(databaseRevision);
                result.Success = true;
            }
            catch (Exception e)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_CropHealthObservationDetail_V1_Factory.ProcessRevision Failed: " + e.ToString();
            }
            return result;
        }
    }
}
