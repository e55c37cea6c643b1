/*
 * Applies one received company revision, whose ObjectData holds an Obj_Company_V7 as JSON, in one
 * of two ways. The two-argument ProcessRevision writes at once: it builds a Company for the
 * payload's CompanyID, copies the payload fields onto it, turns the sync revision into a database
 * Revision and saves the company with it. The overload that takes a FastUpdates list does not
 * touch the database. It queues a Company_FastUpdate row and then a matching Revision_FastUpdate
 * for the caller to apply later. Both overloads report failure through ProcessRevisionResult
 * instead of throwing.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;

namespace CropRecordsClientDB
{
    [CropRecordsPCL.SRDISingleton]

    class Obj_Company_V7_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult Result = new ProcessRevisionResult();

            try
            {
                // A payload that fails to parse, or that parses to null so that reading CompanyID
                // throws, ends up in the catch below and does not escape to the caller.
                Obj_Company_V7 obj_Company = JsonConvert.DeserializeObject<Obj_Company_V7>(revision.ObjectData);
                // The Company is constructed for the payload's CompanyID before any field is
                // copied, so each assignment below replaces whatever that constructor set up.
                Company company = new Company(revision.DBInfo, obj_Company.CompanyID);
                {
                    company.LogoFileReferenceID = obj_Company.LogoFileReferenceID;;
                    company.CompanyName = obj_Company.CompanyName;
                    company.Website = obj_Company.WebSite;
                    company.CompanyType = obj_Company.CompanyType;
                    company.Description = obj_Company.Description;
                    // Deleted comes from the revision, not from the JSON. A delete revision
                    // therefore marks the row deleted, while every other field is still
                    // overwritten from the payload.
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
                }

                // The database revision is keyed by the same CompanyID and given the filled
                // company before Save, so the revision and the row describe the same state.
                Revision NewRevision = revision.ToDatabaseRevision(obj_Company.CompanyID, company);
                company.Save(NewRevision);

                Result.Success = true;
            }
            catch (Exception ex)
            {
                Result.Success = false;
                Result.ErrorMessage = "Obj_Company_V7_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return Result;
        }

        /// <summary>
        /// This path writes nothing itself; the caller owns FastUpdates and applies its entries
        /// afterwards. The list is only appended to and never reassigned, so the ref modifier does
        /// not change what the caller sees.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult Result = new ProcessRevisionResult();

            try
            {
                Obj_Company_V7 obj_Company = JsonConvert.DeserializeObject<Obj_Company_V7>(revision.ObjectData);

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
                }

                // Both entries are built before either is added, so an exception while parsing or
                // mapping leaves the caller's list unchanged. The revision entry is tied to the
                // row through CompanyID and the row's TableName.
                Revision_FastUpdate revisionFastUpdate = revision.ToDatabaseRevisionFast(obj_Company.CompanyID, companyFastUpdate.TableName);
                FastUpdates.Add(companyFastUpdate);
                FastUpdates.Add(revisionFastUpdate);

                Result.Success = true;

            }
            catch (Exception ex)
            {
                Result.Success = false;
                Result.ErrorMessage = "Obj_Company_V7_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return Result;
        }
    }
}
