/*
 * Applies one received revision of a field's soil properties by parsing its ObjectData as the
 * version-1 sync object. The first ProcessRevision writes straight to the database through
 * FieldSoilProperties.Save with the converted revision. The second builds a
 * FieldSoilProperties_FastUpdate and a revision record, then appends both to FastUpdates for a
 * later batch write. In both, the JSON and version are copied only for a live revision, and any
 * exception becomes a failed ProcessRevisionResult that carries the error text.
 */
using Microsoft.Extensions.Logging;

namespace CropRecordsClientDB;

[CropRecordsPCL.SRDISingleton]
internal class Obj_FieldSoilProperties_V1_Factory
{
	private ILogger<Obj_FieldSoilProperties_V1_Factory> _logger;
	public Obj_FieldSoilProperties_V1_Factory(ILogger<Obj_FieldSoilProperties_V1_Factory> logger)
	{
		this._logger = logger;
	}

	internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
	{
		ProcessRevisionResult result = new ProcessRevisionResult();
		try
		{
			// ObjectData that cannot be parsed, or that parses to null, ends in the catch below
			// with a failed result.
			var obj = Newtonsoft.Json.JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_FieldSoilProperties_V1>(revision.ObjectData);

			// The row is loaded first, so on a deletion the stored values stay, because the JSON
			// and version are not overwritten.
			FieldSoilProperties fieldsoilproperties = new FieldSoilProperties(revision.DBInfo, obj.FieldID);
			
			fieldsoilproperties.FieldID = obj.FieldID;

			if (!revision.Deleted)
			{
				fieldsoilproperties.SoilPropertiesTableJson = obj.SoilPropertiesTableJson;
				fieldsoilproperties.JsonVersion = obj.JsonVersion;
			}

			fieldsoilproperties.Deleted = revision.Deleted;

			Revision revInsert = revision.ToDatabaseRevision(obj.FieldID, fieldsoilproperties);
			fieldsoilproperties.Save(revInsert);

			result.Success = true;
		}
		catch (Exception ex)
		{
			result.Success = false;
			result.ErrorMessage = "Obj_FieldSoilProperties_V1_Factory.ProcessRevision Failed: " + ex.ToString();
			this._logger.LogError(ex.ToString());
		}
		return result;
	}

	internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
	{
		ProcessRevisionResult result = new ProcessRevisionResult();
		try
		{
			var obj = Newtonsoft.Json.JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_FieldSoilProperties_V1>(revision.ObjectData);

			FieldSoilProperties_FastUpdate fieldsoilproperties = new FieldSoilProperties_FastUpdate();
			
			fieldsoilproperties.FieldID = obj.FieldID;

			// A deleted fast row keeps the empty-string defaults, so INSERT OR REPLACE stores
			// blank JSON and version.
			if (!revision.Deleted)
			{
				fieldsoilproperties.SoilPropertiesTableJson = obj.SoilPropertiesTableJson;
				fieldsoilproperties.JsonVersion = obj.JsonVersion;
			}

			fieldsoilproperties.Deleted = revision.Deleted;

			Revision_FastUpdate revInsert = revision.ToDatabaseRevisionFast(obj.FieldID, fieldsoilproperties.TableName);

			// save the object (without updating the revisions table, make sure revision is processed last)
			FastUpdates.Add(fieldsoilproperties);

			// now save the revision
			FastUpdates.Add(revInsert);

			result.Success = true;
		}
		catch (Exception ex)
		{
			result.Success = false;
			result.ErrorMessage = "Obj_FieldSoilProperties_V1_Factory.ProcessRevision Failed: " + ex.ToString();
		}
		return result;
	}
}
