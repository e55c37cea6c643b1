/*
 * Turns a stored air drill packer type row into its version 1 sync object for sending. The
 * constructor sets the singular and plural object names and marks 1 as the latest version.
 */
using CropRecordsPCL.Sync;
using System;

namespace CropRecordsClientDB
{
	[Attribute_SyncObjectName_Revision("airdrillpackertypes")]
	public class AirDrillPackerType_Sync : IObj_Sync
	{
		public AirDrillPackerType_Sync()
		{
			ObjectName = "airdrillpackertype";
			ObjectNamePlural = "airdrillpackertypes";
			LatestVersion = 1;
		}

		protected override object GetSyncObject(Revision revision)
		{
			// Loads the row named by the revision's RowID from the revision's database.
			AirDrillPackerType AirDrillPackerType = new AirDrillPackerType(revision.DBInfo, revision.RowID);
			// Some revisions might have deleted data:
			AirDrillPackerType.AirDrillPackerTypeID = revision.RowID;

			// Always add the uniqueid
			return ToSyncObject(AirDrillPackerType, revision);
		}
		/// <summary>
		/// The ID is always set. The other fields are copied only when neither the row nor the
		/// revision is deleted, so a deletion goes out as the ID with default values. Any exception
		/// makes this return null.
		/// </summary>
		public object ToSyncObject(AirDrillPackerType airdrillpackertype, Revision revision)
		{ 
			object returnObj = null;
			try
			{
				Obj_AirDrillPackerType_V1 syncObj = new Obj_AirDrillPackerType_V1();
				syncObj.AirDrillPackerTypeID = airdrillpackertype.AirDrillPackerTypeID;
				// Send data only if data not deleted
				if (!airdrillpackertype.Deleted && !revision.Deleted)
				{
					syncObj.PackerType = airdrillpackertype.PackerType;
					syncObj.Description = airdrillpackertype.Description;
					syncObj.SortOrder = airdrillpackertype.SortOrder;
					syncObj.Obsolete = airdrillpackertype.Obsolete;
				}
				returnObj = syncObj;
			}
			catch{}
			return returnObj;
		}
	}
}
