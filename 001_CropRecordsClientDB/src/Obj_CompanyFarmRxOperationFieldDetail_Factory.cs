/*
 * Applies a received companyfarmrxoperationfielddetail revision to the local database. The outer
 * factory forwards each revision to the V1 factory's batching path, which deserializes the JSON
 * payload, builds a FastUpdate row plus a revision record and appends both to the caller's list.
 * The V1 factory also has a direct path that saves the entity and its revision at once. Both paths
 * report failure through ProcessRevisionResult instead of throwing.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("companyfarmrxoperationfielddetail")]
    [SRDISingleton]
    class Obj_CompanyFarmRxOperationFieldDetail_Factory : IObj_Factory
    {
        private Obj_CompanyFarmRxOperationFieldDetail_V1_Factory obj_CompanyFarmRxOperationFieldDetail_V1_Factory;
        public Obj_CompanyFarmRxOperationFieldDetail_Factory(
            Obj_CompanyFarmRxOperationFieldDetail_V1_Factory obj_CompanyFarmRxOperationFieldDetail_V1_Factory)
        {
            this.obj_CompanyFarmRxOperationFieldDetail_V1_Factory = obj_CompanyFarmRxOperationFieldDetail_V1_Factory;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // Only the batching overload is reached from here, passing the caller's list through.
            return obj_CompanyFarmRxOperationFieldDetail_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

    [SRDISingleton]
    class Obj_CompanyFarmRxOperationFieldDetail_V1_Factory
    {
        /// <summary>
        /// Direct path: builds the entity for the payload id, overwrites its fields and saves it
        /// with its revision immediately.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult prr = new ProcessRevisionResult();
            try
            {
                // Bad JSON or a null ObjectData throws here and ends in the catch as a failed
                // result.
                Obj_CompanyFarmRxOperationFieldDetail_V1 sl = JsonConvert.DeserializeObject<Obj_CompanyFarmRxOperationFieldDetail_V1>(revision.ObjectData);

                CompanyFarmRxOperationFieldDetail companyfarmrxoperationfielddetail = new CompanyFarmRxOperationFieldDetail(revision.DBInfo, sl.CompanyFarmRxOperationFieldDetailID);

                companyfarmrxoperationfielddetail.CompanyFarmRxOperationFieldDetailID = sl.CompanyFarmRxOperationFieldDetailID;
                //Version 1
				companyfarmrxoperationfielddetail.CompanyFarmRxOperationID = sl.CompanyFarmRxOperationID;
				companyfarmrxoperationfielddetail.FieldID = sl.FieldID;
				companyfarmrxoperationfielddetail.NotRequired = sl.NotRequired;
				// Deleted comes from the revision, not the payload, so a delete revision marks the
				// row deleted while keeping the fields that were sent.
				companyfarmrxoperationfielddetail.Deleted = revision.Deleted;


                // The database revision is built from the filled entity, then passed to Save
                // together with it.
                Revision rev = revision.ToDatabaseRevision(sl.CompanyFarmRxOperationFieldDetailID, companyfarmrxoperationfielddetail);

                companyfarmrxoperationfielddetail.Save(rev);
                prr.Success = true;
            }
            catch (Exception ex)
            {
                prr.Success = false;
                // The message includes the whole exception text, stack trace included.
                prr.ErrorMessage = "Obj_CompanyFarmRxOperationFieldDetail_V1_Factory.ProcessRevision Failed: " + ex.ToString();

            }
            return prr;
        }


        /// <summary>
        /// Batching path: nothing touches the database here; rows only go into FastUpdates.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult prr = new ProcessRevisionResult();

            try
            {
                Obj_CompanyFarmRxOperationFieldDetail_V1 sl = JsonConvert.DeserializeObject<Obj_CompanyFarmRxOperationFieldDetail_V1>(revision.ObjectData);

                // A fresh FastUpdate row is used without loading the stored one; its INSERT OR
                // REPLACE later overwrites the stored row with the same id.
                CompanyFarmRxOperationFieldDetail_FastUpdate companyfarmrxoperationfielddetail = new CompanyFarmRxOperationFieldDetail_FastUpdate();
                companyfarmrxoperationfielddetail.CompanyFarmRxOperationFieldDetailID = sl.CompanyFarmRxOperationFieldDetailID;
                //Version 1
                companyfarmrxoperationfielddetail.CompanyFarmRxOperationID = sl.CompanyFarmRxOperationID;
                companyfarmrxoperationfielddetail.FieldID = sl.FieldID;
                companyfarmrxoperationfielddetail.NotRequired = sl.NotRequired;
                companyfarmrxoperationfielddetail.Deleted = revision.Deleted;

                // Passing the row's TableName makes the revision record name the
                // companyfarmrxoperationfielddetails table.
                Revision_FastUpdate frevision = revision.ToDatabaseRevisionFast(sl.CompanyFarmRxOperationFieldDetailID, companyfarmrxoperationfielddetail.TableName);

                // Both Adds follow every step that can throw, so a failed revision adds nothing,
                // and a successful one adds the row before its revision.
                FastUpdates.Add(companyfarmrxoperationfielddetail);
                FastUpdates.Add(frevision);

                prr.Success = true;
            }
            catch (Exception ex)
            {
                prr.Success = false;
                prr.ErrorMessage = "Obj_CompanyFarmRxOperationFieldDetail_V1_Factory.ProcessRevision Failed: " + ex.ToString();

            }
            return prr;
        }

    }
}
