/*
 * Builds the version 1 sync object for a user note revision. GetSyncObject loads the row by RowID,
 * and ToSyncObject copies it. Only the ID is filled in when either the row or the revision is
 * deleted.
 */
using System;
using System.Collections.Concurrent;
using CropRecordsClientDB;
using CropRecordsPCL.Sync;


namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("usernotes")]
    public class UserNote_Sync : IObj_Sync
    {
        public UserNote_Sync()
        {
            ObjectName = "usernote";
            ObjectNamePlural = "usernotes";
            LatestVersion = 1;
        }

        protected override object GetSyncObject(Revision revision)
        {
            UserNote item = new UserNote(revision.DBInfo, revision.RowID);
            // Sets the ID again because a Load miss clears UserNoteID, which would otherwise send
            // an empty ID.
            item.UserNoteID = revision.RowID;
            return ToSyncObject(item, revision);
        }

        public object ToSyncObject(UserNote usernote, Revision revision)
        {
            Object result = null;
            try
            {
                Obj_UserNote_V1 userNoteV1 = new Obj_UserNote_V1();
                userNoteV1.UserNoteID = usernote.UserNoteID;
                if (usernote.Deleted == false && revision.Deleted == false)
                {
                    userNoteV1.UserID = usernote.UserID;
                    userNoteV1.Viewed = usernote.Viewed;
                    userNoteV1.DateViewed = usernote.DateViewed;
                    userNoteV1.NoteID = usernote.NoteID;
                }
                result = userNoteV1;
            }
            catch { }
            // Stays null when the try block threw, since the catch swallows every exception.
            return result;
        }
    }
}
