/*
 * Builds the version 1 sync object for the history row named in a revision, loading the row from
 * the local database and copying its values only when neither the row nor the revision is deleted.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("fieldsoilsamplepointshistories")]
    public class FieldSoilSamplePointsHistory_Sync : IObj_Sync
    {
        public FieldSoilSamplePointsHistory_Sync() : base()
        {
            // LatestVersion 1 corresponds to the Obj_FieldSoilSamplePointsHistory_V1 object that
            // ToSyncObject builds.
            ObjectName = "fieldsoilsamplepointshistory";
            ObjectNamePlural = "fieldsoilsamplepointshistories";
            LatestVersion = 1;
        }

        protected override object GetSyncObject(Revision revision)
        {
            var newObj = new FieldSoilSamplePointsHistory(revision.DBInfo, revision.RowID);
            // Load clears the object when no row matches, which empties its ID; setting it again
            // keeps the requested ID on the sync object.
            newObj.FieldSoilSamplePointsHistoryID = revision.RowID;
            return ToSyncObject(newObj, revision);
        }
        public object ToSyncObject(FieldSoilSamplePointsHistory fieldsoilsamplepointshistory, Revision revision)
        {
            object retObj = null;
            try
            {
                var objSync = new Obj_FieldSoilSamplePointsHistory_V1();
                objSync.FieldSoilSamplePointsHistoryID = fieldsoilsamplepointshistory.FieldSoilSamplePointsHistoryID;
                // Deleted rows send only their ID. A row that was not found has Deleted false
                // after ClearObject, so it sends empty Guids, an empty operation and zero ticks.
                if (!fieldsoilsamplepointshistory.Deleted && !revision.Deleted)
                {
                    objSync.FieldID = fieldsoilsamplepointshistory.FieldID;
                    objSync.ContactID = fieldsoilsamplepointshistory.ContactID;
                    objSync.Operation = fieldsoilsamplepointshistory.Operation;
                    objSync.TimeStampTicks = fieldsoilsamplepointshistory.TimeStampTicks;
                }
                retObj = objSync;
            }
            catch { }
            // Any exception makes the method return null instead of a partly filled object.
            return retObj;
        }
    }
}
