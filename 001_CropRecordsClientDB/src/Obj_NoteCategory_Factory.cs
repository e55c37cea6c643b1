/*
 * Applies received version-1 note-category revisions on the client. Obj_NoteCategory_Factory is
 * registered for the "notecategory" object name. It forwards to the batch overload of
 * Obj_NoteCategory_V1_Factory, which queues a NoteCategory_FastUpdate row followed by its
 * Revision_FastUpdate for a later batch write. The other overload instead saves a NoteCategory at
 * once with a database revision. Neither overload catches exceptions, so a JSON error reaches the
 * caller.
 */
using System;
using System.Collections.Generic;

using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using NLog;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("notecategory")]
    [SRDISingleton]
    class Obj_NoteCategory_Factory : IObj_Factory
    {
        Obj_NoteCategory_V1_Factory alt;
        public Obj_NoteCategory_Factory(Obj_NoteCategory_V1_Factory obj_NoteCategory_V1_Factory)
        {
            alt = obj_NoteCategory_V1_Factory;

        }
        /// <summary>
        /// Only the batch overload is reached from here.
        /// </summary>
        public CropRecordsClientDB.ProcessRevisionResult ProcessRevision(CropRecordsClientDB.Revision_v1 revision, CropRecordsClientDB.ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            return alt.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }

    }
    [SRDISingleton]
    internal class Obj_NoteCategory_V1_Factory
    {


        /// <summary>
        /// Direct path: builds the category from the received id, overlays the received fields and
        /// saves it with the converted revision.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult pr = new ProcessRevisionResult();
            var obj = JsonConvert.DeserializeObject<Obj_NoteCategory_V1>(revision.ObjectData);

            NoteCategory notecategory = new NoteCategory(revision.DBInfo, obj.NoteCategoryID);
            notecategory.NoteCategoryID = obj.NoteCategoryID;
            // For a deleted revision, only the id and the deleted flag are set from the received
            // data.
            if (!revision.Deleted)
            {
                notecategory.NoteCategoryName = obj.NoteCategoryName;
                long l = 0;
                // TryParse leaves 0 when the text is not a number; for example, "abc" or null
                // gives a sort order of 0.
                long.TryParse(obj.SortOrder, out l);
                notecategory.SortOrder = l;
                notecategory.Obsolete = obj.Obsolete;
                int NoteTypeAsInt = 0;
                // Same fallback: an unparsable note type becomes 0 before the cast.
                int.TryParse(obj.NoteType, out NoteTypeAsInt);
                notecategory.NoteType = (CropRecordsPCL.Models.NoteType)NoteTypeAsInt;

            }

            notecategory.Deleted = revision.Deleted;

            Revision dbRevision = revision.ToDatabaseRevision(obj.NoteCategoryID, notecategory);

            // Save Record
            notecategory.Save(dbRevision);
            return pr;

        }
        /// <summary>
        /// Batch path: nothing touches the database here. The row is built from the JSON alone, so
        /// for a deleted revision its other fields stay unset.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult pr = new ProcessRevisionResult();
            var obj = JsonConvert.DeserializeObject<Obj_NoteCategory_V1>(revision.ObjectData);


            NoteCategory_FastUpdate notecategory = new NoteCategory_FastUpdate();
            notecategory.NoteCategoryID = obj.NoteCategoryID;
            if (!revision.Deleted)
            {
                notecategory.NoteCategoryName = obj.NoteCategoryName;
                long l = 0;
                long.TryParse(obj.SortOrder, out l);
                notecategory.SortOrder = l;
                notecategory.Obsolete = obj.Obsolete;
                int NoteTypeAsInt = 0;
                int.TryParse(obj.NoteType, out NoteTypeAsInt);
                // Assigned as the integer itself, without the cast to NoteType used in the direct
                // path.
                notecategory.NoteType = NoteTypeAsInt;

            }

            notecategory.Deleted = revision.Deleted;


            Revision_FastUpdate dbRevision = revision.ToDatabaseRevisionFast(obj.NoteCategoryID, notecategory.TableName);

            // The row is queued before its revision, keeping the pair adjacent in the list.
            FastUpdates.Add(notecategory);
            FastUpdates.Add(dbRevision);

            return pr;

        }
    }
}
