using Newtonsoft.Json;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Turns weed observation revisions into version 1 transport objects for syncing.
    /// </summary>
    [Attribute_SyncObjectName_Revision("weedobservations")]
    public class WeedObservation_Sync : IObj_Sync
    {
        public WeedObservation_Sync()
            : base()
        {
            // Set the following variables:
            // - ObjectName      sinuglar name of the object type associated with this obj_sync object
            // - ObjectNamePlural   the plural name of the object type associated with this obj_sync object
            ObjectName = "weedobservation";
            ObjectNamePlural = "weedobservations";
            LatestVersion = 1;
        }

        override protected object GetSyncObject(Revision revision)
        {
            // WeedObservationID is set from the revision after loading, so the transport object
            // carries the revision's row id even when no row was found.
            WeedObservation weedobservation = new WeedObservation(revision.DBInfo, revision.RowID);
            weedobservation.WeedObservationID = revision.RowID;
            return ToSyncObject(weedobservation, revision);
        }

        /// <summary>
        /// For a deleted observation or deleted revision only the id is filled and every other
        /// field keeps its default. If anything throws, the exception is swallowed and null is
        /// returned.
        /// </summary>
        public object ToSyncObject(WeedObservation weedobservation, Revision revision)
        {
            object returnobj = null;
            try
            {
                Obj_WeedObservation_V1 obj = new Obj_WeedObservation_V1();

                // Put this on a try catch incase the weedobservation has been deleted
                obj.WeedObservationID = weedobservation.WeedObservationID;
                if (!weedobservation.Deleted && !revision.Deleted)
                {
                    // Get all the important fields from the database object and put it into the transport object
                    obj.WeedObservationID = weedobservation.WeedObservationID;
                    obj.CropPlantingID = weedobservation.CropPlantingID;
                    obj.ObservationDate = weedobservation.ObservationDate;
                    obj.ObservationType = weedobservation.ObservationType;
                    obj.Severity = weedobservation.Severity;
                    obj.FieldMapFileReferenceID = weedobservation.FieldMapFileReferenceID;
                    obj.FieldVolunteerRating = weedobservation.FieldVolunteerRating;
                    obj.Notes = weedobservation.Notes;
                    obj.FarmContactID = weedobservation.FarmContactID;
                    obj.Complete = weedobservation.Complete;
                    obj.FieldID = weedobservation.FieldID;
                    obj.FieldOperationID = weedobservation.FieldOperationID;
                    obj.WeedObservationRequestID = weedobservation.WeedObservationRequestID;
                    obj.GPSLocationID = weedobservation.GPSLocationID;
                }
                returnobj = obj;
            }
            catch 
            {
            }
            return returnobj;
        }
    }
}
