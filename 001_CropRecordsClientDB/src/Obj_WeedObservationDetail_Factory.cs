/*
 * Handles received "weedobservationdetail" revisions. A dispatcher forwards every revision,
 * whatever its ObjectVersion, to the version 1 batched path. The version 1 factory offers two
 * routes: one builds a WeedObservationDetail entity and saves it directly with its revision
 * record, and the other queues a WeedObservationDetail_FastUpdate row plus its revision record in
 * the caller's list. Both routes copy every field, whether or not the revision is a deletion, and
 * both catch exceptions and report them through ProcessRevisionResult.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL;

using System.Data.SQLite;
using Newtonsoft.Json;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Registers this dispatcher as the handler for received objects named "weedobservationdetail".
    /// </summary>
    [Attribute_SyncObjectName_Received("weedobservationdetail")]
    [SRDISingleton]
    class Obj_WeedObservationDetail_Factory : IObj_Factory
    {
        /// <summary>
        /// The single version-specific factory, supplied through the constructor, that handles
        /// every revision.
        /// </summary>
        Obj_WeedObservationDetail_V1_Factory amf;
        public Obj_WeedObservationDetail_Factory(Obj_WeedObservationDetail_V1_Factory obj_WeedObservationDetail_V1_Factory)
        {
            amf = obj_WeedObservationDetail_V1_Factory;
        }

        /// <summary>
        /// Does not check ObjectVersion, so revisions of any version are read with the version 1
        /// payload type.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return amf.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

    [SRDISingleton]
    class Obj_WeedObservationDetail_V1_Factory
    {
        /// <summary>
        /// Direct-save route. It builds an entity bound to the revision's DBInfo and id, fills it
        /// from the payload, and saves it together with a revision record built from that same
        /// entity. Exceptions, including a failed Save, are caught and returned as Success false.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult returnval = new ProcessRevisionResult();
            try
            {
                var sweedobservationdetail = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_WeedObservationDetail_V1>(revision.ObjectData);

                // The entity is constructed with the revision's DBInfo and the payload's id, then
                // its fields are overwritten from the payload.
                var weedobservationdetail = new WeedObservationDetail(revision.DBInfo, sweedobservationdetail.WeedObservationDetailID);
                weedobservationdetail.WeedObservationDetailID = sweedobservationdetail.WeedObservationDetailID;
                weedobservationdetail.WeedObservationID = sweedobservationdetail.WeedObservationID;
                weedobservationdetail.DateCreated = DateTime.SpecifyKind(sweedobservationdetail.DateCreated, DateTimeKind.Utc);
                weedobservationdetail.WeedStage = sweedobservationdetail.WeedStage;
                weedobservationdetail.Severity = sweedobservationdetail.Severity;
                weedobservationdetail.WeedID = sweedobservationdetail.WeedID;
                weedobservationdetail.Distribution = sweedobservationdetail.Distribution;
                weedobservationdetail.WeedName = sweedobservationdetail.WeedName;
                weedobservationdetail.WeedType = sweedobservationdetail.WeedType;
                // All fields are copied even for deletions. The Deleted flag comes from the
                // revision, not the payload.
                weedobservationdetail.Deleted = revision.Deleted;

                // The revision record is built from the entity after it is filled, so it is based
                // on the final field values.
                var r = revision.ToDatabaseRevision(sweedobservationdetail.WeedObservationDetailID, weedobservationdetail);
                weedobservationdetail.Save(r);
                returnval.Success = true;
            }
            catch (Exception ex)
            {
                returnval.Success = false;
                returnval.ErrorMessage = "Obj_WeedObservationDetail_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return returnval;
        }


        /// <summary>
        /// Batched route used by the dispatcher. It appends the row and then its revision record to
        /// the caller's list, and writes nothing itself. A caught exception returns Success false
        /// with the exception text.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult returnval = new ProcessRevisionResult();
            try
            {
                var sweedobservationdetail = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_WeedObservationDetail_V1>(revision.ObjectData);

                // Unlike the entity route, this row is created empty and is not tied to DBInfo.
                var weedobservationdetail = new WeedObservationDetail_FastUpdate();
                weedobservationdetail.WeedObservationDetailID = sweedobservationdetail.WeedObservationDetailID;
                weedobservationdetail.WeedObservationID = sweedobservationdetail.WeedObservationID;
                weedobservationdetail.DateCreated = DateTime.SpecifyKind(sweedobservationdetail.DateCreated, DateTimeKind.Utc);
                weedobservationdetail.WeedStage = sweedobservationdetail.WeedStage;
                weedobservationdetail.Severity = sweedobservationdetail.Severity;
                weedobservationdetail.WeedID = sweedobservationdetail.WeedID;
                weedobservationdetail.Distribution = sweedobservationdetail.Distribution;
                weedobservationdetail.WeedName = sweedobservationdetail.WeedName;
                weedobservationdetail.WeedType = sweedobservationdetail.WeedType;
                // Fields above are copied whether or not the revision is a deletion. Only this
                // flag marks it.
                weedobservationdetail.Deleted = revision.Deleted;

                // The revision record is built before either entry is appended. If this call
                // throws, nothing from this revision reaches FastUpdates.
                var r = revision.ToDatabaseRevisionFast(sweedobservationdetail.WeedObservationDetailID, weedobservationdetail.TableName);

                // The row goes in first, then its revision record, so each pair stays adjacent in
                // the list.
                FastUpdates.Add(weedobservationdetail);
                FastUpdates.Add(r);
                returnval.Success = true;
            }
            catch(Exception ex)
            {
                returnval.Success = false;
                returnval.ErrorMessage = "Obj_WeedObservationDetail_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            
            return returnval;
        }
    }
}
