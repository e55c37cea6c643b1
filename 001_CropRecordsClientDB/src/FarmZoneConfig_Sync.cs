/*
 * Builds the version 1 sync payload for a farmzoneconfigs revision by loading the referenced row
 * and copying its fields into an Obj_FarmZoneConfig_V1. When either the row or the revision is
 * deleted, only the ID is sent and the other fields keep their defaults.
 */
using System;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
	/// <summary>
	/// Object that helps construct a SyncObject version of a FarmZoneConfig
	/// </summary>
	[Attribute_SyncObjectName_Revision("farmzoneconfigs")]
	public class FarmZoneConfig_Sync : IObj_Sync
	{
		public FarmZoneConfig_Sync()
		{
			ObjectName = "farmzoneconfig";
			ObjectNamePlural = "farmzoneconfigs";
			LatestVersion = 1;
        }

        protected override object GetSyncObject(Revision revision)
		{
			FarmZoneConfig thing = new FarmZoneConfig(revision.DBInfo, revision.RowID);
			// Load empties the ID when no row is found, so it is restored from the revision to
			// keep the payload addressed to that row.
			thing.FarmZoneConfigID = revision.RowID;
			return ToSyncObject(thing, revision);
        }

		public object ToSyncObject(FarmZoneConfig farmzoneconfig, Revision revision)
        {
            object a = null;
            try
			{
				Obj_FarmZoneConfig_V1 thiswillwork = new Obj_FarmZoneConfig_V1();

				thiswillwork.FarmZoneConfigID = farmzoneconfig.FarmZoneConfigID;
				if (!farmzoneconfig.Deleted && !revision.Deleted)
				{
					thiswillwork.ZoneConfigID = farmzoneconfig.ZoneConfigID;
					thiswillwork.FarmID = farmzoneconfig.FarmID;
					thiswillwork.Obsolete = farmzoneconfig.Obsolete;
				}
                a = thiswillwork;
            }
            catch { }
            // Null is returned if building the payload threw.
            return a;
        }
	}
}
