/*
 * Applies received company contact role revisions. Each overload deserializes revision.ObjectData
 * into an Obj_CompanyContactRole_V1 and copies its fields onto a local row. The deleted flag is
 * taken from the revision, not from the payload. One overload saves immediately through
 * CompanyContactRole together with a database revision. The other appends a
 * CompanyContactRole_FastUpdate and its Revision_FastUpdate to the caller's list for a later
 * batched write. Neither overload throws: failures come back as Success = false with the exception
 * text in ErrorMessage.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
namespace CropRecordsClientDB
{
    [CropRecordsPCL.SRDISingleton]
    class Obj_CompanyContactRole_V1_Factory
    {
        /// <summary>
        /// The object initializer runs after the constructor, so the received values overwrite
        /// whatever the constructor put on the row.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                Obj_CompanyContactRole_V1 obj = JsonConvert.DeserializeObject<Obj_CompanyContactRole_V1>(revision.ObjectData);
                CompanyContactRole ccr = new CompanyContactRole(revision.DBInfo, obj.CompanyContactRoleID)
                {
                    ContactID = obj.ContactID,
                    CompanyContactRoleID = obj.CompanyContactRoleID,
                    CompanyID = obj.CompanyID,
                    IsConsultant = obj.IsConsultant,
                    IsFarmer = obj.IsFarmer,
                    IsHarvester = obj.IsHarvester,
                    IsSprayOperator = obj.IsSprayOperator,
                    IsVariableRateOperator = obj.IsVariableRateOperator,
                    IsSeederOperator = obj.IsSeederOperator,
                    IsSoilTestOperator = obj.IsSoilTestOperator,
                    IsFieldOperator = obj.IsFieldOperator,
                    IsFertilizerOperator = obj.IsFertilizerOperator,
                    IsFieldScoutingOperator = obj.IsFieldScoutingOperator,
                    WholeFarmPermission = obj.WholeFarmPermission,
                    Active = obj.Active,
                    IsCompanyAdministrator = obj.IsCompanyAdministrator,
                    Deleted = revision.Deleted,
                };
                // The database revision is built before Save and is passed to it, linking the
                // local revision to this row id and object.
                Revision dbrev = revision.ToDatabaseRevision(obj.CompanyContactRoleID, ccr);
                ccr.Save(dbrev);
                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_CompanyContactRole_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return result;
        }
        /// <summary>
        /// Touches no database. Each call appends exactly two entries, the row and then its
        /// revision, so a consumer of FastUpdates sees them in that order.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                Obj_CompanyContactRole_V1 obj = JsonConvert.DeserializeObject<Obj_CompanyContactRole_V1>(revision.ObjectData);
                CompanyContactRole_FastUpdate ccr = new CompanyContactRole_FastUpdate()
                {
                    ContactID = obj.ContactID,
                    CompanyContactRoleID = obj.CompanyContactRoleID,
                    CompanyID = obj.CompanyID,
                    IsConsultant = obj.IsConsultant,
                    IsFarmer = obj.IsFarmer,
                    IsHarvester = obj.IsHarvester,
                    IsSprayOperator = obj.IsSprayOperator,
                    IsVariableRateOperator = obj.IsVariableRateOperator,
                    IsSeederOperator = obj.IsSeederOperator,
                    IsSoilTestOperator = obj.IsSoilTestOperator,
                    IsFieldOperator = obj.IsFieldOperator,
                    IsFertilizerOperator = obj.IsFertilizerOperator,
                    IsFieldScoutingOperator = obj.IsFieldScoutingOperator,
                    WholeFarmPermission = obj.WholeFarmPermission,
                    Active = obj.Active,
                    IsCompanyAdministrator = obj.IsCompanyAdministrator,
                    Deleted = revision.Deleted,
                };
                // The revision records the fast row's TableName, which groups it with the row's
                // table for the batched write.
                Revision_FastUpdate dbrev = revision.ToDatabaseRevisionFast(obj.CompanyContactRoleID, ccr.TableName);
                // Both Adds come after every step that can fail, so a failed revision adds nothing
                // to the list.
                FastUpdates.Add(ccr);
                FastUpdates.Add(dbrev);
                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_CompanyContactRole_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return result;
        }
    }
}
