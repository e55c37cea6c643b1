/*
 * Applies a received companysalesregion revision to the local database. The registered factory
 * passes each revision to the version 1 factory's fast path. That path turns the JSON payload into
 * a CompanySalesRegion_FastUpdate row plus a fast revision record and appends both to FastUpdates
 * for a later bulk write. The V1 factory also has a direct path that loads the region, overwrites
 * its fields and saves it immediately. Errors come back in ProcessRevisionResult with the
 * exception text.
 */
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    /// <summary>
    /// The V1 factory is supplied through the constructor.
    /// </summary>
    [Attribute_SyncObjectName_Received("companysalesregion")]
    [SRDISingleton]
    class Obj_CompanySalesRegion_Factory : IObj_Factory
    {
        private Obj_CompanySalesRegion_V1_Factory companysalesregion_V1_Factory;
        public Obj_CompanySalesRegion_Factory(Obj_CompanySalesRegion_V1_Factory obj_CompanySalesRegion_V1_Factory) 
        {
            this.companysalesregion_V1_Factory = obj_CompanySalesRegion_V1_Factory;
        }

        /// <summary>
        /// Goes straight to the fast path; nothing is written to the database here.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return companysalesregion_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }


    [SRDISingleton]
    class Obj_CompanySalesRegion_V1_Factory
    {
        /// <summary>
        /// Load keeps the payload's ID even when no row exists, so Save then inserts; otherwise it
        /// updates. Save(Revision) records no new revision.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            var result = new ProcessRevisionResult();
            try
            {
                var rData = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_CompanySalesRegion_V1>(revision.ObjectData);
                
                var dbcompanysalesregion = new CompanySalesRegion(revision.DBInfo, rData.CompanySalesRegionID);
                
                dbcompanysalesregion.CompanySalesRegionID = rData.CompanySalesRegionID;
                dbcompanysalesregion.CompanyID = rData.CompanyID;
                dbcompanysalesregion.SalesRegionName = rData.SalesRegionName;
                dbcompanysalesregion.SalesRegionBoundary = rData.SalesRegionBoundary;
                // Deleted comes from the revision, so a deletion revision soft-deletes the row
                // through the same Save.
                dbcompanysalesregion.Deleted = revision.Deleted;

                var databaserevision = revision.ToDatabaseRevision(rData.CompanySalesRegionID, dbcompanysalesregion);
                dbcompanysalesregion.Save(databaserevision);
                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                // Any failure, including bad JSON, is caught and reported with the exception text.
                result.ErrorMessage = "Obj_CompanySalesRegion_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return result;
        }

        /// <summary>
        /// Appends the row and then its revision to FastUpdates; an exception before the two Add
        /// calls leaves the list unchanged.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var result = new ProcessRevisionResult();
            try
            {
                var rData = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_CompanySalesRegion_V1>(revision.ObjectData);

                var dbcompanysalesregion = new CompanySalesRegion_FastUpdate();

                dbcompanysalesregion.CompanySalesRegionID = rData.CompanySalesRegionID;
                dbcompanysalesregion.CompanyID = rData.CompanyID;
                dbcompanysalesregion.SalesRegionName = rData.SalesRegionName;
                dbcompanysalesregion.SalesRegionBoundary = rData.SalesRegionBoundary;
                dbcompanysalesregion.Deleted = revision.Deleted;

                // The fast revision is keyed by the payload's ID and the table name from the row
                // object.
                var dbrevision = revision.ToDatabaseRevisionFast(rData.CompanySalesRegionID, dbcompanysalesregion.TableName);
                FastUpdates.Add(dbcompanysalesregion);
                FastUpdates.Add(dbrevision);
                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_CompanySalesRegion_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return result;
        }
    }
}
