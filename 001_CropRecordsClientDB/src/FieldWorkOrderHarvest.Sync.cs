/*
 * Builds the outgoing version-1 sync payload for the field work order harvest row named by a
 * stored revision. GetSyncObject loads the row by the revision's RowID and passes it to
 * ToSyncObject, which sends only the ID when either the row or the revision is marked deleted, and
 * returns null if anything throws.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;


namespace CropRecordsClientDB
{
  [Attribute_SyncObjectName_Revision("fieldworkorderharvests")]
  public class FieldWorkOrderHarvest_Sync : IObj_Sync
  {
    public FieldWorkOrderHarvest_Sync()
    {
      
      ObjectName = "fieldworkorderharvest";
      ObjectNamePlural = "fieldworkorderharvests";
      LatestVersion = 1;
      
      
    }

 

    protected override object GetSyncObject(Revision revision)
    {
      FieldWorkOrderHarvest fieldworkorderharvest = new FieldWorkOrderHarvest(revision.DBInfo, revision.RowID);
      // The ID is set from the revision after construction, so the payload names the revision's
      // row whatever the load put in the field.
      fieldworkorderharvest.FieldWorkOrderHarvestID = revision.RowID;
      return ToSyncObject(fieldworkorderharvest, revision);
    }

    public object ToSyncObject(FieldWorkOrderHarvest fieldworkorderharvest, Revision revision)
		{
			object o2 = null;
			try
			{
        CropRecordsPCL.Sync.Obj_FieldWorkOrderHarvest_V1 o = new CropRecordsPCL.Sync.Obj_FieldWorkOrderHarvest_V1();
        o.FieldWorkOrderHarvestID = fieldworkorderharvest.FieldWorkOrderHarvestID;
				if (fieldworkorderharvest.Deleted == false && revision.Deleted == false)
				{
          o.FieldWorkOrderID = fieldworkorderharvest.FieldWorkOrderID;
          o.Description = fieldworkorderharvest.Description;
          o.HarvestOperationType = fieldworkorderharvest.HarvestOperationType;
          o.Notes = fieldworkorderharvest.Notes;
				}
        o2 = o;
			}
			catch
			{
			}
			return o2;
		}

  }

}
