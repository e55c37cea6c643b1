/*
 * Applies one synced soil test revision whose JSON payload carries the field work order ID,
 * package, lab priority, number of depths, sample type, settings JSON and soil test ID. The first
 * ProcessRevision fills a row bound to the revision's database info, builds a revision record from
 * it and saves both immediately. The second builds a fast-update row and a fast revision keyed by
 * table name, then appends them to the caller's list so they can be written later as a batch. Any
 * exception is caught and reported through the result rather than thrown.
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
class Obj_FieldWorkOrderSoilTest_V3_Factory
{
	private readonly ILogger<Obj_FieldWorkOrderSoilTest_V3_Factory> _logger;

	public Obj_FieldWorkOrderSoilTest_V3_Factory(ILogger<Obj_FieldWorkOrderSoilTest_V3_Factory> logger)
	{
		_logger = logger;
	}

	internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
	{
		var result = new ProcessRevisionResult();
		try
		{
			// A JSON null payload yields a null object here, so the next line throws and the
			// revision fails.
			var revisionData = JsonConvert.DeserializeObject<Obj_FieldWorkOrderSoilTest_V3>(revision.ObjectData);

			var obj = new FieldWorkOrderSoilTest(revision.DBInfo, revisionData.FieldWorkOrderSoilTestID);
			obj.FieldWorkOrderID = revisionData.FieldWorkOrderID;
			obj.Package = revisionData.Package;
			obj.LabPriority = revisionData.LabPriority;
			obj.NumberOfDepths = revisionData.NumberOfDepths;
			obj.SampleType = revisionData.SampleType;
			obj.FieldWorkOrderSoilTestID = revisionData.FieldWorkOrderSoilTestID;
			// The settings text is taken from the payload with no checking here.
			obj.SettingsJson = revisionData.SettingsJson;
			// Deletion state comes from the revision envelope.
			obj.Deleted = revision.Deleted;
			// The revision record is built from the filled row, so the assignments must all
			// precede it.
			Revision FieldWorkOrderSoilTest_Revision = revision.ToDatabaseRevision(revisionData.FieldWorkOrderSoilTestID, obj);
			obj.Save(FieldWorkOrderSoilTest_Revision);

			result.Success = true;
		}

		catch (Exception ex) {
			result.Success = false;
			// This path returns the error text without logging it.
			result.ErrorMessage = "Obj_FieldWorkOrderSoilTest_V3_Factory.ProcessRevision Failed: " + ex.ToString();
		}

		return result;
	}

	internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
	{
		var result = new ProcessRevisionResult();
		try
		{
			var revisionData = JsonConvert.DeserializeObject<Obj_FieldWorkOrderSoilTest_V3>(revision.ObjectData);
			
			var obj = new FieldWorkOrderSoilTest_FastUpdate();
			obj.FieldWorkOrderID = revisionData.FieldWorkOrderID;
			obj.Package = revisionData.Package;
			obj.LabPriority = revisionData.LabPriority;
			obj.NumberOfDepths = revisionData.NumberOfDepths;
			obj.SampleType = revisionData.SampleType;
			obj.FieldWorkOrderSoilTestID = revisionData.FieldWorkOrderSoilTestID;
			obj.SettingsJson = revisionData.SettingsJson;
			obj.Deleted = revision.Deleted;
			Revision_FastUpdate FieldWorkOrderSoilTest_Revision = revision.ToDatabaseRevisionFast(revisionData.FieldWorkOrderSoilTestID, obj.TableName);
			// The row precedes its revision in the list. Since both are created first, an
			// exception leaves the list unchanged.
			FastUpdates.Add(obj);
			FastUpdates.Add(FieldWorkOrderSoilTest_Revision);
			result.Success = true;
		}
		catch (Exception ex)
		{
			result.Success = false;
			result.ErrorMessage = "Obj_FieldWorkOrderSoilTest_V3_Factory.ProcessRevision Failed: " + ex.ToString();
			// The batch path also logs the exception.
			_logger.LogError(ex.ToString());
		}

		return result;
	}
}
