/*
 * Builds the outgoing sync payload for a companyfarmresponsibilities revision as an
 * Obj_CompanyFarmResponsibility_V1, version 1.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
	[Attribute_SyncObjectName_Revision("companyfarmresponsibilities")]
	public class CompanyFarmResponsibility_Sync : IObj_Sync
	{
		public CompanyFarmResponsibility_Sync() : base()
		{
			ObjectName = "companyfarmresponsibility";
			ObjectNamePlural = "companyfarmresposibilities";
			LatestVersion = 1;
		}


		/// <summary>
		/// Loads the row named by the revision; when it no longer exists, the object is cleared but
		/// still carries that id.
		/// </summary>
		protected override object GetSyncObject(Revision revision)
		{
			var obj = new CompanyFarmResponsibility(revision.DBInfo, revision.RowID);
			obj.CompanyFarmResponsibilityID = revision.RowID;

			return ToSyncObject(obj, revision);

		}

		/// <summary>
		/// The id is always sent, but the other fields are copied only when neither the row nor the
		/// revision is deleted, so a deletion travels as an id with default values. Any exception
		/// yields null.
		/// </summary>
		public object ToSyncObject(CompanyFarmResponsibility companyfarmresponsibility,Revision revision)
		{
			object syncObj = null;

			try
			{
				var obj = new Obj_CompanyFarmResponsibility_V1();
				obj.CompanyFarmResponsibilityID = companyfarmresponsibility.CompanyFarmResponsibilityID;
				if (companyfarmresponsibility.Deleted == false && revision.Deleted == false)
				{
					obj.CompanyID = companyfarmresponsibility.CompanyID;
					obj.FarmID = companyfarmresponsibility.FarmID;
					obj.FarmContactID = companyfarmresponsibility.FarmContactID;
					obj.Season = companyfarmresponsibility.Season;
					obj.Responsibility = companyfarmresponsibility.Responsibility;
				}
				syncObj = obj;
			}
			catch
			{
			}

			return syncObj;


		}
	}
}
