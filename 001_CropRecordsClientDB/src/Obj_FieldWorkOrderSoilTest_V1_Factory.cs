/*
 * Applies one synced soil test revision whose JSON payload carries the field work order ID,
 * package, sample type and soil test ID. The first ProcessRevision copies these onto a row, builds
 * its revision record and writes both at once through Save. The second builds fast-update objects
 * and appends them to a caller-owned list for a later batch write. Both catch every exception and
 * report it through the returned result.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace CropRecordsClientDB;

[SRDISingleton]
class Obj_FieldWorkOrderSoilTest_V1_Factory
{
	private readonly ILogger<Obj_FieldWorkOrderSoilTest_V1_Factory> _logger;

	public Obj_FieldWorkOrderSoilTest_V1_Factory(ILogger<Obj_FieldWorkOrderSoilTest_V1_Factory> logger)
	{
		_logger = logger;
	}

	internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
	{
		var result = new ProcessRevisionResult();
		try
		{
			// A payload of the JSON literal null deserializes to null, so the next field access
			// throws and the revision is reported as failed.
			var revisionData = JsonConvert.DeserializeObject<Obj_FieldWorkOrderSoilTest_V1>(revision.ObjectData);

			var obj = new FieldWorkOrderSoilTest(revision.DBInfo, revisionData.FieldWorkOrderSoilTestID);
			obj.FieldWorkOrderID = revisionData.FieldWorkOrderID;
			obj.Package = revisionData.Package;
			obj.SampleType = revisionData.SampleType;
			obj.FieldWorkOrderSoilTestID = revisionData.FieldWorkOrderSoilTestID;
			// The deleted flag comes from the revision envelope, not from the payload.
			obj.Deleted = revision.Deleted;
			// The revision record is built from the populated row, so every field must be set
			// before this call and before Save.
			Revision FieldWorkOrderSoilTest_Revision = revision.ToDatabaseRevision(revisionData.FieldWorkOrderSoilTestID, obj);
			obj.Save(FieldWorkOrderSoilTest_Revision);

			result.Success = true;
		}

		catch (Exception ex) {
			result.Success = false;
			// This overload does not log; the full exception text is only returned in
			// ErrorMessage.
			result.ErrorMessage = "Obj_FieldWorkOrderSoilTest_V1_Factory.ProcessRevision Failed: " + ex.ToString();
		}

		return result;
	}

	internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
	{
		var result = new ProcessRevisionResult();
		try
		{
			var revisionData = JsonConvert.DeserializeObject<Obj_FieldWorkOrderSoilTest_V1>(revision.ObjectData);
			
			var obj = new FieldWorkOrderSoilTest_FastUpdate();
			obj.FieldWorkOrderID = revisionData.FieldWorkOrderID;
			obj.Package = revisionData.Package;
			obj.SampleType = revisionData.SampleType;
			obj.FieldWorkOrderSoilTestID = revisionData.FieldWorkOrderSoilTestID;
			obj.Deleted = revision.Deleted;
			Revision_FastUpdate FieldWorkOrderSoilTest_Revision = revision.ToDatabaseRevisionFast(revisionData.FieldWorkOrderSoilTestID, obj.TableName);
			// The row goes in before its revision. Both objects exist before either Add, so an
			// earlier failure leaves the list unchanged.
			FastUpdates.Add(obj);
			FastUpdates.Add(FieldWorkOrderSoilTest_Revision);
			result.Success = true;
		}
		catch (Exception ex)
		{
			result.Success = false;
			result.ErrorMessage = "Obj_FieldWorkOrderSoilTest_V1_Factory.ProcessRevision Failed: " + ex.ToString();
			_logger.LogError(ex.ToString());
		}

		return result;
	}
}
