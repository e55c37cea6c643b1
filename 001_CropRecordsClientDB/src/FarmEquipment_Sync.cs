/*
 * Builds a version-1 sync object from a stored farmequipment row for a given revision, registered
 * under the sync name farmequipment.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("farmequipment")]
    public class FarmEquipment_Sync : IObj_Sync
    {
        public FarmEquipment_Sync() : base()
        {
            ObjectName = "farmequipment";
            ObjectNamePlural = "farmequipment";
            LatestVersion = 1;
        }

        /// <summary>
        /// Load resets the ID to Guid.Empty when the row is missing, so the ID is set again from
        /// the revision. The sync object therefore always carries the revision's row ID.
        /// </summary>
        protected override object GetSyncObject(Revision revision)
        {
            var farmequipmentt = new FarmEquipment(revision.DBInfo, revision.RowID);
            farmequipmentt.FarmEquipmentID = revision.RowID;
            return ToSyncObject(farmequipmentt, revision);
        }

        public object ToSyncObject(FarmEquipment farmequipment, Revision revision)
        {
            object returnobj = null;

            try
            {
                var wtt = new Obj_FarmEquipment_V1();
                wtt.FarmEquipmentID = farmequipment.FarmEquipmentID;
                // For a deleted row or a deleted revision, only the ID is copied; the other fields
                // keep whatever a new Obj_FarmEquipment_V1 holds.
                if (!farmequipment.Deleted && !revision.Deleted)
                {
                    wtt.EquipmentID = farmequipment.EquipmentID;
                    wtt.FarmID = farmequipment.FarmID;
                    wtt.IsOwner = farmequipment.IsOwner;
                    wtt.IsRenter = farmequipment.IsRenter;
                }
                returnobj = wtt;
            }
            catch
            { }
            return returnobj;
        }
    }
}
