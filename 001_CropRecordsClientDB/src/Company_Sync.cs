/*
 * Turns a stored company row into the version-10 sync payload for the "companies" revision stream.
 * The base sync class calls GetSyncObject with a Revision. That method builds a Company from the
 * revision's database info and row ID and hands it to ToSyncObject, which returns an
 * Obj_Company_V10, or null if building it throws. The singular name "company" matches the name the
 * receiving factory is registered under.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{

    [Attribute_SyncObjectName_Revision("companies")]
    public class Company_Sync : IObj_Sync
    {
        public Company_Sync()
            : base()
        {
            ObjectName = "company";
            ObjectNamePlural = "companies";
            // Kept equal to the version of the payload type built in ToSyncObject, which is always
            // Obj_Company_V10.
            LatestVersion = 10;
        }

        override protected object GetSyncObject(Revision revision)
        {
            Company c = new Company(revision.DBInfo, revision.RowID);
            // The ID is set from RowID explicitly, so the payload carries the revision's row ID
            // whatever the constructor left in CompanyID.
            c.CompanyID = revision.RowID;
            return ToSyncObject(c, revision);
        }

        public object ToSyncObject(Company company, Revision revision)
        {
            object objCompany = null;
            try
            {
                Obj_Company_V10 obj_Company = new Obj_Company_V10();
                obj_Company.CompanyID = company.CompanyID;
                // Either flag marks a tombstone. The payload then carries only CompanyID, and
                // every other field keeps its type default. For example, a live company with a
                // deleted revision yields a CompanyName of null.
                if (!company.Deleted && !revision.Deleted)
                    {
                    obj_Company.CompanyName = company.CompanyName;
                    obj_Company.WebSite = company.Website;
                    obj_Company.CompanyType = company.CompanyType;
                    obj_Company.Description = company.Description;
                    obj_Company.LogoFileReferenceID = company.LogoFileReferenceID;
                    obj_Company.FileSyncDirectoryName = company.FileSyncDirectoryName;
                    obj_Company.FileSyncRootDirectoryName = company.FileSyncRootDirectoryName;
                    obj_Company.VRSoilTestFormat = company.VRSoilTestFormat;
                    obj_Company.SoilSamplingNotificationDaysThreshold = company.SoilSamplingNotificationDaysThreshold;
                    obj_Company.SoilTestSampleDepth0 = company.SoilTestSampleDepth0;
                    obj_Company.SoilTestSampleDepth1 = company.SoilTestSampleDepth1;
                    obj_Company.SoilTestSampleUnit = company.SoilTestSampleUnit;
                    obj_Company.PolygridSoilTestAreaPerSampleDefault = company.PolygridSoilTestAreaPerSampleDefault;
                    obj_Company.PolygridSoilTestSampleLocationSelectionStrategyDefault = company.PolygridSoilTestSampleLocationSelectionStrategyDefault;
                    obj_Company.Country = company.Country;
                    obj_Company.Province = company.Province;
                    obj_Company.City = company.City;
                    obj_Company.DefaultPlantStandUnit = company.DefaultPlantStandUnit;
                    obj_Company.AcresUnit = company.AcresUnit;

                }
                // Reached only if every copy succeeded. If any step throws, the catch leaves
                // objCompany null and null is returned.
                objCompany = obj_Company;
            }
            catch
            {
            }
            return objCompany;
        }
    }
}
