/*
 * Builds the outgoing sync payload for a seed-rate row from a revision. The row is loaded by the
 * revision's row ID. Its fields are copied into an Obj_FieldOperationSeedRate_V1, with the rate
 * sent as text, unless the row or the revision is deleted; in that case only the key is sent.
 */
using CropRecordsPCL.Sync;
using CropRecordsClientDB.Database;
using System.Globalization;

namespace CropRecordsClientDB
{
[Attribute_SyncObjectName_Revision("fieldoperationseedrates")] 
public class FieldOperationSeedRate_Sync : IObj_Sync
{
    public FieldOperationSeedRate_Sync()
    {
        ObjectName = "fieldoperationseedrate";
        ObjectNamePlural = "fieldoperationseedrates";
        // Version 1 matches the only payload type that ToSyncObject produces.
        LatestVersion = 1;
    }
    protected override object GetSyncObject(Revision revision) 
    {
        FieldOperationSeedRate db = new FieldOperationSeedRate(revision.DBInfo, revision.RowID);
        // The ID is set again because a missing row leaves the loaded object cleared, and the
        // payload still has to name the row.
        db.FieldOperationSeedRateID = revision.RowID;
        return ToSyncObject(db,revision);
    }          
        public object ToSyncObject(FieldOperationSeedRate fieldoperationseedrate, Revision revision)
        {
        object pSyncData = null;
        try
        {
            var p = new Obj_FieldOperationSeedRate_V1();

            p.FieldOperationSeedRateID = fieldoperationseedrate.FieldOperationSeedRateID;
    
    // A deleted row or deleted revision sends only the key, and the other payload fields keep
    // their defaults.
    if(!fieldoperationseedrate.Deleted && !revision.Deleted)
    {
        // Rate goes out as text in the invariant culture; the receiving factory parses it back with
        // double.TryParse in the same culture.
        p.Rate = fieldoperationseedrate.Rate.ToString(CultureInfo.InvariantCulture);
        p.RateUnit = fieldoperationseedrate.RateUnit;
        p.FieldOperationID = fieldoperationseedrate.FieldOperationID;
        p.FieldWorkOrderSeedRateID = fieldoperationseedrate.FieldWorkOrderSeedRateID;
        p.CropPlantingVarietyID = fieldoperationseedrate.CropPlantingVarietyID;
        p.CropVarietyID = fieldoperationseedrate.CropVarietyID;
        p.CropVarietyName = fieldoperationseedrate.CropVarietyName;
    }
            pSyncData = p;
        }
        catch
        {
        }
        return (pSyncData);
    }
}
}
