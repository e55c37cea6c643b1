/*
 * Applies a received version 1 GPS location revision, either by saving a GPSLocation at once or by
 * appending a GPSLocation_FastUpdate and its revision to FastUpdates for a later batch write. Both
 * paths copy the same fields, take the deleted flag from the revision and mark DateCreated as UTC.
 * Any exception becomes a failed result with its text in ErrorMessage.
 */
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [SRDISingleton]
    internal class Obj_GPSLocation_V1_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                Obj_GPSLocation_V1 syncObject = JsonConvert.DeserializeObject<Obj_GPSLocation_V1>(revision.ObjectData);

                // The ID is assigned again after loading so the saved object carries the incoming
                // ID whatever the load left in it.
                var obj = new GPSLocation(revision.DBInfo, syncObject.GPSLocationID);
                obj.GPSLocationID = syncObject.GPSLocationID;
                obj.Latitude = syncObject.Latitude;
                // SpecifyKind relabels the timestamp without shifting it: a value read as 10:00
                // with an unspecified kind stays 10:00 and is then treated as UTC.
                obj.DateCreated = DateTime.SpecifyKind(syncObject.DateCreated, DateTimeKind.Utc);
                obj.Longitude = syncObject.Longitude;
                obj.Altitude = syncObject.Altitude;
                obj.Accuracy = syncObject.Accuracy;
                obj.AltitudeAccuracy = syncObject.AltitudeAccuracy;
                obj.Heading = syncObject.Heading;
                // The deleted state comes from the revision, not from the JSON.
                obj.Deleted = revision.Deleted;

                var dbRevision = revision.ToDatabaseRevision(syncObject.GPSLocationID, obj);

                // Save receives the revision built from the incoming one rather than creating its
                // own.
                obj.Save(dbRevision);
                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_GPSLocation_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return result;
        }

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var result = new ProcessRevisionResult();
            try
            {
                var syncObject = JsonConvert.DeserializeObject<Obj_GPSLocation_V1>(revision.ObjectData);

                // Nothing is read from the database here; the queued object holds only what the
                // JSON supplied.
                var obj = new GPSLocation_FastUpdate();
                obj.GPSLocationID = syncObject.GPSLocationID;
                obj.Latitude = syncObject.Latitude;
                // Same UTC relabelling as the direct path, so both paths store the same
                // DateCreated.
                obj.DateCreated = DateTime.SpecifyKind(syncObject.DateCreated, DateTimeKind.Utc);
                obj.Longitude = syncObject.Longitude;
                obj.Altitude = syncObject.Altitude;
                obj.Accuracy = syncObject.Accuracy;
                obj.AltitudeAccuracy = syncObject.AltitudeAccuracy;
                obj.Heading = syncObject.Heading;
                obj.Deleted = revision.Deleted;

                var dbRevision = revision.ToDatabaseRevisionFast(syncObject.GPSLocationID, obj.TableName);

                // The row goes into the list ahead of its revision, keeping that order for the
                // batch.
                FastUpdates.Add(obj);
                FastUpdates.Add(dbRevision);
                result.Success = true;
            }
            catch (Exception ex)
            {
                // Any failure, malformed JSON included, is reported here and nothing is added to
                // FastUpdates when it happens before the two Add calls.
                result.Success = false;
                result.ErrorMessage = "Obj_GPSLocation_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return result;
        }
    }


}
