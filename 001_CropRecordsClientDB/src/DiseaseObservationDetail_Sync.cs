/*
 * Turns a stored disease observation detail into an Obj_DiseaseObservationDetail_V1 for sync. It
 * is registered under the name diseaseobservationdetails with version 1. GetSyncObject loads the
 * row named by a revision and passes it to ToSyncObject, which copies the fields.
 */
using System.Data.SQLite;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("diseaseobservationdetails")]
    public class DiseaseObservationDetail_Sync : IObj_Sync
    {
        public DiseaseObservationDetail_Sync() : base()
        {
            ObjectName = "diseaseobservationdetail";
            ObjectNamePlural = "diseaseobservationdetails";
            LatestVersion = 1;
        }

        protected override object GetSyncObject(Revision revision)
        {
            DiseaseObservationDetail diseaseobservationdetail = new DiseaseObservationDetail(revision.DBInfo, revision.RowID);
            // Load already keeps the requested ID when no row is found; setting it again here also
            // covers the found case explicitly.
            diseaseobservationdetail.DiseaseObservationDetailID = revision.RowID;
            return ToSyncObject(diseaseobservationdetail, revision);
        }

        public object ToSyncObject(DiseaseObservationDetail diseaseobservationdetail, Revision revision)
        {
            // Stays null if anything below throws, because the catch swallows every exception.
            object returnval = null;
            try
            {
                Obj_DiseaseObservationDetail_V1 OBJ_OBJ = new Obj_DiseaseObservationDetail_V1();
                OBJ_OBJ.DiseaseObservationDetailID = diseaseobservationdetail.DiseaseObservationDetailID; // Have to add one so the ID is retained so it can be deleted

                // For a deleted row or a deleted revision only the ID is sent, and the other
                // fields keep the new object's defaults.
                if (!diseaseobservationdetail.Deleted && !revision.Deleted)
                {

                    OBJ_OBJ.DiseaseObservationDetailID = diseaseobservationdetail.DiseaseObservationDetailID;

                    OBJ_OBJ.WeedObservationID = diseaseobservationdetail.WeedObservationID;
                    OBJ_OBJ.DateCreated = diseaseobservationdetail.DateCreated;
                    OBJ_OBJ.Severity = diseaseobservationdetail.Severity;
                    OBJ_OBJ.Distribution = diseaseobservationdetail.Distribution;
                    OBJ_OBJ.DiseaseName = diseaseobservationdetail.DiseaseName;
                }
                returnval = OBJ_OBJ;
            }
            catch { }
            return returnval;
        }
    }
}
