/*
 * Turns stored weed rows back into version 2 sync objects, registered under the plural name
 * "weeds". The constructor sets the names and the latest version that the sync base uses.
 * GetSyncObject builds a Weed for the revision's row ID and passes it to ToSyncObject, which fills
 * in the payload.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json.Linq;
using System;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("weeds")]
    public class Weed_Sync : IObj_Sync
    {
        public Weed_Sync() : base()
        {
            ObjectName = "weed";
            ObjectNamePlural = "weeds";
            LatestVersion = 2;
        }
        protected override Object GetSyncObject(Revision revision)
        {
            Weed weed = new Weed(revision.DBInfo, revision.RowID);
            weed.WeedID = revision.RowID;
            return ToSyncObject(weed, revision);
        }

        public Object ToSyncObject(Weed weed, Revision revision)
        {
            Object obj = null;
            try
            {
                CropRecordsPCL.Sync.Obj_Weed_V2 objWeed = new CropRecordsPCL.Sync.Obj_Weed_V2();
                objWeed.WeedID = weed.WeedID;
                // If either the row or the revision is deleted, the payload carries only WeedID,
                // matching how incoming deletions are applied.
                if (!weed.Deleted && !revision.Deleted)
                {
                    objWeed.WeedTypeID = weed.WeedTypeID;
                    objWeed.WeedName = weed.WeedName;
                    objWeed.Obsolete = weed.Obsolete;
                    objWeed.Country = weed.Country;
                }
                obj = objWeed;
            }
            catch
            {
            }
            return obj;
        }
    }
}
