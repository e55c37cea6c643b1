/*
 * Applies a version-4 company payload to the local database. Version 4 is the version-3 shape plus
 * VRSoilTestFormat. The first overload fills a Company and saves it with a Revision derived from
 * the incoming one. The second fills a Company_FastUpdate and appends it, followed by its
 * Revision_FastUpdate, to the caller's list. The deleted flag comes from the revision envelope,
 * and exceptions are turned into a failed ProcessRevisionResult instead of propagating.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using Newtonsoft.Json;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using System.Collections.Generic;
using System;

namespace CropRecordsClientDB
{
    [SRDISingleton]
    internal class Obj_Company_V4_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult ret = new ProcessRevisionResult();
            try
            {
                Obj_Company_V4 obj_Company = JsonConvert.DeserializeObject<Obj_Company_V4>(revision.ObjectData);
                Company company = new Company(revision.DBInfo, obj_Company.CompanyID);
                company.LogoFileReferenceID = obj_Company.LogoFileReferenceID;
                company.CompanyName = obj_Company.CompanyName;
                company.Website = obj_Company.WebSite;
                company.CompanyType = obj_Company.CompanyType;
                company.Description = obj_Company.Description;
                // The payload has no deleted field of its own. The revision's flag decides whether
                // the saved row is marked deleted.
                company.Deleted = revision.Deleted;
                company.CompanyID = obj_Company.CompanyID;
                company.FileSyncDirectoryName = obj_Company.FileSyncDirectoryName;
                company.FileSyncRootDirectoryName = obj_Company.FileSyncRootDirectoryName;
                // VRSoilTestFormat is the field version 4 adds over version 3. It is copied
                // unchanged, and no value check is made here.
                company.VRSoilTestFormat = obj_Company.VRSoilTestFormat;
                // Built after the last field is copied, because Save takes it as its argument.
                Revision databaseRevision = revision.ToDatabaseRevision(obj_Company.CompanyID, company);
                company.Save(databaseRevision);
                ret.Success = true;
            }
            catch (System.Exception e)
            {
                ret.Success = false;
                ret.ErrorMessage = "Obj_Company_V4_Factory.ProcessRevision Failed: " + e.ToString();
            }
            return ret;
        }


        /// <summary>
        /// Chosen by Obj_Company_Factory when ObjectVersion is exactly 4. It builds rows for later
        /// writing instead of saving.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult ret = new ProcessRevisionResult();
            try
            {
                Obj_Company_V4 obj_Company = JsonConvert.DeserializeObject<Obj_Company_V4>(revision.ObjectData);
                Company_FastUpdate company = new Company_FastUpdate();
                company.CompanyID = obj_Company.CompanyID;
                company.CompanyName = obj_Company.CompanyName;
                company.Website = obj_Company.WebSite;
                company.CompanyType = obj_Company.CompanyType;
                company.Description = obj_Company.Description;
                company.LogoFileReferenceID = obj_Company.LogoFileReferenceID;
                company.Deleted = revision.Deleted;
                company.FileSyncDirectoryName = obj_Company.FileSyncDirectoryName;
                company.FileSyncRootDirectoryName = obj_Company.FileSyncRootDirectoryName;
                company.VRSoilTestFormat = obj_Company.VRSoilTestFormat;
                Revision_FastUpdate databaseRevision = revision.ToDatabaseRevisionFast(obj_Company.CompanyID, company.TableName);
                // The company row is appended before its revision row. Both Adds come last, so a
                // failure earlier leaves the list as it was.
                FastUpdates.Add(company);
                FastUpdates.Add(databaseRevision);
                ret.Success = true;
            }
            catch (System.Exception e)
            {
                ret.Success = false;
                ret.ErrorMessage = "Obj_Company_V4_Factory.ProcessRevision Failed: " + e.ToString();
            }
            return ret;
        }

    }
}
