/*
 * Properties linking a contact to a company's roles. They add an active flag, the IDs and
 * whole-farm permission to the role flags.
 */
using CropRecordsPCL.Role;

namespace CropRecordsPCL.Models {
    public interface ICompanyContactRoleProperties : IRoleProperties {
        bool Active { get; set; }
        Guid CompanyContactRoleID { get; set; }
        Guid CompanyID { get; set; }
        Guid ContactID { get; set; }
        bool IsCompanyAdministrator { get; set; }
        bool WholeFarmPermission { get; set; }
    }
}
