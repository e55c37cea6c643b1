/*
 * Applies incoming usernote sync revisions. Obj_UserNote_Factory forwards every revision to the
 * single V1 factory. That factory deserializes Obj_UserNote_V1 and either saves a UserNote with
 * its revision at once or appends a UserNote_FastUpdate and its revision to the caller's
 * FastUpdates list.
 */
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("usernote")]
    [CropRecordsPCL.SRDISingleton]
    class Obj_UserNote_Factory : IObj_Factory
    {
        Obj_UserNote_V1_Factory _usernoteV1Factory;
        public Obj_UserNote_Factory(Obj_UserNote_V1_Factory obj_UserNote_V1_Factory)
        {
            _usernoteV1Factory = obj_UserNote_V1_Factory;
        }
        /// <summary>
        /// Only a V1 shape exists, so ObjectVersion is not checked and every revision is handled as
        /// V1.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref System.Collections.Generic.List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            return _usernoteV1Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

    //Version Historey:
    //V1 - Original

    [CropRecordsPCL.SRDISingleton]
    class Obj_UserNote_V1_Factory
    {
        /// <summary>
        /// There is no try/catch here: deserialization or save errors propagate to the caller. On
        /// success the returned result is a fresh ProcessRevisionResult with its default values.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            var s = JsonConvert.DeserializeObject<Obj_UserNote_V1>(revision.ObjectData);
            var p = new UserNote(revision.DBInfo, s.UserNoteID);
            p.UserNoteID = s.UserNoteID;
            if (revision.Deleted == false)
            {
                p.UserID = s.UserID;
                // DateViewed is copied as deserialized, with no SpecifyKind to UTC as the note
                // factories apply.
                p.DateViewed = s.DateViewed;
                p.Viewed = s.Viewed;
                p.NoteID = s.NoteID;
            }
            p.Deleted = revision.Deleted;
            
            var dbRevision = revision.ToDatabaseRevision(s.UserNoteID, p);
            p.Save(dbRevision);
            return result;
        }
        /// <summary>
        /// Batch path: appends the row and then its revision to FastUpdates. An exception from
        /// deserialization escapes to the caller before anything is added.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref System.Collections.Generic.List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            var s = JsonConvert.DeserializeObject<Obj_UserNote_V1>(revision.ObjectData);
            var p = new UserNote_FastUpdate();
            p.UserNoteID = s.UserNoteID;
            if (revision.Deleted == false)
            {
                p.UserID = s.UserID;
                p.DateViewed = s.DateViewed;
                p.Viewed = s.Viewed;
                p.NoteID = s.NoteID;
            }
            p.Deleted = revision.Deleted;

            var dbRevision = revision.ToDatabaseRevisionFast(s.UserNoteID, p.TableName);
            FastUpdates.Add(p);
            FastUpdates.Add(dbRevision);
            return result;
        }
        public Obj_UserNote_V1_Factory()
        {
        }
    }
}
