/*
 * Turns a stored row into the V1 sync object for an outgoing revision, registered under the sync
 * name companyfarmrxoperations.
 */
namespace CropRecordsClientDB {
	[Attribute_SyncObjectName_Revision("companyfarmrxoperations")]
	public class CompanyFarmRxOperation_Sync : IObj_Sync {
		public CompanyFarmRxOperation_Sync() {
			//<JalmeDor_Reflection_Generator>
			ObjectName = "companyfarmrxoperation";
			ObjectNamePlural = "companyfarmrxoperations";
			LatestVersion = 1;
			//</JalmeDor_Reflection_Generator>
		}

		/// <summary>
		/// Loads the row named by the revision. If the row is missing, Load leaves a cleared object
		/// that carries that ID, so a sync object is still produced with that ID and empty fields.
		/// </summary>
		protected override object GetSyncObject(Revision revision) {
			CompanyFarmRxOperation companyfarmrxoperation = new CompanyFarmRxOperation(revision.DBInfo, revision.RowID);

			companyfarmrxoperation.CompanyFarmRxOperationID = revision.RowID;
			return ToSyncObject(companyfarmrxoperation, revision);
		}

		public object ToSyncObject(CompanyFarmRxOperation companyfarmrxoperation, Revision revision) {
			object syncObj = null;
			try {

				//<JalmeDor_Reflection_Generator>
				var syncObject = new CropRecordsPCL.Sync.Obj_CompanyFarmRxOperation_V1();

				syncObject.CompanyFarmRxOperationID = companyfarmrxoperation.CompanyFarmRxOperationID;
				// For a deleted row or a deletion revision, only the ID is sent and the other
				// fields keep the sync object's defaults.
				if (!(companyfarmrxoperation.Deleted || revision.Deleted)) {
					syncObject.CompanyID = companyfarmrxoperation.CompanyID;
					syncObject.FarmID = companyfarmrxoperation.FarmID;
					syncObject.Season = companyfarmrxoperation.Season;
					syncObject.Operation = companyfarmrxoperation.Operation;
					syncObject.OperationType = companyfarmrxoperation.OperationType;
				}
				//</JalmeDor_Reflection_Generator>

				syncObj = syncObject;
			} catch { }

			// Any exception while building leaves syncObj null, so callers get null instead of an
			// exception.
			return syncObj;
		}
	}
}
