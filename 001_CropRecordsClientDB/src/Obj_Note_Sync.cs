/*
 * Converts notes to and from sync payloads. Note_Sync builds an Obj_Note_V2 snapshot from a stored
 * note for an outgoing revision, sending only the id when the note or the revision is deleted. For
 * incoming revisions, Obj_Note_Factory chooses a version-specific factory by ObjectVersion. Each
 * factory deserializes the JSON into Obj_Note_V1 or Obj_Note_V2 and then either saves a Note with
 * its database revision directly or queues a Note_FastUpdate plus a revision entry for the caller
 * to write. The two factories differ only in that V2 also carries CompanyID.
 */
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;

namespace CropRecordsClientDB
{
    //Version History
    //V1 - Original
    //V2 - Add CompanyID

    [Attribute_SyncObjectName_Revision("notes")]
    public class Note_Sync : IObj_Sync
    {
        /// <summary>
        /// LatestVersion 2 matches the Obj_Note_V2 shape that ToSyncObject produces.
        /// </summary>
        public Note_Sync()
        {
            ObjectName = "note";
            ObjectNamePlural = "notes";
            LatestVersion = 2;
        }
        /// <summary>
        /// NoteID is assigned from revision.RowID after construction, so the payload id matches the
        /// revision's row.
        /// </summary>
        protected override object GetSyncObject(Revision revision)
        {
            var note = new Note(revision.DBInfo, revision.RowID);
            note.NoteID = revision.RowID;
            return ToSyncObject(note, revision);
        }
        /// <summary>
        /// Fills a V2 payload. For a deleted note or a deleted revision only NoteID is set and the
        /// other fields keep their defaults. Any exception is swallowed and null is returned, so
        /// callers receive a null payload instead of an error.
        /// </summary>
        public object ToSyncObject(Note note, Revision revision)
        {
            object result = null;
            try
            {
                var s = new CropRecordsPCL.Sync.Obj_Note_V2();
                s.NoteID = note.NoteID;
                if (!note.Deleted && !revision.Deleted)
                {
                    // NoteType is sent as the enum's integer rendered as text; for example, a type
                    // whose value is 2 goes out as "2".
                    s.NoteType = ((int)note.NoteType).ToString();
                    s.NoteText = note.NoteText;
                    s.DateCreated = note.DateCreated;
                    s.FarmContactID = note.FarmContactID;
                    s.NoteCategory = note.NoteCategory;
                    s.ParentRowID = note.ParentRowID;
                    s.GPSLocationID = note.GPSLocationID;
                    s.CompanyID = note.CompanyID;
                }
                result = s;
            }
            catch { }
            return result;
        }
    }

    [Attribute_SyncObjectName_Received("note")]
    [CropRecordsPCL.SRDISingleton]
    class Obj_Note_Factory : IObj_Factory
    {
        Obj_Note_V1_Factory _noteV1Factory;
        Obj_Note_V2_Factory _noteV2Factory;
        public Obj_Note_Factory(Obj_Note_V1_Factory obj_Note_V1_Factory, Obj_Note_V2_Factory obj_Note_V2_Factory)
        {
            _noteV1Factory = obj_Note_V1_Factory;
            _noteV2Factory = obj_Note_V2_Factory;
        }
        /// <summary>
        /// Version 1 goes to the V1 factory. Every other version, including 2, 0 or any higher
        /// number, is handled as V2.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref System.Collections.Generic.List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            if (revision.ObjectVersion == 1)
            {
                //Obj_Note_V1
                return _noteV1Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else
            {
                //Obj_Note_V2
                return _noteV2Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
        }
    }

    [CropRecordsPCL.SRDISingleton]
    class Obj_Note_V1_Factory
    {
        private Microsoft.Extensions.Logging.ILogger<Obj_Note_V1_Factory> _logger;
        public Obj_Note_V1_Factory(Microsoft.Extensions.Logging.ILogger<Obj_Note_V1_Factory> logger)
        {
            _logger = logger;
        }
        /// <summary>
        /// Direct path: writes the note at once through Save with its database revision, instead of
        /// queuing fast updates.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                var s = JsonConvert.DeserializeObject<Obj_Note_V1>(revision.ObjectData);
                var p = new Note(revision.DBInfo, s.NoteID);
                p.NoteID = s.NoteID;
                // For a deleted revision the payload fields are not copied, so only NoteID and
                // Deleted are set on the note before saving.
                if (revision.Deleted == false)
                {
                    int i = 0;
                    // A missing or non-numeric NoteType parses to 0 and is cast to that enum value
                    // rather than failing.
                    int.TryParse(s.NoteType, out i);
                    p.NoteType = (CropRecordsPCL.Models.NoteType)i;
                    p.NoteText = s.NoteText;
                    // SpecifyKind only labels the deserialized time as UTC without converting it,
                    // so the payload value is taken to be UTC already.
                    p.DateCreated = DateTime.SpecifyKind(s.DateCreated, DateTimeKind.Utc);
                    p.FarmContactID = s.FarmContactID;
                    p.NoteCategory = s.NoteCategory;
                    p.ParentRowID = s.ParentRowID;
                    p.GPSLocationID = s.GPSLocationID;
                }
                p.Deleted = revision.Deleted;

