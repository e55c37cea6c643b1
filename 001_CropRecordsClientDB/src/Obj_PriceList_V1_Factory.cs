using CropRecordsPCL.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Security;

namespace CropRecordsClientDB
{
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_PriceList_V1_Factory
    {
        /// <summary>
        /// Row-by-row path: overwrites the loaded price list with the payload and saves without
        /// recording a local revision.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                // Convert incoming Data
                CropRecordsPCL.Sync.Obj_PriceList_V1 r = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_PriceList_V1>(revision.ObjectData);

                // Existing row to update OR new row to create
                PriceList priceList = new PriceList(revision.DBInfo, r.PriceListID);

                // Create or update this record - always a complete update, no potential for loss of data
                priceList.PriceListID = r.PriceListID;
                priceList.Active = r.Active;
                priceList.OwnerID = r.OwnerID;
                priceList.Description = r.Description;
                priceList.OwnerType = r.OwnerType;
                priceList.DefaultPriceList = r.DefaultPriceList;
                // The revision, not the payload, decides deletion.
                priceList.Deleted = revision.Deleted; // passthrough the delete flag

                // Create a new database revision fromt this so it have the same object identifiers
                Revision databaseRevision = revision.ToDatabaseRevision(r.PriceListID, priceList);

                // Write to the database                
                priceList.Save(databaseRevision);

                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_PriceList_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return result;
        }

        /// <summary>
        /// Batched path: only queues the row and its revision; the writes happen when the batch is
        /// run.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                // Convert incoming Data
                CropRecordsPCL.Sync.Obj_PriceList_V1 r = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_PriceList_V1>(revision.ObjectData);

                // Existing row to update OR new row to create
                PriceList_FastUpdate priceList = new PriceList_FastUpdate();

                // Create or update this record - always a complete update, no potential for loss of data
                priceList.PriceListID = r.PriceListID;
                priceList.Active = r.Active;
                // OwnerID from the payload goes into OwnedByCompanyID on the batch row, whatever
                // OwnerType says.
                priceList.OwnedByCompanyID = r.OwnerID;
                priceList.Description = r.Description;
                priceList.OwnerType = r.OwnerType;
                priceList.DefaultPriceList = r.DefaultPriceList;
                priceList.Deleted = revision.Deleted; // passthrough the delete flag

                // Create a new database revision fromt this so it have the same object identifiers
                Revision_FastUpdate databaseRevision = revision.ToDatabaseRevisionFast(r.PriceListID, priceList.TableName);

                // Row and revision are queued as a pair so the batch never stores one without the
                // other.
                FastUpdates.Add(priceList);
                FastUpdates.Add(databaseRevision);


                result.Success = true;
            }
            catch (Exception ex)
            {
                // Parse or copy failures become an error message, and nothing is queued for this
                // revision.
                result.Success = false;
                result.ErrorMessage = "Obj_PriceList_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return result;
        }
    }







}
