/*
 * Turns a received company revision, stored in ObjectData as Obj_Company_V8 JSON, into local
 * changes. The two-argument ProcessRevision builds a Company for the payload's CompanyID,
 * overwrites its fields from the payload and from revision.Deleted, then saves it together with a
 * database Revision made from the sync revision. The FastUpdates overload maps the same fields
 * onto a Company_FastUpdate and appends it to the caller's list, followed by its
 * Revision_FastUpdate, without opening the database. Exceptions are caught and returned as a
 * failed ProcessRevisionResult.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;

namespace CropRecordsClientDB
{
    [CropRecordsPCL.SRDISingleton]

    class Obj_Company_V8_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult Result = new ProcessRevisionResult();

            try
            {
                Obj_Company_V8 obj_Company = JsonConvert.DeserializeObject<Obj_Company_V8>(revision.ObjectData);
                // The constructor receives the payload's CompanyID, and every mapped field is then
                // assigned over whatever it produced, so the saved row reflects the payload.
                Company company = new Company(revision.DBInfo, obj_Company.CompanyID);
                {
                    company.LogoFileReferenceID = obj_Company.LogoFileReferenceID;;
                    company.CompanyName = obj_Company.CompanyName;
                    company.Website = obj_Company.WebSite;
                    company.CompanyType = obj_Company.CompanyType;
                    company.Description = obj_Company.Description;
                    // Deleted is taken from the revision rather than the payload, so the same
                    // payload can be applied as a live row or as a deleted one.
                    company.Deleted = revision.Deleted;
                    company.CompanyID = obj_Company.CompanyID;

                    company.FileSyncDirectoryName = obj_Company.FileSyncDirectoryName;
                    company.FileSyncRootDirectoryName = obj_Company.FileSyncRootDirectoryName;
                    company.VRSoilTestFormat = obj_Company.VRSoilTestFormat;
                    company.SoilTestSampleDepth0 = obj_Company.SoilTestSampleDepth0;
                    company.SoilTestSampleDepth1 = obj_Company.SoilTestSampleDepth1;
                    company.SoilTestSampleUnit = obj_Company.SoilTestSampleUnit;
                    company.Country = obj_Company.Country;
                    company.Province = obj_Company.Province;
                    company.City = obj_Company.City;
                    company.DefaultPlantStandUnit = obj_Company.DefaultPlantStandUnit;
                    // AcresUnit is part of the mapping here, so Obj_Company_V8, Company and
                    // Company_FastUpdate all have to expose it.
                    company.AcresUnit = obj_Company.AcresUnit;
                }

                // Revision and row share the CompanyID, and the revision is built from the filled
                // company before the save runs.
                Revision NewRevision = revision.ToDatabaseRevision(obj_Company.CompanyID, company);
                company.Save(NewRevision);

                Result.Success = true;
            }
            catch (Exception ex)
            {
                // ex.ToString() carries the exception type, message and stack trace, and the
                // prefix names this factory, which identifies the payload version that failed.
                Result.Success = false;
                Result.ErrorMessage = "Obj_Company_V8_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return Result;
        }

        /// <summary>
        /// Deferred path: the caller owns FastUpdates and applies it later. Add is the only
        /// operation used on it, so ref is not needed to see the new entries.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult Result = new ProcessRevisionResult();

            try
            {
                Obj_Company_V8 obj_Company = JsonConvert.DeserializeObject<Obj_Company_V8>(revision.ObjectData);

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
                    companyFastUpdate.SoilTestSampleDepth0 = obj_Company.SoilTestSampleDepth0;
                    companyFastUpdate.SoilTestSampleDepth1 = obj_Company.SoilTestSampleDepth1;
                    companyFastUpdate.SoilTestSampleUnit = obj_Company.SoilTestSampleUnit;
                    companyFastUpdate.Country = obj_Company.Country;
                    companyFastUpdate.Province = obj_Company.Province;
                    companyFastUpdate.City = obj_Company.City;
                    companyFastUpdate.DefaultPlantStandUnit = obj_Company.DefaultPlantStandUnit;
                    companyFastUpdate.AcresUnit = obj_Company.AcresUnit;
                }

                // Both entries are created before the first Add, so a parsing or mapping exception
                // leaves the list unchanged. The row is added before its revision.
                Revision_FastUpdate revisionFastUpdate = revision.ToDatabaseRevisionFast(obj_Company.CompanyID, companyFastUpdate.TableName);
                FastUpdates.Add(companyFastUpdate);
                FastUpdates.Add(revisionFastUpdate);

                Result.Success = true;

            }
            catch (Exception ex)
            {
                Result.Success = false;
                Result.ErrorMessage = "Obj_Company_V8_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return Result;
        }
    }
}
