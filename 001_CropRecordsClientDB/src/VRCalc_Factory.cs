/*
 * Applies received vrcalc revisions to the local database. Obj_VRCalc_Factory forwards to the
 * batched overload of the version-1 factory. That overload deserializes the JSON payload into
 * Obj_VRCalc_V1, copies it into a VRCalc_FastUpdate, and appends that row and a revision record to
 * the caller's list instead of writing them. The other overload loads a VRCalc, copies the same
 * fields and saves it at once with a database revision.
 */
using System;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;
using CropRecordsPCL.Sync;
using System.Data.SQLite;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("vrcalc")]
	[CropRecordsPCL.SRDISingleton]
	internal class Obj_VRCalc_Factory : IObj_Factory
	{
		private Obj_VRCalc_V1_Factory ase;
        public Obj_VRCalc_Factory(Obj_VRCalc_V1_Factory obj_VRCalc_V1_Factory)
        {
            this.ase = obj_VRCalc_V1_Factory;
        }
        public ProcessRevisionResult ProcessRevision(CropRecordsClientDB.Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // Only the overload that takes the FastUpdates list is reached through this factory.
            return ase.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
	[CropRecordsPCL.SRDISingleton]
	internal class Obj_VRCalc_V1_Factory
	{
		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
		{
			ProcessRevisionResult result = new ProcessRevisionResult();
			var o = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_VRCalc_V1>(revision.ObjectData);

			//Load/Create Object
			VRCalc obj = new VRCalc(revision.DBInfo, o.VRCalcID);
			obj.VRCalcID = o.VRCalcID;
			obj.VariableRatePrescriptionID = o.VariableRatePrescriptionID;
			obj.FarmContactID = o.FarmContactID;
			obj.DateCreatedTicks = o.DateCreatedTicks;
			obj.VRCalcJson = o.VRCalcJson;
			obj.VRCalcJsonVersion = o.VRCalcJsonVersion;
			obj.FarmID = o.FarmID;
			obj.FieldID = o.FieldID;
			obj.CropPlantingID = o.CropPlantingID;
			obj.Description = o.Description;
			obj.VRCalcBatchID = o.VRCalcBatchID;
			// The deleted state comes from the revision, not from the JSON payload.
			obj.Deleted = revision.Deleted;

			Revision databaserevision = revision.ToDatabaseRevision(o.VRCalcID, obj);
			obj.Save(databaserevision);
			// The result keeps its default values, because neither overload sets anything on it.
			return result;
		}

		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
		{
			ProcessRevisionResult result = new ProcessRevisionResult();
			var o = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_VRCalc_V1>(revision.ObjectData);
			//Load/Create Object
			VRCalc_FastUpdate obj = new VRCalc_FastUpdate();
			obj.VRCalcID = o.VRCalcID;
			obj.VariableRatePrescriptionID = o.VariableRatePrescriptionID;
			obj.FarmContactID = o.FarmContactID;
			obj.DateCreatedTicks = o.DateCreatedTicks;
			obj.VRCalcJson = o.VRCalcJson;
			obj.VRCalcJsonVersion = o.VRCalcJsonVersion;
			obj.FarmID = o.FarmID;
			obj.FieldID = o.FieldID;
			obj.CropPlantingID = o.CropPlantingID;
			obj.Description = o.Description;
			obj.VRCalcBatchID = o.VRCalcBatchID;
			obj.Deleted = revision.Deleted;
			// The revision record is built from the payload's VRCalcID and the row's table name.
			Revision_FastUpdate databaserevision = revision.ToDatabaseRevisionFast(o.VRCalcID, obj.TableName);
			// The row is appended before its revision record, so the list keeps that order.
			FastUpdates.Add(obj);
			FastUpdates.Add(databaserevision);
			return result;
		}
    }
}
