using CropRecordsPCL.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Security;

namespace CropRecordsClientDB
{
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_PriceListPermission_V1_Factory
    {
        /// <summary>
        /// Row-by-row path: loads any existing row, overwrites every field from the payload and
        /// saves without adding a local revision, so the change is not echoed back to the server.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                // Convert incoming Data
                CropRecordsPCL.Sync.Obj_PriceListPermission_V1 r = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_PriceListPermission_V1>(revision.ObjectData);

                // Existing row to update OR new row to create
                PriceListPermission priceListPermission = new PriceListPermission(revision.DBInfo, r.PriceListPermissionID);

                // Create or update this record - always a complete update, no potential for loss of data
                priceListPermission.PriceListPermissionID = r.PriceListPermissionID;
                // Every field is copied, so missing JSON fields overwrite stored values with the
                // sync type's defaults.
                priceListPermission.Active = r.Active;
                priceListPermission.PriceListID = r.PriceListID;
                priceListPermission.PartyID = r.PartyID;
                priceListPermission.Priority = r.Priority;
                priceListPermission.PartyType = r.PartyType;
                // The delete flag comes from the revision, not the payload, because deleted
                // revisions carry only the id.
                priceListPermission.Deleted = revision.Deleted; // passthrough the delete flag

                // Create a new database revision fromt this so it have the same object identifiers
                Revision databaseRevision = revision.ToDatabaseRevision(r.PriceListPermissionID, priceListPermission);

                // Write to the database                
                priceListPermission.Save(databaseRevision);

                // Success here means the row was written; any exception, including bad JSON, is
                // reported as failure text rather than thrown.
                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_PriceListPermission_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return result;
        }

        /// <summary>
        /// Batched path: nothing touches the database here; the row and its revision are queued for
        /// a later bulk write.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                // Convert incoming Data
                CropRecordsPCL.Sync.Obj_PriceListPermission_V1 r = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_PriceListPermission_V1>(revision.ObjectData);

                // Existing row to update OR new row to create
                PriceListPermission_FastUpdate priceListPermission = new PriceListPermission_FastUpdate();

                // Create or update this record - always a complete update, no potential for loss of data
                priceListPermission.PriceListPermissionID = r.PriceListPermissionID;
                priceListPermission.Active = r.Active;
                priceListPermission.PriceListID = r.PriceListID;
                priceListPermission.PartyID = r.PartyID;
                priceListPermission.Priority = r.Priority;
                priceListPermission.PartyType = r.PartyType;
                priceListPermission.Deleted = revision.Deleted; // passthrough the delete flag

                // Create a new database revision fromt this so it have the same object identifiers
                Revision_FastUpdate databaseRevision = revision.ToDatabaseRevisionFast(r.PriceListPermissionID, priceListPermission.TableName);

                // The row and its revision are added together so a batch never holds one without
                // the other.
                FastUpdates.Add(priceListPermission);
                FastUpdates.Add(databaseRevision);


                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_PriceListPermission_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return result;
        }
    }







}
