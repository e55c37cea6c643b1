/*
 * Applies one synced soil test revision whose JSON payload carries the field work order ID,
 * package, lab priority, number of depths, sample type and soil test ID. The first ProcessRevision
 * fills a row bound to the revision's database info, builds its revision record from that row and
 * saves the two together. The second fills a fast-update row, builds a fast revision keyed by
 * table name, and appends both to a caller-owned list for a later batch write. Every exception is
 * caught and turned into a failed result.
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
class Obj_FieldWorkOrderSoilTest_V2_Factory
{
	private readonly ILogger<Obj_FieldWorkOrderSoilTest_V2_Factory> _logger;

	public Obj_FieldWorkOrderSoilTest_V2_Factory(ILogger<Obj_FieldWorkOrderSoilTest_V2_Factory> logger)
	{
		_logger = logger;
	}

	internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
	{
		var result = new ProcessRevisionResult();
		try
		{
			// If ObjectData is the JSON literal null, revisionData is null and the next line
			// throws, which the catch turns into a failed result.
			var revisionData = JsonConvert.DeserializeObject<Obj_FieldWorkOrderSoilTest_V2>(revision.ObjectData);

			var obj = new FieldWorkOrderSoilTest(revision.DBInfo, revisionData.FieldWorkOrderSoilTestID);
			obj.FieldWorkOrderID = revisionData.FieldWorkOrderID;
			obj.Package = revisionData.Package;
			obj.LabPriority = revisionData.LabPriority;
			obj.NumberOfDepths = revisionData.NumberOfDepths;
			obj.SampleType = revisionData.SampleType;
			obj.FieldWorkOrderSoilTestID = revisionData.FieldWorkOrderSoilTestID;
			// Deletion is taken from the revision, not from the payload.
			obj.Deleted = revision.Deleted;
			// The revision is built from the finished row, so all assignments above must come
			// first.
			Revision FieldWorkOrderSoilTest_Revision = revision.ToDatabaseRevision(revisionData.FieldWorkOrderSoilTestID, obj);
			obj.Save(FieldWorkOrderSoilTest_Revision);

			result.Success = true;
		}

		catch (Exception ex) {
			result.Success = false;
			// The error is only returned here, not logged.
			result.ErrorMessage = "Obj_FieldWorkOrderSoilTest_V2_Factory.ProcessRevision Failed: " + ex.ToString();
		}

		return result;
	}

	internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
	{
		var result = new ProcessRevisionResult();
		try
		{
			var revisionData = JsonConvert.DeserializeObject<Obj_FieldWorkOrderSoilTest_V2>(revision.ObjectData);
			
			var obj = new FieldWorkOrderSoilTest_FastUpdate();
			obj.FieldWorkOrderID = revisionData.FieldWorkOrderID;
			obj.Package = revisionData.Package;
			obj.LabPriority = revisionData.LabPriority;
			obj.NumberOfDepths = revisionData.NumberOfDepths;
			obj.SampleType = revisionData.SampleType;
			obj.FieldWorkOrderSoilTestID = revisionData.FieldWorkOrderSoilTestID;
			obj.Deleted = revision.Deleted;
			// The fast revision is tied to the row by ID and table name only.
			Revision_FastUpdate FieldWorkOrderSoilTest_Revision = revision.ToDatabaseRevisionFast(revisionData.FieldWorkOrderSoilTestID, obj.TableName);
			// The row is added before its revision. A failure above either Add leaves the list
			// untouched.
			FastUpdates.Add(obj);
			FastUpdates.Add(FieldWorkOrderSoilTest_Revision);
			result.Success = true;
		}
		catch (Exception ex)
		{
			result.Success = false;
			result.ErrorMessage = "Obj_FieldWorkOrderSoilTest_V2_Factory.ProcessRevision Failed: " + ex.ToString();
			_logger.LogError(ex.ToString());
		}

		return result;
	}
}
