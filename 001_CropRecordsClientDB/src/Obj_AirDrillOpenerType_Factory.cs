/*
 * Applies received air drill opener type revisions. The outer factory, marked for the received
 * name "airdrillopenertype", forwards to the V1 overload that appends an
 * AirDrillOpenerType_FastUpdate and its revision entry to the caller's list. The other V1 overload
 * writes straight through AirDrillOpenerType.Save.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("airdrillopenertype")]
    [SRDISingleton]
    class Obj_AirDrillOpenerType_Factory : IObj_Factory
    {
        Obj_AirDrillOpenerType_V1_Factory _Obj_airdrillopenertype_v1_Factory;
        public Obj_AirDrillOpenerType_Factory(Obj_AirDrillOpenerType_V1_Factory obj_AirDrillOpenerType_V1_Factory)
        {
            this._Obj_airdrillopenertype_v1_Factory = obj_AirDrillOpenerType_V1_Factory;
        }

        /// <summary>
        /// Nothing is written to the database here. The caller's list grows by two entries, first
        /// the row and then its revision.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return _Obj_airdrillopenertype_v1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

    [SRDISingleton]
    class Obj_AirDrillOpenerType_V1_Factory
    {
        /// <summary>
        /// Immediate path: the constructor loads the existing row, or clears the object if none
        /// exists, and the ID is then reset from the payload. Save(newRevision) records no further
        /// revision and picks UPDATE or INSERT by whether the ID is already in the table.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();
            Obj_AirDrillOpenerType_V1 apr = JsonConvert.DeserializeObject<Obj_AirDrillOpenerType_V1>(revision.ObjectData);
            AirDrillOpenerType airdrilltype = new AirDrillOpenerType(revision.DBInfo, apr.AirDrillOpenerTypeID);
            airdrilltype.AirDrillOpenerTypeID = apr.AirDrillOpenerTypeID;
            airdrilltype.OpenerType = apr.OpenerType;
            airdrilltype.SortOrder = apr.SortOrder;
            airdrilltype.Obsolete = apr.Obsolete;
            // The deleted flag comes from the revision. A deleted payload carries only the ID, so
            // the other fields hold whatever the V1 object had when it was serialized.
            airdrilltype.Deleted = revision.Deleted;
            Revision newRevision = revision.ToDatabaseRevision(apr.AirDrillOpenerTypeID, airdrilltype);
            airdrilltype.Save(newRevision);
            return processRevisionResult;
        }

        /// <summary>
        /// Deferred path: the payload fields are copied into the fast-update object as they are,
        /// and nothing is compared with the stored row, since the later INSERT OR REPLACE writes
        /// every column.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();
            Obj_AirDrillOpenerType_V1 apr = JsonConvert.DeserializeObject<Obj_AirDrillOpenerType_V1>(revision.ObjectData);
            AirDrillOpenerType_FastUpdate airdrilltype = new AirDrillOpenerType_FastUpdate();
            airdrilltype.AirDrillOpenerTypeID = apr.AirDrillOpenerTypeID;
            airdrilltype.OpenerType = apr.OpenerType;
            airdrilltype.SortOrder = apr.SortOrder;
            airdrilltype.Obsolete = apr.Obsolete;
            airdrilltype.Deleted = revision.Deleted;
            Revision_FastUpdate newRevision2 = revision.ToDatabaseRevisionFast(apr.AirDrillOpenerTypeID, airdrilltype.TableName);
            FastUpdates.Add(airdrilltype);
            FastUpdates.Add(newRevision2);
            return processRevisionResult;
        }
    }
}
