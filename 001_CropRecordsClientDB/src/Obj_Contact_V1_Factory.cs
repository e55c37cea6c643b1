/*
 * Applies version-1 contact payloads from a revision's JSON in two ways. One overload builds a
 * Contact and saves it at once with a database revision. The other builds a Contact_FastUpdate row
 * and a Revision_FastUpdate and appends both to a caller-owned list for a later batch write. Both
 * catch every exception and report it through ProcessRevisionResult instead of throwing.
 */
using CropRecordsPCL;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [SRDISingleton]
    internal class Obj_Contact_V1_Factory
    {
        /// <summary>
        /// Direct path: the payload's fields overwrite those on a Contact built for the same id,
        /// and Deleted comes from the revision, not the payload; no job title is copied in this
        /// version.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult ret = new ProcessRevisionResult();
            try
            {
                // A JSON payload of null deserializes to null, so reading obj.ContactID then
                // throws and the catch reports failure.
                Obj_Contact_V1 obj = JsonConvert.DeserializeObject<Obj_Contact_V1>(revision.ObjectData);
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
                };
                // The database revision is tied to the contact's id and passed to Save, which
                // writes the contact with it.
                Revision dbRevision = revision.ToDatabaseRevision(obj.ContactID, contact);
                contact.Save(dbRevision);
                ret.Success = true;
            }
            catch (Exception ex)
            {
                ret.Success = false;
                ret.ErrorMessage = $"Obj_Contact_V1_Factory.ProcessRevision Failed: {ex.ToString()}";
            }

            return ret;
        }

        /// <summary>
        /// Fast path: nothing is written to the database here; applying FastUpdates is left to the
        /// caller.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult ret = new ProcessRevisionResult();
            try
            {
                Obj_Contact_V1 obj = JsonConvert.DeserializeObject<Obj_Contact_V1>(revision.ObjectData);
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
                // row.TableName tells the fast revision which table its row belongs to.
                Revision_FastUpdate revFast = revision.ToDatabaseRevisionFast(obj.ContactID, row.TableName);
                // The row is appended before its revision, and both only after they are fully
                // built, so a deserialization failure adds neither.
                FastUpdates.Add(row);
                FastUpdates.Add(revFast);
                ret.Success = true;
            }
            catch (Exception ex)
            {
                ret.Success = false;
                ret.ErrorMessage = $"Obj_Contact_V1_Factory.ProcessRevision Failed: {ex.ToString()}";
            }

            return ret;
        }

    }
}
