/*
 * Applies received farm-field setting revisions. The registered factory reads the revision's
 * ObjectVersion, handing version 1 to the V1 factory and every other version to the V2 factory.
 * Each versioned factory deserializes the JSON payload. It then either saves a
 * FarmFieldSetting_Desktop with a database revision directly, or, in the overload taking a list,
 * queues a FarmFieldSetting_FastUpdate row followed by its revision record for a later batch
 * write. Failures are caught and returned in the result with a message rather than thrown.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using Microsoft.Extensions.Logging;

namespace CropRecordsClientDB;

[Attribute_SyncObjectName_Received("farmfieldsetting")]
[SRDISingleton]
class Obj_FarmFieldSetting_Factory : IObj_Factory
{
	Obj_FarmFieldSetting_V1_Factory obj_FarmFieldSetting_V1_Factory;
	Obj_FarmFieldSetting_V2_Factory obj_FarmFieldSetting_V2_Factory;

	public Obj_FarmFieldSetting_Factory(Obj_FarmFieldSetting_V1_Factory obj_FarmFieldSetting_V1_Factory, Obj_FarmFieldSetting_V2_Factory obj_FarmFieldSetting_V2_Factory)
	{
		this.obj_FarmFieldSetting_V1_Factory = obj_FarmFieldSetting_V1_Factory;
		this.obj_FarmFieldSetting_V2_Factory = obj_FarmFieldSetting_V2_Factory;
	}
	/// <summary>
	/// Revisions passed here take the queued path. Version 1 goes to V1; 2 or any other number,
	/// including 0, goes to V2.
	/// </summary>
	public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
	{
		if (revision.ObjectVersion == 1)
		{
			return obj_FarmFieldSetting_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
		}
		else
		{
			return obj_FarmFieldSetting_V2_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
		}
	}
}
[SRDISingleton]
class Obj_FarmFieldSetting_V1_Factory
{
	ILogger<Obj_FarmFieldSetting_V1_Factory> logger;

	public Obj_FarmFieldSetting_V1_Factory(ILogger<Obj_FarmFieldSetting_V1_Factory> logger)
	{
		this.logger = logger;
	}
	/// <summary>
	/// Loads the existing setting by the payload's ID and overwrites its fields from the payload
	/// unless the revision is a deletion. It then saves the setting with a revision made from the
	/// incoming one.
	/// </summary>
	internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
	{
		ProcessRevisionResult result = new ProcessRevisionResult();
		try
		{
			CropRecordsPCL.Sync.Obj_FarmFieldSetting_V1 obj_FarmFieldSetting_V1 = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_FarmFieldSetting_V1>(revision.ObjectData);
			FarmFieldSetting_Desktop farmfieldsetting = null;
			farmfieldsetting = new FarmFieldSetting_Desktop(revision.DBInfo, obj_FarmFieldSetting_V1.FarmFieldSettingID);


			farmfieldsetting.FarmFieldSettingID = obj_FarmFieldSetting_V1.FarmFieldSettingID;
			// A version 1 payload has no AutoGenerateWaterMaps, so that field keeps whatever value
			// the constructed object holds.
			if (revision.Deleted == false)
			{
				farmfieldsetting.FarmID = obj_FarmFieldSetting_V1.FarmID;
				farmfieldsetting.FieldID = obj_FarmFieldSetting_V1.FieldID;
				farmfieldsetting.Active = obj_FarmFieldSetting_V1.Active;

			}
			// The deletion flag comes from the revision, not from the payload.
			farmfieldsetting.Deleted = revision.Deleted;
			
			Revision databaserevision = revision.ToDatabaseRevision(obj_FarmFieldSetting_V1.FarmFieldSettingID, farmfieldsetting);



			farmfieldsetting.Save(databaserevision);

			result.Success = true;
		}
		catch (Exception ex)
		{
			result.Success = false;
			result.ErrorMessage = "Obj_FarmFieldSetting_V1_Factory.ProcessRevision Failed: " + ex.ToString();
			logger.LogError("ProcessRevision Failed:" + ex.ToString());
		}
		return result;
	}
	/// <summary>
	/// Builds a standalone row instead of loading one, so nothing is read from the database here.
	/// </summary>
	internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
	{
		ProcessRevisionResult result = new ProcessRevisionResult();
		try
		{
			CropRecordsPCL.Sync.Obj_FarmFieldSetting_V1 obj_FarmFieldSetting_V1 = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_FarmFieldSetting_V1>(revision.ObjectData);
			FarmFieldSetting_FastUpdate farmfieldsetting = null;
			farmfieldsetting = new FarmFieldSetting_FastUpdate();


			farmfieldsetting.FarmFieldSettingID = obj_FarmFieldSetting_V1.FarmFieldSettingID;
			// AutoGenerateWaterMaps is not in a version 1 payload, so the queued row carries the
			// field's default of true, and its INSERT OR REPLACE writes that value.
			if (revision.Deleted == false)
			{
				farmfieldsetting.FarmID = obj_FarmFieldSetting_V1.FarmID;
				farmfieldsetting.FieldID = obj_FarmFieldSetting_V1.FieldID;
				farmfieldsetting.Active = obj_FarmFieldSetting_V1.Active;

			}
			farmfieldsetting.Deleted = revision.Deleted;

			Revision_FastUpdate revision_FastUpdate = revision.ToDatabaseRevisionFast(obj_FarmFieldSetting_V1.FarmFieldSettingID, farmfieldsetting.TableName);
			// The row is added before its revision record, and both only after the revision record
			// is built, so a failure earlier in the method leaves the list unchanged.
			FastUpdates.Add(farmfieldsetting);
			FastUpdates.Add(revision_FastUpdate);
			result.Success = true;
		}
		catch (Exception ex)
		{
			result.Success = false;
			result.ErrorMessage = "Obj_FarmFieldSetting_V1_Factory.ProcessRevision Failed: " + ex.ToString();
			logger.LogError("ProcessRevision Failed:" + ex.ToString());
		}
		return result;
	}
}
[SRDISingleton]
class Obj_FarmFieldSetting_V2_Factory
{
	ILogger<Obj_FarmFieldSetting_V2_Factory> logger;

	public Obj_FarmFieldSetting_V2_Factory(ILogger<Obj_FarmFieldSetting_V2_Factory> logger)
	{
		this.logger = logger;
	}
	/// <summary>
	/// Same as the version 1 path, but the payload also supplies AutoGenerateWaterMaps.
	/// </summary>
	internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
	{
		ProcessRevisionResult result = new ProcessRevisionResult();
		try
		{
			CropRecordsPCL.Sync.Obj_FarmFieldSetting_V2 obj_FarmFieldSetting_V2 = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_FarmFieldSetting_V2>(revision.ObjectData);
			FarmFieldSetting_Desktop farmfieldsetting = null;
			farmfieldsetting = new FarmFieldSetting_Desktop(revision.DBInfo, obj_FarmFieldSetting_V2.FarmFieldSettingID);


			farmfieldsetting.FarmFieldSettingID = obj_FarmFieldSetting_V2.FarmFieldSettingID;
			if (revision.Deleted == false)
			{
				farmfieldsetting.FarmID = obj_FarmFieldSetting_V2.FarmID;
				farmfieldsetting.FieldID = obj_FarmFieldSetting_V2.FieldID;
				farmfieldsetting.Active = obj_FarmFieldSetting_V2.Active;
				farmfieldsetting.AutoGenerateWaterMaps = obj_FarmFieldSetting_V2.AutoGenerateWaterMaps;
			}
			farmfieldsetting.Deleted = revision.Deleted;

			Revision databaserevision = revision.ToDatabaseRevision(obj_FarmFieldSetting_V2.FarmFieldSettingID, farmfieldsetting);



			farmfieldsetting.Save(databaserevision);

			result.Success = true;
		}
		catch (Exception ex)
		{
			result.Success = false;
			result.ErrorMessage = "Obj_FarmFieldSetting_V2_Factory.ProcessRevision Failed: " + ex.ToString();
			logger.LogError("ProcessRevision Failed:" + ex.ToString());
		}
		return result;
	}
	/// <summary>
	/// Queues the row and its revision the same way as version 1, with AutoGenerateWaterMaps taken
	/// from the payload for non-deleted revisions.
	/// </summary>
	internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
	{
		ProcessRevisionResult result = new ProcessRevisionResult();
		try
		{
			CropRecordsPCL.Sync.Obj_FarmFieldSetting_V2 obj_FarmFieldSetting_V2 = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_FarmFieldSetting_V2>(revision.ObjectData);
			FarmFieldSetting_FastUpdate farmfieldsetting = null;
			farmfieldsetting = new FarmFieldSetting_FastUpdate();


			farmfieldsetting.FarmFieldSettingID = obj_FarmFieldSetting_V2.FarmFieldSettingID;
			if (revision.Deleted == false)
			{
				farmfieldsetting.FarmID = obj_FarmFieldSetting_V2.FarmID;
				farmfieldsetting.FieldID = obj_FarmFieldSetting_V2.FieldID;
				farmfieldsetting.Active = obj_FarmFieldSetting_V2.Active;
				farmfieldsetting.AutoGenerateWaterMaps = obj_FarmFieldSetting_V2.AutoGenerateWaterMaps;
			}
			// For a deletion, only the ID and this flag come from the incoming data; FarmID and
			// FieldID stay empty and both booleans stay true.
			farmfieldsetting.Deleted = revision.Deleted;

			Revision_FastUpdate revision_FastUpdate = revision.ToDatabaseRevisionFast(obj_FarmFieldSetting_V2.FarmFieldSettingID, farmfieldsetting.TableName);
			FastUpdates.Add(farmfieldsetting);
			FastUpdates.Add(revision_FastUpdate);
			result.Success = true;
		}
		catch (Exception ex)
		{
			result.Success = false;
			result.ErrorMessage = "Obj_FarmFieldSetting_V2_Factory.ProcessRevision Failed: " + ex.ToString();
			logger.LogError("ProcessRevision Failed:" + ex.ToString());
		}
		return result;
	}
}
