/*
 * Turns a stored air drill opener type revision into a version 1 sync object. GetSyncObject loads
 * the row for the revision's RowID, and ToSyncObject copies its fields, or only the ID for a
 * deletion.
 */
using CropRecordsPCL.Sync;
using System;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("airdrillopenertypes")]
    public class AirDrillOpenerType_Sync : IObj_Sync
    {
        public AirDrillOpenerType_Sync() : base()
        {
            ObjectName = "airdrillopenertype";
            ObjectNamePlural = "airdrillopenertypes";
            LatestVersion = 1;
        }
        protected override object GetSyncObject(Revision revision)
        {
            AirDrillOpenerType airdrillopenertype = new AirDrillOpenerType(revision.DBInfo, revision.RowID);
            // Loading a missing row clears the ID to empty, so the ID is set from the revision to
            // keep the payload pointed at the right row.
            airdrillopenertype.AirDrillOpenerTypeID = revision.RowID;
            return ToSyncObject(airdrillopenertype, revision);
        }
        /// <summary>
        /// Only the ID is sent when the row or the revision is deleted; any exception returns null.
        /// </summary>
        public object ToSyncObject(AirDrillOpenerType airdrilltype, Revision revision)
        {
            object obj = null;
            try
            {
                Obj_AirDrillOpenerType_V1 lv_airdrilltype = new Obj_AirDrillOpenerType_V1();
                lv_airdrilltype.AirDrillOpenerTypeID = airdrilltype.AirDrillOpenerTypeID;
                if (!airdrilltype.Deleted && !revision.Deleted)
                {
                    lv_airdrilltype.OpenerType = airdrilltype.OpenerType;
                    lv_airdrilltype.SortOrder = airdrilltype.SortOrder;
                    lv_airdrilltype.Obsolete = airdrilltype.Obsolete;
                }
                obj = lv_airdrilltype;
            }
            catch { }
            return obj;
        }
    }
}
