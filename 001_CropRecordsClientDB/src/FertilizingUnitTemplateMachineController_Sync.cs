/*
 * Turns a stored controller row into the V1 sync object sent for a revision, and is registered
 * under the table name through the revision attribute. GetSyncObject loads the row named by the
 * revision and passes it to ToSyncObject, which copies the data fields only when neither the row
 * nor the revision is deleted.
 */
using CropRecordsPCL;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("fertilizingunittemplatemachinecontrollers")]
    public class FertilizingUnitTemplateMachineController_Sync : IObj_Sync
    {
        public FertilizingUnitTemplateMachineController_Sync()
        {
            this.ObjectName = "fertilizingunittemplatemachinecontroller";
            this.ObjectNamePlural = "fertilizingunittemplatemachinecontrollers";
            // Version 1 matches the V1 sync object type built in ToSyncObject.
            this.LatestVersion = 1;
        }

        protected override object GetSyncObject(Revision revision)
        {
            FertilizingUnitTemplateMachineController fertilizingunittemplatemachinecontroller = new FertilizingUnitTemplateMachineController(revision.DBInfo, revision.RowID);
            // Load clears the id when the row is missing, so the id is set back to revision.RowID
            // and the sync object keeps the right key.
            fertilizingunittemplatemachinecontroller.FertilizingUnitTemplateMachineControllerID = revision.RowID;
            return this.ToSyncObject(fertilizingunittemplatemachinecontroller, revision);
        }

        public object ToSyncObject(FertilizingUnitTemplateMachineController fertilizingunittemplatemachinecontroller, Revision revision)
        {
            object retObject = null;
            try
            {
                CropRecordsPCL.Sync.Obj_FertilizingUnitTemplateMachineController_V1 syncObj = new CropRecordsPCL.Sync.Obj_FertilizingUnitTemplateMachineController_V1();
                syncObj.FertilizingUnitTemplateMachineControllerID = fertilizingunittemplatemachinecontroller.FertilizingUnitTemplateMachineControllerID;
                // For a deleted row or a deleted revision only the id is sent, and the other
                // fields keep the sync object's defaults.
                if (fertilizingunittemplatemachinecontroller.Deleted == false && revision.Deleted == false)
                {
                    syncObj.FertilizingUnitTemplateMachineControllerID = fertilizingunittemplatemachinecontroller.FertilizingUnitTemplateMachineControllerID;
                    syncObj.FertilizingUnitTemplateID = fertilizingunittemplatemachinecontroller.FertilizingUnitTemplateID;
                    syncObj.Description = fertilizingunittemplatemachinecontroller.Description;
                    syncObj.MachineControllerTypeID = fertilizingunittemplatemachinecontroller.MachineControllerTypeID;
                }
                retObject = syncObj;
            }
            catch { }
            // Any exception while copying leaves retObject null, so callers get null instead of an
            // exception.
            return retObject;
        }
    }
}
