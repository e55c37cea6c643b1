/*
 * Turns a stored fertility plan field work order into its outgoing version-1 sync payload.
 * GetSyncObject loads the row named by a revision, restores the ID that Load clears when the row
 * is missing, and hands the object to ToSyncObject. ToSyncObject copies the ID, and copies the
 * link and sort fields only when neither the row nor the revision is deleted.
 */
namespace SoldaNex
{
    using CropRecordsPCL.Sync;
using CropRecordsClientDB;

    [Attribute_SyncObjectName_Revision("fertilityplanfieldworkorders")]
    public class FertilityPlanFieldWorkOrder_Sync : IObj_Sync
    {
        public FertilityPlanFieldWorkOrder_Sync()
        {
            ObjectName = "fertilityplanfieldworkorder";
            ObjectNamePlural = "fertilityplanfieldworkorders";
            LatestVersion = 1; // This object version.
        }

        protected override object GetSyncObject(Revision revision)
        {
            FertilityPlanFieldWorkOrder obj = new FertilityPlanFieldWorkOrder(revision.DBInfo, revision.RowID);
            // Load sets the ID to Guid.Empty when no row exists, so it is put back to keep the
            // payload tied to the revision's row.
            obj.FertilityPlanFieldWorkOrderID = revision.RowID;

            return ToSyncObject(obj, revision);
        }

        /// <summary>
        /// Convert object to sync object
        /// </summary>
        /// <returns></returns>
        public object ToSyncObject(FertilityPlanFieldWorkOrder fertilityplanfieldworkorder, Revision revision)
        {
            object data = null;

            try
            {
                Obj_FertilityPlanFieldWorkOrder_V1 data_FertilityPlanFieldWorkOrder = new Obj_FertilityPlanFieldWorkOrder_V1();

                data_FertilityPlanFieldWorkOrder.FertilityPlanFieldWorkOrderID = fertilityplanfieldworkorder.FertilityPlanFieldWorkOrderID;
                // A deleted row or revision sends only the ID; the other fields stay at whatever
                // Obj_FertilityPlanFieldWorkOrder_V1 initializes them to.
                if (fertilityplanfieldworkorder.Deleted == false && revision.Deleted == false)
                {
                    data_FertilityPlanFieldWorkOrder.FieldWorkOrderID = fertilityplanfieldworkorder.FieldWorkOrderID;
                    data_FertilityPlanFieldWorkOrder.FertilityPlanID = fertilityplanfieldworkorder.FertilityPlanID;
                    data_FertilityPlanFieldWorkOrder.SortOrder = fertilityplanfieldworkorder.SortOrder;

                }

                data = data_FertilityPlanFieldWorkOrder;
            }
            catch
            {

            }

            return data;
        }
    }
}
