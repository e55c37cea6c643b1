/*
 * Applies received version-1 note-file revisions. Obj_NoteFile_Factory is registered for
 * "notefile" and forwards to the batch overload of Obj_NoteFile_V1_Factory. That overload turns
 * the JSON into a NoteFile_FastUpdate plus its Revision_FastUpdate and appends both to the
 * caller's list. The other overload writes a NoteFile directly through Save(Revision). Both
 * overloads catch every exception, log it, set Success to false and put the exception text in
 * ErrorMessage.
 */
using System;
using System.Collections.Generic;

using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using NLog;
using Microsoft.Extensions.Logging;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("notefile")]
    [SRDISingleton]
    class Obj_NoteFile_Factory : IObj_Factory
    {
        Obj_NoteFile_V1_Factory alu;
        public Obj_NoteFile_Factory(Obj_NoteFile_V1_Factory obj_NoteFile_V1_Factory)
        {
            alu = obj_NoteFile_V1_Factory;

        }
        public CropRecordsClientDB.ProcessRevisionResult ProcessRevision(CropRecordsClientDB.Revision_v1 revision, CropRecordsClientDB.ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            return alu.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }

    }
    [SRDISingleton]
    internal class Obj_NoteFile_V1_Factory
    {
        private readonly ILogger<Obj_NoteFile_V1_Factory> _logger;

        public Obj_NoteFile_V1_Factory(ILogger<Obj_NoteFile_V1_Factory> logger)
        {
            _logger = logger;

        }


        /// <summary>
        /// Loads any existing row first, overlays the received ids, and saves through
        /// Save(Revision), which does not call NewRevision.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult pr = new ProcessRevisionResult();
            try
            {
                var obj = JsonConvert.DeserializeObject<Obj_NoteFile_V1>(revision.ObjectData);

                NoteFile notefile = new NoteFile(revision.DBInfo, obj.NoteFileID);
                // Set again after the load, because Load clears the id when the row does not exist
                // yet; the save probe then finds nothing and inserts under the received id.
                notefile.NoteFileID = obj.NoteFileID;
                if (!revision.Deleted)
                {
                    notefile.NoteID = obj.NoteID;
                    notefile.FileReferenceID = obj.FileReferenceID;
                    notefile.GPSLocationID = obj.GPSLocationID;
                }

                // For a deleted revision, the loaded ids stay and only the flag changes. When no
                // row exists yet, empty ids are inserted with deleted set to 1.
                notefile.Deleted = revision.Deleted;

                Revision dbRevision = revision.ToDatabaseRevision(obj.NoteFileID, notefile);

                // Save Record
                notefile.Save(dbRevision);
                pr.Success = true;
            }
            catch (Exception ex)
            {
                pr.Success = false;
                pr.ErrorMessage = "Obj_NoteFile_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                _logger.LogError(ex.ToString());
            }
            return pr;
        }
        /// <summary>
        /// Queues the row and its revision for a batch write; Success is true once both are queued.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult pr = new ProcessRevisionResult();
            try
            {

                var obj = JsonConvert.DeserializeObject<Obj_NoteFile_V1>(revision.ObjectData);

                // Built from the JSON alone. For a deleted revision, the note, file-reference and
                // GPS ids stay Guid.Empty, and INSERT OR REPLACE later writes those empty values
                // over any existing ones.
                NoteFile_FastUpdate notefile = new NoteFile_FastUpdate();
                notefile.NoteFileID = obj.NoteFileID;
                if (!revision.Deleted)
                {
                    notefile.NoteID = obj.NoteID;
                    notefile.FileReferenceID = obj.FileReferenceID;
                    notefile.GPSLocationID = obj.GPSLocationID;
                }

                notefile.Deleted = revision.Deleted;



                Revision_FastUpdate dbRevision = revision.ToDatabaseRevisionFast(obj.NoteFileID, notefile.TableName);

                // The row is queued before its revision, as in the note-category factory.
                FastUpdates.Add(notefile);
                FastUpdates.Add(dbRevision);
                pr.Success = true;
            }
            catch (Exception ex)
            {
                pr.Success = false;
                pr.ErrorMessage = "Obj_NoteFile_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                _logger.LogError(ex.ToString());
            }
            return pr;
        }
    }
}
