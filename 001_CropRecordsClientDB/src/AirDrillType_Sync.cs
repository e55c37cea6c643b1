/*
 * Turns a stored air drill type into the version 1 sync object sent to other clients. Only the ID
 * is filled in when either the row or the revision is deleted.
 */
using CropRecordsPCL.Sync;
using System;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("airdrilltypes")]
    public class AirDrillType_Sync : IObj_Sync
    {
        public AirDrillType_Sync()
        {
            ObjectName = "airdrilltype";
            ObjectNamePlural = "airdrilltypes";
            // Matches the Obj_AirDrillType_V1 object built in ToSyncObject.
            LatestVersion = 1;
        }
        protected override object GetSyncObject(Revision revision)
        {
            var airdrilltype = new AirDrillType(revision.DBInfo, revision.RowID);
            // Load clears the ID when no row matches, so the revision's ID is put back to keep it
            // in the sync object.
            airdrilltype.AirDrillTypeID = revision.RowID;

            return ToSyncObject(airdrilltype, revision);
        }
        public object ToSyncObject(AirDrillType airdrilltype, Revision revision)
        {
            // Stays null if an exception occurs while the sync object is built.
            object retObject = null;
            try
            {
                var SyncObject = new CropRecordsPCL.Sync.Obj_AirDrillType_V1();
                SyncObject.AirDrillTypeID = airdrilltype.AirDrillTypeID;

                if (!airdrilltype.Deleted && !revision.Deleted) //If it's deleted, all we send is the ID and Deleted info, so that all the clients know to delete it.
                {
                    SyncObject.DrillType = airdrilltype.DrillType;
                    SyncObject.Obsolete = airdrilltype.Obsolete;
                }
                retObject = SyncObject;
            }
            catch
            {
            }

            return retObject;
    }

    }

}
