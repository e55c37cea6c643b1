/*
 * Applies received air drill fert placement revisions to the local data. The outer factory, marked
 * with the received object name "airdrillfertplacement", forwards to the fast overload of the V1
 * factory. That overload deserializes the V1 JSON, builds an AirDrillFertPlacement_FastUpdate and
 * a revision entry, and appends both to the caller's list to be written later. The other overload
 * instead loads the row, overwrites its fields and saves it at once.
 */
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("airdrillfertplacement")]
    [SRDISingleton]
    class Obj_AirDrillFertPlacement_Factory : IObj_Factory
    {
        /// <summary>
        /// Received through the constructor; both classes are marked singleton.
        /// </summary>
        Obj_AirDrillFertPlacement_V1_Factory _Obj_AirDrillFertPlacement_V1_Factory;

        public Obj_AirDrillFertPlacement_Factory(Obj_AirDrillFertPlacement_V1_Factory obj_AirDrillFertPlacement_V1_Factory)
        {
            this._Obj_AirDrillFertPlacement_V1_Factory = obj_AirDrillFertPlacement_V1_Factory;
        }

        /// <summary>
        /// Always takes the deferred path: nothing is written here, and two entries are appended to
        /// FastUpdates.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return _Obj_AirDrillFertPlacement_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

    [SRDISingleton]
    class Obj_AirDrillFertPlacement_V1_Factory
    {
        /// <summary>
        /// Writes at once: it loads the row, copies the payload over it, and saves it with the
        /// converted revision. Deleted comes from the revision, not from the payload.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();
            Obj_AirDrillFertPlacement_V1 apr = JsonConvert.DeserializeObject<Obj_AirDrillFertPlacement_V1>(revision.ObjectData);
            AirDrillFertPlacement airdrillfertplacement = new AirDrillFertPlacement(revision.DBInfo, apr.AirDrillFertPlacementID);
            airdrillfertplacement.AirDrillFertPlacementID = apr.AirDrillFertPlacementID;
            airdrillfertplacement.FertPlacement = apr.FertPlacement;
            airdrillfertplacement.Description = apr.Description;
            airdrillfertplacement.SortOrder = apr.SortOrder;
            airdrillfertplacement.Obsolete = apr.Obsolete;
            airdrillfertplacement.Deleted = revision.Deleted;
            Revision newRevision = revision.ToDatabaseRevision(apr.AirDrillFertPlacementID, airdrillfertplacement);
            airdrillfertplacement.Save(newRevision);
            // The result is a new ProcessRevisionResult that this method leaves unchanged.
            return processRevisionResult;
        }

        /// <summary>
        /// For a deletion, the payload built by the sync class carries only the ID, so the other
        /// fields here hold whatever the V1 object had when it was serialized.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();
            Obj_AirDrillFertPlacement_V1 apr = JsonConvert.DeserializeObject<Obj_AirDrillFertPlacement_V1>(revision.ObjectData);
            AirDrillFertPlacement_FastUpdate airdrillfertplacement = new AirDrillFertPlacement_FastUpdate();
            airdrillfertplacement.AirDrillFertPlacementID = apr.AirDrillFertPlacementID;
            airdrillfertplacement.FertPlacement = apr.FertPlacement;
            airdrillfertplacement.Description = apr.Description;
            airdrillfertplacement.SortOrder = apr.SortOrder;
            airdrillfertplacement.Obsolete = apr.Obsolete;
            airdrillfertplacement.Deleted = revision.Deleted;
            // The revision entry is given the update object's table name, which ties it to the
            // same table as the row.
            Revision_FastUpdate newRevision2 = revision.ToDatabaseRevisionFast(apr.AirDrillFertPlacementID, airdrillfertplacement.TableName);
            FastUpdates.Add(airdrillfertplacement);
            // The row entry is appended before its revision entry.
            FastUpdates.Add(newRevision2);
            return processRevisionResult;
        }
    }
}
