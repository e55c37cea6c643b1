/*
 * Receives air cart template machine controller revisions for sync. The outer factory is
 * registered under the received name aircarttemplatemachinecontroller and hands every revision to
 * the V1 factory passed to its constructor, using the batch path. The V1 factory either saves the
 * row at once through AirCartTemplateMachineController, or queues a FastUpdate row followed by its
 * revision row in the caller's list.
 */
using CropRecordsPCL;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using CR = CropRecordsPCL;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("aircarttemplatemachinecontroller")]
    [SRDISingleton] internal class Obj_AirCartTemplateMachineController_Factory : IObj_Factory
    {
        Obj_AirCartTemplateMachineController_V1_Factory aar;
        public Obj_AirCartTemplateMachineController_Factory(Obj_AirCartTemplateMachineController_V1_Factory obj_AirCartTemplateMachineController_V1_Factory)
        {
            this.aar = obj_AirCartTemplateMachineController_V1_Factory;
        }
        #region IObj_Factory Members

        /// <summary>
        /// Only the batch overload is forwarded; the immediate overload of the V1 factory is not
        /// reached through this class.
        /// </summary>
        public ProcessRevisionResult ProcessRevision( Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return aar.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
        #endregion
    }

    [SRDISingleton] internal class Obj_AirCartTemplateMachineController_V1_Factory
    {
        /// <summary>
        /// Loads the current row, or a cleared object when none exists, copies the received values,
        /// and saves with the revision; Save then inserts or updates as needed.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult r = new ProcessRevisionResult();


            //Uncompress and de-json
            Obj_AirCartTemplateMachineController_V1 obj = JsonConvert.DeserializeObject<Obj_AirCartTemplateMachineController_V1>(revision.ObjectData);

            //Current database object
            AirCartTemplateMachineController o = new AirCartTemplateMachineController(revision.DBInfo, obj.AirCartTemplateMachineControllerID);

            //Apply Values
            o.AirCartTemplateMachineControllerID = obj.AirCartTemplateMachineControllerID;
            o.AirCartTemplateID = obj.AirCartTemplateID;
            o.SortOrder = obj.SortOrder;
            o.MachineControllerTypeID = obj.MachineControllerTypeID;
            o.Description = obj.Description;
            o.Obsolete = obj.Obsolete;
            // Deleted comes from the revision, not from the object data.
            o.Deleted = revision.Deleted;

            Revision rev = revision.ToDatabaseRevision(obj.AirCartTemplateMachineControllerID, o);
            // No additional revision is recorded here, because Save(Revision) calls
            // SaveObject(false).
            o.Save(rev);

            return r;
        }

        /// <summary>
        /// Appends the row and then its revision row to FastUpdates without touching the database;
        /// the INSERT OR REPLACE in FastInsert2 later covers both new and existing rows.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult r = new ProcessRevisionResult();

            //Uncompress and de-json
            Obj_AirCartTemplateMachineController_V1 obj = JsonConvert.DeserializeObject<Obj_AirCartTemplateMachineController_V1>(revision.ObjectData);

            //Current database object
            AirCartTemplateMachineController_FastUpdate o = new AirCartTemplateMachineController_FastUpdate();


            //Apply Values
            o.AirCartTemplateMachineControllerID = obj.AirCartTemplateMachineControllerID;
            o.AirCartTemplateID = obj.AirCartTemplateID;
            o.SortOrder = obj.SortOrder;
            o.MachineControllerTypeID = obj.MachineControllerTypeID;
            o.Description = obj.Description;
            o.Obsolete = obj.Obsolete;
            o.Deleted = revision.Deleted;

            FastUpdates.Add(o);
            Revision_FastUpdate revRow = revision.ToDatabaseRevisionFast(obj.AirCartTemplateMachineControllerID, o.TableName);
            FastUpdates.Add(revRow);
            return r;
        }

    }
}
