using System;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
	/// <summary>
	/// Object that helps construct a SyncObject version of a CropZoneConfig
	/// </summary>
	[Attribute_SyncObjectName_Revision("cropzoneconfigs")]
	public class CropZoneConfig_Sync : IObj_Sync
	{
		public CropZoneConfig_Sync()
		{
			ObjectName = "cropzoneconfig";
			ObjectNamePlural = "cropzoneconfigs";
			LatestVersion = 1;
        }

        protected override object GetSyncObject(Revision revision)
		{
			CropZoneConfig thing = new CropZoneConfig(revision.DBInfo, revision.RowID);
			// Load resets the ID to Guid.Empty when no row matches, so it is set back to the
			// revision's row ID to keep the payload addressed to that row.
			thing.CropZoneConfigID = revision.RowID;
			return ToSyncObject(thing, revision);
        }

		public object ToSyncObject(CropZoneConfig cropzoneconfig, Revision revision)
        {
			object a = null;
			try
			{
				Obj_CropZoneConfig_V1 thiswillwork = new Obj_CropZoneConfig_V1();

				thiswillwork.CropZoneConfigID = cropzoneconfig.CropZoneConfigID;
				if (!cropzoneconfig.Deleted && !revision.Deleted)
				{
					thiswillwork.CropID = cropzoneconfig.CropID;
					thiswillwork.ZoneConfigID = cropzoneconfig.ZoneConfigID;
					thiswillwork.Obsolete = cropzoneconfig.Obsolete;
				}
                a = thiswillwork;
			}
			catch { }
            // Any exception while building the payload is swallowed, and null is returned.
            return a;		
		}
	}
}
