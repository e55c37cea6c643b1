/*
 * Applies a version-10 company payload, the widest shape handled among these handlers, to the
 * local database. Both overloads deserialize revision.ObjectData as Obj_Company_V10 and copy every
 * field onto a company row, taking the deleted flag from the revision rather than the payload. The
 * first overload saves a Company at once together with a database Revision derived from the
 * incoming one. The second builds a Company_FastUpdate and a Revision_FastUpdate and appends both
 * to the caller's list. In both, an exception becomes a ProcessRevisionResult with Success false
 * instead of propagating.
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
    internal class Obj_Company_V10_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult ret = new ProcessRevisionResult();
            try
            {
                // Properties missing from the JSON keep their type defaults. A literal null
                // document yields null, so the next line throws and the catch reports the failure.
                Obj_Company_V10 obj_Company = JsonConvert.DeserializeObject<Obj_Company_V10>(revision.ObjectData);
                // The row is opened with the payload's CompanyID, which is also assigned again
                // below, so the saved row and its revision share one key.
                Company company = new Company(revision.DBInfo, obj_Company.CompanyID);
                company.LogoFileReferenceID = obj_Company.LogoFileReferenceID;
                company.CompanyName = obj_Company.CompanyName;
                company.Website = obj_Company.WebSite;
                company.CompanyType = obj_Company.CompanyType;
                company.Description = obj_Company.Description;
                // Deletion comes from the revision envelope. A tombstone revision still goes
                // through the full field copy and is saved with Deleted set.
                company.Deleted = revision.Deleted;
                company.CompanyID = obj_Company.CompanyID;
                company.FileSyncDirectoryName = obj_Company.FileSyncDirectoryName;
                company.FileSyncRootDirectoryName = obj_Company.FileSyncRootDirectoryName;
                company.VRSoilTestFormat = obj_Company.VRSoilTestFormat;
                company.SoilSamplingNotificationDaysThreshold = obj_Company.SoilSamplingNotificationDaysThreshold;
                company.SoilTestSampleDepth0 = obj_Company.SoilTestSampleDepth0;
                company.SoilTestSampleDepth1 = obj_Company.SoilTestSampleDepth1;
                company.SoilTestSampleUnit = obj_Company.SoilTestSampleUnit;
                company.PolygridSoilTestAreaPerSampleDefault = obj_Company.PolygridSoilTestAreaPerSampleDefault;
                company.PolygridSoilTestSampleLocationSelectionStrategyDefault = obj_Company.PolygridSoilTestSampleLocationSelectionStrategyDefault;
                company.Country = obj_Company.Country;
                company.Province = obj_Company.Province;
                company.City = obj_Company.City;
                company.DefaultPlantStandUnit = obj_Company.DefaultPlantStandUnit;
                company.AcresUnit = obj_Company.AcresUnit;
                // Built only after every field is copied, because Save takes this revision as its
                // argument.
                Revision databaseRevision = revision.ToDatabaseRevision(obj_Company.CompanyID, company);
                company.Save(databaseRevision);
                ret.Success = true;
            }
            catch (System.Exception e)
             {
                ret.Success = false;
                // The exception's ToString output, including its stack trace, follows the handler
                // name, so a failure can be traced to this version.
                ret.ErrorMessage = "Obj_Company_V10_Factory.ProcessRevision Failed: " + e.ToString();
            }
            return ret;
        }


        /// <summary>
        /// Batching overload, used by Obj_Company_Factory. It calls no Save. It only builds the
        /// company update row and its revision row and appends them to the caller's list.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult ret = new ProcessRevisionResult();
            try
            {
                Obj_Company_V10 obj_Company = JsonConvert.DeserializeObject<Obj_Company_V10>(revision.ObjectData);
                // Unlike Company, the fast-update row is built without DBInfo. Its own TableName
                // supplies the table for the revision row below.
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
                company.SoilSamplingNotificationDaysThreshold = obj_Company.SoilSamplingNotificationDaysThreshold;
                company.SoilTestSampleDepth0 = obj_Company.SoilTestSampleDepth0;
                company.PolygridSoilTestAreaPerSampleDefault = obj_Company.PolygridSoilTestAreaPerSampleDefault;
                company.PolygridSoilTestSampleLocationSelectionStrategyDefault = obj_Company.PolygridSoilTestSampleLocationSelectionStrategyDefault;
                company.SoilTestSampleDepth1 = obj_Company.SoilTestSampleDepth1;
                company.SoilTestSampleUnit = obj_Company.SoilTestSampleUnit;
                company.Country = obj_Company.Country;
                company.Province = obj_Company.Province;
                company.City = obj_Company.City;
                company.DefaultPlantStandUnit = obj_Company.DefaultPlantStandUnit;
                company.AcresUnit = obj_Company.AcresUnit;
                // The revision row is keyed by the same CompanyID and by the company row's
                // TableName, so both entries describe the same record.
                Revision_FastUpdate databaseRevision = revision.ToDatabaseRevisionFast(obj_Company.CompanyID, company.TableName);
                // The company row is appended before its revision row. Both Adds come last, so a
                // failure while deserializing or copying leaves the list unchanged.
                FastUpdates.Add(company);
                FastUpdates.Add(databaseRevision);
                ret.Success = true;
            }
            catch (System.Exception e)
            {
                ret.Success = false;
                ret.ErrorMessage = "Obj_Company_V10_Factory.ProcessRevision Failed: " + e.ToString();
            }
            return ret;
        }

    }
}
