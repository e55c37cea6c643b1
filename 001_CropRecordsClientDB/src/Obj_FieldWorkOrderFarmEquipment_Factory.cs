/*
 * Applies fieldworkorderfarmequipment revisions received through sync. The outer factory forwards
 * every call to the V1 factory's batching overload. Each V1 overload deserializes the revision's
 * JSON into Obj_FieldWorkOrderFarmEquipment_V1 and copies its fields. The direct overload loads
 * the existing row and saves it with a database revision. The batching overload writes nothing and
 * instead appends a FastUpdate row and a FastUpdate revision to a list the caller owns. Failures
 * are logged and returned in ProcessRevisionResult rather than thrown.
 */
namespace CropRecordsClientDB
{
	using System;
	using System.Collections.Generic;
	using System.Data.SQLite;
	using Microsoft.Extensions.Logging;
	using Newtonsoft.Json;
	using CropRecordsPCL;
	using CropRecordsPCL.Models;
    using CropRecordsPCL.Sync;

    [SRDISingleton]
	[Attribute_SyncObjectName_Received("fieldworkorderfarmequipment")]
	internal class Obj_FieldWorkOrderFarmEquipment_Factory : IObj_Factory
	{
		Obj_FieldWorkOrderFarmEquipment_V1_Factory factory_FieldWorkOrderFarmEquipment_V1;

		public Obj_FieldWorkOrderFarmEquipment_Factory(Obj_FieldWorkOrderFarmEquipment_V1_Factory obj_FieldWorkOrderFarmEquipment_V1_Factory)
		{
			factory_FieldWorkOrderFarmEquipment_V1 = obj_FieldWorkOrderFarmEquipment_V1_Factory;
		}

		/// <summary>
		/// Always takes the batching path, so nothing reaches the database until the caller
		/// executes the collected FastUpdates.
		/// </summary>
		public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
		{
			return factory_FieldWorkOrderFarmEquipment_V1.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
		}
	}

	[SRDISingleton]
	internal class Obj_FieldWorkOrderFarmEquipment_V1_Factory
	{
		private readonly ILogger<Obj_FieldWorkOrderFarmEquipment_V1_Factory> _logger;

		public Obj_FieldWorkOrderFarmEquipment_V1_Factory(ILogger<Obj_FieldWorkOrderFarmEquipment_V1_Factory> logger)
		{
			_logger = logger;
		}

		/// <summary>
		/// The constructor loads the existing row by the revision's ID. For a deleted revision only
		/// the ID and Deleted change, and the other fields keep their stored values.
		/// </summary>
		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
		{
			ProcessRevisionResult res = new ProcessRevisionResult();
			try
			{
				// If ObjectData deserializes to null, the next line throws and the method reports
				// failure.
				var cObj = JsonConvert.DeserializeObject<Obj_FieldWorkOrderFarmEquipment_V1>(revision.ObjectData);

				FieldWorkOrderFarmEquipment fieldworkorderfarmequipment = new FieldWorkOrderFarmEquipment(revision.DBInfo,cObj.FieldWorkOrderFarmEquipmentID);
				fieldworkorderfarmequipment.FieldWorkOrderFarmEquipmentID = cObj.FieldWorkOrderFarmEquipmentID;
				if (!revision.Deleted)
				{
					fieldworkorderfarmequipment.FieldWorkOrderID = cObj.FieldWorkOrderID;
					fieldworkorderfarmequipment.FarmEquipmentID = cObj.FarmEquipmentID;
					fieldworkorderfarmequipment.Notes = cObj.Notes;
				}
				fieldworkorderfarmequipment.Deleted = revision.Deleted;

				Revision databaseRevision = revision.ToDatabaseRevision(cObj.FieldWorkOrderFarmEquipmentID, fieldworkorderfarmequipment);
				fieldworkorderfarmequipment.Save(databaseRevision);
				res.Success = true;
			}
			catch (Exception ex)
			{
				res.Success = false;
				res.ErrorMessage = "Obj_FieldWorkOrderFarmEquipment_V1_Factory.ProcessRevision Failed: " + ex;
				_logger.LogError(ex.ToString());
			}
			return res;
		}


		/// <summary>
		/// The FastUpdate starts from its defaults, not from a loaded row. For a deleted revision,
		/// the work order and equipment IDs stay Guid.Empty and Notes stays empty, and INSERT OR
		/// REPLACE later writes the row with those values and deleted set to 1.
		/// </summary>
		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
		{
			ProcessRevisionResult res = new ProcessRevisionResult();
			try
			{
				var cObj = JsonConvert.DeserializeObject<Obj_FieldWorkOrderFarmEquipment_V1>(revision.ObjectData);

				FieldWorkOrderFarmEquipment_FastUpdate fieldworkorderfarmequipment = new FieldWorkOrderFarmEquipment_FastUpdate();
				fieldworkorderfarmequipment.FieldWorkOrderFarmEquipmentID = cObj.FieldWorkOrderFarmEquipmentID;
				if (!revision.Deleted)
				{
					fieldworkorderfarmequipment.FieldWorkOrderID = cObj.FieldWorkOrderID;
					fieldworkorderfarmequipment.FarmEquipmentID = cObj.FarmEquipmentID;
					fieldworkorderfarmequipment.Notes = cObj.Notes;
				}
				fieldworkorderfarmequipment.Deleted = revision.Deleted;

				Revision_FastUpdate databaseRevision = revision.ToDatabaseRevisionFast(cObj.FieldWorkOrderFarmEquipmentID, fieldworkorderfarmequipment.TableName);
				// The row is added just before its revision. An exception earlier in the try
				// leaves the list unchanged.
				FastUpdates.Add(fieldworkorderfarmequipment);
				FastUpdates.Add(databaseRevision);
				res.Success = true;
			}
			catch (Exception ex)
			{
				res.Success = false;
				res.ErrorMessage = "Obj_FieldWorkOrderFarmEquipment_V1_Factory.ProcessRevision Failed: " + ex;
				_logger.LogError(ex.ToString());
			}
			return res;
		}
	}
}
