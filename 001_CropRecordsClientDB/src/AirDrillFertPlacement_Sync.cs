/*
 * Turns a stored air drill fert placement revision into a version 1 sync object. The attribute and
 * constructor register the names "airdrillfertplacements" and "airdrillfertplacement" at version
 * 1. GetSyncObject loads the row named by the revision and hands it to ToSyncObject, which copies
 * its fields unless the row or the revision is deleted.
 */
using CropRecordsPCL.Sync;
using System;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("airdrillfertplacements")]
    public class AirDrillFertPlacement_Sync : IObj_Sync
    {
        public AirDrillFertPlacement_Sync() : base()
        {
            ObjectName = "airdrillfertplacement";
            ObjectNamePlural = "airdrillfertplacements";
            LatestVersion = 1;
        }
        protected override object GetSyncObject(Revision revision)
        {
            AirDrillFertPlacement airdrillfertplacement = new AirDrillFertPlacement(revision.DBInfo, revision.RowID);
            // Set from the revision after loading, so the payload names the revision's row
            // whatever the load found.
            airdrillfertplacement.AirDrillFertPlacementID = revision.RowID;
            return ToSyncObject(airdrillfertplacement, revision);
        }
        /// <summary>
        /// For a deleted row or revision only the ID is copied, so a delete payload carries nothing
        /// else. Any exception yields null instead of a payload.
        /// </summary>
        public object ToSyncObject(AirDrillFertPlacement airdrillpackertype, Revision revision)
        {
            object obj = null;
            try
            {
                Obj_AirDrillFertPlacement_V1 lv_airdrillmaintenancepackertype = new Obj_AirDrillFertPlacement_V1();
                lv_airdrillmaintenancepackertype.AirDrillFertPlacementID = airdrillpackertype.AirDrillFertPlacementID;
                if (!airdrillpackertype.Deleted && !revision.Deleted)
                {
                    lv_airdrillmaintenancepackertype.FertPlacement = airdrillpackertype.FertPlacement;
                    lv_airdrillmaintenancepackertype.Description = airdrillpackertype.Description;
                    lv_airdrillmaintenancepackertype.SortOrder = airdrillpackertype.SortOrder;
                    lv_airdrillmaintenancepackertype.Obsolete = airdrillpackertype.Obsolete;
                }
                obj = lv_airdrillmaintenancepackertype;
            }
            catch { }
            return obj;
        }
    }
}
