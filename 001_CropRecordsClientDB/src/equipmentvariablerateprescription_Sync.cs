/*
 * Builds the version-1 outgoing sync object for the equipment-to-prescription link named by a
 * revision, sending only the ID when the link or its revision is deleted.
 */
using CropRecordsPCL;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("equipmentvariablerateprescriptions")]
    public class EquipmentVariableRatePrescription_Sync : IObj_Sync
    {
        public EquipmentVariableRatePrescription_Sync()
        {
            ObjectName = "equipmentvariablerateprescription";
            ObjectNamePlural = "equipmentvariablerateprescriptions";
            LatestVersion = 1;
        }

        protected override object GetSyncObject(Revision revision)
        {
            // The ID is reset from revision.RowID because Load clears it to Guid.Empty when the
            // row is not found, and the object must still name the revision's row.
            EquipmentVariableRatePrescription t = new EquipmentVariableRatePrescription(revision.DBInfo, revision.RowID);
            t.EquipmentVariableRatePrescriptionID = revision.RowID;
            return ToSyncObject(t, revision);
        }

        public object ToSyncObject(EquipmentVariableRatePrescription equipmentvariablerateprescription, Revision revision)
        {
            object sync_obj = null;
            try
            {
                CropRecordsPCL.Sync.Obj_EquipmentVariableRatePrescription_V1 obj = new CropRecordsPCL.Sync.Obj_EquipmentVariableRatePrescription_V1();

                obj.EquipmentVariableRatePrescriptionID = equipmentvariablerateprescription.EquipmentVariableRatePrescriptionID;

                if ((!equipmentvariablerateprescription.Deleted) && (!revision.Deleted))
                {
                    // The two link IDs are filled in only for a live row.
                    obj.EquipmentMachineControllerID = equipmentvariablerateprescription.EquipmentMachineControllerID;
                    obj.VariableRatePrescriptionID = equipmentvariablerateprescription.VariableRatePrescriptionID;
                }
                sync_obj = obj;
            }
            catch
            {
            }
            // An exception while the object is being built leaves the result null.
            return sync_obj;
        }
    }
}