                var dbRevision = revision.ToDatabaseRevision(s.NoteID, p);
                p.Save(dbRevision);

                result.Success = true;
            }
            catch (Exception ex)
            {
                // Failures are reported in the result with the full exception text rather than
                // thrown.
                result.Success = false;
                result.ErrorMessage = "Obj_Note_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                _logger.LogError(ex.ToString());
            }
            return result;
        }
        /// <summary>
        /// Batch path used by Obj_Note_Factory: nothing is written here. The row and then its
        /// revision are appended to FastUpdates for the caller to apply, and any exception before
        /// the two Add calls leaves the list unchanged.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref System.Collections.Generic.List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                var s = JsonConvert.DeserializeObject<Obj_Note_V1>(revision.ObjectData);
                var p = new Note_FastUpdate();
                p.NoteID = s.NoteID;
                if (revision.Deleted == false)
                {
                    int i = 0;
                    int.TryParse(s.NoteType, out i);
                    // Note_FastUpdate holds NoteType as a plain int, so no enum cast is needed
                    // here.
                    p.NoteType = i;
                    p.NoteText = s.NoteText;
                    p.DateCreated = DateTime.SpecifyKind(s.DateCreated, DateTimeKind.Utc);
                    p.FarmContactID = s.FarmContactID;
                    p.NoteCategory = s.NoteCategory;
                    p.ParentRowID = s.ParentRowID;
                    p.GPSLocationID = s.GPSLocationID;
                }
                p.Deleted = revision.Deleted;

                // Only the id and the row's table name are passed, because the fast revision does
                // not need the full row object.
                var dbRevision = revision.ToDatabaseRevisionFast(s.NoteID, p.TableName);
                FastUpdates.Add(p);
                FastUpdates.Add(dbRevision);

                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_Note_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                _logger.LogError(ex.ToString());
            }
            return result;
        }
    }

    [CropRecordsPCL.SRDISingleton]
    class Obj_Note_V2_Factory
    {
        private Microsoft.Extensions.Logging.ILogger<Obj_Note_V2_Factory> _logger;
        public Obj_Note_V2_Factory(Microsoft.Extensions.Logging.ILogger<Obj_Note_V2_Factory> logger)
        {
            _logger = logger;
        }
        /// <summary>
        /// Same as the V1 direct path, plus CompanyID.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                var s = JsonConvert.DeserializeObject<Obj_Note_V2>(revision.ObjectData);
                var p = new Note(revision.DBInfo, s.NoteID);
                p.NoteID = s.NoteID;
                if (revision.Deleted == false)
                {
                    int i = 0;
                    int.TryParse(s.NoteType, out i);
                    p.NoteType = (CropRecordsPCL.Models.NoteType)i;
                    p.NoteText = s.NoteText;
                    p.DateCreated = DateTime.SpecifyKind(s.DateCreated, DateTimeKind.Utc);
                    p.FarmContactID = s.FarmContactID;
                    p.NoteCategory = s.NoteCategory;
                    p.ParentRowID = s.ParentRowID;
                    p.GPSLocationID = s.GPSLocationID;
                    // CompanyID is the only field V2 adds over V1. It is copied only when the
                    // revision is not a deletion.
                    p.CompanyID = s.CompanyID;
                }
                p.Deleted = revision.Deleted;

                var dbRevision = revision.ToDatabaseRevision(s.NoteID, p);
                p.Save(dbRevision);

                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_Note_V2_Factory.ProcessRevision Failed: " + ex.ToString();
                _logger.LogError(ex.ToString());
            }
            return result;
        }
        /// <summary>
        /// V2 batch path; apart from copying CompanyID, it matches the V1 batch path, appending the
        /// row before its revision.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref System.Collections.Generic.List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                var s = JsonConvert.DeserializeObject<Obj_Note_V2>(revision.ObjectData);
                var p = new Note_FastUpdate();
                p.NoteID = s.NoteID;
                if (revision.Deleted == false)
                {
                    int i = 0;
                    int.TryParse(s.NoteType, out i);
                    p.NoteType = i;
                    p.NoteText = s.NoteText;
                    p.DateCreated = DateTime.SpecifyKind(s.DateCreated, DateTimeKind.Utc);
                    p.FarmContactID = s.FarmContactID;
                    p.NoteCategory = s.NoteCategory;
                    p.ParentRowID = s.ParentRowID;
                    p.GPSLocationID = s.GPSLocationID;
                    p.CompanyID = s.CompanyID;
                }
                p.Deleted = revision.Deleted;

                var dbRevision = revision.ToDatabaseRevisionFast(s.NoteID, p.TableName);
                FastUpdates.Add(p);
                FastUpdates.Add(dbRevision);

                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_Note_V2_Factory.ProcessRevision Failed: " + ex.ToString();
                _logger.LogError(ex.ToString());
            }
            return result;
        }
    }
}
