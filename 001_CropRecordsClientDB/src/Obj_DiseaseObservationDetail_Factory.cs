/*
 * Applies received diseaseobservationdetail sync revisions locally. The outer factory is
 * registered for that name and forwards to the version 1 factory passed to its constructor. The V1
 * factory deserializes Obj_DiseaseObservationDetail_V1 from the revision JSON. It then either
 * loads, fills and saves a DiseaseObservationDetail right away, or fills a
 * DiseaseObservationDetail_FastUpdate and queues it with a revision record for a batched write.
 * Errors are caught and returned in ProcessRevisionResult.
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
    [Attribute_SyncObjectName_Received("diseaseobservationdetail")]
    [CropRecordsPCL.SRDISingleton]
    class Obj_DiseaseObservationDetail_Factory : IObj_Factory
    {
        Obj_DiseaseObservationDetail_V1_Factory obj_DiseaseObservationDetail_V1_Factory;

        public Obj_DiseaseObservationDetail_Factory(Obj_DiseaseObservationDetail_V1_Factory obj_DiseaseObservationDetail_V1_Factory)
        {
            this.obj_DiseaseObservationDetail_V1_Factory = obj_DiseaseObservationDetail_V1_Factory;
        }

        /// <summary>
        /// Uses the batched overload, so this call only adds to FastUpdates and writes nothing
        /// itself.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return obj_DiseaseObservationDetail_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

    [CropRecordsPCL.SRDISingleton]
    class Obj_DiseaseObservationDetail_V1_Factory
    {
        /// <summary>
        /// The constructor loads by ID and keeps that ID when no row is found, so Save updates an
        /// existing row or inserts a new one under the received ID. Save(Revision) does not call
        /// NewRevision.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                Obj_DiseaseObservationDetail_V1 OBJ_OBJ = JsonConvert.DeserializeObject<Obj_DiseaseObservationDetail_V1>(revision.ObjectData);
                DiseaseObservationDetail diseaseObservationDetail = new DiseaseObservationDetail(revision.DBInfo, OBJ_OBJ.DiseaseObservationDetailID);

                diseaseObservationDetail.DiseaseObservationDetailID = OBJ_OBJ.DiseaseObservationDetailID;

                diseaseObservationDetail.WeedObservationID = OBJ_OBJ.WeedObservationID;
                // SpecifyKind marks the value as UTC without converting it, and Save then stores
                // its Ticks unchanged.
                diseaseObservationDetail.DateCreated = DateTime.SpecifyKind(OBJ_OBJ.DateCreated, DateTimeKind.Utc);
                diseaseObservationDetail.Severity = OBJ_OBJ.Severity;
                diseaseObservationDetail.Distribution = OBJ_OBJ.Distribution;
                diseaseObservationDetail.DiseaseName = OBJ_OBJ.DiseaseName;

                // When Deleted is true, Save writes deleted = 1 through the normal UPDATE or
                // INSERT, so a received delete becomes a soft delete.
                diseaseObservationDetail.Deleted = revision.Deleted;

                Revision databaseRevision = revision.ToDatabaseRevision(OBJ_OBJ.DiseaseObservationDetailID, diseaseObservationDetail);
                diseaseObservationDetail.Save(databaseRevision);
                result.Success = true;
            }
            catch (Exception e)
            {
                // Any exception becomes a failed result that carries the full exception text.
                result.Success = false;
                result.ErrorMessage = "Obj_DiseaseObservationDetail_V1_Factory.ProcessRevision Failed: " + e.ToString();
            }
            return result;
        }

        /// <summary>
        /// The fast path reads nothing from the database. The INSERT OR REPLACE in FastInsert2
        /// later handles both new and existing rows.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                Obj_DiseaseObservationDetail_V1 OBJ_OBJ = JsonConvert.DeserializeObject<Obj_DiseaseObservationDetail_V1>(revision.ObjectData);
                DiseaseObservationDetail_FastUpdate diseaseObservationDetail = new DiseaseObservationDetail_FastUpdate();

                diseaseObservationDetail.DiseaseObservationDetailID = OBJ_OBJ.DiseaseObservationDetailID;

                diseaseObservationDetail.WeedObservationID = OBJ_OBJ.WeedObservationID;
                diseaseObservationDetail.DateCreated = DateTime.SpecifyKind(OBJ_OBJ.DateCreated, DateTimeKind.Utc);
                diseaseObservationDetail.Severity = OBJ_OBJ.Severity;
                diseaseObservationDetail.Distribution = OBJ_OBJ.Distribution;
                diseaseObservationDetail.DiseaseName = OBJ_OBJ.DiseaseName;

                diseaseObservationDetail.Deleted = revision.Deleted;

                // The row and its revision record are appended as a pair, row first, both keyed by
                // the same ID.
                Revision_FastUpdate databaseRevision = revision.ToDatabaseRevisionFast(OBJ_OBJ.DiseaseObservationDetailID, diseaseObservationDetail.TableName);
                FastUpdates.Add(diseaseObservationDetail);
                FastUpdates.Add(databaseRevision);
                result.Success = true;
            }
            catch (Exception e)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_DiseaseObservationDetail_V1_Factory.ProcessRevision Failed: " + e.ToString();
            }
            return result;
        }
    }
}
