/*
 * Applies version-2 contact payloads the same way as the version-1 factory. One overload saves a
 * Contact at once with a database revision; the other appends a Contact_FastUpdate row and its
 * Revision_FastUpdate to a caller-owned list. The version-2 payload adds JobTitle, which the
 * direct path copies into UserJobTitle, while the fast-update row is filled with the same fields
 * as the version-1 row. Exceptions are caught and returned as a failed ProcessRevisionResult with
 * the exception text.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("contact")]
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_Contact_V2_Factory
    {
        /// <summary>
        /// Obj_Contact_Factory calls this overload for every ObjectVersion other than 1. Payload
        /// fields overwrite a Contact built for the same id, with Deleted taken from the revision.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult ret = new ProcessRevisionResult();
            try
            {
                // A null JSON payload gives a null obj, so the next line throws and the catch
                // records failure.
                Obj_Contact_V2 obj = JsonConvert.DeserializeObject<Obj_Contact_V2>(revision.ObjectData);
                Contact contact = new Contact(revision.DBInfo, obj.ContactID)
                {
                    AddressLine1 = obj.AddressLine1,
                    AddressLine2 = obj.AddressLine2,
                    BusinessPhone = obj.BusinessPhone,
                    Cellular = obj.Cellular,
                    City = obj.City,
                    ContactID = obj.ContactID,
                    Email = obj.Email,
                    Email2 = obj.Email2,
                    Fax = obj.Fax,
                    FirstName = obj.FirstName,
                    HomePhone = obj.HomePhone,
                    LastName = obj.LastName,
                    PostalCode = obj.PostalCode,
                    Province = obj.Province,
                    UserID = obj.UserID,
                    Deleted = revision.Deleted,
                    CompanyID = obj.CompanyID,
                    UserJobTitle = obj.JobTitle,
                };
                // The revision is converted into a database revision for the contact's id before
                // Save writes the contact with it.
                Revision dbRevision = revision.ToDatabaseRevision(obj.ContactID, contact);
                contact.Save(dbRevision);
                ret.Success = true;
            }
            catch (Exception ex)
            {
                ret.Success = false;
                ret.ErrorMessage = $"Obj_Contact_V2_Factory.ProcessRevision Failed: {ex.ToString()}";
            }

            return ret;
        }

        /// <summary>
        /// Fast path: builds the row and its revision without touching the database and appends
        /// both to FastUpdates, row first; if deserialization fails, nothing is appended.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult ret = new ProcessRevisionResult();
            try
            {
                Obj_Contact_V2 obj = JsonConvert.DeserializeObject<Obj_Contact_V2>(revision.ObjectData);
                Contact_FastUpdate row = new Contact_FastUpdate()
                {
                    AddressLine1 = obj.AddressLine1,
                    AddressLine2 = obj.AddressLine2,
                    BusinessPhone = obj.BusinessPhone,
                    Cellular = obj.Cellular,
                    City = obj.City,
                    ContactID = obj.ContactID,
                    Email = obj.Email,
                    Email2 = obj.Email2,
                    Fax = obj.Fax,
                    FirstName = obj.FirstName,
                    HomePhone = obj.HomePhone,
                    LastName = obj.LastName,
                    PostalCode = obj.PostalCode,
                    Province = obj.Province,
                    UserID = obj.UserID,
                    CompanyID = obj.CompanyID,
                    Deleted = revision.Deleted,
                };
                Revision_FastUpdate revFast = revision.ToDatabaseRevisionFast(obj.ContactID, row.TableName);
                FastUpdates.Add(row);
                FastUpdates.Add(revFast);
                ret.Success = true;
            }
            catch (Exception ex)
            {
                ret.Success = false;
                ret.ErrorMessage = $"Obj_Contact_V2_Factory.ProcessRevision Failed: {ex.ToString()}";
            }

            return ret;
        }

    }
}
