/*
 * Turns a revision of a crop-stage row into the version 1 sync object. GetSyncObject loads the row
 * named by revision.RowID and passes it to ToSyncObject. ToSyncObject copies the row's fields
 * unless the row or the revision is deleted.
 */
using System;
using CropRecordsPCL;

using System.Data.SQLite;
using Newtonsoft.Json;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("weedobservationcropstages")]
    public class WeedObservationCropStage_Sync : IObj_Sync
    {
        public WeedObservationCropStage_Sync() : base()
        {
            // LatestVersion 1 matches the Obj_WeedObservationCropStage_V1 type that ToSyncObject
            // builds.
            ObjectName = "weedobservationcropstage";
            ObjectNamePlural = "weedobservationcropstages";
            LatestVersion = 1;
        }

        protected override object GetSyncObject(Revision revision)
        {
            WeedObservationCropStage weedobservationcropstage = new WeedObservationCropStage(revision.DBInfo, revision.RowID);
            weedobservationcropstage.WeedObservationCropStageID = revision.RowID;
            return ToSyncObject(weedobservationcropstage, revision);
        }

        public object ToSyncObject(WeedObservationCropStage weedobservationcropstage, Revision revision)
        {
            object returnval = null;
            try
            {
                var sweedobservationcropstage = new CropRecordsPCL.Sync.Obj_WeedObservationCropStage_V1();
                sweedobservationcropstage.WeedObservationCropStageID = weedobservationcropstage.WeedObservationCropStageID;

                // A deleted row or a deleted revision yields an object with only the ID set. For
                // example, a revision with Deleted true sends nothing but
                // WeedObservationCropStageID.
                if ((weedobservationcropstage.Deleted == false) && (revision.Deleted == false))
                {
                    sweedobservationcropstage.WeedObservationCropStageID = weedobservationcropstage.WeedObservationCropStageID;
                    sweedobservationcropstage.WeedObservationID = weedobservationcropstage.WeedObservationID;
                    sweedobservationcropstage.CropStage = weedobservationcropstage.CropStage;
                    sweedobservationcropstage.CropPlantingVarietyID = weedobservationcropstage.CropPlantingVarietyID;
                    sweedobservationcropstage.CropVarietyID = weedobservationcropstage.CropVarietyID;
                    sweedobservationcropstage.CropVarietyName = weedobservationcropstage.CropVarietyName;
                }
                returnval = sweedobservationcropstage;
            }
            catch (Exception ex)
            {
            }
            return returnval;
        }
    }
}
