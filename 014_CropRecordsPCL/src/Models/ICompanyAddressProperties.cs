/*
 * Company address link properties shared by the address DTOs and the copying extension methods.
 */
using System;

namespace CropRecordsPCL.Models {
    public interface ICompanyAddressProperties {
        Guid CompanyAddressID { get; set; }
        Guid CompanyID { get; set; }
        Guid AddressID { get; set; }
        string Description { get; set; }
        bool   DefaultAddress { get; set; }
    }
}
