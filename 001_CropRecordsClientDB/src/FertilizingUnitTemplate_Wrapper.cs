/*
 * Applies received fertilizing unit template revisions to the local database. The factory keyed by
 * the received object name passes each revision to the version 1 factory, which deserializes the
 * JSON into Obj_FertilizingUnitTemplate_V1. One path loads the stored template, copies the synced
 * fields over it and saves it with the converted revision. The path reached from the outer factory
 * instead adds a FastUpdate row and a revision record to the caller's list. Both return a newly
 * constructed ProcessRevisionResult that is otherwise left unchanged.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;


namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("fertilizingunittemplate")]
    [SRDISingleton]
    class Obj_FertilizingUnitTemplate_Factory : IObj_Factory
    {
        private readonly Obj_FertilizingUnitTemplate_V1_Factory obj_FertilizingUnitTemplate_V1_Factory;

        public Obj_FertilizingUnitTemplate_Factory(Obj_FertilizingUnitTemplate_V1_Factory obj_FertilizingUnitTemplate_V1_Factory) : base()
        {
            this.obj_FertilizingUnitTemplate_V1_Factory = obj_FertilizingUnitTemplate_V1_Factory;
        }
        /// <summary>
        /// Always takes the fast path, so nothing is written here. The row and its revision are
        /// only added to FastUpdates.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return obj_FertilizingUnitTemplate_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

    [SRDISingleton]
    class Obj_FertilizingUnitTemplate_V1_Factory
    {
        /// <summary>
        /// Loads the existing template by ID, overwrites the synced fields and the deleted flag,
        /// and saves it with a revision built from the incoming one.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();

            Obj_FertilizingUnitTemplate_V1? syncObj = JsonConvert.DeserializeObject<Obj_FertilizingUnitTemplate_V1>(revision.ObjectData);
            var FertilizingUnitTemplate = new FertilizingUnitTemplate(revision.DBInfo, syncObj.FertilizingUnitTemplateID);
            FertilizingUnitTemplate.FertilizingUnitTemplateID = syncObj.FertilizingUnitTemplateID;
            FertilizingUnitTemplate.Manufacturer = syncObj.Manufacturer;
            FertilizingUnitTemplate.Model = syncObj.Model;
            FertilizingUnitTemplate.MeterType = syncObj.MeterType;
            // The deleted state comes from the revision, not from the JSON.
            FertilizingUnitTemplate.Deleted = revision.Deleted;
            Revision DatabaseRevision = revision.ToDatabaseRevision(syncObj.FertilizingUnitTemplateID, FertilizingUnitTemplate);
            FertilizingUnitTemplate.Save(DatabaseRevision);
            return result;
        }
        
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            Obj_FertilizingUnitTemplate_V1? syncObj = JsonConvert.DeserializeObject<Obj_FertilizingUnitTemplate_V1>(revision.ObjectData);
            var FertilizingUnitTemplate = new FertilizingUnitTemplate_FastUpdate();
            FertilizingUnitTemplate.FertilizingUnitTemplateID = syncObj.FertilizingUnitTemplateID;
            FertilizingUnitTemplate.Manufacturer = syncObj.Manufacturer;
            FertilizingUnitTemplate.Model = syncObj.Model;
            FertilizingUnitTemplate.MeterType = syncObj.MeterType;
            FertilizingUnitTemplate.Deleted = revision.Deleted;

            // Builds the revision record from the template ID and table name, without loading any
            // row.
            Revision_FastUpdate? DatabaseRevision = revision.ToDatabaseRevisionFast(syncObj.FertilizingUnitTemplateID, FertilizingUnitTemplate.TableName);

            // The row and its revision are added as a pair, with the row first.
            FastUpdates.Add(FertilizingUnitTemplate);
            FastUpdates.Add(DatabaseRevision);


            return result;
        }
        
    }
}
