/*
 * Handles a company revision whose ObjectData is Obj_Company_V9 JSON. The two-argument
 * ProcessRevision deserializes the payload, builds a Company for its CompanyID, copies every
 * mapped field onto it, takes Deleted from the revision, and saves the company with a database
 * Revision built from the sync revision. The FastUpdates overload maps the same fields into a
 * Company_FastUpdate and appends it, followed by a Revision_FastUpdate, to the caller's list
 * without any database access. Neither overload throws; errors come back in
 * ProcessRevisionResult.ErrorMessage with the exception text.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;

namespace CropRecordsClientDB
{
    [CropRecordsPCL.SRDISingleton]

    class Obj_Company_V9_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult Result = new ProcessRevisionResult();

            try
            {
                // Parsing failures, or a payload that parses to null and makes the CompanyID read
                // throw, are caught below and reported as a failed result.
                Obj_Company_V9 obj_Company = JsonConvert.DeserializeObject<Obj_Company_V9>(revision.ObjectData);
                // Built from the payload's CompanyID before mapping, so the assignments below
                // overwrite whatever the constructor filled in.
                Company company = new Company(revision.DBInfo, obj_Company.CompanyID);
                {
                    company.LogoFileReferenceID = obj_Company.LogoFileReferenceID;;
                    company.CompanyName = obj_Company.CompanyName;
                    company.Website = obj_Company.WebSite;
                    company.CompanyType = obj_Company.CompanyType;
                    company.Description = obj_Company.Description;
                    // Deleted comes from the revision itself; a delete revision still overwrites
                    // the other fields from the payload before saving.
                    company.Deleted = revision.Deleted;
                    company.CompanyID = obj_Company.CompanyID;

                    company.FileSyncDirectoryName = obj_Company.FileSyncDirectoryName;
                    company.FileSyncRootDirectoryName = obj_Company.FileSyncRootDirectoryName;
                    company.VRSoilTestFormat = obj_Company.VRSoilTestFormat;
                    // SoilSamplingNotificationDaysThreshold is mapped here, and AcresUnit below,
                    // so Obj_Company_V9, Company and Company_FastUpdate each need both properties.
                    company.SoilSamplingNotificationDaysThreshold = obj_Company.SoilSamplingNotificationDaysThreshold;
                    company.SoilTestSampleDepth0 = obj_Company.SoilTestSampleDepth0;
                    company.SoilTestSampleDepth1 = obj_Company.SoilTestSampleDepth1;
                    company.SoilTestSampleUnit = obj_Company.SoilTestSampleUnit;
                    company.Country = obj_Company.Country;
                    company.Province = obj_Company.Province;
                    company.City = obj_Company.City;
                    company.DefaultPlantStandUnit = obj_Company.DefaultPlantStandUnit;
                    company.AcresUnit = obj_Company.AcresUnit;
                }

                // The database revision is built from the already filled company and keyed by the
                // same CompanyID, then handed to Save.
                Revision NewRevision = revision.ToDatabaseRevision(obj_Company.CompanyID, company);
                company.Save(NewRevision);

                Result.Success = true;
            }
            catch (Exception ex)
            {
                // The message joins this factory's name with ex.ToString(), which includes the
                // type, message and stack trace.
                Result.Success = false;
                Result.ErrorMessage = "Obj_Company_V9_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return Result;
        }

        /// <summary>
        /// This path does not touch the database; it only appends to the caller's FastUpdates list,
        /// which the caller applies later.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult Result = new ProcessRevisionResult();

            try
            {
                Obj_Company_V9 obj_Company = JsonConvert.DeserializeObject<Obj_Company_V9>(revision.ObjectData);

                Company_FastUpdate companyFastUpdate = new Company_FastUpdate();
                {
                    companyFastUpdate.CompanyID = obj_Company.CompanyID;
                    companyFastUpdate.CompanyName = obj_Company.CompanyName;
                    companyFastUpdate.Website = obj_Company.WebSite;
                    companyFastUpdate.CompanyType = obj_Company.CompanyType;
                    companyFastUpdate.Description = obj_Company.Description;
                    companyFastUpdate.LogoFileReferenceID = obj_Company.LogoFileReferenceID;
                    companyFastUpdate.Deleted = revision.Deleted;

                    companyFastUpdate.FileSyncDirectoryName = obj_Company.FileSyncDirectoryName;
                    companyFastUpdate.FileSyncRootDirectoryName = obj_Company.FileSyncRootDirectoryName;
                    companyFastUpdate.VRSoilTestFormat = obj_Company.VRSoilTestFormat;
                    // Kept in step with the direct-write mapping above so that both paths store
                    // the same fields.
                    companyFastUpdate.SoilSamplingNotificationDaysThreshold = obj_Company.SoilSamplingNotificationDaysThreshold;
                    companyFastUpdate.SoilTestSampleDepth0 = obj_Company.SoilTestSampleDepth0;
                    companyFastUpdate.SoilTestSampleDepth1 = obj_Company.SoilTestSampleDepth1;
                    companyFastUpdate.SoilTestSampleUnit = obj_Company.SoilTestSampleUnit;
                    companyFastUpdate.Country = obj_Company.Country;
                    companyFastUpdate.Province = obj_Company.Province;
                    companyFastUpdate.City = obj_Company.City;
                    companyFastUpdate.DefaultPlantStandUnit = obj_Company.DefaultPlantStandUnit;
                    companyFastUpdate.AcresUnit = obj_Company.AcresUnit;
                }

                // Both entries exist before the first Add, so a parsing or mapping exception
                // leaves the caller's list as it was. The revision entry is keyed by CompanyID and
                // the row's TableName, and it is added after the row.
                Revision_FastUpdate revisionFastUpdate = revision.ToDatabaseRevisionFast(obj_Company.CompanyID, companyFastUpdate.TableName);
                FastUpdates.Add(companyFastUpdate);
                FastUpdates.Add(revisionFastUpdate);

                Result.Success = true;

            }
            catch (Exception ex)
            {
                Result.Success = false;
                Result.ErrorMessage = "Obj_Company_V9_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return Result;
        }
    }
}
