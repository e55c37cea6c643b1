/*
 * Builds the outgoing sync payload for a fertility-plan crop-planting row, using the object names
 * and version number set in the constructor.
 */
namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("fertilityplancropplantings")]
    public class FertilityPlanCropPlanting_Sync : IObj_Sync
    {
        public FertilityPlanCropPlanting_Sync()
        {
            ObjectName = "fertilityplancropplanting";
            ObjectNamePlural = "fertilityplancropplantings";
            LatestVersion = 1;
        }

        /// <summary>
        /// Loads the row the revision names and sets its ID to revision.RowID before conversion, so
        /// the payload carries that ID.
        /// </summary>
        protected override object GetSyncObject(Revision revision)
        {
            var returnValue = new FertilityPlanCropPlanting(revision.DBInfo, revision.RowID);

            returnValue.FertilityPlanCropPlantingID = revision.RowID;

            return ToSyncObject(returnValue, revision);
        }

        public object ToSyncObject(FertilityPlanCropPlanting fertilityplancropplanting, Revision revision)
        {
            object returnValue = null;
            // Any exception during conversion is swallowed, and null is returned in place of a
            // payload.
            try
            {
                var syncObj = new CropRecordsPCL.Sync.Obj_FertilityPlanCropPlanting_V1();
                syncObj.FertilityPlanCropPlantingID = fertilityplancropplanting.FertilityPlanCropPlantingID;

                // When either the row or the revision is deleted, only the ID is filled and the
                // other payload fields keep their defaults.
                if (fertilityplancropplanting.Deleted == false && revision.Deleted == false)
                {
                    syncObj.CropPlantingID = fertilityplancropplanting.CropPlantingID;
                    syncObj.FertilityPlanID = fertilityplancropplanting.FertilityPlanID;
                    syncObj.SortOrder = fertilityplancropplanting.SortOrder;
                }
                returnValue = syncObj;
            }
            catch { }

            return returnValue;
        }
    }
}
