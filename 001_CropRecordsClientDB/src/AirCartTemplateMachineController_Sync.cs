/*
 * Builds the version 1 sync object for an aircarttemplatemachinecontrollers revision.
 * GetSyncObject loads the current row by the revision's row ID, and ToSyncObject copies its
 * fields, or only the ID when the row or the revision is deleted.
 */
using System;
using CropRecordsPCL;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("aircarttemplatemachinecontrollers")]
    public class AirCartTemplateMachineController_Sync : IObj_Sync
    {
        public AirCartTemplateMachineController_Sync()
        {
            ObjectName = "aircarttemplatemachinecontroller";
            ObjectNamePlural = "aircarttemplatemachinecontrollers";
            LatestVersion = 1;
        }

        /// <summary>
        /// The ID is set again after loading because Load clears it when no row is found, and the
        /// sync object must still name the row.
        /// </summary>
        protected override object GetSyncObject(Revision revision)
        {
            var o = new AirCartTemplateMachineController(revision.DBInfo, revision.RowID);
            o.AirCartTemplateMachineControllerID = revision.RowID;
            return ToSyncObject(o, revision);
        }

        /// <summary>
        /// Returns null if anything in the copy throws. A deleted row or deleted revision yields an
        /// object that carries only the ID.
        /// </summary>
        public object ToSyncObject(AirCartTemplateMachineController aircarttemplatemachinecontroller, Revision revision)
		{
			object robj = null;

			try{
				Obj_AirCartTemplateMachineController_V1 obj = new Obj_AirCartTemplateMachineController_V1();

                obj.AirCartTemplateMachineControllerID = aircarttemplatemachinecontroller.AirCartTemplateMachineControllerID;
				

                if(aircarttemplatemachinecontroller.Deleted == false && revision.Deleted == false)
				{ 
					//Populate
					obj.AirCartTemplateMachineControllerID = aircarttemplatemachinecontroller.AirCartTemplateMachineControllerID;
					obj.AirCartTemplateID = aircarttemplatemachinecontroller.AirCartTemplateID;
					obj.Description = aircarttemplatemachinecontroller.Description;
					obj.SortOrder = aircarttemplatemachinecontroller.SortOrder;
					obj.MachineControllerTypeID = aircarttemplatemachinecontroller.MachineControllerTypeID;
					obj.Obsolete = aircarttemplatemachinecontroller.Obsolete;
				}

				robj = obj;
			} catch{}

			return robj;
		}
    }

}
