/*
 * Applies a version-2 company payload to the local database. Version 2 is the version-1 shape plus
 * FileSyncDirectoryName. The first overload saves a Company immediately with a Revision derived
 * from the incoming one. The second appends a Company_FastUpdate and its Revision_FastUpdate to
 * the caller's list. In both, the deleted flag comes from the revision envelope, and exceptions
 * become a failed ProcessRevisionResult carrying the exception text.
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
    internal class Obj_Company_V2_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult ret = new ProcessRevisionResult();
            try
            {
                Obj_Company_V2 obj_Company = JsonConvert.DeserializeObject<Obj_Company_V2>(revision.ObjectData);
                Company company = new Company(revision.DBInfo, obj_Company.CompanyID);
                company.LogoFileReferenceID = obj_Company.LogoFileReferenceID;
                company.CompanyName = obj_Company.CompanyName;
                company.Website = obj_Company.WebSite;
                company.CompanyType = obj_Company.CompanyType;
                company.Description = obj_Company.Description;
                company.Deleted = revision.Deleted;
                company.CompanyID = obj_Company.CompanyID;
                // FileSyncDirectoryName is the field version 2 adds over version 1. A payload
                // without it leaves the property at its type default, and that default is what
                // gets assigned.
                company.FileSyncDirectoryName = obj_Company.FileSyncDirectoryName;
                // Created only after all fields are copied, because Save takes this revision as
                // its argument.
                Revision databaseRevision = revision.ToDatabaseRevision(obj_Company.CompanyID, company);
                company.Save(databaseRevision);
                ret.Success = true;
            }
            catch (System.Exception e)
            {
                ret.Success = false;
                ret.ErrorMessage = "Obj_Company_V2_Factory.ProcessRevision Failed: " + e.ToString();
            }
            return ret;
        }


        /// <summary>
        /// Chosen by Obj_Company_Factory when ObjectVersion is exactly 2. Its field list matches
        /// the first overload, but the write is deferred.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult ret = new ProcessRevisionResult();
            try
            {
                Obj_Company_V2 obj_Company = JsonConvert.DeserializeObject<Obj_Company_V2>(revision.ObjectData);
                Company_FastUpdate company = new Company_FastUpdate();
                company.CompanyID = obj_Company.CompanyID;
                company.CompanyName = obj_Company.CompanyName;
                company.Website = obj_Company.WebSite;
                company.CompanyType = obj_Company.CompanyType;
                company.Description = obj_Company.Description;
                company.LogoFileReferenceID = obj_Company.LogoFileReferenceID;
                company.Deleted = revision.Deleted;
                company.FileSyncDirectoryName = obj_Company.FileSyncDirectoryName;
                Revision_FastUpdate databaseRevision = revision.ToDatabaseRevisionFast(obj_Company.CompanyID, company.TableName);
                // The company row is appended before its revision row. Both Adds run last, so a
                // failed deserialize or copy leaves the list untouched.
                FastUpdates.Add(company);
                FastUpdates.Add(databaseRevision);
                ret.Success = true;
            }
            catch (System.Exception e)
            {
                ret.Success = false;
                ret.ErrorMessage = "Obj_Company_V2_Factory.ProcessRevision Failed: " + e.ToString();
            }
            return ret;
        }

    }
}
