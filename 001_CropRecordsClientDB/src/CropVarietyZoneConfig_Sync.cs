/*
 * Turns a local cropvarietyzoneconfigs revision into the version 1 sync object sent to the server.
 * GetSyncObject loads the row named by the revision, and ToSyncObject copies its fields. When
 * either the row or the revision is marked deleted, only the ID is sent.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB;

[Attribute_SyncObjectName_Revision("cropvarietyzoneconfigs")]
public class CropVarietyZoneConfig_Sync : IObj_Sync
{

    public CropVarietyZoneConfig_Sync()
    {
        this.ObjectName = "cropvarietyzoneconfig";
        this.ObjectNamePlural = "cropvarietyzoneconfigs";
        LatestVersion = 1;
    }

    protected override object? GetSyncObject(Revision revision)
    {
        CropVarietyZoneConfig cropvarietyzoneconfig = new(revision.DBInfo, revision.RowID);
        // Load clears the ID when no row is found, so it is set back to keep the sync object tied
        // to the revision's row.
        cropvarietyzoneconfig.CropVarietyZoneConfigID = revision.RowID;
        return ToSyncObject(cropvarietyzoneconfig, revision);
    }

    public object? ToSyncObject(CropVarietyZoneConfig cropvarietyzoneconfig, Revision revision)
    {
        object? obj = null;
        try
        {
            Obj_CropVarietyZoneConfig_V1 SyncObj = new()
            {
                CropVarietyZoneConfigID = cropvarietyzoneconfig.CropVarietyZoneConfigID
            };

            if (cropvarietyzoneconfig.Deleted == false && revision.Deleted == false)
            {
                SyncObj.CropVarietyID = cropvarietyzoneconfig.CropVarietyID;
                SyncObj.ZoneConfigID = cropvarietyzoneconfig.ZoneConfigID;
                SyncObj.Obsolete = cropvarietyzoneconfig.Obsolete;
            }
            obj = SyncObj;
        }
        catch
        {
        }
        // Any exception while building the sync object leaves obj null.
        return obj;
    }
}
