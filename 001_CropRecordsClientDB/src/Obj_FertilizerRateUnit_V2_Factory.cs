/*
 * Applies a synced fertilizer rate unit revision to the local database in one of two ways. Both
 * overloads deserialize the revision's JSON into Obj_FertilizerRateUnit_V2 and copy its fields
 * plus the revision's Deleted flag. The first loads the existing FertilizerRateUnit by ID and
 * saves it at once with a database revision. The second writes nothing and instead queues a
 * fast-update row, followed by its revision record, for a later batch.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
	[CropRecordsPCL.SRDISingleton]
	internal class Obj_FertilizerRateUnit_V2_Factory
	{
		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
		{
			ProcessRevisionResult result = new ProcessRevisionResult();
			Obj_FertilizerRateUnit_V2 objUnit = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_FertilizerRateUnit_V2>(revision.ObjectData);
			FertilizerRateUnit fertUnit = new FertilizerRateUnit(revision.DBInfo, objUnit.FertilizerRateUnitID);
			fertUnit.FertilizerRateUnitID = objUnit.FertilizerRateUnitID;
			fertUnit.UnitOf = objUnit.UnitOf;
			fertUnit.UnitPer = objUnit.UnitPer;
			fertUnit.Unit = objUnit.Unit;
			fertUnit.SortOrder = objUnit.SortOrder;
			fertUnit.MeasurementSystem = objUnit.MeasurementSystem;
			fertUnit.Deleted = revision.Deleted;
			Revision databaseRevision = revision.ToDatabaseRevision(objUnit.FertilizerRateUnitID, fertUnit);
			fertUnit.Save(databaseRevision);
			return result;
		}

		/// <summary>
		/// The row is appended before its revision, so the list keeps them in that order; the list
		/// is only appended to, never replaced.
		/// </summary>
		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
		{
			ProcessRevisionResult result = new ProcessRevisionResult();
			Obj_FertilizerRateUnit_V2 objUnit = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_FertilizerRateUnit_V2>(revision.ObjectData);
			FertilizerRateUnit_FastUpdate fertUnit = new FertilizerRateUnit_FastUpdate();
			fertUnit.FertilizerRateUnitID = objUnit.FertilizerRateUnitID;
			fertUnit.UnitOf = objUnit.UnitOf;
			fertUnit.UnitPer = objUnit.UnitPer;
			fertUnit.Unit = objUnit.Unit;
			fertUnit.SortOrder = objUnit.SortOrder;
			fertUnit.MeasurementSystem = objUnit.MeasurementSystem;
			fertUnit.Deleted = revision.Deleted;
			Revision_FastUpdate databaseRevision = revision.ToDatabaseRevisionFast(objUnit.FertilizerRateUnitID, fertUnit.TableName);
			FastUpdates.Add(fertUnit);
			FastUpdates.Add(databaseRevision);
			return result;
		}
	}
}
