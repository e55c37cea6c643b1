using CropRecordsClientDB;
using CropRecordsClientDB.Models;
using CropRecordsCore;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System.Reflection.Emit;

namespace CropRecordsClientDB
{
	/// <summary>
	/// Sync Provider Class. 
	/// </summary>
	[SRDISingleton]
	internal class Obj_VariableRatePrescription_V2_Factory
	{
		private readonly ILogger<Obj_VariableRatePrescription_V2_Factory> _logger;
		/// <summary>
		/// SRDI Compatible Constructor. Parameters will be attempted to be resolved from the provided injection container. 
		/// </summary>
		/// <param name="logger"></param>
		public Obj_VariableRatePrescription_V2_Factory(ILogger<Obj_VariableRatePrescription_V2_Factory> logger)
		{
			_logger = logger;
		}

		/// <summary>
		/// Use the data in the provided Revision to create the object and apply revision updates to the database.
		/// NOTE: This will not validate any references for any database integrity.
		/// </summary>  
		///<param name="revision">Revision Data</param>              
		///<param name="clientDeviceUser">The user making the change</param>              
		/// <returns>Will return TRUE if processed, or FALSE otherwise.</returns>
		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
		{
			ProcessRevisionResult result = new ProcessRevisionResult();

			try
			{

				// A null or literal "null" ObjectData gives a null obj, so the next line throws
				// and the revision is reported as failed rather than skipped.
				Obj_VariableRatePrescription_V2 obj = JsonConvert.DeserializeObject<Obj_VariableRatePrescription_V2>(revision.ObjectData);

				VariableRatePrescription itm = new VariableRatePrescription(revision.DBInfo, obj.VariableRatePrescriptionID);
				itm.CropPlantingID = obj.CropPlantingID;
				itm.FarmContactID = obj.FarmContactID;
				itm.FieldID = obj.FieldID;
				itm.MachineControllerType = obj.MachineControllerType;
				itm.MapFileReferenceID = obj.MapFileReferenceID;
				itm.Notes = obj.Notes;
				itm.PrescriptionFileReferenceID = obj.PrescriptionFileReferenceID;
				itm.PrescriptionFileName = obj.PrescriptionFileName;
				itm.PrescriptionFormat = obj.PrescriptionFormat;
				itm.PrescriptionJSON = obj.PrescriptionJSON;
				itm.Description = obj.Description;
				// SpecifyKind only relabels the value as UTC without shifting it, so the synced
				// date must already be in UTC; a local time would be stored hours off.
				itm.PrescriptionDate = DateTime.SpecifyKind(obj.PrescriptionDate, DateTimeKind.Utc);
				itm.FieldWorkOrderID = obj.FieldWorkOrderID;
				itm.PrescriptionType = obj.PrescriptionType;
				itm.MapFileReferenceID2 = obj.MapFileReferenceID2;
				itm.Map2Name = obj.Map2Name;
				itm.LegendFileReferenceID1 = obj.LegendFileReferenceID1;
				itm.LegendFileReferenceID2 = obj.LegendFileReferenceID2;
				// Deletion comes from the revision envelope, not the object payload, so a deleted
				// revision still needs a parsable payload.
				itm.Deleted = revision.Deleted;


				// The database revision is built from the populated item and passed to Save, so
				// every field must be set before this call.
				Revision dbRevision = revision.ToDatabaseRevision(obj.VariableRatePrescriptionID, itm);

				itm.Save(dbRevision);
				result.Success = true;

			}
			catch (Exception Ex)
			{
				// Every exception is turned into a failed result and none is rethrown; callers
				// must check Success. This overload does not log.
				result.Success = false;
				result.ErrorMessage = "Obj_VariableRatePrescription_V2_Factory.ProcessRevision Failed: " + Ex.ToString();
			}

			return result;

		}


		/// <summary>
		/// Use the data in the provided Revision to create the object and apply revision updates to the database.
		/// NOTE: This will not validate any references for any database integrity.
		/// </summary>  
		///<param name="revision">Revision Data</param>              
		///<param name="clientDeviceUser">The user making the change</param>              
		///<param name="FastUpdates">List of Database Entries that need to be done in the fast update mode. It will be added to these lists during this operation.</param>      
		/// <returns>Will return TRUE if processed, or FALSE otherwise.</returns>
		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
		{
			ProcessRevisionResult result = new ProcessRevisionResult();

			try
			{

				// A null or literal "null" payload yields a null obj, which throws below and is
				// reported as a failure.
				Obj_VariableRatePrescription_V2 obj = JsonConvert.DeserializeObject<Obj_VariableRatePrescription_V2>(revision.ObjectData);

				VariableRatePrescription_FastUpdate itm = new VariableRatePrescription_FastUpdate();
				itm.CropPlantingID = obj.CropPlantingID;
				itm.FarmContactID = obj.FarmContactID;
				itm.FieldID = obj.FieldID;
				itm.MachineControllerType = obj.MachineControllerType;
				itm.MapFileReferenceID = obj.MapFileReferenceID;
				itm.Notes = obj.Notes;
				itm.PrescriptionFileReferenceID = obj.PrescriptionFileReferenceID;
				itm.PrescriptionFileName = obj.PrescriptionFileName;
				itm.PrescriptionFormat = obj.PrescriptionFormat;
				itm.PrescriptionJSON = obj.PrescriptionJSON;
				itm.Description = obj.Description;
				// This relabels the date as UTC without converting it, the same as the direct-save
				// path.
				itm.PrescriptionDate = DateTime.SpecifyKind(obj.PrescriptionDate, DateTimeKind.Utc);
				itm.FieldWorkOrderID = obj.FieldWorkOrderID;
				itm.PrescriptionType = obj.PrescriptionType;
				itm.MapFileReferenceID2 = obj.MapFileReferenceID2;
				itm.Map2Name = obj.Map2Name;
				itm.LegendFileReferenceID1 = obj.LegendFileReferenceID1;
				itm.LegendFileReferenceID2 = obj.LegendFileReferenceID2;
				itm.Deleted = revision.Deleted;


				// Nothing is saved here. The item and its revision are only queued, and the ID is
				// set explicitly because the fast row has no keyed constructor.
				itm.VariableRatePrescriptionID = obj.VariableRatePrescriptionID;

				Revision_FastUpdate dbRevision = revision.ToDatabaseRevisionFast(obj.VariableRatePrescriptionID, itm.TableName);
				// Both entries are added only after every field has been mapped, so a mapping
				// failure leaves FastUpdates untouched. The row is queued before its revision.
				FastUpdates.Add(itm);
				FastUpdates.Add(dbRevision);

				result.Success = true;

			}
			catch (Exception Ex)
			{
				result.Success = false;
				result.ErrorMessage = "Obj_VariableRatePrescription_V2_Factory.ProcessRevision Failed: " + Ex.ToString();
				// Unlike the direct-save overload, failures here are also logged.
				_logger.LogError(Ex.ToString());
			}

			return result;

		}
	}
}
