/*
 * Applies one received V1 controller revision in one of two ways. The first ProcessRevision
 * deserializes the JSON payload, loads any existing row, overwrites it with the incoming values
 * and saves it through Save(Revision), so no extra NewRevision call happens. The second builds a
 * FastUpdate from the same payload and appends the row, then its fast revision, to the caller's
 * list without touching the database.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using CropRecordsPCL.Sync;
using CropRecordsPCL;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [SRDISingleton]
    internal class Obj_FertilizingUnitTemplateMachineController_V1_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            Obj_FertilizingUnitTemplateMachineController_V1 syncObj = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_FertilizingUnitTemplateMachineController_V1>(revision.ObjectData);
            // Loading first means an existing row is updated; if the id is not found, the object
            // is cleared, its id is then set from the payload, and SaveObject inserts a row under
            // that id.
            FertilizingUnitTemplateMachineController fertilizingunittemplatemachinecontroller = new FertilizingUnitTemplateMachineController(revision.DBInfo, syncObj.FertilizingUnitTemplateMachineControllerID);
            fertilizingunittemplatemachinecontroller.FertilizingUnitTemplateMachineControllerID = syncObj.FertilizingUnitTemplateMachineControllerID;
            fertilizingunittemplatemachinecontroller.FertilizingUnitTemplateID = syncObj.FertilizingUnitTemplateID;
            fertilizingunittemplatemachinecontroller.MachineControllerTypeID = syncObj.MachineControllerTypeID;
            fertilizingunittemplatemachinecontroller.Description = syncObj.Description;
            // The deleted state comes from the revision, not from the JSON payload.
            fertilizingunittemplatemachinecontroller.Deleted = revision.Deleted;
            Revision databaseRevision = revision.ToDatabaseRevision(syncObj.FertilizingUnitTemplateMachineControllerID, fertilizingunittemplatemachinecontroller);
            // Save(Revision) runs SaveObject(false), so the database revision built above is the
            // only revision made.
            fertilizingunittemplatemachinecontroller.Save(databaseRevision);
            return result;
        }

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            Obj_FertilizingUnitTemplateMachineController_V1 syncObj = JsonConvert.DeserializeObject<Obj_FertilizingUnitTemplateMachineController_V1>(revision.ObjectData);
            FertilizingUnitTemplateMachineController_FastUpdate fertilizingunittemplatemachinecontroller = new FertilizingUnitTemplateMachineController_FastUpdate();
            fertilizingunittemplatemachinecontroller.FertilizingUnitTemplateMachineControllerID = syncObj.FertilizingUnitTemplateMachineControllerID;
            fertilizingunittemplatemachinecontroller.FertilizingUnitTemplateID = syncObj.FertilizingUnitTemplateID;
            fertilizingunittemplatemachinecontroller.MachineControllerTypeID = syncObj.MachineControllerTypeID;
            fertilizingunittemplatemachinecontroller.Description = syncObj.Description;
            fertilizingunittemplatemachinecontroller.Deleted = revision.Deleted;
            // The fast revision takes its table name from the FastUpdate object.
            Revision_FastUpdate databaserevision = revision.ToDatabaseRevisionFast(syncObj.FertilizingUnitTemplateMachineControllerID, fertilizingunittemplatemachinecontroller.TableName);
            // The row is added before its revision. In both overloads the result is returned as
            // constructed, with nothing set on it.
            FastUpdates.Add(fertilizingunittemplatemachinecontroller);
            FastUpdates.Add(databaserevision);
            return result;
        }
    }
}
