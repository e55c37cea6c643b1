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
	internal class Obj_VariableRatePrescription_V3_Factory
	{
		private readonly ILogger<Obj_VariableRatePrescription_V3_Factory> _logger;
		/// <summary>
		/// SRDI Compatible Constructor. Parameters will be attempted to be resolved from the provided injection container. 
		/// </summary>
		/// <param name="logger"></param>
		public Obj_VariableRatePrescription_V3_Factory(ILogger<Obj_VariableRatePrescription_V3_Factory> logger)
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

				// A null or literal "null" payload yields a null obj, which throws below and is
				// reported as a failure.
				Obj_VariableRatePrescription_V3 obj = JsonConvert.DeserializeObject<Obj_VariableRatePrescription_V3>(revision.ObjectData);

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
				// SpecifyKind marks the date as UTC without converting it, so the sender must
				// supply a UTC value.
				itm.PrescriptionDate = DateTime.SpecifyKind(obj.PrescriptionDate, DateTimeKind.Utc);
				itm.FieldWorkOrderID = obj.FieldWorkOrderID;
				itm.PrescriptionType = obj.PrescriptionType;
				itm.MapFileReferenceID2 = obj.MapFileReferenceID2;
				itm.Map2Name = obj.Map2Name;
				itm.LegendFileReferenceID1 = obj.LegendFileReferenceID1;
				itm.LegendFileReferenceID2 = obj.LegendFileReferenceID2;
				// This is the only field V3 adds over V2. The V2 factory never assigns it.
				itm.NPKSTotalsCropYear = obj.NPKSTotalsCropYear;
				// The Deleted flag is taken from the revision envelope rather than the payload.
				itm.Deleted = revision.Deleted;


				// The database revision is built from the fully populated item before Save
				// consumes it.
				Revision dbRevision = revision.ToDatabaseRevision(obj.VariableRatePrescriptionID, itm);

				itm.Save(dbRevision);
				result.Success = true;

			}
			catch (Exception Ex)
			{
				// Exceptions become a failed result with the full exception text and are not
				// logged here; callers must check Success.
				result.Success = false;
				result.ErrorMessage = "Obj_VariableRatePrescription_V3_Factory.ProcessRevision Failed: " + Ex.ToString();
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
				Obj_VariableRatePrescription_V3 obj = JsonConvert.DeserializeObject<Obj_VariableRatePrescription_V3>(revision.ObjectData);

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
				itm.PrescriptionDate = DateTime.SpecifyKind(obj.PrescriptionDate, DateTimeKind.Utc);
				itm.FieldWorkOrderID = obj.FieldWorkOrderID;
				itm.PrescriptionType = obj.PrescriptionType;
				itm.MapFileReferenceID2 = obj.MapFileReferenceID2;
				itm.Map2Name = obj.Map2Name;
				itm.LegendFileReferenceID1 = obj.LegendFileReferenceID1;
				itm.LegendFileReferenceID2 = obj.LegendFileReferenceID2;
				// NPKSTotalsCropYear must be copied in both V3 paths to keep fast and direct
				// updates identical.
				itm.NPKSTotalsCropYear = obj.NPKSTotalsCropYear;
				itm.Deleted = revision.Deleted;


				// The fast row has no keyed constructor, so the ID must be set here before the row
				// is queued.
				itm.VariableRatePrescriptionID = obj.VariableRatePrescriptionID;

				// The revision refers to the row by ID and table name only, so it must be built
				// from the same ID as the queued item.
				Revision_FastUpdate dbRevision = revision.ToDatabaseRevisionFast(obj.VariableRatePrescriptionID, itm.TableName);
				// Nothing is written yet. The row and its revision are queued together, row first,
				// and only after all mapping succeeded.
				FastUpdates.Add(itm);
				FastUpdates.Add(dbRevision);

				result.Success = true;

			}
			catch (Exception Ex)
			{
				result.Success = false;
				result.ErrorMessage = "Obj_VariableRatePrescription_V3_Factory.ProcessRevision Failed: " + Ex.ToString();
				// Failures are both returned in the result and logged in this overload.
				_logger.LogError(Ex.ToString());
			}

			return result;

		}
	}
}
