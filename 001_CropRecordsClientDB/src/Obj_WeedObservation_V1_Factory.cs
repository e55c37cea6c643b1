/*
 * Turns a version-1 weed observation sync revision into local data. Both overloads deserialize the
 * revision's JSON payload, copy every field onto a row object, take the deleted flag from the
 * revision itself, and pair the row with a database revision record. The first overload saves
 * immediately through WeedObservation.Save; the second only appends the row and its revision
 * record to a caller-owned list of fast updates. Any exception is caught and reported through
 * ProcessRevisionResult instead of propagating.
 */
using CropRecordsClientDB.Sync;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [SRDISingleton]
    internal class Obj_WeedObservation_V1_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                // Malformed JSON throws here. A payload of JSON null yields a null syncobj, so the
                // next lines throw. Both cases land in the catch block.
                Obj_WeedObservation_V1 syncobj = JsonConvert.DeserializeObject<Obj_WeedObservation_V1>(revision.ObjectData);

                // sync data
                WeedObservation weedobservation = new WeedObservation(revision.DBInfo, syncobj.WeedObservationID);
                weedobservation.WeedObservationID = syncobj.WeedObservationID;
                weedobservation.CropPlantingID = syncobj.CropPlantingID;
                // SpecifyKind only relabels the value as UTC without shifting it: an unspecified
                // 08:00 stays 08:00, now marked Utc.
                weedobservation.ObservationDate = DateTime.SpecifyKind(syncobj.ObservationDate, DateTimeKind.Utc);
                weedobservation.ObservationType = syncobj.ObservationType;
                weedobservation.Severity = syncobj.Severity;
                weedobservation.FieldMapFileReferenceID = syncobj.FieldMapFileReferenceID;
                weedobservation.FieldVolunteerRating = syncobj.FieldVolunteerRating;
                weedobservation.Notes = syncobj.Notes;
                weedobservation.FarmContactID = syncobj.FarmContactID;
                weedobservation.Complete = syncobj.Complete;
                weedobservation.FieldID = syncobj.FieldID;
                weedobservation.FieldOperationID = syncobj.FieldOperationID;
                weedobservation.WeedObservationRequestID = syncobj.WeedObservationRequestID;
                weedobservation.GPSLocationID = syncobj.GPSLocationID;                
                // The deleted flag comes from the revision, not from the payload, so the revision
                // alone decides whether the row is marked deleted.
                weedobservation.Deleted = revision.Deleted;

                // add db revision
                Revision dbdevrevision = revision.ToDatabaseRevision(syncobj.WeedObservationID, weedobservation);


                // commit the synced object
                weedobservation.Save(dbdevrevision);

                // success
                result.Success = true;
            }
            catch (Exception ex)
            {
                // Success is set false explicitly, and ex.ToString() puts the exception type,
                // message and stack trace into the error text.
                result.Success = false;
                result.ErrorMessage = "Obj_WeedObservation_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return result;
        }
        /// <summary>
        /// Fast path: nothing is written to the database here, and the FastUpdates list is only
        /// appended to.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                Obj_WeedObservation_V1 syncobj = JsonConvert.DeserializeObject<Obj_WeedObservation_V1>(revision.ObjectData);

                // sync data
                WeedObservation_FastUpdate weedobservation = new WeedObservation_FastUpdate();
                weedobservation.WeedObservationID = syncobj.WeedObservationID;
                weedobservation.CropPlantingID = syncobj.CropPlantingID;
                weedobservation.ObservationDate = DateTime.SpecifyKind(syncobj.ObservationDate, DateTimeKind.Utc);
                weedobservation.ObservationType = syncobj.ObservationType;
                weedobservation.Severity = syncobj.Severity;
                weedobservation.FieldMapFileReferenceID = syncobj.FieldMapFileReferenceID;
                weedobservation.FieldVolunteerRating = syncobj.FieldVolunteerRating;
                weedobservation.Notes = syncobj.Notes;
                weedobservation.FarmContactID = syncobj.FarmContactID;
                weedobservation.Complete = syncobj.Complete;
                weedobservation.FieldID = syncobj.FieldID;
                weedobservation.FieldOperationID = syncobj.FieldOperationID;
                weedobservation.WeedObservationRequestID = syncobj.WeedObservationRequestID;
                weedobservation.GPSLocationID = syncobj.GPSLocationID;
                weedobservation.Deleted = revision.Deleted;

                // add db revision
                Revision_FastUpdate dbdevrevision = revision.ToDatabaseRevisionFast(syncobj.WeedObservationID, weedobservation.TableName);

                // commit the synced object
                FastUpdates.Add(weedobservation);
                // Both adds come after all field copies, so an earlier exception leaves
                // FastUpdates unchanged. The row is placed ahead of its revision record in the
                // list.
                FastUpdates.Add(dbdevrevision);

                // success
                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_WeedObservation_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return result;
        }
    }
}
