/*
 * Applies a received V1 note revision in one of two ways. The first overload writes it straight
 * through CompanyFarmSwatMapsNote.Save(Revision). The second queues a
 * CompanyFarmSwatMapsNote_FastUpdate and a revision row into FastUpdates for later batched
 * writing. Both deserialize the JSON payload, copy the same fields and take Deleted from the
 * revision. Both return a ProcessRevisionResult that reports any exception as a failure with its
 * text, instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [SRDISingleton]
    class Obj_CompanyFarmSwatMapsNote_V1_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();
            try
            {
                Obj_CompanyFarmSwatMapsNote_V1 data = JsonConvert.DeserializeObject<Obj_CompanyFarmSwatMapsNote_V1>(revision.ObjectData);

                // Loading first lets Save update an existing row, or insert one under the received
                // ID when none exists.
                CompanyFarmSwatMapsNote companyfarmswatmapsnote_row = new CompanyFarmSwatMapsNote(revision.DBInfo, data.CompanyFarmSwatMapsNoteID);

                companyfarmswatmapsnote_row.CompanyFarmSwatMapsNoteID = data.CompanyFarmSwatMapsNoteID;
                companyfarmswatmapsnote_row.CompanyID = data.CompanyID;
                companyfarmswatmapsnote_row.FarmID = data.FarmID;
                companyfarmswatmapsnote_row.Season = data.Season;
                companyfarmswatmapsnote_row.Note = data.Note;

                // Deleted comes from the revision, not the payload. A deletion is therefore
                // applied as a saved row with deleted = 1 rather than through Delete.
                companyfarmswatmapsnote_row.Deleted = revision.Deleted;

                Revision dbRevision = revision.ToDatabaseRevision(data.CompanyFarmSwatMapsNoteID, companyfarmswatmapsnote_row);

                // This overload passes AddRevision false, so applying the revision does not create
                // another local revision.
                companyfarmswatmapsnote_row.Save(dbRevision);
                processRevisionResult.Success = true;
            }
            catch (Exception ex)
            {
                processRevisionResult.Success = false;
                // The full exception text, including the stack trace, goes into ErrorMessage.
                processRevisionResult.ErrorMessage = $"Obj_CompanyFarmSwatMapsNote_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return processRevisionResult;
        }



        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();
            try
            {
                // A null ObjectData makes DeserializeObject throw. JSON "null" yields a null data
                // that fails on the next field read. Both cases end in the catch with Success
                // false.
                Obj_CompanyFarmSwatMapsNote_V1 data = JsonConvert.DeserializeObject<Obj_CompanyFarmSwatMapsNote_V1>(revision.ObjectData);

                // Nothing is read from the database here; FastInsert2 later writes the row with
                // INSERT OR REPLACE.
                CompanyFarmSwatMapsNote_FastUpdate companyfarmswatmapsnote_row = new CompanyFarmSwatMapsNote_FastUpdate();

                companyfarmswatmapsnote_row.CompanyFarmSwatMapsNoteID = data.CompanyFarmSwatMapsNoteID;
                companyfarmswatmapsnote_row.CompanyID = data.CompanyID;
                companyfarmswatmapsnote_row.FarmID = data.FarmID;
                companyfarmswatmapsnote_row.Season = data.Season;
                companyfarmswatmapsnote_row.Note = data.Note;

                companyfarmswatmapsnote_row.Deleted = revision.Deleted;

                Revision_FastUpdate dbRevision = revision.ToDatabaseRevisionFast(data.CompanyFarmSwatMapsNoteID, companyfarmswatmapsnote_row.TableName);


                // The row is added before its revision row, and both are added only if every
                // earlier step succeeded.
                FastUpdates.Add(companyfarmswatmapsnote_row);
                FastUpdates.Add(dbRevision);

                processRevisionResult.Success = true;
            }
            catch (Exception ex)
            {
                processRevisionResult.Success = false;
                // Both overloads use the same message prefix, so the text does not show which path
                // failed.
                processRevisionResult.ErrorMessage = $"Obj_CompanyFarmSwatMapsNote_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return processRevisionResult;
        }
    }
}
