/*
 * Applies a received air drill packer type revision to the local database. The outer factory,
 * registered for the received object name, hands each revision to the batching overload of the
 * version 1 factory. That overload deserializes the JSON payload and queues a FastUpdate row
 * together with its database revision instead of writing at once. The other overload writes
 * immediately: it builds the packer type from the payload's ID, copies the fields over it and
 * saves it with the revision.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("airdrillpackertype")]
	[SRDISingleton]
	internal class Obj_AirDrillPackerType_Factory : IObj_Factory
    {
		private Obj_AirDrillPackerType_V1_Factory _Obj_AirDrillPackerType_V1_Factory;
		public Obj_AirDrillPackerType_Factory(Obj_AirDrillPackerType_V1_Factory obj_AirDrillPackerType_V1_Factory)
		{
			_Obj_AirDrillPackerType_V1_Factory = obj_AirDrillPackerType_V1_Factory;
		}
        /// <summary>
        /// Forwards to the batching overload, so revisions reaching this factory are only queued in
        /// FastUpdates; the caller must run the list afterwards.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
			return _Obj_AirDrillPackerType_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
	[SRDISingleton]
	internal class Obj_AirDrillPackerType_V1_Factory
    {
		/// <summary>
		/// Immediate path: it copies the payload onto an AirDrillPackerType, converts the revision
		/// for the database and saves the row with it.
		/// </summary>
		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
		{
			ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();
			CropRecordsPCL.Sync.Obj_AirDrillPackerType_V1 syncObj = Newtonsoft.Json.JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_AirDrillPackerType_V1>(revision.ObjectData);
			var airdrillpackertype = new AirDrillPackerType(revision.DBInfo, syncObj.AirDrillPackerTypeID);
			airdrillpackertype.AirDrillPackerTypeID = syncObj.AirDrillPackerTypeID;
			airdrillpackertype.PackerType = syncObj.PackerType;
			airdrillpackertype.Description = syncObj.Description;
			airdrillpackertype.SortOrder = syncObj.SortOrder;
			airdrillpackertype.Obsolete = syncObj.Obsolete;
			// Deleted comes from the revision, not the payload; a deleted record's payload carries
			// only its ID with default values.
			airdrillpackertype.Deleted = revision.Deleted;
			var dBRevision = revision.ToDatabaseRevision(syncObj.AirDrillPackerTypeID, airdrillpackertype);
			airdrillpackertype.Save(dBRevision);
			return processRevisionResult;
		}
		/// <summary>
		/// Batch path: nothing touches the database here. The row and its revision are added as a
		/// pair, row first, and the returned result is a new empty ProcessRevisionResult.
		/// </summary>
		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
			ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();
			CropRecordsPCL.Sync.Obj_AirDrillPackerType_V1 syncObj = Newtonsoft.Json.JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_AirDrillPackerType_V1>(revision.ObjectData);
			var airdrillpackertype = new AirDrillPackerType_FastUpdate();
			airdrillpackertype.AirDrillPackerTypeID = syncObj.AirDrillPackerTypeID;
			airdrillpackertype.PackerType = syncObj.PackerType;
			airdrillpackertype.Description = syncObj.Description;
			airdrillpackertype.SortOrder = syncObj.SortOrder;
			airdrillpackertype.Obsolete = syncObj.Obsolete;
			airdrillpackertype.Deleted = revision.Deleted;
			// Only the ID and table name go into the fast revision, so it does not depend on the
			// row object itself.
			var dBRevision = revision.ToDatabaseRevisionFast(syncObj.AirDrillPackerTypeID, airdrillpackertype.TableName);
			FastUpdates.Add(airdrillpackertype);
			FastUpdates.Add(dBRevision);
			return processRevisionResult;
        }
    }
}
