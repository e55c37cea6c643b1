/*
 * Applies received cropdevelopmentstage sync revisions to the local database.
 * Obj_CropDevelopmentStage_Factory is the registered entry point and forwards to the injected V1
 * factory's fast overload. The V1 factory deserializes revision.ObjectData as
 * Obj_CropDevelopmentStage_V1. It then either saves through CropDevelopmentStage, or queues a
 * CropDevelopmentStage_FastUpdate together with its revision row for later bulk writing.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL;
using Newtonsoft.Json;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Helper;
using System.Data.SQLite;
using NLog;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [SRDISingleton]
	[Attribute_SyncObjectName_Received("cropdevelopmentstage")]
	class Obj_CropDevelopmentStage_Factory: IObj_Factory
	{
		Obj_CropDevelopmentStage_V1_Factory _obj_CropDevelopmentStage_V1_Factory;

		public Obj_CropDevelopmentStage_Factory(Obj_CropDevelopmentStage_V1_Factory obj_CropDevelopmentStage_V1_Factory)
		{
            _obj_CropDevelopmentStage_V1_Factory = obj_CropDevelopmentStage_V1_Factory;
		}

		public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser,ref List<IBaseRow_FastUpdate> FastUpdates)
		{
			// Uses the fast overload, which only appends to FastUpdates and writes nothing itself.
			return _obj_CropDevelopmentStage_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
		}



	}


	[SRDISingleton]
	class Obj_CropDevelopmentStage_V1_Factory 
	{
		

		/// <summary>
		///  Slow but simple, single item insert. Used in tests.
		/// </summary>
		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
		{
			ProcessRevisionResult result = new ProcessRevisionResult();

			var ProcessObject = JsonConvert.DeserializeObject<Obj_CropDevelopmentStage_V1>(revision.ObjectData);
			var CropDevelopmentStageToUpdate = new CropDevelopmentStage(revision.DBInfo, ProcessObject.CropDevelopmentStageID);
			// The ID is reassigned because Load clears it when the row does not exist yet. This
			// makes Save insert under the sender's ID instead of generating a new Guid.
			CropDevelopmentStageToUpdate.CropDevelopmentStageID = ProcessObject.CropDevelopmentStageID;

			if (!revision.Deleted)
			{

				CropDevelopmentStageToUpdate.CropID = ProcessObject.CropID;

				CropDevelopmentStageToUpdate.DevelopmentStage = ProcessObject.DevelopmentStage;

				Int64 sortorder = 0;
				// A missing or unparsable value leaves sortorder at 0.
				Int64.TryParse(ProcessObject.SortOrder ,out sortorder);
				CropDevelopmentStageToUpdate.SortOrder = sortorder;

				CropDevelopmentStageToUpdate.SortOrder = sortorder;

			}

			// On a deleted revision, the fields keep whatever Load read, and only the Deleted flag
			// changes.
			CropDevelopmentStageToUpdate.Deleted = revision.Deleted;

			//Add Revision
			var rev = revision.ToDatabaseRevision(ProcessObject.CropDevelopmentStageID, CropDevelopmentStageToUpdate);

			// Save(rev) passes false to SaveObject, so UpdateSaved and InsertNew skip NewRevision.
			CropDevelopmentStageToUpdate.Save(rev);


			return result;
		}


		/// <summary>
		///  Fast item insert. Used in client.
		/// </summary>
		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
		{
			ProcessRevisionResult result = new ProcessRevisionResult();

			var ProcessObject = JsonConvert.DeserializeObject<Obj_CropDevelopmentStage_V1>(revision.ObjectData);
			// No database read happens here. For a deleted revision, CropID stays empty,
			// DevelopmentStage stays "" and SortOrder stays at the current ticks.
			var CropDevelopmentStageToUpdate = new CropDevelopmentStage_FastUpdate();
			CropDevelopmentStageToUpdate.CropDevelopmentStageID = ProcessObject.CropDevelopmentStageID;

			if (!revision.Deleted)
			{

				CropDevelopmentStageToUpdate.CropID = ProcessObject.CropID;

				CropDevelopmentStageToUpdate.DevelopmentStage = ProcessObject.DevelopmentStage;

				Int64 sortorder = 0;
				Int64.TryParse(ProcessObject.SortOrder, out sortorder);
				CropDevelopmentStageToUpdate.SortOrder = sortorder;

				CropDevelopmentStageToUpdate.SortOrder = sortorder;

			}

			CropDevelopmentStageToUpdate.Deleted = revision.Deleted;

			//Add Revision
			var rev = revision.ToDatabaseRevisionFast(ProcessObject.CropDevelopmentStageID, CropDevelopmentStageToUpdate.TableName);

			// The stage row is added before its revision row.
			FastUpdates.Add(CropDevelopmentStageToUpdate);
			FastUpdates.Add(rev);



			return result;
		}
	}
}
