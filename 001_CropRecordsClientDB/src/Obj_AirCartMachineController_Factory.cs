/*
 * Applies received aircartmachinecontroller revisions. The registered factory forwards every
 * revision to the V1 factory's bulk overload. That overload deserializes the JSON in
 * revision.ObjectData into an Obj_AirCartMachineController_V1 and copies it into an
 * AirCartMachineController_FastUpdate. It then appends that object and a Revision_FastUpdate to
 * the caller's list for a later batch write. The other V1 overload writes straight to the database
 * through AirCartMachineController.Save instead.
 */
using System;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System.Collections.Generic;
using CropRecordsPCL.Models;
using CropRecordsPCL;

namespace CropRecordsClientDB
{

    [Attribute_SyncObjectName_Received("aircartmachinecontroller")]
    [SRDISingleton]
    class Obj_AirCartMachineController_Factory : IObj_Factory
    {
        Obj_AirCartMachineController_V1_Factory aao;
        /// <summary>
        /// The V1 factory arrives through the constructor, and both classes are marked as
        /// singletons.
        /// </summary>
        public Obj_AirCartMachineController_Factory(Obj_AirCartMachineController_V1_Factory obj_AirCartMachineController_V1_Factory)
		{
            aao = obj_AirCartMachineController_V1_Factory;
        }

        /// <summary>
        /// Only the bulk path is used here, and the V1 result is returned unchanged.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return aao.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

    [SRDISingleton]
    class Obj_AirCartMachineController_V1_Factory
    {
        /// <summary>
        /// Direct path: this overload loads, changes and saves the row immediately, and does not
        /// touch any FastUpdates list.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult rr = new ProcessRevisionResult();
            Obj_AirCartMachineController_V1 sobj = JsonConvert.DeserializeObject<Obj_AirCartMachineController_V1>(revision.ObjectData);

            AirCartMachineController aircartmachinecontroller = new AirCartMachineController(revision.DBInfo, sobj.AirCartMachineControllerID);
            // Load clears the ID when no row exists. Reassigning it keeps the sender's ID, so Save
            // inserts under that ID instead of a new Guid.
            aircartmachinecontroller.AirCartMachineControllerID = sobj.AirCartMachineControllerID;
            aircartmachinecontroller.AirCartID = sobj.AirCartID;
            aircartmachinecontroller.SortOrder = sobj.SortOrder;
            aircartmachinecontroller.MachineControllerTypeID = sobj.MachineControllerTypeID;
            aircartmachinecontroller.AirCartTemplateMachineControllerID = sobj.AirCartTemplateMachineControllerID;
            //Transfer all the data
            aircartmachinecontroller.Description = sobj.Description;
            aircartmachinecontroller.Obsolete = sobj.Obsolete;
            // The deleted state comes from the revision, not from the payload.
            aircartmachinecontroller.Deleted = revision.Deleted;

            //turn it around to save the revision for server to client processing
            Revision newRev = revision.ToDatabaseRevision(sobj.AirCartMachineControllerID, aircartmachinecontroller);
            // Save(Revision) skips NewRevision, so applying a received change does not add another
            // revision through that call.
            aircartmachinecontroller.Save(newRev);

            // The result is returned with its default values, because nothing in this method sets
            // any of its members.
            return rr;
        }


        /// <summary>
        /// Bulk path: this overload makes no database access itself. Both entries are written later
        /// by whoever processes the FastUpdates list.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult rr = new ProcessRevisionResult();
            Obj_AirCartMachineController_V1 sobj = JsonConvert.DeserializeObject<Obj_AirCartMachineController_V1>(revision.ObjectData);

            AirCartMachineController_FastUpdate newFastUpdateObject = new AirCartMachineController_FastUpdate();
            newFastUpdateObject.AirCartMachineControllerID = sobj.AirCartMachineControllerID;
            newFastUpdateObject.AirCartID = sobj.AirCartID;
            newFastUpdateObject.SortOrder = sobj.SortOrder;
            newFastUpdateObject.MachineControllerTypeID = sobj.MachineControllerTypeID;
            newFastUpdateObject.AirCartTemplateMachineControllerID = sobj.AirCartTemplateMachineControllerID;
            newFastUpdateObject.Description = sobj.Description;
            newFastUpdateObject.Obsolete = sobj.Obsolete;
            newFastUpdateObject.Deleted = revision.Deleted;

            Revision_FastUpdate revr = revision.ToDatabaseRevisionFast(sobj.AirCartMachineControllerID, newFastUpdateObject.TableName);
            // The data row is queued before its revision entry.
            FastUpdates.Add(newFastUpdateObject);
            FastUpdates.Add(revr);

            return rr;
        }
    }
}
