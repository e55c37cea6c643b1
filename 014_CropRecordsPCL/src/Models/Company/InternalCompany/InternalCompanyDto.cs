/*
 * Data holder pairing an InternalCompanyID with a CompanyID.
 */
namespace CropRecordsPCL.Models.Company.InternalCompany;

public class InternalCompanyDto : IInternalCompanyProperties
{
    public Guid InternalCompanyID { get; set; }
    public Guid CompanyID { get; set; }
}
