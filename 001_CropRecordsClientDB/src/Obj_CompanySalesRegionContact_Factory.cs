/*
 * Applies a received companysalesregioncontact revision to the local database. The registered
 * factory hands each revision to the version 1 factory's fast path. That path deserializes the
 * JSON payload into a CompanySalesRegionContact_FastUpdate row and a fast revision record, then
 * queues both in FastUpdates for a later bulk write. The V1 factory also has a direct path that
 * sets the fields on a CompanySalesRegionContact and saves it with the revision at once. Both
 * paths report failure through ProcessRevisionResult rather than throwing.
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
    [Attribute_SyncObjectName_Received("companysalesregioncontact")]
    [SRDISingleton]
    class Obj_CompanySalesRegionContact_Factory : IObj_Factory
    {
        private Obj_CompanySalesRegionContact_V1_Factory companysalesregioncontact_V1_Factory;
        public Obj_CompanySalesRegionContact_Factory(Obj_CompanySalesRegionContact_V1_Factory obj_CompanySalesRegionContact_V1_Factory) 
        {
            this.companysalesregioncontact_V1_Factory = obj_CompanySalesRegionContact_V1_Factory;
        }

        /// <summary>
        /// Only the fast path is reached from here, and the FastUpdates list is passed through by
        /// reference.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return companysalesregioncontact_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }


    [SRDISingleton]
    class Obj_CompanySalesRegionContact_V1_Factory
    {
        /// <summary>
        /// Sets every field on a CompanySalesRegionContact built for the payload's ID, taking
        /// Deleted from the revision rather than the payload, then saves it with the database
        /// revision.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            var result = new ProcessRevisionResult();
            try
            {
                // A malformed payload throws here and ends as a failed result carrying the
                // exception text.
                var rData = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_CompanySalesRegionContact_V1>(revision.ObjectData);
                
                var dbcompanysalesregioncontact = new CompanySalesRegionContact(revision.DBInfo, rData.CompanySalesRegionContactID);
                
                dbcompanysalesregioncontact.CompanySalesRegionContactID = rData.CompanySalesRegionContactID;
                dbcompanysalesregioncontact.CompanySalesRegionID = rData.CompanySalesRegionID;
                dbcompanysalesregioncontact.ContactID = rData.ContactID;
                dbcompanysalesregioncontact.Responsibility = rData.Responsibility;
                dbcompanysalesregioncontact.Deleted = revision.Deleted;

                // The revision is built after the fields are set and is given the updated object.
                var databaserevision = revision.ToDatabaseRevision(rData.CompanySalesRegionContactID, dbcompanysalesregioncontact);
                dbcompanysalesregioncontact.Save(databaserevision);
                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_CompanySalesRegionContact_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return result;
        }

        /// <summary>
        /// Writes nothing itself: it appends the row and then its revision to FastUpdates, and an
        /// exception before the two Add calls adds neither.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var result = new ProcessRevisionResult();
            try
            {
                var rData = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_CompanySalesRegionContact_V1>(revision.ObjectData);

                var dbcompanysalesregioncontact = new CompanySalesRegionContact_FastUpdate();

                dbcompanysalesregioncontact.CompanySalesRegionContactID = rData.CompanySalesRegionContactID;
                dbcompanysalesregioncontact.CompanySalesRegionID = rData.CompanySalesRegionID;
                dbcompanysalesregioncontact.ContactID = rData.ContactID;
                dbcompanysalesregioncontact.Responsibility = rData.Responsibility;
                // Deleted comes from the revision, so a deletion revision is stored as a row with
                // deleted = 1 when FastInsert2 runs.
                dbcompanysalesregioncontact.Deleted = revision.Deleted;

                var dbrevision = revision.ToDatabaseRevisionFast(rData.CompanySalesRegionContactID, dbcompanysalesregioncontact.TableName);
                FastUpdates.Add(dbcompanysalesregioncontact);
                FastUpdates.Add(dbrevision);
                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_CompanySalesRegionContact_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return result;
        }
    }
}
