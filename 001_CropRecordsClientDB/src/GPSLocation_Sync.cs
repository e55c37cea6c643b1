/*
 * Produces the version-1 sync form of a stored GPS location for a given revision. GetSyncObject
 * loads the row by the revision's row id. ToSyncObject copies position, accuracy, heading and
 * creation time, but only while both the row and the revision are undeleted.
 */
using CropRecordsPCL.Sync;
using Newtonsoft.Json;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("gpslocations")]
    public class GPSLocation_Sync : IObj_Sync
    {
        public GPSLocation_Sync()
        {
            ObjectName = "gpslocation";
            ObjectNamePlural = "gpslocations";

            LatestVersion = 1;
        }

        protected override object GetSyncObject(Revision revision)
        {
            GPSLocation gpslocation = new GPSLocation(revision.DBInfo, revision.RowID);
            // On a miss, Load already restores the requested id, so a missing row still yields an
            // object with the revision's id and fields zeroed by ClearObject.
            gpslocation.GPSLocationID = revision.RowID;

            return ToSyncObject(gpslocation, revision);
        }

        public object ToSyncObject(GPSLocation gpslocation, Revision revision)
        {
            object returnObj = null;
            // Any exception is swallowed and null is returned, because returnObj is assigned only
            // at the end.
            try
            {
                Obj_GPSLocation_V1 so = new Obj_GPSLocation_V1();
                so.GPSLocationID = gpslocation.GPSLocationID;

                // In the deleted cases only the id is sent, and the remaining fields keep the
                // Obj_GPSLocation_V1 defaults.
                if (gpslocation.Deleted == false && revision.Deleted == false)
                {
                    so.GPSLocationID = gpslocation.GPSLocationID;
                    so.Latitude = gpslocation.Latitude;
                    so.DateCreated = gpslocation.DateCreated;
                    so.Longitude = gpslocation.Longitude;
                    so.Altitude = gpslocation.Altitude;
                    so.Accuracy = gpslocation.Accuracy;
                    so.AltitudeAccuracy = gpslocation.AltitudeAccuracy;
                    so.Heading = gpslocation.Heading;
                }
                

                returnObj = so;
            }
            catch
            { }

            return returnObj;
        }
    }
}
