/*
 * Turns a local fertilizer row into the version-5 object sent during sync. GetSyncObject builds
 * the Fertilizer from the revision's row ID and passes it to ToSyncObject. ToSyncObject copies
 * every field unless the row or the revision is deleted, in which case only the ID goes out.
 */
using CropRecordsPCL.Sync;
using System;
using System.Globalization;

namespace CropRecordsClientDB
{
	[Attribute_SyncObjectName_Revision("fertilizers")]
	public class Fertilizer_Sync : IObj_Sync
	{
		/// <summary>
		/// Declares version 5 as current, matching the Obj_Fertilizer_V5 that ToSyncObject builds.
		/// </summary>
		public Fertilizer_Sync() : base()
		{
			ObjectName = "fertilizer";
			ObjectNamePlural = "fertilizers";
			LatestVersion = 5;
		}

		protected override object GetSyncObject(Revision revision)
		{
			Fertilizer fertilizer = new Fertilizer(revision.DBInfo, revision.RowID);
			// Setting FertilizerID from RowID makes the outgoing object carry the revision's ID
			// whatever the constructor loaded.
			fertilizer.FertilizerID = revision.RowID;

			return ToSyncObject(fertilizer, revision);
		}

		public object ToSyncObject(Fertilizer fertilizer, Revision revision)
        {
			// Stays null unless every copy succeeds, because retVal is assigned only after the
			// block. Any exception is swallowed, and the caller gets null, never a half-filled
			// object.
			object retVal = null;
            try
            {
				Obj_Fertilizer_V5 obj_Fertilizer_V5 = new Obj_Fertilizer_V5();
                obj_Fertilizer_V5.FertilizerID = fertilizer.FertilizerID;
                // A deletion on either side yields a tombstone holding just the ID.
                if (!fertilizer.Deleted && !revision.Deleted)
                {
                    obj_Fertilizer_V5.Description = fertilizer.Description;
                    obj_Fertilizer_V5.FertilizerName = fertilizer.FertilizerName;
                    // Numeric fields go out as strings, and receiving factories parse them with
                    // TryParse; the gallons are written with the invariant culture, as the V5
                    // factory reads them.
                    obj_Fertilizer_V5.GallonsUSPerTonne = fertilizer.GallonsUSPerTonne.ToString(CultureInfo.InvariantCulture);
                    obj_Fertilizer_V5.N = fertilizer.N.ToString();
                    obj_Fertilizer_V5.P = fertilizer.P.ToString();
                    obj_Fertilizer_V5.K = fertilizer.K.ToString();
                    obj_Fertilizer_V5.S = fertilizer.S.ToString();
                    obj_Fertilizer_V5.Cu = fertilizer.Cu;
                    obj_Fertilizer_V5.B = fertilizer.B;
                    obj_Fertilizer_V5.Zn = fertilizer.Zn;
                    obj_Fertilizer_V5.Mn = fertilizer.Mn;
                    obj_Fertilizer_V5.Fe = fertilizer.Fe;
                    obj_Fertilizer_V5.Mg = fertilizer.Mg;
                    obj_Fertilizer_V5.Ca = fertilizer.Ca;
                    obj_Fertilizer_V5.Obsolete = fertilizer.Obsolete;
                    obj_Fertilizer_V5.Liquid = fertilizer.Liquid;
                    obj_Fertilizer_V5.ColDescLine1 = fertilizer.ColDescLine1;
                    obj_Fertilizer_V5.ColDescLine2 = fertilizer.ColDescLine2;
                    obj_Fertilizer_V5.DefaultUnits = fertilizer.DefaultUnits;
                    obj_Fertilizer_V5.DefaultUnitsMetric = fertilizer.DefaultUnitsMetric;
                    obj_Fertilizer_V5.VRShortName = fertilizer.VRShortName;
					obj_Fertilizer_V5.Packaging = fertilizer.Packaging;
				}
				retVal = obj_Fertilizer_V5;
            }
            catch { }

			return retVal;
		}
	}
}
