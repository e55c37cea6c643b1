/*
 * Fields of a company's permission on a farm, adding active and whole-farm flags to the role
 * properties.
 */
using CropRecordsPCL.Role;
using System;

namespace CropRecordsPCL.Models {
    public interface ICompanyFarmPermissionProperties : IRoleProperties {
        bool Active { get; set; }
        Guid CompanyFarmPermissionID { get; set; }
        Guid CompanyID { get; set; }
        Guid FarmID { get; set; }
        bool WholeFarmPermission { get; set; }
    }
}
