/*
 * Turns a stored fertility plan blend into the version 2 sync object for a revision. GetSyncObject
 * loads the row named by the revision and passes it to ToSyncObject. ToSyncObject always sets the
 * id, and copies the other fields only when neither the row nor the revision is marked deleted.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    /* OBJ_FACTORY_ADD_ATTRIBUTE_BEGIN FertilityPlanBlend */
    [Attribute_SyncObjectName_Revision("fertilityplanblends")]
    /* OBJ_FACTORY_ADD_ATTRIBUTE_END FertilityPlanBlend */
    public class FertilityPlanBlend_Sync : IObj_Sync
    {
        public FertilityPlanBlend_Sync()
        {
            ObjectName = "fertilityplanblend";
            ObjectNamePlural = "fertilityplanblends";
            LatestVersion = 2;
        }

        /// <summary>
        /// The id is set again after construction because a failed load clears it to Guid.Empty. A
        /// missing row therefore still yields a sync object carrying the revision's id.
        /// </summary>
        protected override object GetSyncObject(Revision revision)
        {
            var fertilityPlanBlend = new FertilityPlanBlend(revision.DBInfo, revision.RowID);

            fertilityPlanBlend.FertilityPlanBlendID = revision.RowID;

            return ToSyncObject(fertilityPlanBlend, revision);
        }

        public object ToSyncObject(FertilityPlanBlend fertilityplanblend, Revision revision)
        {
            object returnValue = null;
            try
            {
                var objA = new Obj_FertilityPlanBlend_V2();

                objA.FertilityPlanBlendID = fertilityplanblend.FertilityPlanBlendID;

                // For a deleted row or revision, only the id is sent and the other fields keep the
                // sync object's defaults.
                if (fertilityplanblend.Deleted == false && revision.Deleted == false)
                {
                    objA.BlendID = fertilityplanblend.BlendID;
                    objA.FertilizerID = fertilityplanblend.FertilizerID;
                    objA.FertilityPlanID = fertilityplanblend.FertilityPlanID;
                    objA.SortOrder = fertilityplanblend.SortOrder;
                    objA.ApplicationPeriod = fertilityplanblend.ApplicationPeriod;
                }

                returnValue = objA;
            }
            catch
            {
            }

            // The result is null if building the object threw, since the catch above swallows the
            // exception.
            return returnValue;
        }
    }
}
