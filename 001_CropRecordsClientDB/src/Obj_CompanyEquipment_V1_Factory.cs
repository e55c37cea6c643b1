/*
 * Applies a received version-1 company-equipment revision to the local database. Both
 * ProcessRevision overloads deserialise revision.ObjectData from JSON, copy the fields unless the
 * revision is a delete, and set Deleted from the revision. The first loads the existing row, then
 * saves it with a database revision built from the incoming one. The second only builds
 * fast-update objects and appends them to the caller's FastUpdates list for a later batch write.
 * Failures in either overload are logged and returned as Success false with the exception text.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
	[CropRecordsPCL.SRDISingleton]
	class Obj_CompanyEquipment_V1_Factory
	{
		private Microsoft.Extensions.Logging.ILogger<Obj_CompanyEquipment_V1_Factory> m_logger;
		public Obj_CompanyEquipment_V1_Factory(Microsoft.Extensions.Logging.ILogger<Obj_CompanyEquipment_V1_Factory> logger)
		{
			this.m_logger = logger;
		}
		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
		{
			ProcessRevisionResult toReturn = new ProcessRevisionResult();
			try
			{
				CropRecordsPCL.Sync.Obj_CompanyEquipment_V1 companyequipment_ = Newtonsoft.Json.JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_CompanyEquipment_V1>(revision.ObjectData);

				// Loading first keeps the stored values of a deleted row, since a delete revision
				// only changes Deleted.
				CompanyEquipment companyequipment = new CompanyEquipment(revision.DBInfo, companyequipment_.CompanyEquipmentID);

				companyequipment.CompanyEquipmentID = companyequipment_.CompanyEquipmentID;
				if (revision.Deleted == false)
				{
					companyequipment.EquipmentID = companyequipment_.EquipmentID;
					companyequipment.CompanyID = companyequipment_.CompanyID;
					companyequipment.IsOwner = companyequipment_.IsOwner;
					companyequipment.IsRenter = companyequipment_.IsRenter;
				}
				companyequipment.Deleted = revision.Deleted;

				Revision new_revision = revision.ToDatabaseRevision(companyequipment_.CompanyEquipmentID, companyequipment);
				// Saved through the revision overload, using the database revision built from the
				// incoming one.
				companyequipment.Save(new_revision);
				toReturn.Success = true;
			}
			catch (Exception e)
			{
				toReturn.Success = false;
				toReturn.ErrorMessage = "Obj_CompanyEquipment_V1_Factory.ProcessRevision Failed: " + e.ToString();
				m_logger.LogError(e.ToString());
			}
			return toReturn;
		}
 		
		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser,ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
		{
			ProcessRevisionResult toReturn = new ProcessRevisionResult();
			try
			{
				CropRecordsPCL.Sync.Obj_CompanyEquipment_V1 companyequipment_ = Newtonsoft.Json.JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_CompanyEquipment_V1>(revision.ObjectData);

				CompanyEquipment_FastUpdate companyequipment = new CompanyEquipment_FastUpdate();

				companyequipment.CompanyEquipmentID = companyequipment_.CompanyEquipmentID;
				if (revision.Deleted == false)
				{
					companyequipment.EquipmentID = companyequipment_.EquipmentID;
					companyequipment.CompanyID = companyequipment_.CompanyID;
					companyequipment.IsOwner = companyequipment_.IsOwner;
					companyequipment.IsRenter = companyequipment_.IsRenter;
				}
				companyequipment.Deleted = revision.Deleted;

				// Both the row and its revision are queued. On a delete, the row carries default
				// field values plus Deleted true, because nothing is loaded in this path.
				Revision_FastUpdate new_revision = revision.ToDatabaseRevisionFast(companyequipment_.CompanyEquipmentID, companyequipment.TableName);
				// The row is queued before its revision.
				FastUpdates.Add(companyequipment);
				FastUpdates.Add(new_revision);
				toReturn.Success = true;
			}
			catch (Exception e)
			{
				toReturn.Success = false;
				toReturn.ErrorMessage = "Obj_CompanyEquipment_V1_Factory.ProcessRevision Failed: " + e.ToString();
				m_logger.LogError(e.ToString());
			}
			return toReturn;
		}
	}
}
