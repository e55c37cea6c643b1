/*
 * Turns an incoming version 1 JSON revision of a fertilizing unit template fertilizer meter into
 * stored data, in one of two ways. The first ProcessRevision loads the stored row, overwrites its
 * fields, takes Deleted from the revision, and saves with Save(rev). The second copies the same
 * fields into a FastUpdate object. It appends that object and a fast revision to the caller's list
 * for a later batch write.
 */
using System;
using CropRecordsPCL;
using Newtonsoft.Json;
using System.Collections.Generic;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [SRDISingleton()]
    internal class Obj_FertilizingUnitTemplateFertilizerMeter_V1_Factory
    {

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();
            Obj_FertilizingUnitTemplateFertilizerMeter_V1 o = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_FertilizingUnitTemplateFertilizerMeter_V1>(revision.ObjectData);

            // If the ID is unknown, Load clears the object, so the ID is set again on the next
            // line; otherwise SaveObject would generate a new Guid.
            FertilizingUnitTemplateFertilizerMeter fertilizingunittemplatefertilizermeter = new FertilizingUnitTemplateFertilizerMeter(revision.DBInfo, o.FertilizingUnitTemplateFertilizerMeterID);
            fertilizingunittemplatefertilizermeter.FertilizingUnitTemplateFertilizerMeterID = o.FertilizingUnitTemplateFertilizerMeterID;
            fertilizingunittemplatefertilizermeter.FertilizingUnitTemplateID = o.FertilizingUnitTemplateID;
            fertilizingunittemplatefertilizermeter.FertilizerMeterID = o.FertilizerMeterID;
            fertilizingunittemplatefertilizermeter.Description = o.Description;
            fertilizingunittemplatefertilizermeter.Obsolete = o.Obsolete;
            // UpdateSaved and InsertNew both write the deleted column, so a delete revision stores
            // the row with deleted=1 instead of removing it.
            fertilizingunittemplatefertilizermeter.Deleted = revision.Deleted;
            var rev = revision.ToDatabaseRevision(o.FertilizingUnitTemplateFertilizerMeterID, fertilizingunittemplatefertilizermeter);
            // Save(rev) passes false to SaveObject, so no revision is added on top of the one
            // built from the incoming data.
            fertilizingunittemplatefertilizermeter.Save(rev);

            return processRevisionResult;
        }

        /// <summary>
        /// Nothing is written here; the row object and then its revision are appended to
        /// FastUpdates, and the row's FastInsert2 stores it with INSERT OR REPLACE.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();
            Obj_FertilizingUnitTemplateFertilizerMeter_V1 o = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_FertilizingUnitTemplateFertilizerMeter_V1>(revision.ObjectData);

            FertilizingUnitTemplateFertilizerMeter_FastUpdate fertilizingunittemplatefertilizermeter = new FertilizingUnitTemplateFertilizerMeter_FastUpdate();
            fertilizingunittemplatefertilizermeter.FertilizingUnitTemplateFertilizerMeterID = o.FertilizingUnitTemplateFertilizerMeterID;
            fertilizingunittemplatefertilizermeter.FertilizingUnitTemplateID = o.FertilizingUnitTemplateID;
            fertilizingunittemplatefertilizermeter.FertilizerMeterID = o.FertilizerMeterID;
            fertilizingunittemplatefertilizermeter.Description = o.Description;
            fertilizingunittemplatefertilizermeter.Obsolete = o.Obsolete;
            fertilizingunittemplatefertilizermeter.Deleted = revision.Deleted;
            var rev = revision.ToDatabaseRevisionFast(o.FertilizingUnitTemplateFertilizerMeterID, fertilizingunittemplatefertilizermeter.TableName);
            FastUpdates.Add(fertilizingunittemplatefertilizermeter);
            FastUpdates.Add(rev);
            return processRevisionResult;
        }

    }
}
