/*
 * Builds the outgoing version 1 sync payload for a revision of the aircartmachinecontrollers
 * table. GetSyncObject loads the current row for the revision, and ToSyncObject copies its fields
 * into an Obj_AirCartMachineController_V1. When the row or the revision is deleted, the payload
 * carries only the ID.
 */
using CropRecordsPCL.Sync;
using System;
using CropRecordsClientDB;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("aircartmachinecontrollers")]
    public class AirCartMachineController_Sync : IObj_Sync
    {

        #region constructor
        public AirCartMachineController_Sync()
        {
            //NOTE These names WILL have to be the same on the other side of the conveyor too
            ObjectName = "aircartmachinecontroller";
            ObjectNamePlural = "aircartmachinecontrollers";
            // Payloads are produced as version 1 only.
            LatestVersion = 1;
        }
        #endregion

        #region GetSyncObject
        protected override object GetSyncObject(Revision revision)
        {
            AirCartMachineController cobj = new AirCartMachineController(revision.DBInfo, revision.RowID);
            // If the row no longer exists, Load clears the ID to Guid.Empty. Reassigning it from
            // the revision keeps the payload tied to the right row.
            cobj.AirCartMachineControllerID = revision.RowID;
            return ToSyncObject(cobj, revision);
        }
        #endregion

        #region ToSyncObject
        public object ToSyncObject(AirCartMachineController aircartmachinecontroller, Revision revision)
        {
            object returnObject = null;
            try
            {

                CropRecordsPCL.Sync.Obj_AirCartMachineController_V1 returnobject = new CropRecordsPCL.Sync.Obj_AirCartMachineController_V1();
                returnobject.AirCartMachineControllerID = aircartmachinecontroller.AirCartMachineControllerID;
                // A deleted row or revision sends only its ID, and all other fields keep their
                // defaults.
                if (!aircartmachinecontroller.Deleted && !revision.Deleted)
                {
                    returnobject.AirCartMachineControllerID = aircartmachinecontroller.AirCartMachineControllerID;
                    returnobject.AirCartID = aircartmachinecontroller.AirCartID;
                    returnobject.Description = aircartmachinecontroller.Description;
                    returnobject.SortOrder = aircartmachinecontroller.SortOrder;
                    returnobject.MachineControllerTypeID = aircartmachinecontroller.MachineControllerTypeID;
                    returnobject.AirCartTemplateMachineControllerID = aircartmachinecontroller.AirCartTemplateMachineControllerID;
                    returnobject.Obsolete = aircartmachinecontroller.Obsolete;
                }

                returnObject = returnobject;
            }
            catch { }
            return returnObject;
        }
        #endregion
    }
}
