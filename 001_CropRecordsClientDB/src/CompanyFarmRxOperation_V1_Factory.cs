/*
 * Applies received V1 revisions of this row type to the local database. The V1 factory has two
 * paths. One loads the row, overwrites it from the JSON payload and saves it at once. The other
 * builds a CompanyFarmRxOperation_FastUpdate and queues it with its revision in a caller-owned
 * list for a later batch write. Obj_CompanyFarmRxOperation_Factory, registered for the name
 * companyfarmrxoperation, receives the V1 factory through its constructor and forwards only to the
 * queuing path.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using Newtonsoft.Json;

namespace CropRecordsClientDB {
    [SRDISingleton]
    internal class Obj_CompanyFarmRxOperation_V1_Factory {
        /// <summary>
        /// Loading first means an unknown ID yields a cleared object with that ID, so Save inserts
        /// it, while a known ID is updated. Save(rev) writes without creating another revision. Any
        /// exception, including a JSON parse failure, is caught and returned as Success false with
        /// the exception text.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser) {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try {
                //<JalmeDor_Reflection_Generator>
                var externObj = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_CompanyFarmRxOperation_V1>(revision.ObjectData);

                var internObj = new CropRecordsClientDB.CompanyFarmRxOperation(revision.DBInfo, externObj.CompanyFarmRxOperationID);

                internObj.CompanyFarmRxOperationID = externObj.CompanyFarmRxOperationID;
                internObj.CompanyID = externObj.CompanyID;
                internObj.FarmID = externObj.FarmID;
                internObj.Season = externObj.Season;
                internObj.Operation = externObj.Operation;
                internObj.OperationType = externObj.OperationType;
                // The deleted flag comes from the revision, not from the payload.
                internObj.Deleted = revision.Deleted;

                var rev = revision.ToDatabaseRevision(externObj.CompanyFarmRxOperationID, internObj);
                internObj.Save(rev);
                //</JalmeDor_Reflection_Generator>
                result.Success = true;
            } catch (Exception ex) {
                result.Success = false;
                result.ErrorMessage = "Obj_CompanyFarmRxOperation_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return result;
        }

        /// <summary>
        /// Touches no database: it appends the row and then its revision to FastUpdates, in that
        /// order. If an exception occurs before the two Add calls, nothing is appended and the
        /// result reports the error.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates) {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try {
                //<JalmeDor_Reflection_Generator>
                var externObj = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_CompanyFarmRxOperation_V1>(revision.ObjectData);

                var internObj = new CompanyFarmRxOperation_FastUpdate();

                internObj.CompanyFarmRxOperationID = externObj.CompanyFarmRxOperationID;
                internObj.CompanyID = externObj.CompanyID;
                internObj.FarmID = externObj.FarmID;
                internObj.Season = externObj.Season;
                internObj.Operation = externObj.Operation;
                internObj.OperationType = externObj.OperationType;
                internObj.Deleted = revision.Deleted;

                var rev = revision.ToDatabaseRevisionFast(externObj.CompanyFarmRxOperationID, internObj.TableName);
                FastUpdates.Add(internObj);
                FastUpdates.Add(rev);
                //</JalmeDor_Reflection_Generator>
                result.Success = true;
            } catch (Exception ex) {
                result.Success = false;
                result.ErrorMessage = "Obj_CompanyFarmRxOperation_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return result;
        }
    }


    [Attribute_SyncObjectName_Received("companyfarmrxoperation")]
    [SRDISingleton]
    internal class Obj_CompanyFarmRxOperation_Factory : IObj_Factory {
        Obj_CompanyFarmRxOperation_V1_Factory xr;
		//Assigns dependency injection variables
		public Obj_CompanyFarmRxOperation_Factory(Obj_CompanyFarmRxOperation_V1_Factory obj_CompanyFarmRxOperation_V1_Factory){
				xr = obj_CompanyFarmRxOperation_V1_Factory;
		}
        /// <summary>
        /// Forwards to the fast-update overload only.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates) {
            return xr.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}
