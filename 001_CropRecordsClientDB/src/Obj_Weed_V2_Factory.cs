/*
 * Applies an incoming weed revision, carried as JSON, to local storage. Both overloads deserialize
 * the payload, copy the weed's fields onto a row only when the revision is not a deletion, and
 * take the row's Deleted flag from the revision. The first saves the row at once with its database
 * revision, while the second appends the row and its revision to a caller-supplied list to be
 * written later.
 */
using CropRecordsPCL;
using CropRecordsPCL.Sync;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [SRDISingleton]
    internal class Obj_Weed_V2_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult Result = new ProcessRevisionResult();
            Obj_Weed_V2 obj_Weed = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_Weed_V2>(revision.ObjectData);
            Weed weed = new Weed(revision.DBInfo, obj_Weed.WeedID);
            weed.WeedID = obj_Weed.WeedID;
            // On a deleted revision only the ID and Deleted flag are set, so the name, type,
            // obsolete and country values stay as the row was constructed.
            if (!revision.Deleted)
            {
                weed.WeedName = obj_Weed.WeedName;
                weed.WeedTypeID = obj_Weed.WeedTypeID;
                weed.Obsolete = obj_Weed.Obsolete;
                weed.Country = obj_Weed.Country;
            }
            weed.Deleted = revision.Deleted;
            Revision dbrev = revision.ToDatabaseRevision(obj_Weed.WeedID, weed);
            weed.Save(dbrev);
            return Result;
        }


        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult Result = new ProcessRevisionResult();

            Obj_Weed_V2 obj_Weed = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_Weed_V2>(revision.ObjectData);
            Weed_FastUpdate weed = new Weed_FastUpdate();
            weed.WeedID = obj_Weed.WeedID;
            if (!revision.Deleted)
            {
                weed.WeedName = obj_Weed.WeedName;
                weed.WeedTypeID = obj_Weed.WeedTypeID;
                weed.Obsolete = obj_Weed.Obsolete;
                weed.Country = obj_Weed.Country;
            }
            weed.Deleted = revision.Deleted;
            // This revision is built from the weed ID and table name rather than from the row
            // object, and nothing is written here; whoever owns the list applies both entries.
            Revision_FastUpdate dbrev = revision.ToDatabaseRevisionFast(obj_Weed.WeedID, weed.TableName);
            FastUpdates.Add(weed);
            FastUpdates.Add(dbrev);

            return Result;
        }

    }
}
