/*
 * Applies a received version-1 responsibility note revision locally in one of two ways. The first
 * overload loads the local row, overwrites its fields from the JSON object data, builds a local
 * revision and saves at once. The second fills a FastUpdate row plus a revision fast update and
 * appends both to the caller's list for later batch writing. In both, exceptions are caught and
 * reported through Success and ErrorMessage rather than thrown.
 */
using CropRecordsClientDB.Database;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using CropRecordsClientDB;
using System;
using System.Collections.Generic;
using CropRecordsPCL;
using System.Runtime;
using SkiaSharp;

namespace CropRecordsClientDB
{
    [SRDISingleton]
    internal class Obj_CompanyFarmResponsibilityNote_V1_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult retVal = new ProcessRevisionResult();

            try
            {
                // Invalid JSON throws here, and JSON that yields a null object makes the next line
                // throw; both end in the catch.
                Obj_CompanyFarmResponsibilityNote_V1 companyfarmresponsibilitynoteRemote = JsonConvert.DeserializeObject<Obj_CompanyFarmResponsibilityNote_V1>(revision.ObjectData);
                // A missing local row still gives an object carrying the remote ID, so the save
                // below inserts it.
                CompanyFarmResponsibilityNote companyfarmresponsibilitynoteLocal = new CompanyFarmResponsibilityNote(revision.DBInfo, companyfarmresponsibilitynoteRemote.CompanyFarmResponsibilityNoteID);

                companyfarmresponsibilitynoteLocal.CompanyFarmResponsibilityNoteID = companyfarmresponsibilitynoteRemote.CompanyFarmResponsibilityNoteID;

                companyfarmresponsibilitynoteLocal.CompanyID = companyfarmresponsibilitynoteRemote.CompanyID;
                companyfarmresponsibilitynoteLocal.FarmID = companyfarmresponsibilitynoteRemote.FarmID;
                companyfarmresponsibilitynoteLocal.Season = companyfarmresponsibilitynoteRemote.Season;
                companyfarmresponsibilitynoteLocal.Note = companyfarmresponsibilitynoteRemote.Note;
                // The deleted state comes from the revision, not from the object data.
                companyfarmresponsibilitynoteLocal.Deleted = revision.Deleted;

                // The local revision is handed to Save(Revision), which saves with AddRevision
                // false, so no second revision is created.
                Revision newLocalRevision = revision.ToDatabaseRevision(companyfarmresponsibilitynoteRemote.CompanyFarmResponsibilityNoteID, companyfarmresponsibilitynoteLocal);

                //Save the object to the database.
                companyfarmresponsibilitynoteLocal.Save(newLocalRevision);

                retVal.Success = true;
            }
            catch (Exception e)
            {
                retVal.Success = false;
                retVal.ErrorMessage = "Obj_CompanyFarmResponsibilityNote_V1_Factory.ProcessRevision Failed: " + e.ToString();
            }
            return retVal;
        }

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult retVal = new ProcessRevisionResult();

            try
            {
                // Nothing is read from the local database on this path.
                Obj_CompanyFarmResponsibilityNote_V1 companyfarmresponsibilitynoteRemote = JsonConvert.DeserializeObject<Obj_CompanyFarmResponsibilityNote_V1>(revision.ObjectData);

                CompanyFarmResponsibilityNote_FastUpdate companyfarmresponsibilitynoteLocal = new CompanyFarmResponsibilityNote_FastUpdate();

                companyfarmresponsibilitynoteLocal.CompanyFarmResponsibilityNoteID = companyfarmresponsibilitynoteRemote.CompanyFarmResponsibilityNoteID;

                companyfarmresponsibilitynoteLocal.CompanyID = companyfarmresponsibilitynoteRemote.CompanyID;
                companyfarmresponsibilitynoteLocal.FarmID = companyfarmresponsibilitynoteRemote.FarmID;
                companyfarmresponsibilitynoteLocal.Season = companyfarmresponsibilitynoteRemote.Season;
                companyfarmresponsibilitynoteLocal.ResponsibilityNote = companyfarmresponsibilitynoteRemote.Note;
                companyfarmresponsibilitynoteLocal.Deleted = revision.Deleted;

                Revision_FastUpdate newLocalRevisionFastUpdate = revision.ToDatabaseRevisionFast(companyfarmresponsibilitynoteRemote.CompanyFarmResponsibilityNoteID, companyfarmresponsibilitynoteLocal.TableName);


                // The row is added before its revision; an exception earlier in the try leaves
                // FastUpdates unchanged.
                FastUpdates.Add(companyfarmresponsibilitynoteLocal);
                FastUpdates.Add(newLocalRevisionFastUpdate);
                retVal.Success = true;
            }
            catch (Exception e)
            {
                retVal.Success = false;
                retVal.ErrorMessage = "Obj_CompanyFarmResponsibilityNote_V1_Factory.ProcessRevision Failed: " + e.ToString();
            }
            return retVal;
        }
    }
}
