/*
 * Turns a local fieldsoilproperties row into the version-1 sync object sent with a revision. The
 * row is loaded by the revision's row ID, and the JSON is left out when the row or the revision is
 * deleted.
 */
namespace CropRecordsClientDB;

[Attribute_SyncObjectName_Revision("fieldsoilproperties")]
public class FieldSoilProperties_Sync : IObj_Sync
{
	public FieldSoilProperties_Sync()
	{
		ObjectName = "fieldsoilproperties";
		ObjectNamePlural = "fieldsoilproperties";
		LatestVersion = 1;
	}

	/// <summary>
	/// The row is loaded by the revision's row ID; FieldID keeps that ID even when no row is found.
	/// </summary>
	protected override object? GetSyncObject(Revision revision)
	{
		FieldSoilProperties fieldsoilproperties = new FieldSoilProperties(revision.DBInfo, revision.RowID);
		fieldsoilproperties.FieldID = revision.RowID;

		return ToSyncObject(fieldsoilproperties, revision);
	}

	/// <summary>
	/// Returns null if building the sync object throws.
	/// </summary>
	public object? ToSyncObject(FieldSoilProperties fieldvrdefault, Revision revision)
	{
		object? returnValue = null;
		try
		{
			var syncObj = new CropRecordsPCL.Sync.Obj_FieldSoilProperties_V1();
			syncObj.FieldID = fieldvrdefault.FieldID;

			// A deleted row or revision sends only the field ID.
			if (!fieldvrdefault.Deleted && !revision.Deleted)
			{
				syncObj.SoilPropertiesTableJson = fieldvrdefault.SoilPropertiesTableJson;
				syncObj.JsonVersion = fieldvrdefault.JsonVersion;
			}

			returnValue = syncObj;
		}
		catch
		{
		}
		return returnValue;
	}
}
