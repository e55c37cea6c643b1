/*
 * Applies a version-6 company payload to the local database. Version 6 is the version-5 shape plus
 * country, province and city. The first overload fills a Company and saves it immediately with a
 * Revision derived from the incoming one. The second fills a Company_FastUpdate and appends it,
 * followed by its Revision_FastUpdate, to the caller's list. In both, deletion comes from the
 * revision rather than the payload, and exceptions become a failed ProcessRevisionResult carrying
 * the handler name and the exception text.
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
    internal class Obj_Company_V6_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult ret = new ProcessRevisionResult();
            try
            {
                // Properties missing from the JSON take their type defaults. A literal null
                // document makes the next line throw, which the catch reports as a failure.
                Obj_Company_V6 obj_Company = JsonConvert.DeserializeObject<Obj_Company_V6>(revision.ObjectData);
                Company company = new Company(revision.DBInfo, obj_Company.CompanyID);
                company.LogoFileReferenceID = obj_Company.LogoFileReferenceID;
                company.CompanyName = obj_Company.CompanyName;
                company.Website = obj_Company.WebSite;
                company.CompanyType = obj_Company.CompanyType;
                company.Description = obj_Company.Description;
                // The revision's Deleted flag marks the row deleted, while the rest of the payload
                // is still copied and saved.
                company.Deleted = revision.Deleted;
                company.CompanyID = obj_Company.CompanyID;
                company.FileSyncDirectoryName = obj_Company.FileSyncDirectoryName;
                company.FileSyncRootDirectoryName = obj_Company.FileSyncRootDirectoryName;
                company.VRSoilTestFormat = obj_Company.VRSoilTestFormat;
                company.SoilTestSampleDepth0 = obj_Company.SoilTestSampleDepth0;
                company.SoilTestSampleDepth1 = obj_Company.SoilTestSampleDepth1;
                company.SoilTestSampleUnit = obj_Company.SoilTestSampleUnit;
                // Country, Province and City are the fields version 6 adds over version 5. They
                // are copied as is, with no lookup or validation here.
                company.Country = obj_Company.Country;
                company.Province = obj_Company.Province;
                company.City = obj_Company.City;
                // Created after every field is set, because Save takes it as its argument.
                Revision databaseRevision = revision.ToDatabaseRevision(obj_Company.CompanyID, company);
                company.Save(databaseRevision);
                ret.Success = true;
            }
            catch (System.Exception e)
            {
                ret.Success = false;
                ret.ErrorMessage = "Obj_Company_V6_Factory.ProcessRevision Failed: " + e.ToString();
            }
            return ret;
        }


        /// <summary>
        /// Chosen by Obj_Company_Factory when ObjectVersion is exactly 6. It defers the write by
        /// appending rows instead of calling Save.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult ret = new ProcessRevisionResult();
            try
            {
                Obj_Company_V6 obj_Company = JsonConvert.DeserializeObject<Obj_Company_V6>(revision.ObjectData);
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
                company.SoilTestSampleDepth0 = obj_Company.SoilTestSampleDepth0;
                company.SoilTestSampleDepth1 = obj_Company.SoilTestSampleDepth1;
                company.SoilTestSampleUnit = obj_Company.SoilTestSampleUnit;
                // Keep this list matched to the first overload's, so that the batched and direct
                // paths store the same fields for one payload.
                company.Country = obj_Company.Country;
                company.Province = obj_Company.Province;
                company.City = obj_Company.City;
                company.SoilTestSampleUnit = obj_Company.SoilTestSampleUnit;
                // Keyed by the same CompanyID and by the company row's TableName, so both appended
                // rows refer to one record.
                Revision_FastUpdate databaseRevision = revision.ToDatabaseRevisionFast(obj_Company.CompanyID, company.TableName);
                // The company row goes first, then its revision. Because both Adds run last, an
                // earlier exception leaves the caller's list unchanged.
                FastUpdates.Add(company);
                FastUpdates.Add(databaseRevision);
                ret.Success = true;
            }
            catch (System.Exception e)
            {
                ret.Success = false;
                ret.ErrorMessage = "Obj_Company_V6_Factory.ProcessRevision Failed: " + e.ToString();
            }
            return ret;
        }

    }
}
