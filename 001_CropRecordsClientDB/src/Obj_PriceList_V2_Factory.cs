using CropRecordsPCL.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Security;

namespace CropRecordsClientDB
{
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_PriceList_V2_Factory
    {
        /// <summary>
        /// Same as V1 but also carries PriceListType; saves without recording a local revision.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                // Convert incoming Data
                CropRecordsPCL.Sync.Obj_PriceList_V2 r = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_PriceList_V2>(revision.ObjectData);

                // Existing row to update OR new row to create
                PriceList priceList = new PriceList(revision.DBInfo, r.PriceListID);

                // Create or update this record - always a complete update, no potential for loss of data
                priceList.PriceListID = r.PriceListID;
                priceList.Active = r.Active;
                priceList.OwnerID = r.OwnerID;
                priceList.Description = r.Description;
                priceList.OwnerType = r.OwnerType;
                priceList.DefaultPriceList = r.DefaultPriceList;
                priceList.Deleted = revision.Deleted; // passthrough the delete flag
                // PriceListType exists only in the V2 payload, so V1 updates leave it untouched.
                priceList.PriceListType = r.PriceListType;

                // Create a new database revision fromt this so it have the same object identifiers
                Revision databaseRevision = revision.ToDatabaseRevision(r.PriceListID, priceList);

                // Write to the database                
                priceList.Save(databaseRevision);

                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_PriceList_V2_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return result;
        }

        /// <summary>
        /// Batched V2 path: queues the row and its revision together; nothing is written here.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                // Convert incoming Data
                CropRecordsPCL.Sync.Obj_PriceList_V2 r = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_PriceList_V2>(revision.ObjectData);

                // Existing row to update OR new row to create
                PriceList_FastUpdate priceList = new PriceList_FastUpdate();

                // Create or update this record - always a complete update, no potential for loss of data
                priceList.PriceListID = r.PriceListID;
                priceList.Active = r.Active;
                // The batch row stores OwnerID as OwnedByCompanyID regardless of OwnerType.
                priceList.OwnedByCompanyID = r.OwnerID;
                priceList.Description = r.Description;
                priceList.OwnerType = r.OwnerType;
                priceList.DefaultPriceList = r.DefaultPriceList;
                priceList.Deleted = revision.Deleted; // passthrough the delete flag
                priceList.PriceListType = r.PriceListType;

                // Create a new database revision fromt this so it have the same object identifiers
                Revision_FastUpdate databaseRevision = revision.ToDatabaseRevisionFast(r.PriceListID, priceList.TableName);

                FastUpdates.Add(priceList);
                FastUpdates.Add(databaseRevision);


                result.Success = true;
            }
            catch (Exception ex)
            {
                // On any exception nothing is queued and the failure is returned as text.
                result.Success = false;
                result.ErrorMessage = "Obj_PriceList_V2_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return result;
        }
    }







}
