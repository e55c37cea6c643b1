/*
 * Applies a received version-1 company invoice revision to the local client. Both overloads
 * deserialize revision.ObjectData into Obj_CompanyInvoice_V1 and copy its fields, taking Deleted
 * from the revision rather than from the payload. The two-argument overload writes straight to the
 * database through CompanyInvoice.Save with a converted revision. The FastUpdates overload only
 * builds a CompanyInvoice_FastUpdate and a Revision_FastUpdate and appends them for the caller to
 * write. Any exception is caught and returned as a failed ProcessRevisionResult instead of being
 * thrown.
 */
namespace CropRecordsClientDB
{
    using CropRecordsPCL.Sync;
    using Newtonsoft.Json;
    using System;
    using CropRecordsPCL;
    using CropRecordsPCL.Models;
    using System.Collections.Generic;

    [SRDISingleton]
    internal class Obj_CompanyInvoice_V1_Factory
    {
        /// <summary>
        /// Interprets the received synci information and merges with the local db.
        /// </summary>
        /// <param name="revision">CropRecords revision object</param>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision,  ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult ret = new ProcessRevisionResult();
            try
            {
                // Deserialize
                var obj_CompanyInvoice_V1 = new Obj_CompanyInvoice_V1();
                // If the payload is the JSON text null, this yields a null object. The next field
                // access then throws, and the catch turns that into a failed result.
                obj_CompanyInvoice_V1 = JsonConvert.DeserializeObject<Obj_CompanyInvoice_V1>(revision.ObjectData);
                // Create Common Object
                CompanyInvoice companyinvoice = new CompanyInvoice(revision.DBInfo, obj_CompanyInvoice_V1.CompanyInvoiceID);

                    // Add properties
                    companyinvoice.CompanyInvoiceID = obj_CompanyInvoice_V1.CompanyInvoiceID;
                    // Each listed field is overwritten from the payload; the payload's InvoiceJSON
                    // feeds the InvoiceJson property.
                    companyinvoice.CompanyID = obj_CompanyInvoice_V1.CompanyID;
                    companyinvoice.GrowerID = obj_CompanyInvoice_V1.GrowerID;
                    companyinvoice.InvoiceJson = obj_CompanyInvoice_V1.InvoiceJSON;
                    companyinvoice.InvoiceDateTicks = obj_CompanyInvoice_V1.InvoiceDateTicks;
                    companyinvoice.InvoiceDescription = obj_CompanyInvoice_V1.InvoiceDescription;
                    companyinvoice.Released = obj_CompanyInvoice_V1.Released;
                    companyinvoice.InvoiceType = obj_CompanyInvoice_V1.InvoiceType;
                    companyinvoice.Season = obj_CompanyInvoice_V1.Season;
                    // Deleted comes from the revision, so a deletion revision still saves the row
                    // with all its other fields filled.
                    companyinvoice.Deleted = revision.Deleted;



                // Create a new local revision object
                Revision DatabaseRevision = revision.ToDatabaseRevision(obj_CompanyInvoice_V1.CompanyInvoiceID, companyinvoice);

                // Do the save
                companyinvoice.Save(DatabaseRevision);

                // Return a successful result;
                ret.Success = true;
            }
            catch (Exception ex)
            {
                // ex.ToString() includes the stack trace, so the message can be long. The caller
                // sees only this text and Success false, not the exception object.
                ret.Success = false;
                ret.ErrorMessage = "Obj_CompanyInvoice_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return ret;
        }


        /// <summary>
        /// Interprets the received synci information and merges with the local db.
        /// </summary>
        /// <param name="revision">CropRecords revision object</param>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision,  ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult ret = new ProcessRevisionResult();
            try
            {
                // Deserialize
                var obj_CompanyInvoice_V1 = new Obj_CompanyInvoice_V1();
                obj_CompanyInvoice_V1 = JsonConvert.DeserializeObject<Obj_CompanyInvoice_V1>(revision.ObjectData);

                // Create Common Object
                CompanyInvoice_FastUpdate companyinvoice = new CompanyInvoice_FastUpdate();

                
                // Add properties
                
                                        companyinvoice.CompanyInvoiceID = obj_CompanyInvoice_V1.CompanyInvoiceID;
                        // These assignments mirror the first overload, but they go onto a
                        // lightweight object that has no database link yet.
                        companyinvoice.CompanyID = obj_CompanyInvoice_V1.CompanyID;
                        companyinvoice.GrowerID = obj_CompanyInvoice_V1.GrowerID;
                        companyinvoice.InvoiceJson = obj_CompanyInvoice_V1.InvoiceJSON;
                        companyinvoice.InvoiceDateTicks = obj_CompanyInvoice_V1.InvoiceDateTicks;
                        companyinvoice.InvoiceDescription = obj_CompanyInvoice_V1.InvoiceDescription;
                        companyinvoice.Released = obj_CompanyInvoice_V1.Released;
                        companyinvoice.InvoiceType = obj_CompanyInvoice_V1.InvoiceType;
                        companyinvoice.Season = obj_CompanyInvoice_V1.Season;
                        companyinvoice.Deleted = revision.Deleted;

                    

                // Create a new local revision object
                Revision_FastUpdate DatabaseRevision = revision.ToDatabaseRevisionFast(obj_CompanyInvoice_V1.CompanyInvoiceID, companyinvoice.TableName);

                // Add creating FastUpdates to be used by the caller.
                FastUpdates.Add(companyinvoice);
                // Nothing is written here. The row is appended first and its revision second, and
                // the caller must execute both. A failure during that later write is not reported
                // in ret.
                FastUpdates.Add(DatabaseRevision);

                // Return a successful result;
                ret.Success = true;
            }
            catch (Exception ex)
            {
                // The catch also covers a null FastUpdates list, because Add then throws inside
                // the try.
                ret.Success = false;
                ret.ErrorMessage = "Obj_CompanyInvoice_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return ret;
        }
    }
}
