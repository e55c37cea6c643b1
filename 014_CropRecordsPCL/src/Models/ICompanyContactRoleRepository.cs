/*
 * Synchronous lookup of the role properties for a contact within a company.
 */
using System;

namespace CropRecordsPCL.Models {
    public interface ICompanyContactRoleRepository {
        ICompanyContactRoleProperties GetFromContactAndCompany(
            Guid contactID,
            Guid companyID);
    }
}
