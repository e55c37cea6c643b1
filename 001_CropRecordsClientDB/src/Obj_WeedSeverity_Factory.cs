/*
 * Turns a received "weedseverity" sync revision into a local weed-severity row, in the same
 * two-layer shape. The singleton outer factory is tagged with the received object name and
 * forwards every call to the injected V1 factory. The V1 factory deserializes the JSON payload and
 * copies the severity, sort order and obsolete flag onto a target row. That row is either saved
 * immediately or queued as a fast-update row plus revision in the caller's list. Deleted revisions
 * set only the ID and the deleted flag.
 */
using System.Collections.Generic;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;

namespace CropRecordsClientDB
{
    [SRDISingleton]
    [Attribute_SyncObjectName_Received("weedseverity")]
    class Obj_WeedSeverity_Factory : IObj_Factory
    {
        Obj_WeedSeverity_V1_Factory obj_WeedSeverity_V1_Factory;
        public Obj_WeedSeverity_Factory(Obj_WeedSeverity_V1_Factory obj_WeedSeverity_V1_Factory)
        {
            this.obj_WeedSeverity_V1_Factory = obj_WeedSeverity_V1_Factory;
        }
        /// <summary>
        /// The caller's list is passed by ref unchanged, so everything the V1 factory queues is
        /// visible to the caller afterwards.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return obj_WeedSeverity_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

    [SRDISingleton]
    class Obj_WeedSeverity_V1_Factory
    {
        /// <summary>
        /// Immediate path: it loads the stored row by ID, overwrites it from the payload and saves
        /// it in place. The result object is returned empty.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult prr = new ProcessRevisionResult();

            var weedseveritysyncobject = JsonConvert.DeserializeObject<Obj_WeedSeverity_V1>(revision.ObjectData);

            // Loading clears the fields when no row matches, so the ID is set again explicitly.
            var weedseverity = new WeedSeverity(revision.DBInfo, weedseveritysyncobject.WeedSeverityID);
            weedseverity.WeedSeverityID = weedseveritysyncobject.WeedSeverityID;

            if (!revision.Deleted)
            {
                weedseverity.Severity = weedseveritysyncobject.Severity;
                long temp = 0;
                // A SortOrder string that does not parse as a long becomes 0; for example "7"
                // gives 7 and "" gives 0.
                long.TryParse(weedseveritysyncobject.SortOrder, out temp);
                weedseverity.SortOrder = temp;
                weedseverity.SortOrder = temp;
                weedseverity.Obsolete = weedseveritysyncobject.Obsolete;
            }

            weedseverity.Deleted = revision.Deleted;
            var rev = revision.ToDatabaseRevision(weedseveritysyncobject.WeedSeverityID,weedseverity);
            weedseverity.Save(rev);

            return prr;
        }
        /// <summary>
        /// Batched path: no database access happens here. The severity row is added to FastUpdates
        /// before its revision.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult prr = new ProcessRevisionResult();

            var weedseveritysyncobject = JsonConvert.DeserializeObject<Obj_WeedSeverity_V1>(revision.ObjectData);

            // A new fast-update row holds default values, so a deleted revision only fills in the
            // ID and the deleted flag on top of them.
            var weedseverity = new WeedSeverity_FastUpdate();
            weedseverity.WeedSeverityID = weedseveritysyncobject.WeedSeverityID;

            if (!revision.Deleted)
            {
                weedseverity.Severity = weedseveritysyncobject.Severity;
                long temp = 0;
                long.TryParse(weedseveritysyncobject.SortOrder, out temp);
                weedseverity.SortOrder = temp;
                weedseverity.SortOrder = temp;
                weedseverity.Obsolete = weedseveritysyncobject.Obsolete;
            }

            weedseverity.Deleted = revision.Deleted;
            // The revision gets the ID and the table name rather than the row object.
            var rev = revision.ToDatabaseRevisionFast(weedseveritysyncobject.WeedSeverityID, weedseverity.TableName);

            FastUpdates.Add(weedseverity);
            FastUpdates.Add(rev);

            return prr;
        }
    }
}
