/*
 * Connects seed-rate calculation rows to sync. FarmSeedRateCalc_Sync turns a local row named by a
 * revision into a version-1 sync object, and the attribute ties it to revisions for
 * "farmseedratecalcs". Obj_FarmSeedRateCalc_Factory, attributed for received "farmseedratecalc"
 * objects, passes each incoming revision to the injected version-1 factory.
 */
using CropRecordsPCL.Models;
using System.Collections.Generic;
using System.Data.SQLite;

using Newtonsoft.Json;
using NLog;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
	[Attribute_SyncObjectName_Revision("farmseedratecalcs")]
	public class FarmSeedRateCalc_Sync : IObj_Sync
	{
		public FarmSeedRateCalc_Sync()
		{
			ObjectName = "farmseedratecalc";
			ObjectNamePlural = "farmseedratecalcs";
			LatestVersion = 1;
		}

		/// <summary>
		/// Loads the row named by revision.RowID, then sets the ID again so the sync object carries
		/// the revision's ID even when no row was found.
		/// </summary>
		protected override object GetSyncObject(Revision revision)
		{
			var farmSeedRateCalc = new FarmSeedRateCalc(revision.DBInfo, revision.RowID);
			farmSeedRateCalc.FarmSeedRateCalcID = revision.RowID;
			return ToSyncObject(farmSeedRateCalc, revision);
		}

		/// <summary>
		/// A deleted row, or a deletion revision, produces an object with only the ID set. Any
		/// exception during the build is swallowed, and the method returns null.
		/// </summary>
		public object ToSyncObject(FarmSeedRateCalc farmseedratecalc, Revision revision)
		{
			object returnSyncObject = null;

			try
			{
				var syncObj = new CropRecordsPCL.Sync.Obj_FarmSeedRateCalc_V1();
				syncObj.FarmSeedRateCalcID = farmseedratecalc.FarmSeedRateCalcID;

				//If the row is delete don't include these values
				if ((farmseedratecalc.Deleted == false) && (!revision.Deleted))
				{
					syncObj.FarmID = farmseedratecalc.FarmID;
					syncObj.CropYear = farmseedratecalc.CropYear;
					syncObj.CropVarietyID = farmseedratecalc.CropVarietyID;
					syncObj.CropVarietyName = farmseedratecalc.CropVarietyName;
					syncObj.SeedLot = farmseedratecalc.SeedLot;
					syncObj.TKW = farmseedratecalc.TKW;
					syncObj.TKW_Unit = farmseedratecalc.TKW_Unit;
					syncObj.DesiredPlantStand = farmseedratecalc.DesiredPlantStand;
					syncObj.DesiredPlantStandUnit = farmseedratecalc.DesiredPlantStandUnit;
					syncObj.GerminationPct = farmseedratecalc.GerminationPct;
					syncObj.MortalityPct = farmseedratecalc.MortalityPct;
					syncObj.SeedingRate = farmseedratecalc.SeedingRate;
					syncObj.SeedingRateUnit = farmseedratecalc.SeedingRateUnit;
					syncObj.AltSeedingRate = farmseedratecalc.AltSeedingRate;
					syncObj.AltSeedingRateUnit = farmseedratecalc.AltSeedingRateUnit;
				}
				returnSyncObject = syncObj;
			}
			catch
			{
			}

			return returnSyncObject;
		}
	}

	[CropRecordsPCL.SRDISingleton]
	[Attribute_SyncObjectName_Received("farmseedratecalc")]
	internal class Obj_FarmSeedRateCalc_Factory : IObj_Factory
	{
		Obj_FarmSeedRateCalc_V1_Factory _obj_FarmSeedRateCalc_V1_Factory;

		/// <summary>
		/// The version-1 factory is supplied through the constructor, and ProcessRevision forwards
		/// to it unchanged, including the FastUpdates list passed by reference.
		/// </summary>
		public Obj_FarmSeedRateCalc_Factory(Obj_FarmSeedRateCalc_V1_Factory obj_FarmSeedRateCalc_V1_Factory)
		{
			_obj_FarmSeedRateCalc_V1_Factory = obj_FarmSeedRateCalc_V1_Factory;
		}
		
		public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
		{
			return _obj_FarmSeedRateCalc_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
		}
	}
}
