/*
 * Applies a received tissue-test field area revision to the client database by deserializing its
 * JSON payload into a sync object and copying the values onto a local row. One ProcessRevision
 * overload writes straight away: it loads the row, updates it and saves it with the converted
 * revision. The other does not write at all. It fills a fast-update row and a matching fast-update
 * revision and appends both to a list owned by the caller. Both overloads return a new
 * ProcessRevisionResult without setting anything on it.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsClientDB
{
    [CropRecordsPCL.SRDISingleton]
    class Obj_TissueTestFieldArea_V1_Factory
    {
        /// <summary>
        /// Immediate path: constructing TissueTestFieldArea with the ID loads any existing row
        /// first, so its values are overwritten field by field and not rebuilt from scratch.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult prr = new ProcessRevisionResult();

            var syncobj = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_TissueTestFieldArea_V1>(revision.ObjectData);

            // get the client object
            TissueTestFieldArea tissueTestFieldArea = new TissueTestFieldArea(revision.DBInfo, syncobj.TissueTestFieldAreaID);
            // assign the values
            tissueTestFieldArea.TissueTestFieldAreaID = syncobj.TissueTestFieldAreaID;

            // For a deleted revision only the ID and the Deleted flag are copied, and every other
            // field keeps the value from the load.
            if (!revision.Deleted)
            {
                tissueTestFieldArea.FieldArea = syncobj.FieldArea;
                long value = 0;
                // If SortOrder is null, empty or not numeric, TryParse sets value to 0. For
                // example, "12" stores 12 and "abc" stores 0.
                Int64.TryParse(syncobj.SortOrder, out value);
                tissueTestFieldArea.SortOrder = value;
                tissueTestFieldArea.SortOrder = value;
                tissueTestFieldArea.Obsolete = syncobj.Obsolete;
            }
            tissueTestFieldArea.Deleted = revision.Deleted;


            Revision localrevision = revision.ToDatabaseRevision(syncobj.TissueTestFieldAreaID, tissueTestFieldArea);

            tissueTestFieldArea.Save(localrevision);

            return prr;
        }

        /// <summary>
        /// Deferred path: nothing is written here, because the caller's FastUpdates list collects
        /// the rows and performs the writes later.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref System.Collections.Generic.List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult prr = new ProcessRevisionResult();

            var syncobj = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_TissueTestFieldArea_V1>(revision.ObjectData);

            // get the client object
            TissueTestFieldArea_FastUpdate tissueTestFieldArea = new TissueTestFieldArea_FastUpdate();
            // assign the values
            tissueTestFieldArea.TissueTestFieldAreaID = syncobj.TissueTestFieldAreaID;

            // On a deleted revision the other fields keep whatever the freshly created fast-update
            // object starts with.
            if (!revision.Deleted)
            {
                tissueTestFieldArea.FieldArea = syncobj.FieldArea;
                long value = 0;
                Int64.TryParse(syncobj.SortOrder, out value);
                tissueTestFieldArea.SortOrder = value;
                tissueTestFieldArea.SortOrder = value;
                tissueTestFieldArea.Obsolete = syncobj.Obsolete;
            }
            tissueTestFieldArea.Deleted = revision.Deleted;


            // The fast revision is tied to the row by its ID and by the row object's TableName.
            Revision_FastUpdate localrevision = revision.ToDatabaseRevisionFast(syncobj.TissueTestFieldAreaID,tissueTestFieldArea.TableName);

            // The row is appended ahead of its revision, and both go into the same caller-owned
            // list.
            FastUpdates.Add(tissueTestFieldArea);
            FastUpdates.Add(localrevision);

            return prr;

        }
    }
}
