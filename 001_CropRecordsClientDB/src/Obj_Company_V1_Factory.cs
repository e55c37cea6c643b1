/*
 * Applies a version-1 company payload to the local database. That payload carries only the company
 * ID, logo reference, name, website, type and description. As in the other version handlers, the
 * first overload saves a Company with a derived database Revision at once. The second appends a
 * Company_FastUpdate and a Revision_FastUpdate to the caller's list. The deleted flag comes from
 * the revision, and exceptions are reported through ProcessRevisionResult.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using Newtonsoft.Json;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [SRDISingleton]
    internal class Obj_Company_V1_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult ret = new ProcessRevisionResult();
            try
            {
                Obj_Company_V1 obj_Company = JsonConvert.DeserializeObject<Obj_Company_V1>(revision.ObjectData);
                Company company = new Company(revision.DBInfo, obj_Company.CompanyID);
                company.LogoFileReferenceID = obj_Company.LogoFileReferenceID;
                company.CompanyName = obj_Company.CompanyName;
                company.Website = obj_Company.WebSite;
                company.CompanyType = obj_Company.CompanyType;
                company.Description = obj_Company.Description;
                // Deleted is taken from the revision, not the payload, so a deleting revision
                // still saves the copied fields with the flag set.
                company.Deleted = revision.Deleted;
                company.CompanyID = obj_Company.CompanyID;
                // Only the ID, the five payload fields and Deleted are assigned. Fields added by
                // later versions, such as FileSyncDirectoryName, are not set by this handler.
                Revision databaseRevision = revision.ToDatabaseRevision(obj_Company.CompanyID, company);
                company.Save(databaseRevision);
                ret.Success = true;
            }
            catch (System.Exception e)
            {
                ret.Success = false;
                ret.ErrorMessage = "Obj_Company_V1_Factory.ProcessRevision Failed: " + e.ToString();
            }
            return ret;
        }


        /// <summary>
        /// Chosen by Obj_Company_Factory when ObjectVersion is exactly 1. It copies the same fields
        /// as the first overload but defers the write by appending rows.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult ret = new ProcessRevisionResult();
            try
            {
                Obj_Company_V1 obj_Company = JsonConvert.DeserializeObject<Obj_Company_V1>(revision.ObjectData);
                Company_FastUpdate company = new Company_FastUpdate();
                company.CompanyID = obj_Company.CompanyID;
                company.CompanyName = obj_Company.CompanyName;
                company.Website = obj_Company.WebSite;
                company.CompanyType = obj_Company.CompanyType;
                company.Description = obj_Company.Description;
                company.LogoFileReferenceID = obj_Company.LogoFileReferenceID;
                company.Deleted = revision.Deleted;
                Revision_FastUpdate databaseRevision = revision.ToDatabaseRevisionFast(obj_Company.CompanyID, company.TableName);
                // The company row goes first, then its revision. An exception before this point
                // adds nothing to the list.
                FastUpdates.Add(company);
                FastUpdates.Add(databaseRevision);
                ret.Success = true;
            }
            catch (System.Exception e)
            {
                ret.Success = false;
                ret.ErrorMessage = "Obj_Company_V1_Factory.ProcessRevision Failed: " + e.ToString();
            }
            return ret;
        }

    }
}
