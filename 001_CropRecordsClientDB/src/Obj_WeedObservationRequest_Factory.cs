/*
 * Turns a received sync revision for a weed observation request into local data. The outer factory
 * is the entry point for incoming objects of that name and forwards each revision to the versioned
 * factory, always through its batching overload. That overload deserializes the revision's JSON
 * payload and copies its fields into a fast-update row. It pairs the row with a fast-update
 * revision record and appends both to the caller's list for a later bulk write. The other overload
 * writes straight through the row object's Save instead. Both overloads report failure through the
 * returned result rather than throwing.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Microsoft.Extensions.Logging;

using CropRecordsPCL;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Helper;

using CropRecordsPCL.Models;


namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("weedobservationrequest")]
    [SRDISingleton]
    class Obj_WeedObservationRequest_Factory : IObj_Factory
    {
        /// <summary>
        /// Only the injected versioned factory is stored, so the shared instance keeps no
        /// per-revision state between calls.
        /// </summary>
        private readonly Obj_WeedObservationRequest_V1_Factory _obj_WeedObservationRequest_V1_Factory;
        public Obj_WeedObservationRequest_Factory(Obj_WeedObservationRequest_V1_Factory obj_WeedObservationRequest_V1_Factory)
        {
            _obj_WeedObservationRequest_V1_Factory = obj_WeedObservationRequest_V1_Factory;
        }

        /// <summary>
        /// The callee appends to FastUpdates rather than replacing the list, and its result,
        /// including any error message, is returned unchanged.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return _obj_WeedObservationRequest_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }


    [SRDISingleton]
    class Obj_WeedObservationRequest_V1_Factory
    {
        private readonly ILogger<Obj_WeedObservationRequest_V1_Factory> _logger;
        public Obj_WeedObservationRequest_V1_Factory(ILogger<Obj_WeedObservationRequest_V1_Factory> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Writes immediately. The row object is created from the revision's database info and ID,
        /// overwritten with the payload fields, then saved with the revision record built from it.
        /// Any exception, including a payload of JSON null that makes the field reads fail, becomes
        /// Success = false with the exception text; this overload does not log.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            var toreturn = new ProcessRevisionResult();

            try
            {

                Obj_WeedObservationRequest_V1 weedobservationrequest = JsonConvert.DeserializeObject<Obj_WeedObservationRequest_V1>(revision.ObjectData);
                var WeedObservationRequest = new WeedObservationRequest(revision.DBInfo, weedobservationrequest.WeedObservationRequestID);

                WeedObservationRequest.FieldWorkOrderID = weedobservationrequest.FieldWorkOrderID;
                WeedObservationRequest.Description = weedobservationrequest.Description;
                WeedObservationRequest.Notes = weedobservationrequest.Notes;
                WeedObservationRequest.WeedObservationRequestType = weedobservationrequest.WeedObservationRequestType;

                WeedObservationRequest.WeedObservationRequestID = weedobservationrequest.WeedObservationRequestID;
                // Deleted comes from the revision envelope, not the payload, so a deletion arrives
                // as an ordinary revision with this flag set.
                WeedObservationRequest.Deleted = revision.Deleted;

                // NOTE: order matters! If in transit on reverse order, then the object is deleted out from under the file that is coming in

                Revision DatabaseRevision = revision.ToDatabaseRevision(weedobservationrequest.WeedObservationRequestID, WeedObservationRequest);

                WeedObservationRequest.Save(DatabaseRevision);

                toreturn.Success = true;
            }
            catch (Exception e)
            { toreturn.Success = false; toreturn.ErrorMessage = "Obj_WeedObservationRequest_V1_Factory.ProcessRevision Failed: " + e.ToString(); }
            return toreturn;
        }

        /// <summary>
        /// Batch path: nothing is written to the database here. The row is added to FastUpdates
        /// before its revision record, so a consumer that applies the list in order writes the
        /// object first. A null list throws inside the try and is reported as a failure, which this
        /// overload also logs.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var toreturn = new ProcessRevisionResult();
            try
            {
                var weedobservationrequest = JsonConvert.DeserializeObject<Obj_WeedObservationRequest_V1>(revision.ObjectData);
                // A fresh fast-update row that is not loaded from the database, so the stored row
                // ends up being whatever the payload supplies.
                var WeedObservationRequest = new WeedObservationRequest_FastUpdate();

                WeedObservationRequest.FieldWorkOrderID = weedobservationrequest.FieldWorkOrderID;
                WeedObservationRequest.Description = weedobservationrequest.Description;
                WeedObservationRequest.Notes = weedobservationrequest.Notes;
                WeedObservationRequest.WeedObservationRequestType = weedobservationrequest.WeedObservationRequestType;

                WeedObservationRequest.WeedObservationRequestID = weedobservationrequest.WeedObservationRequestID;
                WeedObservationRequest.Deleted = revision.Deleted;


                // NOTE: order matters! If in transit on reverse order, then the object is deleted out from under the file that is coming in
                Revision_FastUpdate DatabaseRevision = revision.ToDatabaseRevisionFast(weedobservationrequest.WeedObservationRequestID, WeedObservationRequest.TableName);

                FastUpdates.Add(WeedObservationRequest);
                FastUpdates.Add(DatabaseRevision);

                toreturn.Success = true;
            }
            catch (Exception e)
            {
                toreturn.Success = false;
                toreturn.ErrorMessage = "Obj_WeedObservationRequest_V1_Factory.ProcessRevision Failed: " + e.ToString();
                _logger.LogError(e.ToString());
            }
            return toreturn;
        }
    }
}
