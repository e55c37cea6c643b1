/*
 * Turns a stored FileReference into a version-1 object for sync, keyed by the row id of a
 * revision. GetSyncObject loads the row named by the revision and passes it to ToSyncObject.
 * ToSyncObject copies the file metadata only while neither the row nor the revision is marked
 * deleted; otherwise it sends the id alone.
 */
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("filereferences")]
    public class FileReference_Sync : IObj_Sync
    {
        public FileReference_Sync()
        {
            ObjectName = "filereference";
            ObjectNamePlural = "filereferences";

            LatestVersion = 1;
        }

        protected override object GetSyncObject(Revision revision)
        {
            FileReference fileReference = new FileReference(revision.DBInfo, revision.RowID);
            // The id is assigned again from the revision after construction, so the outgoing
            // object always carries the revision's row id.
            fileReference.FileReferenceID = revision.RowID;

            return ToSyncObject(fileReference, revision);
        }

        public object ToSyncObject(FileReference filereference, Revision revision)
        {
            object returnObj = null;
            // An exception anywhere in the block leaves returnObj null, so callers receive null
            // rather than a partly filled object.
            try
            {
                Obj_FileReference_V1 so = new Obj_FileReference_V1();
                so.FileReferenceID = filereference.FileReferenceID;

                // For a deleted row or a deleted revision, only FileReferenceID is filled; every
                // other field keeps the Obj_FileReference_V1 default.
                if (filereference.Deleted == false && revision.Deleted == false)
                {
                    so.FileDateChangedTicks = filereference.FileDateChangedTicks;
                    so.FileDateCreatedTicks = filereference.FileDateCreatedTicks;
                    so.FileName = filereference.FileName;
                    so.FileReferenceID = filereference.FileReferenceID;
                    so.FileSize = filereference.FileSize;
                    so.MD5checksum = filereference.Md5checksum;
                    so.Obsolete = filereference.Obsolete;
                    so.SHA1checksum = filereference.SHA1checksum;

                }


                returnObj = so;
            }
            catch
            { }

            return returnObj;
        }
    }
}
