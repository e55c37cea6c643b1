/*
 * Builds the version-1 sync object for a note-file revision. GetSyncObject loads the note file
 * named by the revision's row id, and ToSyncObject copies the id. Unless the row or the revision
 * is deleted, it also copies the note, file-reference and GPS-location ids.
 */
using System;
using NLog;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using Microsoft.Extensions.Logging;
using static System.Guid;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("notefiles")]
    public class NoteFile_Sync:IObj_Sync
    {
        public NoteFile_Sync()
        {
            ObjectName = "notefile";
            ObjectNamePlural = "notefiles";
            LatestVersion = 1;
        }
        
        protected override object GetSyncObject(Revision revision)
        {
            var notefile = new NoteFile(revision.DBInfo, revision.RowID);
            // NoteFile.Load clears the id when no row matches, so it is set again to keep the
            // revision's id in the output.
            notefile.NoteFileID = revision.RowID;
            return ToSyncObject(notefile, revision);
        }
        
        public object ToSyncObject(NoteFile notefile, Revision revision)
        {
            object ret = null;
            try
            {
                Obj_NoteFile_V1 obj = new Obj_NoteFile_V1();
                obj.NoteFileID = notefile.NoteFileID;
                // Deleted entries carry only the id.
                if (!notefile.Deleted && !revision.Deleted)
                {
                    obj.FileReferenceID = notefile.FileReferenceID;
                    obj.GPSLocationID = notefile.GPSLocationID;
                    obj.NoteID = notefile.NoteID;
                }

                ret = obj;
            }
            catch
            {

            }
            // Any exception is swallowed, and null is returned.
            return ret;
        }
    }
}
