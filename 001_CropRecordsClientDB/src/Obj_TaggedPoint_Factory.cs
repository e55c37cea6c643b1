/*
 * Applies incoming tagged-point sync revisions to the client database. The outer factory is
 * registered under the received object name "taggedpoint" and only forwards to the V1 factory's
 * batched overload. That overload deserializes the revision's JSON and copies its fields into a
 * fast-update row. It then appends the row and a matching revision record to the caller's list
 * instead of writing them. The other V1 overload builds a TaggedPoint row and saves it at once
 * together with its revision.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using CropRecordsClientDB;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("taggedpoint")]
    [SRDISingleton]
    internal class Obj_TaggedPoint_Factory : IObj_Factory
    {
        private Obj_TaggedPoint_V1_Factory _taggedPointV1Factory;
        public Obj_TaggedPoint_Factory(Obj_TaggedPoint_V1_Factory obj_TaggedPoint_V1_Factory)
        {
            this._taggedPointV1Factory = obj_TaggedPoint_V1_Factory;

        }

        /// <summary>
        /// The V1 method catches its own exceptions, so a failure comes back in the returned result
        /// rather than being thrown from here.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision,ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            return this._taggedPointV1Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

    [SRDISingleton]
    internal class Obj_TaggedPoint_V1_Factory
    {
        private readonly ILogger<Obj_TaggedPoint_V1_Factory> _logger;

        public Obj_TaggedPoint_V1_Factory(ILogger<Obj_TaggedPoint_V1_Factory> logger)
        {
            this._logger = logger;
        }

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision,ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();

            try
            {
                // If ObjectData is not valid JSON, or is the JSON literal null so that s is null,
                // the exception lands in the catch below and the result reports failure.
                Obj_TaggedPoint_V1 s = JsonConvert.DeserializeObject<Obj_TaggedPoint_V1>(revision.ObjectData);
                TaggedPoint Row = new TaggedPoint(revision.DBInfo, s.TaggedPointID);
                //Set all values

                Row.TaggedPointID = s.TaggedPointID;
                // For a deleted revision only the ID and the Deleted flag are copied, and the
                // other fields keep whatever the TaggedPoint constructor gave them.
                if (!revision.Deleted)
                {
                    Row.ParentObjectID = s.ParentObjectID;
                    Row.ParentObjectType = s.ParentObjectType;
                    Row.Description = s.Description;
                    Row.TaggedPointType = s.TaggedPointType;
                    Row.Latitude = s.Latitude;
                    Row.Longitude = s.Longitude;
                    // The ticks are read as UTC, so 0 gives midnight on 1 January 0001. A value
                    // outside DateTime's tick range throws and is reported as a failed revision.
                    Row.DateCreated = new DateTime(s.DateCreatedTicks, DateTimeKind.Utc);
                    Row.ContactID = s.ContactID;
                    Row.CreatedBy = s.CreatedBy;
                }
                Row.Deleted = revision.Deleted;

                // The revision is built from the finished row, and Save receives both together.
                Revision newRevision = revision.ToDatabaseRevision(s.TaggedPointID, Row);
                Row.Save(newRevision);

                result.Success = true;
            }
            catch (System.Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_TaggedPoint_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                this._logger.LogError(ex.ToString());
            }


            return result;
        }


        /// <summary>
        /// Batched variant that writes nothing itself. The row and its revision are only queued in
        /// FastUpdates.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();

            try
            {
                Obj_TaggedPoint_V1 s = JsonConvert.DeserializeObject<Obj_TaggedPoint_V1>(revision.ObjectData);
                TaggedPoint_FastUpdate Row = new TaggedPoint_FastUpdate();
                //Set all values

                Row.TaggedPointID=s.TaggedPointID;
                if (!revision.Deleted)
                {
                    Row.ParentObjectID=s.ParentObjectID;
                    Row.ParentObjectType=s.ParentObjectType;
                    Row.Description=s.Description;
                    Row.TaggedPointType=s.TaggedPointType;
                    Row.Latitude=s.Latitude;
                    Row.Longitude=s.Longitude;
                    // The same UTC tick conversion as the immediate overload, with the same
                    // out-of-range failure.
                    Row.DateCreated=new DateTime(s.DateCreatedTicks, DateTimeKind.Utc);
                    Row.ContactID=s.ContactID;
                    Row.CreatedBy=s.CreatedBy;
                }

                Row.Deleted=revision.Deleted;

                // Only the object ID and the row's table name go into the revision, so it can be
                // created once Row exists.
                Revision_FastUpdate newRevision = revision.ToDatabaseRevisionFast(s.TaggedPointID, Row.TableName);
                // The row is added before its revision. Both are added only after every earlier
                // step succeeded, so a revision that fails leaves the list unchanged.
                FastUpdates.Add(Row);
                FastUpdates.Add(newRevision);

                result.Success = true;
            }
            catch (System.Exception ex)
            {
                // The full exception text goes both into the result's ErrorMessage and into the
                // error log.
                result.Success = false;
                result.ErrorMessage = "Obj_TaggedPoint_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                this._logger.LogError(ex.ToString());
            }


            return result;
        }
    }

}
