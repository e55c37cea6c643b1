/*
 * Applies a received version-1 file reference revision in one of two ways. The overload without a
 * list deserializes the JSON, builds a FileReference for that id, copies in the received metadata
 * and saves it with a database revision made from the received one. The overload with a list fills
 * a FileReference_FastUpdate instead and queues it, followed by its revision record, for a later
 * batch write. Both report failure through ProcessRevisionResult instead of throwing.
 */
using CropRecordsPCL.Sync;
using NLog;
using Newtonsoft.Json;

namespace CropRecordsClientDB
{
    [CropRecordsPCL.SRDISingleton]
    class Obj_FileReference_V1_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult returnResult = new ProcessRevisionResult();

            try
            {
                Obj_FileReference_V1 so = JsonConvert.DeserializeObject<Obj_FileReference_V1>(revision.ObjectData);

                var x = new FileReference(revision.DBInfo, so.FileReferenceID);
                x.FileReferenceID = so.FileReferenceID;
                x.FileDateChangedTicks = so.FileDateChangedTicks;
                x.FileDateCreatedTicks = so.FileDateCreatedTicks;
                x.FileName = so.FileName;
                x.FileReferenceID = so.FileReferenceID;
                x.FileSize = so.FileSize;
                x.Md5checksum = so.MD5checksum;
                x.Obsolete = so.Obsolete;
                x.SHA1checksum = so.SHA1checksum;
                // Deleted comes from the revision, not the JSON, so a deleted revision marks the
                // local row deleted.
                x.Deleted = revision.Deleted;

                Revision db_revision = revision.ToDatabaseRevision(so.FileReferenceID, x);


                x.Save(db_revision);



                returnResult.Success = true;
            }
            catch (System.Exception e)
            {
                returnResult.Success = false;
                // The full exception text goes into ErrorMessage. That covers malformed
                // ObjectData, and JSON "null", which makes the deserializer return null so that
                // the first use of so throws.
                returnResult.ErrorMessage = "Obj_FileReference_V1_Factory.ProcessRevision Failed: " + e.ToString();
            }

            return returnResult;

        }

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref System.Collections.Generic.List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult returnResult = new ProcessRevisionResult();

            try
            {
                Obj_FileReference_V1 so = JsonConvert.DeserializeObject<Obj_FileReference_V1>(revision.ObjectData);

                var x = new FileReference_FastUpdate();
                x.FileReferenceID = so.FileReferenceID;
                x.FileDateChangedTicks = so.FileDateChangedTicks;
                x.FileDateCreatedTicks = so.FileDateCreatedTicks;
                x.FileName = so.FileName;
                x.FileReferenceID = so.FileReferenceID;
                x.FileSize = so.FileSize;
                x.MD5checksum = so.MD5checksum;
                x.Obsolete = so.Obsolete;
                x.SHA1checksum = so.SHA1checksum;
                // As in the other overload, the deleted flag comes from the revision rather than
                // the object data.
                x.Deleted = revision.Deleted;

                // The revision record is built from the id and the table name only; the row object
                // isn't passed.
                Revision_FastUpdate db_revision = revision.ToDatabaseRevisionFast(so.FileReferenceID, x.TableName);


                // Each row is added ahead of its revision, and nothing is written until the caller
                // processes FastUpdates.
                FastUpdates.Add(x);
                FastUpdates.Add(db_revision);


                returnResult.Success = true;
            }
            catch (System.Exception e)
            {
                returnResult.Success = false;
                // On failure nothing is added to FastUpdates, provided the exception comes before
                // the two Add calls.
                returnResult.ErrorMessage = "Obj_FileReference_V1_Factory.ProcessRevision Failed: " + e.ToString();
            }

            return returnResult;
        }

    }
}
