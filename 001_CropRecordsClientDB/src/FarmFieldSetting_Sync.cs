/*
 * Builds the outgoing version 2 sync payload for a farm-field setting revision by loading the
 * stored record and copying its fields into an Obj_FarmFieldSetting_V2.
 */
using System.Diagnostics.CodeAnalysis;

namespace CropRecordsClientDB;
using CropRecordsPCL.Sync;

[Attribute_SyncObjectName_Revision("farmfieldsettings")]
public class FarmFieldSetting_Sync : IObj_Sync
{

    public FarmFieldSetting_Sync()
    {
        ObjectName = "farmfieldsetting";
        ObjectNamePlural = "farmfieldsettings";
        LatestVersion = 2;
    }
    protected override object? GetSyncObject(Revision revision)
    {
		FarmFieldSetting_Desktop farmfieldsetting = new FarmFieldSetting_Desktop(revision.DBInfo, revision.RowID);
		// The ID is set from the revision after loading, so the payload carries the revision's row
		// ID whatever loading left in the object.
		farmfieldsetting.FarmFieldSettingID = revision.RowID;

        return ToSyncObject(farmfieldsetting, revision);
    }

    public object ToSyncObject(FarmFieldSetting_Desktop farmfieldsetting, Revision revision)
    {
        object? obj_FarmFieldSetting_V2 = null;
        try
        {
            Obj_FarmFieldSetting_V2 V2 = new Obj_FarmFieldSetting_V2();
            V2.FarmFieldSettingID = farmfieldsetting.FarmFieldSettingID;
            // For a row deleted either locally or in the revision, only the ID is sent; the other
            // payload fields keep their defaults.
            if (farmfieldsetting.Deleted == false && revision.Deleted == false)
            {
				V2.FarmID = farmfieldsetting.FarmID;
				V2.FieldID = farmfieldsetting.FieldID;
				V2.Active = farmfieldsetting.Active;
				V2.AutoGenerateWaterMaps = farmfieldsetting.AutoGenerateWaterMaps;
            }

            obj_FarmFieldSetting_V2 = V2;
        }
        catch
        {
           
        }
        // An exception while building the payload is swallowed and null is returned.
        return obj_FarmFieldSetting_V2;
    }
}
