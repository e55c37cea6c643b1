/*
 * Builds the outgoing version-1 sync payload for an air drill config revision, registered under
 * the sync name airdrillconfigs. The row is loaded by the revision's RowID, and its fields are
 * copied into Obj_AirDrillConfig_V1.
 */
using CropRecordsPCL;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB;

[Attribute_SyncObjectName_Revision("airdrillconfigs")]
public class AirDrillConfig_Sync : IObj_Sync
{
    /// <summary>
    /// When no row is found, Load clears the ID, so it is set back from the revision and the
    /// payload still names the row.
    /// </summary>
    protected override object GetSyncObject(Revision revision)
    {
        AirDrillConfig airdrillconfig = new AirDrillConfig(revision.DBInfo, revision.RowID);
        airdrillconfig.AirDrillConfigID = revision.RowID;
        return ToSyncObject(airdrillconfig, revision);
    }

    public AirDrillConfig_Sync()
    {
        ObjectName = "airdrillconfig";
        ObjectNamePlural = "airdrillconfigs";
        LatestVersion = 1;
    }

    /// <summary>
    /// When either the config or the revision is deleted, only the ID is filled and the other
    /// payload fields keep their defaults. Any exception is swallowed, and null is returned.
    /// </summary>
    public object ToSyncObject(AirDrillConfig airdrillconfig, Revision revision)
    {
        object result = null;
        try
        {
            Obj_AirDrillConfig_V1 syncClient = new Obj_AirDrillConfig_V1();
            syncClient.AirDrillConfigID = airdrillconfig.AirDrillConfigID;
            if (!(airdrillconfig.Deleted || revision.Deleted))
            {
                syncClient.AirDrillConfigID = airdrillconfig.AirDrillConfigID;
                syncClient.AirDrillID = airdrillconfig.AirDrillID;
                syncClient.Description = airdrillconfig.Description;
                syncClient.FertPlacement= airdrillconfig.FertPlacement;
                syncClient.OpenerType = airdrillconfig.OpenerType;
                syncClient.OpenerWidthUnit = airdrillconfig.OpenerWidthUnit;
                syncClient.OpenerWidth = airdrillconfig.OpenerWidth;
                syncClient.Packer = airdrillconfig.Packer;
            }
            result = syncClient;

        }
        catch { }
        return result;
    }

}
