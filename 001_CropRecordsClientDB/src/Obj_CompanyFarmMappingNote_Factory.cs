/*
 * Applies notes received from sync. The outer factory, registered under the received object name,
 * hands each revision to the version 1 factory. That factory decodes the JSON payload into
 * Obj_CompanyFarmMappingNote_V1 and either saves a CompanyFarmMappingNote at once or, in the
 * batched overload the outer factory calls, queues a fast-update row plus its revision for a later
 * writer. Failures are reported in the result with the exception text instead of being thrown.
 */
using System;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using Newtonsoft.Json;
using CropRecordsPCL.Sync;
using CropRecordsPCL;
using CropRecordsPCL.Logging;
using CropRecordsPCL.Helper;
using System.Collections.Concurrent;
using CropRecordsPCL.Models;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("companyfarmmappingnote")]
    [SRDISingleton]
    internal class Obj_CompanyFarmMappingNote_Factory : IObj_Factory
    {
        private Obj_CompanyFarmMappingNote_V1_Factory _obj_CompanyFarmMappingNote_V1_Factory;

        public Obj_CompanyFarmMappingNote_Factory(Obj_CompanyFarmMappingNote_V1_Factory obj_CompanyFarmMappingNote_V1_Factory)
        {
            _obj_CompanyFarmMappingNote_V1_Factory = obj_CompanyFarmMappingNote_V1_Factory;
        }

        /// <summary>
        /// Always takes the batched path, appending to the caller's FastUpdates list.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return _obj_CompanyFarmMappingNote_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

    [SRDISingleton]
    internal class Obj_CompanyFarmMappingNote_V1_Factory
    {
        /// <summary>
        /// Immediate path. The constructor loads any existing row, the received values overwrite
        /// it, and Save(Revision) updates or inserts without calling NewRevision.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            var results = new ProcessRevisionResult();

            try
            {
                var obj = JsonConvert.DeserializeObject<Obj_CompanyFarmMappingNote_V1>(revision.ObjectData);
                var newcompanyfarmmappingnote = new CompanyFarmMappingNote(revision.DBInfo, obj.CompanyFarmMappingNoteID);
                newcompanyfarmmappingnote.CompanyFarmMappingNoteID = obj.CompanyFarmMappingNoteID;
                newcompanyfarmmappingnote.CompanyID = obj.CompanyID;
                newcompanyfarmmappingnote.FarmID = obj.FarmID;
                newcompanyfarmmappingnote.Season = obj.Season;
                newcompanyfarmmappingnote.Note = obj.Note;
                // The deleted state comes from the revision, not from the payload.
                newcompanyfarmmappingnote.Deleted = revision.Deleted;
                var newRevision = revision.ToDatabaseRevision(obj.CompanyFarmMappingNoteID, newcompanyfarmmappingnote);
                newcompanyfarmmappingnote.Save(newRevision);

                results.Success = true;
            }
            catch (Exception ex)
            {
                results.Success = false;
                results.ErrorMessage = "Obj_CompanyFarmMappingNote_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return results;
        }

        /// <summary>
        /// Batched path. Nothing touches the database here; the row and then its revision are
        /// appended to FastUpdates in that order.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var results = new ProcessRevisionResult();

            try
            {
                var obj = JsonConvert.DeserializeObject<Obj_CompanyFarmMappingNote_V1>(revision.ObjectData);
                var newcompanyfarmmappingnote = new CompanyFarmMappingNote_FastUpdate();
                newcompanyfarmmappingnote.CompanyFarmMappingNoteID = obj.CompanyFarmMappingNoteID;
                newcompanyfarmmappingnote.CompanyID = obj.CompanyID;
                newcompanyfarmmappingnote.FarmID = obj.FarmID;
                newcompanyfarmmappingnote.Season = obj.Season;
                newcompanyfarmmappingnote.Note = obj.Note;
                newcompanyfarmmappingnote.Deleted = revision.Deleted;
                // The revision is built from the row ID and table name only, not from a loaded
                // note.
                var newRevision = revision.ToDatabaseRevisionFast(obj.CompanyFarmMappingNoteID, newcompanyfarmmappingnote.TableName);
                FastUpdates.Add(newcompanyfarmmappingnote);
                FastUpdates.Add(newRevision);
                results.Success = true;
            }
            catch (Exception ex)
            {
                // A bad payload or any other exception leaves FastUpdates without this note's
                // entries when it is thrown before the two Add calls.
                results.Success = false;
                results.ErrorMessage = "Obj_CompanyFarmMappingNote_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return results;
        }
    }
}
