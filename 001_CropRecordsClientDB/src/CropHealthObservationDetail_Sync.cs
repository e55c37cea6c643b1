/*
 * Turns a stored crop health observation detail into a version 1 sync object for a given revision.
 * GetSyncObject loads the row by the revision's RowID, and ToSyncObject then copies its fields.
 * When either the row or the revision is marked deleted, only the ID is filled in.
 */
using System;
using CropRecordsClientDB;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("crophealthobservationdetails")]
    public class CropHealthObservationDetail_Sync : IObj_Sync
    {

        /// <summary>
        /// Sets the singular and plural names and reports 1 as the latest object version.
        /// </summary>
        public CropHealthObservationDetail_Sync()
        {
            ObjectName = "crophealthobservationdetail";
            ObjectNamePlural = "crophealthobservationdetails";
            LatestVersion = 1;

        }

        protected override object GetSyncObject(Revision revision)
        {
            CropHealthObservationDetail item = new CropHealthObservationDetail(revision.DBInfo, revision.RowID);
            // Sets the ID from the revision again, so the sync object carries RowID whatever Load
            // did.
            item.CropHealthObservationDetailID = revision.RowID;
            return ToSyncObject(item, revision);
        }

        public object ToSyncObject(CropHealthObservationDetail crophealthobservationdetail, Revision revision)
        {

            Object result = null;
            try
            {
                Obj_CropHealthObservationDetail_V1 detailV1 = new Obj_CropHealthObservationDetail_V1();
                detailV1.CropHealthObservationDetailID = crophealthobservationdetail.CropHealthObservationDetailID;
                if (crophealthobservationdetail.Deleted == false && revision.Deleted == false)
                {
                    detailV1.CropHealthObservationDetailID = crophealthobservationdetail.CropHealthObservationDetailID;
                    detailV1.WeedObservationID = crophealthobservationdetail.WeedObservationID;
                    detailV1.DateCreated = crophealthobservationdetail.DateCreated;
                    detailV1.Severity = crophealthobservationdetail.Severity;
                    detailV1.Distribution = crophealthobservationdetail.Distribution;
                    detailV1.CropHealthName = crophealthobservationdetail.CropHealthName;
                }
                result = detailV1;
            }
            catch { }
            return result;

        }

    }
}
